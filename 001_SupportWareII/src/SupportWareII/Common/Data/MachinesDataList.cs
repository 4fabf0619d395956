/*
 * Holds one integer, the number of the measurement record to read from the device memory.
 * ResultFileSelection owns one instance, and ReportSettings.ApplySelectReadFileInfo writes the
 * certificate setting's InFileDataNum into it.
 */
using System;

namespace SupportWareII.Common.Data
{
    /// <summary>
    /// 装置内データの選択情報
    /// <para>装置(SURFCOM FLEX 等)のメモリに保存された測定データのうち、どれを使うか</para>
    /// </summary>
    [Serializable]
    public class MachinesDataList
    {
        #region フィールド
        /// <summary>
        /// 選択したデータ番号
        /// </summary>
        private int miSelectedDataNo;
        #endregion

        #region プロパティ
        /// <summary>
        /// 選択したデータ番号(装置のメモリ番号)を取得・設定する。
        /// </summary>
        public int SelectedDataNo
        {
            get { return miSelectedDataNo; }
            set { miSelectedDataNo = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MachinesDataList()
        {
            // Zero until a caller sets another number.
            miSelectedDataNo = 0;
        }
        #endregion
    }
}
