using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Common
{
    /// <summary>
    /// 出力ファイルの種類
    /// </summary>
    public enum E_FileType
    {
        /// <summary>
        /// 標準
        /// </summary>
        [EnumLabel("Standard")]
        Standard,

        /// <summary>
        /// 形状のみ
        /// </summary>
        [EnumLabel("ProfileOnly")]
        ProfileOnly
    }
}
