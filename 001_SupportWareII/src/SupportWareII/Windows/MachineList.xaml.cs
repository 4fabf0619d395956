/*
 * Main window that lists the machines found at start-up, with one panel per machine. ShowMachines
 * rebuilds every panel from Controller's machine list, each bound to its own MainViewModel.
 * Clicking a panel opens that machine's Main dialog. An offline panel first loads the plugin and
 * settings for the machine type chosen in its combo box. After the connection settings dialog
 * closes, the Splash dialog searches for machines again and the panels are rebuilt.
 */
using System;
using System.Windows;

namespace SupportWareII.Windows
{
    using SupportWareII.Common.Controller;
    using SupportWareII.Common.Manager;
    using SupportWareII.SysCond.Exceptions;
    using SupportWareII.Windows.Components;

    /// <summary>
    /// 装置一覧画面 (メインウィンドウ)
    /// 起動時に見つかった装置を並べ、選んだ装置の Main 画面を開く
    /// </summary>
    public partial class MachineList : MLangWindow
    {
        #region メソッド

        /// <summary>
        /// Constructor
        /// </summary>
        public MachineList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 見つかった装置をパネルで並べる
        /// </summary>
        private void ShowMachines()
        {
            // Clearing first stops panels from piling up when the list is rebuilt after the
            // connection settings change.
            this.pnlMachines.Children.Clear();
            foreach (PhysicalMachine oMachine in Controller.GetInstance().Machines)
            {
                MainViewModel oModel = new MainViewModel(oMachine);
                ctlCommon_MachinePanel oPanel = new ctlCommon_MachinePanel();
                oPanel.DataContext = oModel;

                // オフラインパネルは機種を選んで開く
                oPanel.cmbMachineType.ItemsSource = MachineManager.GetInstance().GetMachineTypeNameList;
                // Only offline panels show the machine type combo, because an online machine
                // already has its own plugin.
                oPanel.cmbMachineType.Visibility = oModel.IsOnline ? Visibility.Collapsed : Visibility.Visible;
                oPanel.cmbMachineType.SelectedIndex = 0;

                oPanel.Click += new EventHandler<EventArgs>(MachinePanel_Click);
                this.pnlMachines.Children.Add(oPanel);
            }
        }
        #endregion

        #region イベント

        /// <summary>
        /// 画面表示時 (スプラッシュで装置を探した後)
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void MachineList_Loaded(object sender, RoutedEventArgs e)
        {
            this.ShowMachines();
        }

        /// <summary>
        /// 装置パネルが押されたときの処理: その装置の Main 画面を開く
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void MachinePanel_Click(object sender, EventArgs e)
        {
            ctlCommon_MachinePanel oPanel = (ctlCommon_MachinePanel)sender;
            MainViewModel oModel = (MainViewModel)oPanel.DataContext;
            try
            {
                // For an online panel, the model opens as it is.
                if (!oModel.IsOnline)
                {
                    // オフライン: 選んだ機種のプラグインと設定を使う
                    var oMachine = MachineManager.GetInstance().GetPluginByMachineTypeName(oPanel.cmbMachineType.SelectedItem as string);
                    if (oMachine == null)
                    {
                        // If no plugin matches the chosen type name, nothing opens and no message
                        // is shown.
                        return;
                    }
                    // The plugin must be set before the setting is loaded. ChangeMachineSetting
                    // must come after that, because the model keeps the MachineSetting it read in
                    // its constructor.
                    oModel.PhysicalMachine.SetMachine(oMachine).LoadMachineSetting();
                    oModel.ChangeMachineSetting();
                }

                Main oMain = new Main().SetModel(oModel);
                oMain.Owner = this;
                // Modal, so MachineList waits here until Main closes.
                oMain.ShowDialog();
            }
            catch (SupportWareErrorException exception)
            {
                exception.ShowMessage();
            }
        }

        /// <summary>
        /// [接続設定]ボタンが押されたときの処理: 設定の後、装置を探し直す
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnConnectionSetting_Click(object sender, RoutedEventArgs e)
        {
            ConnectionSetting oSetting = new ConnectionSetting();
            oSetting.Owner = this;
            oSetting.ShowDialog();

            // The Splash dialog is modal, so the machine search finishes before the panels are
            // rebuilt from its results.
            new Splash().ShowDialog();
            this.ShowMachines();
        }
        #endregion
    }
}
