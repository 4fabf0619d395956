/*
 * A form whose title bar text comes from a resource key. Setting ResKey stores the key and, at run
 * time, replaces Text with the string ResManager returns; in the designer only the key is stored.
 * The constructor calls InitializeComponent from the partial designer part, which creates the
 * components container that Dispose releases. IsFontManagerChange is a stored flag, true by
 * default, that this class does not read.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// マルチランゲージ対応したフォームです。
    /// </summary>
    public partial class MLangForm : Form, IMLangComponent
    {
        #region private メンバー

        /// <summary>プロパティResKeyのメンバー</summary>
        private string msResKey = string.Empty;

        /// <summary>プロパティIsFontManagerChangeのメンバー</summary>
        private bool mtFontChange = true;
        #endregion private メンバー

        /// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        public MLangForm()
        {
            InitializeComponent();
        }

        #region IMLangComponent メンバー

        /// <summary>
        /// リソースをロードします。
        /// </summary>
        public void LoadResource()
        {
            // Can be called again at any time to re-read the title from the stored key.
            this.Text = ResManager.GetString(ResKey);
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

                // At run time the title changes as soon as the key does. In the designer the title
                // typed there is kept.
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
