/*
 * A list box registered in the multi-language pass through IMLangComponent, whose
 * IsFontManagerChange flag lets MultiLangTool replace its font family, size or style with the
 * FontManager values.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Brasanor.Zalvinia.MultiLanguage.Component;
namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    [ToolboxBitmap(typeof(MLangNormalListBox), "icons.MLangNormalListBox.bmp")]
    public class MLangNormalListBox : Brasanor.Zalvinia.Forms.Component.Control.ListBoxExZalvinia, IMLangComponent
    {
        public void LoadResource()
        {

        }

        [Description("Display Font Change")]
        [Category("MultiLanguage")]
        public bool IsFontManagerChange
        {
            get { return mtFontChange; }
            set
            {
                mtFontChange = value;
            }
        }
        /// <summary>
        /// True unless changed, so by default the list box takes the FontManager font.
        /// </summary>
        private bool mtFontChange = true;
    }
}
