using SupportWareII.Common.Data;
using System;

namespace SupportWareII.Common.Interface
{
    /// <summary>
    /// 通信インターフェース
    /// </summary>
    public interface ICommDao
    {
        /// <summary>
        /// 通信タイプ名
        /// </summary>
        string TypeText { get; }

        /// <summary>
        /// 開いているのか
        /// </summary>
        bool IsOpen { get; }

        /// <summary>
        /// フレームをもらうための通信開始
        /// </summary>
        void Open(ICommSetting oCommSetting);

        /// <summary>
        /// 再接続
        /// </summary>
        void ReOpen();

        /// <summary>
        /// フレームをもらうための通信終了
        /// </summary>
        void Close();

        /// <summary>
        /// 同期通信
        /// </summary>
        /// <param name="oCommand"></param>
        /// <param name="iTimeout">null:timeoutしない</param>
        /// <returns></returns>
        string SendSync(AbstractCommand oCommand, int? iTimeout = null);

        /// <summary>
        /// 同期通信(複数行を受信)
        /// </summary>
        /// <param name="oCommand"></param>
        /// <param name="iTimeout">通信タイムアウトまでの時間</param>
        /// <returns></returns>
        string SendSyncMultiLine(AbstractCommand oCommand, int? iTimeout = null);

        /// <summary>
        /// 非同期通信
        /// </summary>
        /// <param name="oCommand"></param>
        void SendAsync(AbstractCommand oCommand);

        /// <summary>
        /// 受信を拾うためのやつ
        /// </summary>
        EventHandler OnRecv { get; set; }

        /// <summary>
        /// クローンを作成する。 
        /// </summary>
        /// <returns></returns>
        ICommDao Clone();

        /// <summary>
        /// Returns a string identifying this connection's settings, unlike TypeText, which names
        /// only the connection type.
        /// </summary>
        string GetUniqueSettingId();

    }
}
