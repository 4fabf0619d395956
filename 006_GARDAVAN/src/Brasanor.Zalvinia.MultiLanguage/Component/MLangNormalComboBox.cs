/*
 * A combo box that takes part in the multi-language pass as an IMLangComponent; its one setting,
 * IsFontManagerChange, tells MultiLangTool.CallLoadResourceControl whether to rebuild the
 * control's font from FontManager.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brasanor.Zalvinia.MultiLanguage.Component;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    [ToolboxBitmap(typeof(MLangNormalComboBox), "icons.MLangNormalComboBox.bmp")]
    public class MLangNormalComboBox : Brasanor.Zalvinia.Forms.Component.Control.ComboBoxExZalvinia, IMLangComponent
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
        /// Starts true, so the FontManager font is applied unless this is turned off.
        /// </summary>
        private bool mtFontChange = true;
    }
}
