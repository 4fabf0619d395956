/*
 * A label that joins the multi-language pass as an IMLangComponent; MultiLangTool reads
 * IsFontManagerChange to decide whether to give it the FontManager font.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    [ToolboxBitmap(typeof(MLangNormalLabel), "icons.MLangNormalLabel.bmp")]
    public class MLangNormalLabel : Brasanor.Zalvinia.Forms.Component.Control.LabelExZalvinia, IMLangComponent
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
        /// Defaults to true, so the label follows FontManager unless a designer clears it.
        /// </summary>
        private bool mtFontChange = true;

    }
}
