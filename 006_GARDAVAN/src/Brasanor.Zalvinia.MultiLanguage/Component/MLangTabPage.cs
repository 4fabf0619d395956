/*
 * WinForms tab page whose caption comes from a resource key. Setting ResKey at run time looks up
 * the text for the current language immediately, and LoadResource can be called again to refresh
 * it after the language changes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// マルチランゲージ対応したタブページです。
    /// </summary>
    [ToolboxBitmap(typeof(TabPage))]
    public class MLangTabPage : TabPage, IMLangComponent
    {
        #region メンバー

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
            // The caption is replaced by whatever ResManager returns for the key, including its
            // result for an unknown key.
            Text = ResManager.GetString(ResKey);
        }

        /// <summary>
        /// リソースのキーを設定、または取得します。
        /// </summary>
        [Description("Display String Key")]
        [Category("MultiLanguage")]
        public string ResKey
        {
            get { return msResKey; }
            set
            {
                msResKey = value;

                // In the designer the lookup is skipped, so the page's Text stays as it is.
                if (!this.DesignMode)
                {
                    this.LoadResource();
                }
            }
        }

        /// <summary>
        /// フォントの変更を行うかどうかを設定、または取得します。
        /// </summary>
        [Category("MultiLanguage")]
        [Description("Display Font Change")]
        public bool IsFontManagerChange
        {
            get { return mtFontChange; }
            // Only stored here; this class never reads the flag.
            set { mtFontChange = value; }
        }

        #endregion
    }
}
