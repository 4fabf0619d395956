/*
 * A tab control that joins the multi-language pass and exposes its pages through an
 * MLangTabPageCollection typed for MLangTabPage. The collection is built once in the constructor
 * and bound to this control, so it reads the same pages as TabPages.
 */
using System.CodeDom;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brasanor.Zalvinia.MultiLanguage.Component;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// MLangTabControl
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.TabControl))]
    public class MLangTabControl : System.Windows.Forms.TabControl, IMLangComponent
    {
        private MLangTabPageCollection moCollection;

        public MLangTabControl()
        {
            moCollection = new MLangTabPageCollection(this);
        }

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
        /// Hidden keeps the designer from writing this property into generated code; the pages
        /// themselves still belong to the control.
        /// </summary>
        [Description("Explanation of MLangTabPageCollection")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("MultiLanguage")]
        public MLangTabPageCollection MLangTabPages
        {
            get { return moCollection; }
        }

        private bool mtFontChange = true;
    }
}
