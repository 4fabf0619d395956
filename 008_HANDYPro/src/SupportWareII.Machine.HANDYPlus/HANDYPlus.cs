/*
 * Exposes the device as an IMachine plugin found through MEF's Export attribute. It supplies the
 * plugin name, the assembly version, and USB vendor and product IDs. The IDs are read from the
 * STouch entries of the application settings when the instance is created. Its info, form,
 * measurement data, condition, text and report parts are fixed objects created with the instance;
 * only the info object is this plugin's own type, and the rest come from the STouch550 plugin.
 * Settings are STouch550Setting objects stored in a folder per connected device, whose path
 * GetFolderName builds from the device's unique setting id.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;

using Brasanor.Zalvinia.Log;
using Brasanor.Zalvinia.MultiLanguage;
using SupportWareII.SysCond.Exceptions;
using SupportWareII.Result.Data.DataMember;
using SupportWareII.Common.Manager;
using SupportWareII.Common.Interface;
using static SupportWareII.Common.PluginDefine;

using SupportWareII.Common.Interface.Machine;
using SupportWareII.Machine.HANDYPlus.Machine;
using SupportWareII.Machine.STouch550.Setting;

using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Machine.HANDYPlus
{
    /// <summary>
    /// HANDYPlusプラグインのメインクラスです
    /// </summary>
    [Export(typeof(IMachine))]
    public class HANDYPlus : IPlugin, IMachine
    {
        #region インスタンス化
        /// <summary>
        /// プラグイン名
        /// </summary>
        private const string PLUGIN_NAME = "Plugin.Machine.HANDYPlus";

        /// <summary>
        /// プラグイン基本ファイル名
        /// </summary>
        public const string PLUGIN_BASE_FILENAME = "SupportWareII.Machine.HANDYPlus";

        /// <summary>
        /// プラグイン設定ファイル名の接尾辞
        /// </summary>
        private const string PLUGIN_SETTING_FILENAME = ".Setting.xml";

        /// <summary>
        /// 測定データの応答データ
        /// </summary>
        public const string RETURN_MEASURE_DATA = "Measure data";
        #endregion

        #region フィールド
        /// <summary>
        /// システム設定管理クラス
        /// </summary>
        private SettingManager moSettingManager;
        #endregion

        /// <summary>
        /// 既定のコンストラクタです。
        /// </summary>
        public HANDYPlus()
        {
            // プラグイン情報
            moSettingManager = SettingManager.GetInstance();
        }


        /// <summary>
        /// プラグインの名前を返します。
        /// </summary>
        public string PluginName
        {
            get { return PLUGIN_NAME; }
        }

        /// <summary>
        /// プラグインのバージョンを返します。
        /// </summary>
        public Version PluginVersion
        {
            // Reads the version of the assembly that defines the runtime type of this instance.
            get { return Assembly.GetAssembly(this.GetType()).GetName().Version; }
        }

        /// <summary>
        /// プラグインが有効かどうか
        /// </summary>
        public bool Enabled { get; set; }

        #region IMachine メンバ

        /// <summary>
        /// USBのベンダーIDを返します。
        /// </summary>
        private readonly string PLUGIN_VENDOR_ID = SettingManager.GetInstance().AppSettingData.VendorId_STouch;
        /// <summary>
        /// The ID is copied once by the field initializer at construction; later changes in the
        /// settings are not seen by this instance.
        /// </summary>
        public string VendorId { get { return PLUGIN_VENDOR_ID; } }

        /// <summary>
        /// USBのプロダクトIDを返します。
        /// </summary>
        private readonly string PLUGIN_PRODUCT_ID = SettingManager.GetInstance().AppSettingData.ProductId_STouch;
        public string ProductId { get { return PLUGIN_PRODUCT_ID; } }

        /// <summary>
        /// 機種名称を返します。
        /// </summary>
        public string MachineTypeName
        {
           // Built from the E_SystemType enum, not from Common.MACHINE_NAME.
           get { return E_SystemType.HANDYPlus.ToStringEnum(); }
        }

        /// <summary>
        /// プラグインの設定の読み込みを行います。
        /// </summary>
        /// <returns>プラグインの設定を返します</returns>
        /// <exception cref="SupportWareErrorException">SupportWareのエラーを通知する場合にスローされます。</exception>
        /// <param name="dao">通信に使用するインスタンスです。</param>
        public IMachineSetting LoadSetting(ICommDao dao)
        {
            try
            {
                // A fresh settings object is created and loaded on every call; nothing is cached
                // on the plugin.
                var settings = new STouch550Setting();
                settings.Load(GetFolderName(dao));
                return settings;
            }
            catch (Exception ex)
            {
                // Any failure while loading becomes E10050, including a failure to get the
                // device's id inside GetFolderName; the caught exception is not passed on.
                throw new SupportWareErrorException("E10050");
            }
        }

        /// <summary>
        /// プラグインの設定の保存を行います。
        /// </summary>
        /// <returns>なし</returns>
        /// <exception cref="SupportWareErrorException">SupportWareのエラーを通知する場合にスローされます。</exception>
        /// <param name="dao">通信に使用するインスタンスです。</param>
        /// <param name="oMachineSetting">保存を行う設定です。</param>
        public void SaveSetting(ICommDao dao, IMachineSetting oMachineSetting)
        {
            try
            {
                // A clone is saved, not oMachineSetting itself; any failure while cloning,
                // building the folder path or saving maps to E10051 below.
                oMachineSetting
                    .Clone()
                    .Save(GetFolderName(dao));
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E10051");
            }
        }
        /// <summary>
        /// プラグインの状態情報を返します
        /// </summary>
        public IMachineInfos Infos => moInfos;

        /// <summary>
        /// プラグインのフォーム情報を返します
        /// </summary>
        public IMachineForms Forms => moForms;

        /// <summary>
        /// プラグインの測定データ情報を返します
        /// </summary>
        public IMachineMeasData MeasData => moMeasData;

        /// <summary>
        /// プラグインの測定条件情報を返します
        /// </summary>
        public IMachineMeasCond MeasCond => moMeasCond;

        /// <summary>
        /// プラグインのテキスト作成情報を返します
        /// </summary>
        public IMachineCreateText CreateText => moCreateText;

        /// <summary>
        /// プラグインのレポート情報を返します
        /// </summary>
        public IMachineReportSetting ReportSetting => moReportSetting;

        #region インスタンス化
        //プラグイン状態情報
        private IMachineInfos moInfos = new Machine.Infos();
        //プラグインフォーム情報
        private IMachineForms moForms = new STouch550.Machine.Forms();
        //プラグイン測定データ情報
        private IMachineMeasData moMeasData = new STouch550.Machine.MeasData();
        //プラグイン測定条件情報
        private IMachineMeasCond moMeasCond = new STouch550.Machine.MeasCond();
        //プラグインテキスト作成情報
        private IMachineCreateText moCreateText = new STouch550.Machine.CreateText();
        //プラグインレポート情報
        private IMachineReportSetting moReportSetting = new STouch550.Machine.ReportSetting();
        #endregion

        #endregion

        #region IPlugin メンバ

        /// <summary>
        /// 設定フォルダパスを取得する
        /// </summary>
        /// <param name="dao">通信インスタンス</param>
        /// <returns>設定フォルダパス</returns>
        public static string GetFolderName(ICommDao dao)
        {
            // The id comes from the connection, so each device gets its own settings folder.
            string uniqueId = dao.GetUniqueSettingId();

            // The folder sits beside this assembly's file; for an id of "123" the result is the
            // assembly's folder joined with "HANDYPlus_123". The prefix is a literal, not
            // PLUGIN_BASE_FILENAME.
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "HANDYPlus_" + uniqueId);
        }
        #endregion
    }
}
