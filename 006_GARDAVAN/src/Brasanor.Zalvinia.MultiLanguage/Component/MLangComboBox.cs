/*
 * A combo box filled from a collection of list items bound by their DisplayWord and Value
 * properties. ResKeyList sets up the binding. LoadResource re-reads the item texts from the items
 * while keeping the current selection.
 */
using System.ComponentModel;
using System.Drawing;
using ExZalvinia = Brasanor.Zalvinia.Forms.Component.Control;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// マルチランゲージ対応したコンボボックスです。
    /// </summary>
    [ToolboxBitmap(typeof(MLangComboBox), @"icons.MLangComboBox.bmp")]
    public class MLangComboBox : ExZalvinia.ComboBoxExZalvinia, IMLangComponent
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
            // assigned back after it, so the choice survives the re-read texts. SuspendLayout and
            // ResumeLayout keep the control from laying out in between. With no data source
            // DataManager is null and only the selection is reassigned.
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
        [Description("Display Font Change")]
        [Category("MultiLanguage")]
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
        /// マルチランゲージのリスト用のクラスのリストを元にドロップダウンリストを作成します。
        /// </summary>
        /// <param name="oCollection">マルチランゲージのリスト用のクラスのリスト</param>
        public void ResKeyList(ListControlItemCollection oCollection)
        {
            // Display and value member names are set before DataSource, so the binding uses them
            // when the list is attached. They must match property names on the items.
            DisplayMember = "DisplayWord";
            ValueMember = "Value";
            DataSource = oCollection;
        }

        #endregion
    }
}
