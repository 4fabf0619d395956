using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Common
{
    /// <summary>
    /// データフォーマット
    /// </summary>
    public enum E_DataFormat
    {
        /// <summary>
        /// 16進
        /// </summary>
        [EnumResKey("16進", "Res_SP_DataFormat_Hex")]
        [EnumLabel("Hex")]
        Hex,

        /// <summary>
        /// テキスト
        /// </summary>
        [EnumResKey("テキスト", "Res_SP_DataFormat_Text")]
        [EnumLabel("Text")]
        Text,

        /// <summary>
        /// SPC
        /// </summary>
        [EnumResKey("SPC", "Res_SP_DataFormat_Spc")]
        [EnumLabel("SPC")]
        Spc
    }
}
