/*
 * Finds the probers that can be reached at startup and keeps them as PhysicalMachine entries in
 * one shared Controller. InitMachines first closes and clears any earlier entries. It then queries
 * WMI for plug-and-play entities of one device class, and for each serial setting tries the ports
 * whose device id holds the plugin's vendor and product ids; non-serial settings are tried
 * directly. GetPhysicalMachine opens each candidate connection and keeps it only when the device
 * reports the configured type name and machine id, leaving that connection open inside the entry.
 * OnProgressUpdate reports progress from 10 up to 100 as settings are processed.
 */
using Brasanor.Zalvinia.Log;
using static SupportWareII.Common.PluginDefine;
using SupportWareII.Common.Dao;
using SupportWareII.Common.Data.Settings;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Text.RegularExpressions;

namespace SupportWareII.Common.Controller
{
    public class Controller
    {
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set on the first GetInstance call; InitMachines and ClearMachines return this shared
        /// instance for chaining.
        /// </summary>
        private static Controller moInstance = null;

        public List<PhysicalMachine> Machines { get; private set; }

        private const string PREFIX_COM = "COM";
        private const string MANAGEMENT_OBJECT_PROPERTY_NAME = "Name";
        /// <summary>
        /// Captures the first "COM" followed by digits, so a Name such as "USB Serial Device
        /// (COM3)" yields "COM3".
        /// </summary>
        private Regex moComPortRegex = new Regex(@"(COM\d+)");

