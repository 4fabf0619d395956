/*
 * A list box filled from a collection of list items bound by their DisplayWord and Value
 * properties. ResKeyList attaches the collection. LoadResource re-reads the item texts from the
 * bound items while keeping the current selection.
 */
using System.ComponentModel;
using System.Drawing;
using ExZalvinia = Brasanor.Zalvinia.Forms.Component.Control;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// マルチランゲージ対応したテキストリストです。
    /// </summary>
    [ToolboxBitmap(typeof(MLangListBox), @"icons.MLangListBox.bmp")]
    public class MLangListBox : ExZalvinia.ListBoxExZalvinia, IMLangComponent
    {
        /// <summary>プロパティIsFontManagerChangeのメンバー</summary>
        private bool mtFontChange = true;

        #region IMLanguageComponent メンバ

        /// <summary>
        /// リソースをロードします。
        /// </summary>
        public void LoadResource()
        {
            // An empty list has nothing to re-read. The selected value is saved before Refresh and
            // reassigned after it so the same item stays selected. Layout is suspended meanwhile.
            // With no data source DataManager is null and only the selection is reassigned.
            if (Items.Count > 0)
            {
                SuspendLayout();
                object val = SelectedValue;
                DataManager?.Refresh();
                SelectedValue = val;
                ResumeLayout(true);
            }
        }

        /// <summary>
        /// フォントの変更を行うかどうかを設定、または取得します。
        /// </summary>
        /// <value>
        /// フォント設定 (既定 : <c>true</c>)<para />
        /// 既定値は<b>true</b>です。
        /// </value>
        [Category("MultiLanguage")]
        [Description("Display Font Change")]
        public bool IsFontManagerChange
        {
            get
            {
                return mtFontChange;
            }

            set
            {
                mtFontChange = value;
            }
        }

        #endregion

        #region IMLanguageListComponent メンバ

        /// <summary>
        /// マルチランゲージのリスト用のクラスのリストを元にリストを作成します。
        /// </summary>
        /// <param name="oCollection">マルチランゲージのリスト用のクラスのリスト</param>
        public void ResKeyList(ListControlItemCollection oCollection)
        {
            // The member names are set before DataSource so the binding uses them when the list is
            // attached. They must match property names on the items.
            DisplayMember = "DisplayWord";
            ValueMember = "Value";
            DataSource = oCollection;
        }

        #endregion
    }
}
