/*
 * Bundles three inputs for writing measurement data as text: the output location and naming rule
 * (SavingFolderData), the file type, and which items to include (OutputItems). Each part is
 * created in the constructor, so none of the reference properties is null unless a caller assigns
 * null to it.
 */
using System;
using SupportWareII.Common.Data.Report;

namespace SupportWareII.Common.Data
{
    /// <summary>
    /// 生データテキスト作成設定
    /// <para>テキスト作成の演算子(装置ごとの IOperation)に渡す 保存先・ファイルの種類・出力項目</para>
    /// </summary>
    [Serializable]
    public class MakeTextSetting
    {
        #region フィールド
        /// <summary>
        /// 保存先情報
        /// </summary>
        private SavingFolderData moSavingFolderInfo;

        /// <summary>
        /// 出力ファイルの種類
        /// </summary>
        private E_FileType meFileType;

        /// <summary>
        /// 出力項目
        /// </summary>
        private OutputItems moOutputItems;
        #endregion

        #region プロパティ
        /// <summary>
        /// 保存先情報を取得・設定する。
        /// </summary>
        public SavingFolderData SavingFolderInfo
        {
            get { return moSavingFolderInfo; }
            set { moSavingFolderInfo = value; }
        }

        /// <summary>
        /// 出力ファイルの種類を取得・設定する。
        /// </summary>
        public E_FileType FileType
        {
            get { return meFileType; }
            set { meFileType = value; }
        }

        /// <summary>
        /// 出力項目を取得・設定する。
        /// </summary>
        public OutputItems OutputItems
        {
            get { return moOutputItems; }
            set { moOutputItems = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MakeTextSetting()
        {
            // The defaults are an empty folder with date-time naming, the standard file type, and
            // the OutputItems defaults, which turn on only the measurement date.
            moSavingFolderInfo = new SavingFolderData();
            meFileType = E_FileType.Standard;
            moOutputItems = new OutputItems();
        }
        #endregion
    }
}
