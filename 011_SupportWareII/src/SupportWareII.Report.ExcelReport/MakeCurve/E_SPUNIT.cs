namespace SupportWareII.Report.ExcelReport.MakeCurve
{
    /// <summary>
    /// 特性曲線 (負荷曲線・振幅分布曲線) の切断レベルの単位
    /// </summary>
    public enum E_SPUNIT
    {
        /// <summary>相対値</summary>
        RELATIVE,
        /// <summary>絶対値</summary>
        ABSOLUTE,
        /// <summary>平均線基準</summary>
        MEANLINE,
    }
}
