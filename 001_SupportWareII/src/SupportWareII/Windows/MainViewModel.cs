/*
 * View model for one machine's panel and Main window. It wraps a PhysicalMachine and exposes its
 * Dao, plugin, settings, connection state and battery information for binding. IsOpen, BatteryInfo
 * and MachineSetting are copies, not live values: they change only when UpdateConnectionPanel,
 * ChangeConnectionPanel or ChangeMachineSetting is called, and each of those raises
 * PropertyChanged for the property it updates.
 */
using System.ComponentModel;
using System.Drawing;

using SupportWareII.Common.Controller;
using SupportWareII.Common.Dao;
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Interface;

namespace SupportWareII.Windows
{
    /// <summary>
    /// Main画面 (装置一台分) のビューモデル
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged
    {
        #region Field
        /// <summary>
        /// 表示中の装置
        /// </summary>
        public PhysicalMachine PhysicalMachine { get; private set; }

        /// <summary>
        /// 装置の通信
        /// </summary>
        public ICommDao Dao { get { return this.PhysicalMachine.Dao; } }

        /// <summary>
        /// 装置プラグイン
        /// </summary>
        public IMachine Machine { get { return this.PhysicalMachine.Machine; } }

        /// <summary>
        /// 装置の設定
        /// </summary>
        public IMachineSetting MachineSetting { get; private set; }

        /// <summary>
        /// 接続できる装置か (オフラインパネルは false)
        /// </summary>
        public bool IsOnline { get { return !(this.Dao is OfflineDao); } }

        /// <summary>
        /// 接続中か (接続アイコン)
        /// </summary>
        public bool IsOpen { get; private set; }

        /// <summary>
        /// バッテリー情報 (バッテリーアイコン)
        /// </summary>
        public BatteryInfo BatteryInfo { get; private set; }

        /// <summary>
        /// 装置の画像
        /// </summary>
        public Bitmap MachineImage { get { return this.Machine == null ? null : this.Machine.Infos.GetImage(); } }

        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="oPhysicalMachine">表示する装置</param>
        public MainViewModel(PhysicalMachine oPhysicalMachine)
        {
            this.PhysicalMachine = oPhysicalMachine;
            this.MachineSetting = oPhysicalMachine.MachineSetting;
            // Taken once here, so it shows the Dao's state at construction until
            // ChangeConnectionPanel reads it again.
            this.IsOpen = oPhysicalMachine.Dao.IsOpen;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 接続パネルの更新。接続中は装置からバッテリー情報を読む (通信エラーは呼び出し元へ)
        /// </summary>
        /// <param name="tIsOpen">接続中か</param>
        public void UpdateConnectionPanel(bool tIsOpen)
        {
            // A connected machine is asked for its battery state through the Dao. A closed
            // connection uses the plugin's disconnected value instead, with no communication.
            this.BatteryInfo = tIsOpen ? this.Machine.Infos.GetBatteryInfo(this.Dao) : this.Machine.Infos.GetBatteryInfoDisconnect();
            this.OnPropertyChanged("BatteryInfo");
            // Runs after the battery update, so the connection icon is refreshed in the same call.
            this.ChangeConnectionPanel();
        }

        /// <summary>
        /// 接続パネルを通信の接続状態に合わせる
        /// </summary>
        public void ChangeConnectionPanel()
        {
            // Reads the live state of the Dao, which is the only place IsOpen is refreshed after
            // construction.
            this.IsOpen = this.Dao.IsOpen;
            this.OnPropertyChanged("IsOpen");
        }

        /// <summary>
        /// 読み直した装置設定を取り込む
        /// </summary>
        public void ChangeMachineSetting()
        {
            // Must be called after PhysicalMachine reloads its setting. Otherwise bindings keep
            // the object that was copied in the constructor.
            this.MachineSetting = this.PhysicalMachine.MachineSetting;
            this.OnPropertyChanged("MachineSetting");
        }

        /// <summary>
        /// プロパティ変更を通知する
        /// </summary>
        /// <param name="sName">プロパティ名</param>
        private void OnPropertyChanged(string sName)
        {
            // Raised only when something has subscribed.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(sName));
            }
        }
        #endregion
    }
}
