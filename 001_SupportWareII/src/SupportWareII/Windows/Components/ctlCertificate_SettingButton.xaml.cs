/*
 * Hosts the button that opens the inspection certificate settings dialog for the main view model's
 * physical machine.
 */
namespace SupportWareII.Windows.Components
{
    using System.Windows;
    using System.Windows.Controls;
    using SupportWareII.Common.Data;

    /// <summary>
    /// ctlCertificate_SettingButton.xaml の相互作用ロジック
    /// </summary>
    public partial class ctlCertificate_SettingButton : System.Windows.Controls.UserControl
    {
        public ctlCertificate_SettingButton()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 検査成績書設定ボタン押下時
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント初期化に渡されたデータ</param>
        private void MLangIconButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The DataContext must be a MainViewModel, or this cast throws.
            var mainViewModel = (MainViewModel)this.DataContext;
            var oMakeCer = new MakeInspectionCertificate(mainViewModel.PhysicalMachine);

            oMakeCer.ShowDialog();

            // Runs only after the modal dialog closes, so the machine settings are reloaded after
            // any changes made there.
            mainViewModel.PhysicalMachine.LoadMachineSetting();
        }
    }
}
