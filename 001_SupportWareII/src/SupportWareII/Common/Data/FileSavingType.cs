namespace SupportWareII.Common.Data
{
    /// <summary>
    /// ファイル保存方法
    /// </summary>
    public enum E_FileSavingType
    {
        /// <summary>
        /// 日時
        /// </summary>
        DateTime,

        /// <summary>
        /// 連番
        /// </summary>
        Numbering
    }
}
