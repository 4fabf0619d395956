/*
 * A drop-down-list combo box that fills itself from an enum type, showing each member's resource
 * text and giving the boxed enum value as SelectedValue. InitData binds the list built by
 * EnumInfo.GetList. LoadResource re-reads the texts while keeping the selection. Both set
 * mtEventStop around the assignments that change the selection, and InitData does nothing while it
 * is set, so a call made from a selection handler during those assignments does not rebind the
 * list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brasanor.Zalvinia.MultiLanguage.Component.EnumTool;
using ExZalvinia = Brasanor.Zalvinia.Forms.Component.Control;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// マルチランゲージ対応したコンボボックスです。Enum指定でリストを作成します。<para />
    /// DropDownStyleはDropDownListに設定されています。
    /// </summary>
    [ToolboxBitmap(typeof(MLangEnumComboBox), @"icons.MLangComboBox.bmp")]
    public class MLangEnumComboBox : ExZalvinia.ComboBoxExZalvinia, IMLangComponent
    {
        /// <summary>クラスの新しいインスタンスを初期化します。</summary>
        public MLangEnumComboBox()
        {
            // Set in the constructor so only listed members can be picked and no free text can be
            // typed.
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        #region IMLanguageComponent メンバ

        /// <summary>
        /// リソースをロードします。
        /// </summary>
        public void LoadResource()
        {
            if (Items.Count > 0)
            {
                SuspendLayout();
                // The selected value is the boxed enum member. It is saved before the re-read and
                // assigned back afterwards so the same member stays selected.
                object val = SelectedValue;
                DataManager?.Refresh();

                // イベント処理を止める
                mtEventStop = true;

                // Reassigning the value can raise selection events; because mtEventStop is true
                // here, an InitData call from those handlers returns without rebinding.
                SelectedValue = val;

                // イベント処理
                mtEventStop = false;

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

        #region 継承

        /// <summary>
        /// ドロップダウンスタイルを設定します。
        /// </summary>
        /// <value>
        /// ドロップダウンスタイル (既定 : <see cref="ComboBoxStyle.DropDownList"/>)<para/>
        /// 既定値は<see cref="ComboBoxStyle.DropDownList"/>です。
        /// </value>
        [Browsable(false)]
        public new ComboBoxStyle DropDownStyle
        {
            // Hidden from the property grid by Browsable(false), so designers see no style option;
            // code can still set it through this property.
            get
            {
                return base.DropDownStyle;
            }
            set
            {
                base.DropDownStyle = value;
            }
        }

        #endregion

        /// <summary>
        /// データを初期化します。
        /// </summary>
        /// <param name="oEnum">Enumの型</param>
        public void InitData(Type oEnum)
        {
            // Calls made while the flag is set, for example from a handler running during a rebind
            // or a LoadResource re-read, are ignored.
            if (!mtEventStop)
            {
                DisplayMember = "DisplayWord";
                ValueMember = "Value";

                // イベント処理を止める
                mtEventStop = true;

                // A null or non-enum type makes GetList throw, before DataSource is assigned.
                // Assigning DataSource can raise selection events, which run while the flag is
                // set.
                DataSource = EnumInfo.GetList(oEnum);

                // イベント処理
                mtEventStop = false;
            }
        }

        #region private 宣言

        /// <summary>
        /// Shared by InitData and LoadResource to suppress nested InitData calls during their own
        /// assignments; starts false.
        /// </summary>
        private bool mtEventStop;

        private bool mtFontChange = true;
        #endregion private 宣言
    }
}
