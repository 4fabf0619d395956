/*
 * Holds process-wide default font settings as static state: three flags saying whether family,
 * style and size are to be applied, and the three values themselves. The values start from
 * Control.DefaultFont when the class is first used, and the flags start as false. Nothing here
 * links a flag to its value or checks input, so callers decide how to combine them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// デフォルトのフォントを保持するクラス
    /// </summary>
    public static class FontManager
    {
        /// <summary>FontFamilyを初期化対象とするか</summary>
        private static bool mtIsChangeFontFamily = false;
        /// <summary>FontStyleを初期化対象とするか</summary>
        private static bool mtIsChangeFontStyle = false;
        /// <summary>FontSizeを初期化対象とするか</summary>
        private static bool mtIsChangeFontSize = false;

        /// <summary>FontFamily</summary>
        private static string msFontFamily = Control.DefaultFont.FontFamily.Name;
        /// <summary>FontStyle</summary>
        private static FontStyle moFontStyle = Control.DefaultFont.Style;
        /// <summary>FontSize</summary>
        private static float miFontSize = Control.DefaultFont.Size;

        /// <summary>
        /// FontFamilyを初期化対象とするか
        /// </summary>
        public static bool IsChangeFontFamily
        {
            // Plain pass-through; setting this does not touch SystemFontFamily.
            get { return mtIsChangeFontFamily; }
            set { mtIsChangeFontFamily = value; }
        }

        /// <summary>
        /// FontStyleを初期化対象とするか
        /// </summary>
        public static bool IsChangeFontStyle
        {
            // Plain pass-through; setting this does not touch SystemFontStyle.
            get { return mtIsChangeFontStyle; }
            set { mtIsChangeFontStyle = value; }
        }

        /// <summary>
        /// FontSizeを初期化対象とするか
        /// </summary>
        public static bool IsChangeFontSize
        {
            // Plain pass-through; setting this does not touch SystemFontSize.
            get { return mtIsChangeFontSize; }
            set { mtIsChangeFontSize = value; }
        }

        /// <summary>
        /// システムフォントファミリー
        /// </summary>
        public static string SystemFontFamily
        {
            // Accepts any string, including one that names no installed font; no check is made
            // here.
            get { return msFontFamily; }
            set { msFontFamily = value; }
        }

        /// <summary>
        /// システムフォントスタイル
        /// </summary>
        public static FontStyle SystemFontStyle
        {
            get { return moFontStyle; }
            set { moFontStyle = value; }
        }

        /// <summary>
        /// システムフォントサイズ
        /// </summary>
        public static float SystemFontSize
        {
            // Accepts any float; zero or negative sizes are stored as given.
            get { return miFontSize; }
            set { miFontSize = value; }
        }
    }
}
