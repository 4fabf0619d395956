using System;

namespace SupportWareII.Common.Data
{
    /// <summary>
    /// 連番ファイル名の保存情報
    /// <para>連番でファイルを保存する時の ファイル名の元 と 現在の番号</para>
    /// </summary>
    [Serializable]
    public class SavingNumberingFileData
    {
        #region フィールド
        /// <summary>
        /// 現在の番号(ゼロ埋めした文字列)
        /// </summary>
        private string msNumber;

        /// <summary>
        /// 連番の前に付けるファイル名
        /// </summary>
        private string msSavingFileName;
        #endregion

        #region プロパティ
        /// <summary>
        /// 現在の番号を取得・設定する。
        /// <para>ゼロ埋めした数字の文字列(例: "00012")。桁数は出力ファイル名にそのまま使われる。</para>
        /// </summary>
        public string Number
        {
            get { return msNumber; }
            set { msNumber = value; }
        }

        /// <summary>
        /// 連番の前に付けるファイル名を取得・設定する。
        /// </summary>
        public string SavingFileName
        {
            get { return msSavingFileName; }
            set { msSavingFileName = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SavingNumberingFileData()
        {
            msNumber = string.Empty;
            msSavingFileName = string.Empty;
        }
        #endregion
    }
}
