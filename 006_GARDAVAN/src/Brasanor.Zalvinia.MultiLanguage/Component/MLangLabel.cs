/*
 * A label whose text comes from a resource key. Setting ResKey stores the key and, at run time,
 * sets Text straight away from ResManager. Calling LoadResource again re-reads the text from the
 * stored key. IsFontManagerChange only holds a flag, true by default, that this class never reads.
 */
using System.ComponentModel;
using System.Drawing;
using ExZalvinia = Brasanor.Zalvinia.Forms.Component.Control;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// マルチランゲージ対応したラベルです。
    /// </summary>
    [ToolboxBitmap(typeof(MLangLabel), @"icons.MLangLabel.bmp")]
    public class MLangLabel : ExZalvinia.LabelExZalvinia, IMLangComponent
    {
        #region メンバー

        /// <summary>
        /// Empty until a key is assigned in the designer or in code.
        /// </summary>
        private string msResKey = "";

        /// <summary>プロパティIsFontManagerChangeのメンバー</summary>
        private bool mtFontChange = true;

        #endregion

        #region IMLangComponent メンバー

        /// <summary>
        /// リソースをロードします。
        /// </summary>
        public void LoadResource()
        {
            this.Text = ResManager.GetString(ResKey);
        }

        /// <summary>
        /// リソースのキーを設定、または取得します。
        /// </summary>
        [Category("MultiLanguage")]
        [Description("Display String Key")]
        public string ResKey
        {
            get
            {
                return msResKey;
            }

            set
            {
                msResKey = value;

                // The designer keeps its typed text because the lookup is skipped there. At run
                // time the label follows every key change.
                if (!this.DesignMode)
                {
                    LoadResource();
                }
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
    }
}
