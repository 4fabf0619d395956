/*
 * Exports an IMachine plugin through MEF for the Surfcom Touch 550. It reports a fixed plugin
 * name, a version taken from its assembly, and vendor and product IDs read from SettingManager
 * when the instance is built. It hands out one helper object per instance for infos, forms,
 * measurement data, conditions, text creation and report settings. Settings are kept per
 * connection in a folder beside the plugin assembly, named after the machine type and the
 * connection's unique setting id. Any load or save failure is turned into an error code.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;

using Brasanor.Zalvinia.Attributes;

using SupportWareII.Common;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Interface.Machine;
using SupportWareII.Common.Manager;
using SupportWareII.Machine.STouch550.Machine;
using SupportWareII.Machine.STouch550.Setting;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550 {
    /// <summary>
    /// Surfcom touch(550)用のプラグインです。
    /// </summary>
    [Export(typeof(IMachine))]
    public class STouch550 : IMachine {
    /// <summary>プラグイン名</summary>
        private const string PLUGIN_NAME = "Plugin.Machine.STouch550";
        /// <summary>プラグイン指定情報生成時ファイル名基本部</summary>
        public const string PLUGIN_BASE_FILENAME = "SupportWareII.Machine.STouch550";
        /// <summary>プラグインのベンダーＩＤ</summary>
        private readonly string PLUGIN_VENDOR_ID = SettingManager.GetInstance().AppSettingData.VendorId_STouchS550;
        /// <summary>プラグインの製品ＩＤ</summary>
        private readonly string PLUGIN_PRODUCT_ID = SettingManager.GetInstance().AppSettingData.ProductId_STouchS550;
        /// <summary>プラグイン設定ファイル名</summary>
        private const string PLUGIN_SETTING_FILENAME = ".Setting.xml";
        /// <summary>測定データ返却名</summary>
        public const string RETURN_MEASURE_DATA = "Measure data";
        /// <summary>機器情報</summary>
        private IMachineInfos moInfos = new SupportWareII.Machine.STouch550.Machine.Infos();
        /// <summary>帳票情報</summary>
        private IMachineForms moForms = new SupportWareII.Machine.STouch550.Machine.Forms();
        /// <summary>測定データ情報</summary>
        private IMachineMeasData moMeasData = new SupportWareII.Machine.STouch550.Machine.MeasData();
        /// <summary>測定条件書式情報</summary>
        private IMachineMeasCond moMeasCond = new SupportWareII.Machine.STouch550.Machine.MeasCond();
        /// <summary>Ｔｘｔ生成時情報</summary>
        private IMachineCreateText moCreateText = new SupportWareII.Machine.STouch550.Machine.CreateText();
        /// <summary>レポート仕様情報</summary>
        private IMachineReportSetting moReportSetting = new SupportWareII.Machine.STouch550.Machine.ReportSetting();
        /// <summary>各種設定情報を管理するクラスのインスタンスを格納します</summary>
        private SettingManager moSettingManager = null;
        /// <summary>
        /// 初期化
        /// </summary>
        public STouch550()
        {
            // Field initializers run before this body, so the vendor and product IDs have already
            // been read from SettingManager by this point.
            moSettingManager = SettingManager.GetInstance();
        }

        #region IPluginメンバ

        /// <summary>プラグイン名</summary>
        public string PluginName {
            get { return PLUGIN_NAME; }
        }

        /// <summary>プラグインバージョン</summary>
        public Version PluginVersion    {
            // The version comes from the assembly that holds the runtime type. For a derived type,
            // that is the derived type's assembly.
            get { return Assembly.GetAssembly(this.GetType()).GetName().Version; }
        }

        /// <summary>プラグイン有効フラグ</summary>
        public bool Enabled { get; set; }

        #endregion

        #region IMachineメンバ

        /// <summary>機器ベンダーＩＤ</summary>
        public string VendorId { get { return PLUGIN_VENDOR_ID; } }

        /// <summary>機器製品ＩＤ</summary>
        public string ProductId { get { return PLUGIN_PRODUCT_ID; } }

        /// <summary>装置種別名</summary>
        public string MachineTypeName { get { return PluginDefine.E_SystemType.STouch550.ToStringEnum(); } }

        /// <summary>機種情報</summary>
        public IMachineInfos Infos { get { return moInfos; } }

        /// <summary>帳票情報</summary>
        public IMachineForms Forms { get { return moForms; } }

        /// <summary>測定データ情報</summary>
        public IMachineMeasData MeasData { get { return moMeasData; } }

        /// <summary>測定条件書式情報</summary>
        public IMachineMeasCond MeasCond { get { return moMeasCond; } }

        /// <summary>Ｔｘｔ生成時情報</summary>
        public IMachineCreateText CreateText { get { return moCreateText; } }

        /// <summary>レポート仕様情報</summary>
        public IMachineReportSetting ReportSetting { get { return moReportSetting; } }
        #endregion


        /// <summary>
        /// Builds an STouch550Setting and loads it from the folder that GetFolderName gives for
        /// this connection. Any exception, including one from GetFolderName, becomes E10050, and
        /// the original is not attached.
        /// </summary>
        [SuppressMessage("Microsoft.Design","CA1031:DoNotCatchGeneralExceptionTypes", Justification = "No process.")]
        public IMachineSetting LoadSetting(ICommDao dao)
        {
            try
            {
                var oSetting = new STouch550Setting();
                oSetting.Load(GetFolderName(dao));
                return oSetting;
            }
            catch
            {
                throw new SupportWareErrorException("E10050");
            }
        }

        /// <summary>
        /// Save is called on the object returned by Clone, not on the argument itself. Any failure,
        /// including a null argument, becomes E10051 without the original exception.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "No process.")]
        public void SaveSetting(ICommDao dao, IMachineSetting oMachineSetting)
        {
            try
            {
                oMachineSetting.Clone().Save(GetFolderName(dao));
            }
            catch
            {
                throw new SupportWareErrorException("E10051");
            }
        }

        /// <summary>
        /// Joins the executing assembly's directory with the machine type name, an underscore and
        /// the connection's unique setting id. An id of "A1" gives "&lt;plugin dir&gt;/&lt;type
        /// name&gt;_A1". LoadSetting and SaveSetting therefore use the same folder for the same
        /// connection.
        /// </summary>
        public static string GetFolderName(ICommDao dao)
        {
            var sUniqueId = dao.GetUniqueSettingId();
            var sDirName = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            return Path.Combine(sDirName, PluginDefine.E_SystemType.STouch550.ToStringEnum() + "_" + sUniqueId);
        }

    }


}
