/*
 * A radio button built on the plain RadioButton that joins the multi-language pass only for font
 * handling: it sets no text from resources, and IsFontManagerChange tells MultiLangTool whether to
 * apply the FontManager font.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brasanor.Zalvinia.MultiLanguage.Component;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    [ToolboxBitmap(typeof(MLangNormalRadioButton), "icons.MLangNormalRadioButton.bmp")]
    public class MLangNormalRadioButton : RadioButton, IMLangComponent
    {
        public void LoadResource()
        {
        }

        [Category("MultiLanguage")]
        [Description("Display Font Change")]
        public bool IsFontManagerChange
        {
            get { return mtFontChange; }
            set
            {
                mtFontChange = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        private bool mtFontChange = true;
    }
}
