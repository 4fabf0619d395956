/*
 * A tree view whose node texts are refreshed from multi-language nodes: LoadResource walks every
 * top-level node and SetResString recurses through the whole tree, replacing Text with
 * DisplayValue on each node that implements IMLangTreeViewNode.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Brasanor.Zalvinia.MultiLanguage.Component;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    [ToolboxBitmap(typeof(MLangTreeView), "icons.MLangTreeView.bmp")]
    public class MLangTreeView : Brasanor.Zalvinia.Forms.Component.Control.TreeViewExZalvinia, IMLangComponent
    {
        public void LoadResource()
        {
            foreach (TreeNode treeNode in Nodes)
            {
                SetResString(treeNode);
            }
        }

        private bool mtFontChange = true;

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

        private void SetResString(TreeNode treeNode)
        {
            // Children are handled before their parent, and the recursion goes as deep as the
            // tree.
            foreach (TreeNode subNode in treeNode.Nodes)
            {
                SetResString(subNode);
            }

            IMLangTreeViewNode tnMl = treeNode as IMLangTreeViewNode;
            // Nodes of other types keep their Text, but their children are still visited above.
            if (tnMl != null)
            {
                treeNode.Text = tnMl.DisplayValue;
            }
        }
    }
}