        // Constructor
        private Controller()
        {
            Machines = new List<PhysicalMachine>();
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same one on every later call.
        /// </summary>
        public static Controller GetInstance()
        {
            if (moInstance == null)
            {
                moInstance = new Controller();
            }

            return moInstance;
        }

        /// <summary>
        /// SW起動時に接続できる通信処理から物理プローバーを作成してリストに格納する
        /// </summary>
        public Controller InitMachines()
        {
            // 格納されていた値をクリア
            ClearMachines();

            var oCommSettings = SettingManager.GetInstance().CommSettingData;
            // Each returned object is one Win32_PnPEntity of the device class whose GUID is in the
            // WHERE clause; the list is built once, so every serial setting below scans the same
            // snapshot.
            var oPorts = new ManagementObjectDao()
                .Get("root\\CIMV2", "SELECT * FROM Win32_PnPEntity WHERE ClassGuid=\"{4d36e978-e325-11ce-bfc1-08002be10318}\"")
                .ToList();

            // The 90 points between the starting 10 and the final 100 are split across all
            // settings: with 4 settings each step is floor(22.5) = 22, giving 32, 54 and 76 before
            // the final jump to 100.
            var iAddVal = (int)Math.Floor(90d / oCommSettings.Count);
            var iProgress = 10;
            InvokeProgressUpdate(iProgress);

            moLog.Debug(string.Format("Ports count:{0}", oPorts.Count));

            // シリアルケーブル接続経由のプローバー（またはUSB接続先でもドライバ上シリアルポートとして認識されるプローバー）を取得
            Machines.AddRange(oCommSettings
                .Where(oCommSetting => oCommSetting.TypeText == PREFIX_COM)
                .Select(oCommSetting =>
                {
                    // A serial setting advances progress only when a machine is actually found for
                    // it.
                    var oSetting = oCommSetting as SerialSettingData;
                    // The clone, not the instance CommManager returns, is the one opened and kept
                    // in the resulting entry.
                    var oDao = CommManager.GetInstance().GetDao(oSetting).Clone();
                    var oMachine = MachineManager.GetInstance().GetPluginByMachineTypeName(oSetting.MachineTypeName);

                    foreach (var oPort in oPorts)
                    {
                        var sDeviceId = oPort.ToString();
                        var sPortName = GetComPortName(oPort);

                        moLog.Debug(string.Format("deviceId:{0} portName:{1}", sDeviceId, sPortName));
                        // Entities whose Name holds no COM port are skipped.
                        if (sPortName == null)
                            continue;

                        // プラグイン以外の機種名は探さない
                        if (oMachine != null && sDeviceId.Contains(oMachine.VendorId) && sDeviceId.Contains(oMachine.ProductId))
                        {
                            // The port is written into the setting object itself before
                            // connecting, so when no port succeeds the setting keeps the last port
                            // tried.
                            oSetting.Port = sPortName;

                            // ICommProberに接続できたらICommプローバーのフィールドをプローバーにセットして返す
                            // 接続できなかったらNullを返す
                            var oResult = GetPhysicalMachine(oMachine, oSetting, oDao);
                            if (oResult != null)
                            {
                                InvokeProgressUpdate(iProgress += iAddVal);
                                // The first port that yields a verified machine wins, and the
                                // remaining ports are not tried for this setting.
                                return oResult;
                            }
                        }
                    }

                    // No port matched or connected; the following Where drops this null.
                    return null;
                })
                .Where(o => o != null));

            // ネットワーク接続で見つかったプローバー（IPアドレスベースの機種IDで探す）
            Machines.AddRange(oCommSettings
                .Where(oCommSetting => oCommSetting.TypeText != PREFIX_COM)
                .Select(oCommSetting =>
                {
                    var oDao = CommManager.GetInstance().GetDao(oCommSetting)?.Clone();
                    var oMachine = MachineManager.GetInstance().GetPluginByMachineTypeName(oCommSetting.MachineTypeName);
                    // Unlike the serial branch, progress here advances whether or not the
                    // connection succeeded.
                    var oResult = GetPhysicalMachine(oMachine, oCommSetting, oDao);
                    InvokeProgressUpdate(iProgress += iAddVal);

                    return oResult;
                })
                .Where(o => o != null));

            // When enabled in the app settings, an offline entry with no plugin, no machine
            // setting and an OfflineDao is appended after all real machines.
            if (SettingManager.GetInstance().AppSettingData.IsShowUnconnectedPanel)
            {
                //　オフライン用プローバーを追加
                Machines.Add(new PhysicalMachine(new OfflineSettingData(), null, new OfflineDao(), null, null));
            }

            InvokeProgressUpdate(100);

            return moInstance;
        }

        /// <summary>
        /// Machines内身を全てclearする
        /// </summary>
        public Controller ClearMachines()
        {
            // Each dao is closed before the list is emptied, and a failure on close is swallowed
            // so one bad connection does not stop the others from being released.
            Machines.ForEach(o => { try { o.Dao.Close(); } catch { } });
            Machines.Clear();

            return moInstance;
        }

        /// <summary>
        /// SWIIに見えるとき、SWIIの設定値と同じマシン名と機種名が返ってきたときはPhysicalProberを返す
        /// </summary>
        /// <param name="oMachine"></param>
        /// <param name="oCommSetting"></param>
        /// <param name="oDao"></param>
        /// <returns></returns>
        private PhysicalMachine GetPhysicalMachine(IMachine oMachine, ICommSetting oCommSetting, ICommDao oDao)
        {
            // プラグイン以外の場合は処理を行わない
            if (oMachine == null)
                return null;

            // The type name is checked before the machine id, and only a device that passes both
            // has its JP mode read and its setting loaded and written back; on a mismatch the dao
            // is closed so no unused connection stays open.
            try
            {
                // JPMode を取得
                oDao.Open(oCommSetting);
                string sMachineTypeName = oMachine.Infos.GetSystemTypeName(oDao);
                if (oCommSetting.MachineTypeName != sMachineTypeName)
                {
                    moLog.Debug(string.Format("MachineTypeName:{0} target:{1}", oCommSetting.MachineTypeName, sMachineTypeName));
                    oDao.Close();
                    return null;
                }
                else
                {
                    int id = oMachine.Infos.GetMachineId(oDao);
                    if (oCommSetting.MachineId != id)
                    {
                        moLog.Debug(string.Format("MachineTypeName:{0} target:{1}", oCommSetting.MachineId, id));
                        oDao.Close();
                        return null;
                    }
                }

                E_JPMode? eJPMode = oMachine.Infos.GetJPMode(oDao);
                moLog.Debug(string.Format("oJPMode:{0}", eJPMode.ToString()));

                var oMachineSetting = oMachine.LoadSetting(oDao);
                oMachine.SaveSetting(oDao, oMachineSetting);

                // The dao stays open here and is closed later by ClearMachines.
                return new PhysicalMachine(oCommSetting, oMachine, oDao, oMachineSetting, eJPMode);   // Prober格納処理
            }
            catch (Exception ex)
            {
                // Any failure while opening or checking is logged and becomes null; the close is
                // still attempted and its own exception ignored.
                moLog.Error("GetPhysicalMachine to Failed.", ex); // 接続確認失敗
                try
                {
                    oDao.Close();
                }
                catch (Exception)
                {
                }

                return null;
            }
        }

        /// <summary>
        /// CimV2(プローバーとのCom接続情報)を問合せて該当するポート名を返す。
        /// </summary>
        /// <param name="oManagement"></param>
        /// <returns></returns>
        protected string GetComPortName(ManagementObject oManagement)
        {
            // The WMI Name property is read; a name with no COM match returns null so the caller
            // skips that entity.
            var sName = oManagement.GetPropertyValue(MANAGEMENT_OBJECT_PROPERTY_NAME).ToString();

            if (!moComPortRegex.IsMatch(sName))
            {
                return null;
            }

            return moComPortRegex.Matches(sName)[0].ToString();
        }

        /// <summary>
        /// PhysicalMachine初期化時のプログレスバーハンドラ
        /// </summary>
        public event EventHandler OnProgressUpdate;

        /// <summary>
        /// Emit event of OnProgressUpdate. 
        /// </summary>
        public void InvokeProgressUpdate(int iPersent)
        {
            // The percentage is passed as the sender argument, so handlers must cast sender to
            // int; the EventArgs carry nothing.
            if (OnProgressUpdate != null)
                OnProgressUpdate(iPersent, EventArgs.Empty);
        }

        /// <summary>
        /// 指定したＩＤのプローバーを検索して返す
        /// </summary>
        /// <param name="id">Prober class field 'Id'</param>
        /// <returns></returns>
        public PhysicalMachine GetPhysicalMachineById(string id)
        {
            // Returns null when no entry has the id; SingleOrDefault throws if more than one does.
            return Machines.SingleOrDefault(o => o.Id == id);
        }
    }
}
