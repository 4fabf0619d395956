/*
 * Shows the application logo defined in its markup; the code-behind only loads that markup.
 */
namespace SupportWareII.Windows.Components
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents.Serialization;
    using SupportWareII.Common.Data;
    using SupportWareII.Common.Interface;
    using SupportWareII.Common.Controller;
    using SupportWareII.Result.Data.DataMember;
    using Brasanor.Zalvinia.MultiLanguage;
    using SupportWareII.SysCond;
    using SupportWareII.Windows;

    /// <summary>
    /// ctlCommon_AppLogo.xaml の相互作用ロジック
    /// </summary>
    public partial class ctlCommon_AppLogo : System.Windows.Controls.UserControl
    {
        // ------------------------------------------------------------------------------
        #region コンストラクタ
        // ------------------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ctlCommon_AppLogo()
        {
            // Without this call the XAML content would not be created, and the control would
            // render empty.
            this.InitializeComponent();
        }
        #endregion
    }
}
