using Brasanor.Zalvinia.Attributes;
using SupportWareII.SysCond.Exceptions;
using SupportWareII.Machine.STouch550.Setting;
using static SupportWareII.Common.PluginDefine;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Interface.Machine;
using SupportWareII.Common.Manager;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;

namespace SupportWareII.Machine.STouch
{
	/// <summary>
	/// プラグイン(STouch)　　
	/// </summary>
	[Export(typeof(IMachine))]
	public class STouch : IPlugin, IMachine
	{
		/// <summary>プラグイン名</summary>
		private const string PLUGIN_NAME = "Plugin.Machine.STouch";

		/// <summary>プラグイン　ベースファイル名</summary>
		public const string PLUGIN_BASE_FILENAME = "SupportWareII.Machine.STouch";

		/// <summary>プラグイン 設定ファイル名</summary>
		private const string PLUGIN_SETTING_FILENAME = ".Setting.xml";

		/// <summary>Vendor Id</summary>
		private readonly string PLUGIN_VENDOR_ID = SettingManager.GetInstance().AppSettingData.VendorId_STouch;

		/// <summary>Product Id</summary>
		private readonly string PLUGIN_PRODUCT_ID = SettingManager.GetInstance().AppSettingData.ProductId_STouch;

		/// <summary>測定データ情報 格納用(プラグインから上位ソフトへ返す情報を格納)</summary>
		public const string RETURN_MEASURE_DATA = "Measure data";

		/// <summary>機能固有の情報(ID,名前等)  メンバ変数</summary>
		private IMachineInfos moInfos = new Machine.Infos();

		/// <summary>表示パネル情報  メンバ変数</summary>
		private IMachineForms moForms = new STouch550.Machine.Forms();

		/// <summary>測定データ情報  メンバ変数</summary>
		private IMachineMeasData moMeasData = new STouch550.Machine.MeasData();

		/// <summary>測定条件情報  メンバ変数</summary>
		private IMachineMeasCond moMeasCond = new STouch550.Machine.MeasCond();

		/// <summary>テキスト生成  メンバ変数</summary>
		private IMachineCreateText moCreateText = new STouch550.Machine.CreateText();

		/// <summary>レポート設定情報  メンバ変数</summary>
		private IMachineReportSetting moReportSetting = new STouch550.Machine.ReportSetting();

		/// <summary>機種依存の共通設定変数格納</summary>
		private SettingManager moSettingManager;

		#region 公開プロパティ
		/// <summary>
		/// プラグイン名
		/// </summary>
		public string PluginName { get { return PLUGIN_NAME; } }

		/// <summary>
		/// プラグイン バージョン
		/// </summary>
		public Version PluginVersion { get { return Assembly.GetAssembly(this.GetType()).GetName().Version; } }

		/// <summary>
		/// 有効性
		/// </summary>
		public bool Enabled { get; set; }

		/// <summary>
		/// プラグイン　ベンダーID取得
		/// </summary>
		public string VendorId { get { return PLUGIN_VENDOR_ID; } }

		/// <summary>
		/// プラグイン　製品IDを取得
		/// </summary>
		public string ProductId { get { return PLUGIN_PRODUCT_ID; } }

		/// <summary>
		/// プラグイン　マシン機種を取得
		/// </summary>
		public string MachineTypeName
		{
			// The same enum string prefixes the settings folder in GetFolderName, so changing it
			// moves where settings are loaded from and saved to.
			get { return E_SystemType.STouch.ToStringEnum(); }
		}

		/// <summary>
		/// 機能固有の情報(ID,名前等)
		/// </summary>
		public IMachineInfos Infos
		{
			// Each member object is created once per plugin instance and returned as is on every
			// access.
			get { return moInfos; }
		}

		/// <summary>
		/// 表示パネルの情報
		/// </summary>
		public IMachineForms Forms
		{
			get { return moForms; }
		}

		/// <summary>
		/// 測定データ情報
		/// </summary>
		public IMachineMeasData MeasData
		{
			get { return moMeasData; }
		}

		/// <summary>
		/// 測定条件情報
		/// </summary>
		public IMachineMeasCond MeasCond
		{
			get { return moMeasCond; }
		}

		/// <summary>
		/// テキスト生成
		/// </summary>
		public IMachineCreateText CreateText
		{
			get { return moCreateText; }
		}

		/// <summary>
		/// レポート設定情報
		/// </summary>
		public IMachineReportSetting ReportSetting
		{
			get { return moReportSetting; }
		}
		#endregion 公開プロパティ

		#region 公開メソッド
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public STouch() { moSettingManager = SettingManager.GetInstance(); }

		/// <summary>
		/// 保管データディレクトリ名の取得
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <returns>保管データディレクトリ名</returns>
		public static string GetFolderName(ICommDao dao)
		{
			// Settings are kept per connection, in a folder named "<system type>_<unique id>"
			// beside the plugin assembly; for example, id 3 gives "<system type>_3".
			var uniqueId = dao.GetUniqueSettingId();
			// The folder lies under the assembly's own directory, so SaveSetting needs write
			// access there.
			return Path.Combine(
				Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
				E_SystemType.STouch.ToStringEnum() + "_" + uniqueId);
		}

		/// <summary>
		/// 設定情報を読み込む
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <returns>機能固有の設定情報</returns>
		public IMachineSetting LoadSetting(ICommDao dao)
		{
			try
			{
				// Settings are loaded with the STouch550 setting type.
				var setting = new STouch550Setting();
				setting.Load(GetFolderName(dao));

				return setting;
			}
			catch
			{
				// Any failure, including one in GetFolderName or GetUniqueSettingId, becomes
				// E10050, and the original exception is not attached.
				throw new SupportWareErrorException("E10050");
			}
		}

		/// <summary>
		/// 設定情報を保存する
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <param name="oMachineSetting">保存する機能固有の設定情報</param>
		public void SaveSetting(ICommDao dao, IMachineSetting oMachineSetting)
		{
			try
			{
				// A clone is saved, not the instance passed in.
				oMachineSetting.Clone().Save(GetFolderName(dao));
			}
			catch
			{
				// Any failure becomes E10051 without the original exception.
				throw new SupportWareErrorException("E10051");
			}
		}
		#endregion 公開メソッド

	}
}
