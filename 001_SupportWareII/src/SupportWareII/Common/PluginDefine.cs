using Brasanor.Zalvinia.MultiLanguage;
using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Common
{
    /// <summary>
    /// プラグイン定義プロパティクラス
    /// </summary>
	public class PluginDefine
    {
        /// <summary>
        /// システムタイプ（enum）
        /// </summary>
        public enum E_SystemType
        {
            /// <summary>STouch</summary>
            [EnumLabel("S-TOUCH")]
            STouch,
            /// <summary>STouch550</summary>
            [EnumLabel("S-TOUCH(550)")]
            STouch550,
            /// <summary>HandyPlus</summary>
            [EnumLabel("HANDYSURF+")]
            HANDYPlus,
        }

        /// <summary>
        /// Judge post processing mode
        /// </summary>
        public enum E_JPMode
        {
            /// <summary>
            /// CZ Judge post processing mode
            /// </summary>
            CZ,
            /// <summary>
            /// HANDYSURF/RESENST Judge post processing mode
            /// </summary>
            BRASANOR,
            /// <summary>
            /// Judge post processing mode
            /// </summary>
            BRASANOR_J,
        }

        /// <summary>
        /// プラグインの通信種別文字列
        /// </summary>
        public const string PLUGIN_COMM_TYPE_TEXT_COM = "COM";
        /// <summary>
        /// プラグインの通信種別文字列
        /// </summary>
        public const string PLUGIN_COMM_TYPE_TEXT_WIFI = "Wifi";
        /// <summary>
        /// プラグインの通信種別文字列
        /// </summary>
        public const string PLUGIN_COMM_TYPE_TEXT_OFFLINE = "Offline";
        /// <summary>
        /// プラグインの名前
        /// </summary>
        public const string KEY_PLUGIN_NAME = "PluginName";

    }
}
