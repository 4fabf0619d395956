/*
 * A button whose caption comes from a resource key. Setting ResKey stores the key and, outside the
 * designer, replaces Text at once with the string ResManager returns. LoadResource can be called
 * again to re-read the caption from the stored key. IsFontManagerChange only stores a flag, true
 * by default; nothing in this class acts on it.
 */
using System.ComponentModel;
using System.Drawing;
using ExZalvinia = Brasanor.Zalvinia.Forms.Component.Control;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// マルチランゲージ対応したボタンです。
    /// </summary>
    [ToolboxBitmap(typeof(MLangButton), @"icons.MLangButton.bmp")]
    public class MLangButton : ExZalvinia.ButtonExZalvinia, IMLangComponent
    {
        #region メンバー

        /// <summary>
        /// Starts empty, so the key has a value before the designer or caller assigns one.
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
            Text = ResManager.GetString(ResKey);
        }

        /// <summary>
        /// リソースのキーを設定、または取得します。
        /// </summary>
        [Description("Display String Key")]
        [Category("MultiLanguage")]
        public string ResKey
        {
            get
            {
                return msResKey;
            }

            set
            {
                msResKey = value;

                // In design mode only the key is stored, so the Text entered in the designer is
                // kept. At run time the caption changes as soon as the key does.
                if (!this.DesignMode)
                {
                    this.LoadResource();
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
    }
}
