/*
 * A TabPageCollection bound to its owning TabControl that presents its pages as MLangTabPage and
 * carries the multi-language font flag.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Brasanor.Zalvinia.MultiLanguage.Component;


namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    [ToolboxBitmap(typeof(System.Windows.Forms.TabControl.TabPageCollection))]
    public class MLangTabPageCollection : System.Windows.Forms.TabControl.TabPageCollection, IMLangComponent
    {
        /// <summary>
        /// The base collection reads and writes the owner's own pages, so this object holds no list
        /// of its own.
        /// </summary>
        public MLangTabPageCollection(System.Windows.Forms.TabControl owner)
            : base(owner)
        {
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
        /// Hides the base indexer for callers typed as this collection; reading a page that is a
        /// plain TabPage throws InvalidCastException, and the setter passes the page straight to
        /// the base.
        /// </summary>
        public new MLangTabPage this[int index]
        {
            get
            {
                return (MLangTabPage)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
        public void AddRange(MLangTabPage[] oTabPages)
        {
        }
        public void Add(MLangTabPage value)
        {
        }
        public void Insert(int Index, MLangTabPage mLangTabPage)
        {
        }
        private bool mtFontChange = true;
    }
}
