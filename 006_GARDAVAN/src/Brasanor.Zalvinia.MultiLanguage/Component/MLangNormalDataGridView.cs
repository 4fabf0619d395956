/*
 * A data grid that joins the multi-language pass as an IMLangComponent, with IsFontManagerChange
 * deciding whether MultiLangTool swaps in the FontManager font.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Brasanor.Zalvinia.MultiLanguage.Component;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    [ToolboxBitmap(typeof(MLangNormalDataGridView), "icons.MLangNormalDataGridView.bmp")]
    public class MLangNormalDataGridView : Brasanor.Zalvinia.Forms.Component.Control.DataGridViewExZalvinia, IMLangComponent
    {
        /// <summary>
        /// True by default, so the grid follows FontManager unless switched off.
        /// </summary>
        private bool mtFontChange = true;

        public MLangNormalDataGridView()
        {
            // With StandardTab on, the Tab key moves focus to the next control instead of the next
            // cell.
            StandardTab = true;
        }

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
    }
}
