/*
 * Window for adding a connection setting or editing an existing one. The parameterless constructor
 * fills the combo boxes and selects the first connection type; cmbType_SelectionChanged then
 * replaces the edited object with a new, empty setting of that type. The editing constructor first
 * runs that path, then swaps in a deep copy of the existing setting, so the original stays
 * untouched until OK is pressed. On OK the copy replaces the original in SettingManager's list, or
 * is appended when adding, and the whole setting is saved.
 */
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SupportWareII.Windows
{
    using SupportWareII.Common.Dao;
    using SupportWareII.Common.Data.Settings;
    using SupportWareII.Common.Interface;
    using SupportWareII.Common.Manager;
    using SupportWareII.Common.Util;
    using SupportWareII.SysCond.Exceptions;
    using SupportWareII.Windows.Components;
    using SupportWareII.Windows.Components.Converter;
    using SupportWareII.Windows.Validator;

    /// <summary>
    /// 接続設定の詳細画面 (接続の追加・編集)
    /// </summary>
    public partial class ConnectionSettingDetail : MLangWindow
    {
        #region 変数

        /// <summary>
        /// 編集元の接続設定 (追加の場合は null)
        /// </summary>
        private ICommSetting moOriginal;

        /// <summary>
        /// 画面で編集している接続設定
        /// </summary>
        private ICommSetting moSetting;

        #endregion

        #region メソッド

        /// <summary>
        /// Constructor (接続の追加)
        /// </summary>
        public ConnectionSettingDetail()
        {
            InitializeComponent();

            this.cmbMachineType.ItemsSource = MachineManager.GetInstance().GetMachineTypeNameList;
            this.cmbBaudRate.ItemsSource = BaudRateConverter.GetBaudRateList().ToList();
            this.cmbParity.ItemsSource = new Parity[] { Parity.None, Parity.Odd, Parity.Even };
            // Offline connections are not offered, so only real connection types can be created.
            // Items are the TypeText strings that cmbType_SelectionChanged matches on.
            this.cmbType.ItemsSource = CommManager.GetInstance().Daos.Where(o => !(o is OfflineDao)).Select(o => o.TypeText).ToList();
            // Selecting index 0 raises SelectionChanged, which builds the first setting; without
            // it moSetting would stay null until the user picks a type.
            this.cmbType.SelectedIndex = 0;
        }

        /// <summary>
        /// Constructor (接続の編集)
        /// </summary>
        /// <param name="oCommSetting">編集する接続設定</param>
        public ConnectionSettingDetail(ICommSetting oCommSetting) : this()
        {
            this.moOriginal = oCommSetting;
            // Selecting the type first creates a blank setting of that type. The deep copy must be
            // set after it, or the blank object would replace the copy.
            this.cmbType.SelectedItem = oCommSetting.TypeText;
            // The type is locked while editing, because changing it would throw the copied values
            // away.
            this.cmbType.IsEnabled = false;
            // The window edits a copy, so Cancel leaves the stored setting unchanged.
            this.SetSetting((ICommSetting)DeepCopyUtil.DeepCopy((dynamic)oCommSetting));
        }

        /// <summary>
        /// 編集する接続設定を画面に割り当てる
        /// </summary>
        /// <param name="oCommSetting">接続設定</param>
        private void SetSetting(ICommSetting oCommSetting)
        {
            this.DataContext = this.moSetting = oCommSetting;
            // Only the panel that matches the setting's concrete type is shown. A DummySettingData
            // hides both panels.
            this.pnlSerial.Visibility = oCommSetting is SerialSettingData ? Visibility.Visible : Visibility.Collapsed;
            this.pnlWifi.Visibility = oCommSetting is WifiSettingData ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region イベント

        /// <summary>
        /// 接続の種類が選ばれたときの処理: その種類の新しい設定にする
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void cmbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // "COM" and "Wifi" map to their own setting classes. Any other type text becomes a
            // DummySettingData that keeps the text, so it can be selected again when the setting
            // is edited later.
            switch (this.cmbType.SelectedItem as string)
            {
                case "COM":
                    this.SetSetting(new SerialSettingData());
                    break;
                case "Wifi":
                    this.SetSetting(new WifiSettingData());
                    break;
                default:
                    this.SetSetting(new DummySettingData() { TypeText = this.cmbType.SelectedItem as string });
                    break;
            }
        }

        /// <summary>
        /// [OK]ボタンが押されたときの処理: 接続設定を追加または置き換えて保存する
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidationTool.IsValid(this))
            {
                new SupportWareErrorException(ValidationTool.ErrID).ShowMessage();
                return;
            }

            var oCommSettings = SettingManager.GetInstance().CommSettingData;
            // When adding, moOriginal is null, so IndexOf normally returns -1 and the setting is
            // appended. When editing, the copy takes the original's place at the same index.
            int iIndex = oCommSettings.IndexOf(this.moOriginal);
            if (iIndex < 0)
            {
                oCommSettings.Add(this.moSetting);
            }
            else
            {
                oCommSettings[iIndex] = this.moSetting;
            }
            SettingManager.GetInstance().SaveSetting();

            this.Close();
        }

        /// <summary>
        /// [キャンセル]ボタンが押されたときの処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
