/*
 * Edits the list of communication settings held by SettingManager. The constructor reloads
 * settings and binds the window to CommSettingData, which the grid dgConnectionSetting displays.
 * Config edits the selected entry and Add creates one, each in a modal ConnectionSettingDetail.
 * After the dialog closes, the grid is refreshed so it shows the result. OK only closes the
 * window.
 */
using System.Windows;
using System.Windows.Controls;

namespace SupportWareII.Windows
{
    using SupportWareII.Common.Interface;
    using SupportWareII.Common.Manager;
    using SupportWareII.Windows.Components;

    /// <summary>
    /// 接続設定画面
    /// </summary>
    public partial class ConnectionSetting : MLangWindow
    {
        #region メソッド

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectionSetting()
        {
            InitializeComponent();

            // Settings are reloaded before binding, so the grid shows what LoadSetting produces
            // rather than earlier in-memory state.
            Common.Manager.SettingManager.GetInstance().LoadSetting();
            this.DataContext = Common.Manager.SettingManager.GetInstance().CommSettingData;
        }

        /// <summary>
        /// [Config]ボタンが押されたときの処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void SettingButton_Click(object sender, RoutedEventArgs e)
        {

            // With no row selected, Config does nothing.
            if (dgConnectionSetting.SelectedItem == null)
            {
                return;
            }

            var setting = dgConnectionSetting.SelectedItem as ICommSetting;
            setting.GetHashCode();

            // The selected setting object itself is handed to the detail dialog, which is shown
            // modally.
            var detail = new ConnectionSettingDetail(setting);
            detail.ShowDialog();

            // Refresh makes the grid re-read the bound items, so edits made in the dialog become
            // visible.
            dgConnectionSetting.Items.Refresh();
        }

        /// <summary>
        /// [Add]ボタンが押されたときの処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            // The parameterless detail dialog has no existing setting to edit.
            var detail = new ConnectionSettingDetail();
            detail.ShowDialog();

            dgConnectionSetting.Items.Refresh();
        }

        /// <summary>
        /// [OK]ボタンが押されたときの処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // This handler only closes the window and writes no settings itself.
            this.Close();
        }
        #endregion
    }
}
