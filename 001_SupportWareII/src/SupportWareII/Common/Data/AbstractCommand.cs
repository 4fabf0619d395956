using System.Collections.Generic;

namespace SupportWareII.Common.Data
{
    /// <summary>
    /// 機器へ送るコマンドの基底クラス
    /// </summary>
    /// <remarks>
    /// コマンド文字列は "コマンド名[,パラメータ1,パラメータ2,...]" (終端文字は DAO が付ける)
    /// </remarks>
    public abstract class AbstractCommand
    {
        #region フィールド
        /// <summary>パラメータの区切り文字</summary>
        private const string SEPARATOR = ",";

        /// <summary>パラメータ</summary>
        private readonly List<string> moParams = new List<string>();
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sCommand">コマンド名</param>
        protected AbstractCommand(string sCommand)
        {
            Command = sCommand;
        }

        /// <summary>
        /// コマンド名
        /// </summary>
        public string Command { get; private set; }

        /// <summary>
        /// パラメータを追加する
        /// </summary>
        protected void AddParam(int iParam)
        {
            moParams.Add(iParam.ToString());
        }

        /// <summary>
        /// パラメータを追加する
        /// </summary>
        protected void AddParam(string sParam)
        {
            moParams.Add(sParam);
        }

        /// <summary>
        /// パラメータをクリアする
        /// </summary>
        protected void ClearParams()
        {
            moParams.Clear();
        }

        /// <summary>
        /// 送信するコマンド文字列を取得する
        /// </summary>
        public string GetCommandString()
        {
            if (moParams.Count == 0)
            {
                return Command;
            }
            return Command + SEPARATOR + string.Join(SEPARATOR, moParams);
        }
    }
}
