/*
 * A check box that takes part in the multi-language component contract without using resources.
 * LoadResource does nothing, so its text stays as set in the designer or code. IsFontManagerChange
 * only stores a flag that defaults to true.
 */
using System.ComponentModel;
using System.Drawing;
using ExZalvinia = Brasanor.Zalvinia.Forms.Component.Control;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// マルチランゲージ対応したチェックボックスです。
    /// </summary>
    [ToolboxBitmap(typeof(MLangNormalCheckBox), @"icons.MLangNormalCheckBox.bmp")]
    public class MLangNormalCheckBox : ExZalvinia.CheckBoxExZalvinia, IMLangComponent
    {
        /// <summary>プロパティIsFontManagerChangeのメンバー</summary>
        private bool mtFontChange = true;

        #region IMLangComponent メンバー

        /// <summary>
        /// リソースをロードします。
        /// </summary>
        public void LoadResource()
        {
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
            // Returns the stored flag; nothing in this class reads it.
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
    }
}
