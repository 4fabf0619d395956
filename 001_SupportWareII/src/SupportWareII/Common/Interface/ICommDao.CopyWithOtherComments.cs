using SupportWareII.Common.Data;
using System;

namespace SupportWareII.Common.Interface
{
    /// <summary>
    /// Contract for one communication channel. Use SendSync for a command that answers with one
    /// line and SendSyncMultiLine for one that answers with several. A null timeout leaves the wait
    /// to each implementation. OnRecv is a settable property, so assigning it replaces any handler
    /// already attached instead of adding one.
    /// </summary>
    public interface ICommDao
    {
        /// <summary>
        /// 通信Daoの種別を表す文字列
        /// ex) Titan, TSure, RS232Port1
        /// </summary>
        string TypeText { get; }
        
        /// <summary>
        /// 接続可能状態か
        /// </summary>
        bool IsOpen { get; }

        /// <summary>
        /// 通信をオープンする
        /// </summary>
        /// <param name="oCommSetting">設定情報</param>
        void Open(ICommSetting oCommSetting);

        /// <summary>
        /// 再度オープンする
        /// </summary>
        void ReOpen();
        
        /// <summary>
        /// 通信をクローズする
        /// </summary>
        void Close();

        /// <summary>
        /// 同期的
        /// </summary>
        /// <param name="oCommand">送信対象コマンド</param>
        /// <returns></returns>
        string SendSync(AbstractCommand oCommand, int? iTimeout = null);

        /// <summary>
        /// 同期的 (複数行応答コマンド用)
        /// </summary>
        /// <param name="oCommand">送信対象コマンド</param>
        /// <returns></returns>
        string SendSyncMultiLine(AbstractCommand oCommand, int? iTimeout = null);

        /// <summary>
        /// 非同期的にデータを送信
        /// </summary>
        /// <param name="oCommand">送信対象コマンド</param>
        void SendAsync(AbstractCommand oCommand);
        
        /// <summary>
        /// 非同期受信時のイベントハンドラ
        /// </summary>
        EventHandler OnRecv { get; set; }

        /// <summary>
        /// 自身のインスタンスを複製して返す
        /// </summary>
        /// <returns></returns>
        ICommDao Clone();

        /// <summary>
        /// この通信Daoをユニークに識別する設定値を取得する
        /// 各Daoの設定値を連結し、MD5をとる等
        /// </summary>
        string GetUniqueSettingId();
    }
}
