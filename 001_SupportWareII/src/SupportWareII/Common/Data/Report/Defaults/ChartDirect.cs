using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Common.Data.Report.Defaults
{
    /// <summary>
    /// グラフの向き
    /// </summary>
    public enum E_ChartDirect
    {
        /// <summary>
        /// 縦
        /// </summary>
        [EnumLabel("VERTICAL")]
        VERTICAL,

        /// <summary>
        /// 横
        /// </summary>
        [EnumLabel("HORIZONTAL")]
        HORIZONTAL
    }
}
