using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Common
{
    /// <summary>
    /// 入力元の種類
    /// </summary>
    public enum E_InFileType
    {
        /// <summary>
        /// 設定
        /// </summary>
        [EnumLabel("Config")]
        Config,

        /// <summary>
        /// テキストファイル
        /// </summary>
        [EnumLabel("TextFile")]
        TextFile,

        /// <summary>
        /// 装置
        /// </summary>
        [EnumLabel("Machine")]
        Machine
    }
}
