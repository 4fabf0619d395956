using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Common
{
    /// <summary>
    /// グラフ縮尺の種類
    /// </summary>
    public enum E_GraphScaleType
    {
        /// <summary>
        /// 最大
        /// </summary>
        [EnumLabel("Max")]
        Max,

        /// <summary>
        /// 指定値
        /// </summary>
        [EnumLabel("Value")]
        Value
    }
}
