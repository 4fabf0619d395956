using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Common.Data.Report
{
    /// <summary>
    /// グラフの縮尺
    /// </summary>
    public enum E_GraphScale
    {
        /// <summary>
        /// 装置内のデフォルト値
        /// </summary>
        Default,

        /// <summary>
        /// セッティングの値
        /// </summary>
        SettingValue
    }

    /// <summary>
    /// Report sections that can be output; each member's resource key supplies its display text,
    /// with the Japanese label alongside.
    /// </summary>
    public enum E_OutputItems
    {
        /// <summary>
        /// 検査成績書情報
        /// </summary>
        [EnumResKey("検査成績書情報", "Res_Certificate_Infomation")]
        CertificateInfo,

        /// <summary>
        /// 測定条件
        /// </summary>
        [EnumResKey("測定条件", "Res_MeasurementConditionChange")]
        MeasCondition,

        /// <summary>
        /// 測定結果
        /// </summary>
        [EnumResKey("測定結果", "Res_MeasurementResult")]
        MeasResult
    }
}
