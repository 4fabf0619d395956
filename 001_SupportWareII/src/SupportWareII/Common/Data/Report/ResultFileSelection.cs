/*
 * Serializable settings that record where a report's measurement data comes from: a text file
 * (folder and full file path) or data held in the machine's memory, as chosen by
 * DataSelectRadioButton. The object only stores values; nothing here checks that the path and the
 * selection agree. A new instance starts in text-file mode with empty paths and an empty, non-null
 * MachinesDataList, so callers can read every property without null checks before anything is
 * loaded.
 */
using System;

namespace SupportWareII.Common.Data.Report
{
    /// <summary>
    /// 帳票の元になる測定データの選択
    /// <para>テキストファイルから読むか、装置のメモリから読むか、と その場所</para>
    /// </summary>
    [Serializable]
    public class ResultFileSelection
    {
        #region フィールド
        /// <summary>
        /// 参照フォルダ
        /// </summary>
        private string msRefFolder;

        /// <summary>
        /// 読み込むファイル(フルパス)
        /// </summary>
        private string msReadFile;

        /// <summary>
        /// データの選択
        /// </summary>
        private E_DataSelect meDataSelectRadioButton;

        /// <summary>
        /// 装置内データの選択
        /// </summary>
        private MachinesDataList moSurfcomFlexData;
        #endregion

        #region プロパティ
        /// <summary>
        /// 参照フォルダを取得・設定する。
        /// </summary>
        public string RefFolder
        {
            get { return msRefFolder; }
            set { msRefFolder = value; }
        }

        /// <summary>
        /// 読み込むファイル(フルパス)を取得・設定する。
        /// </summary>
        public string ReadFile
        {
            get { return msReadFile; }
            set { msReadFile = value; }
        }

        /// <summary>
        /// データの選択(SFLEX/テキストファイル/設定保存のみ)を取得・設定する。
        /// </summary>
        public E_DataSelect DataSelectRadioButton
        {
            get { return meDataSelectRadioButton; }
            set { meDataSelectRadioButton = value; }
        }

        /// <summary>
        /// 装置内データの選択を取得・設定する。
        /// </summary>
        public MachinesDataList SurfcomFlexData
        {
            get { return moSurfcomFlexData; }
            set { moSurfcomFlexData = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ResultFileSelection()
        {
            // Empty strings rather than null let the folder and file values be bound or combined
            // without extra null handling.
            msRefFolder = string.Empty;
            msReadFile = string.Empty;
            meDataSelectRadioButton = E_DataSelect.TextFile;
            // Created up front so SurfcomFlexData is never null on a fresh instance.
            moSurfcomFlexData = new MachinesDataList();
        }
        #endregion
    }
}
