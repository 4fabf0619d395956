using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Common
{
    /// <summary>
    /// 出力ファイル名の種類
    /// </summary>
    public enum E_FileNameType
    {
        /// <summary>
        /// 日時
        /// </summary>
        [EnumLabel("DateTime")]
        DateTime,

        /// <summary>
        /// 連番
        /// </summary>
        [EnumLabel("Continuous")]
        Continuous
    }
}
