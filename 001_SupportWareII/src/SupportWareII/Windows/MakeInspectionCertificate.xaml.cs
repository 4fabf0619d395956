/*
 * Lets the user edit a copy of the machine's certificate settings and produce an inspection
 * certificate report, either from a text file or from data read from the machine. InitData stores
 * the machine, DAO and setting, then clones the setting and binds its CertificateSetting to the
 * window. The apply and make buttons both run PageValidation and then SaveSetting, which copies
 * the output-curve choices into the clone and persists it. Making a certificate then builds report
 * operations according to InFileType and runs them inside a WaitDialog. The selection handlers
 * load measurement data into ctlOutputItems and refresh which curves are enabled for the chosen
 * template.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Collections.Generic;
using Brasanor.Zalvinia.Log;
using SupportWareII.Common;
using SupportWareII.SysCond.Exceptions;
using Brasanor.Zalvinia.MultiLanguage;
using SupportWareII.Windows.Components;
using SupportWareII.Common.Controller;
using SupportWareII.Common.Dialogs;
using SupportWareII.Common.Interface;
using SupportWareII.Result.Data.DataMember;
using Brasanor.Zalvinia.MultiLanguage.Component;
using SupportWareII.Common.Manager;
using SupportWareII.Common.Data.Report;

namespace SupportWareII.Windows
{
	/// <summary>
	/// 検査証明書作成画面:MLangWindowの派生クラス
	/// </summary>
	public partial class MakeInspectionCertificate : MLangEditWindow
	{
		/// <summary>
		/// Read from the unedited MachineSetting in InitData; it fills the template combo box and
		/// is applied to the edited clone just before a certificate is built.
		/// </summary>
		private ReportSettings moReportSettings;

		private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private PhysicalMachine PhysicalMachine { get; set; }
		private IMachine Machine { get; set; }
		private ICommDao Dao { get; set; }
		/// <summary>
		/// Holds the setting as passed in; all edits go to moMachineSetting instead.
		/// </summary>
		private IMachineSetting MachineSetting { get; set; }

		/// <summary>
		/// The edited clone, bound as DataContext through its CertificateSetting and persisted by
		/// SaveSetting.
		/// </summary>
		private IMachineSetting moMachineSetting;

		/// <summary>
		/// Curve selection read by ProductOutputItemCharaCurveEnable; it is replaced wholesale in
		/// the setting-only handler, which is why that method checks it for null.
		/// </summary>
		private OutputCurveInfo moOutputCurveInfo = new OutputCurveInfo();

		#region 初期化

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MakeInspectionCertificate(PhysicalMachine oPhysicalMachine):
			base()
		{
			this.InitializeComponent();
			// InitData closes the window and rethrows SupportWareErrorException, so a failure
			// makes construction itself throw.
			InitData(oPhysicalMachine);
		}

		#endregion


		#region イベントハンドラ
		/// <summary>
		/// 適用ボタンクリックされた
		/// </summary>
		private void ApplyButton_Click(object sender, RoutedEventArgs e)
		{
			moLog.Info("ApplyButton_Click");

			// PageValidation shows its own message and returns false, so invalid input saves
			// nothing.
			if (!PageValidation())
			{
				return;
			}

			try
			{
				this.SaveSetting();
				MessageBox.Show(ResManager.GetString("Res_Applied"));
			}
			catch (SupportWareErrorException ex)
			{
				moLog.Error("Certificate:SaveSetting");
				ex.ShowMessage();
			}



		}

		/// <summary>
		/// 検査証明書作成クリックされた
		/// </summary>
		private void MakeCertificateButton_Click(object sender, RoutedEventArgs e)
		{
			moLog.Info("MakeCertificateButton_Click");

			try
			{
				if (!PageValidation())
				{
					return;
				}

				// Saving comes first; if it throws, the catch below shows the error and no report
				// is built.
				this.SaveSetting();
				moReportSettings.Apply(moMachineSetting);

				List<IOperation> oOperations = new List<IOperation>();

				// Only TextFile and Machine produce operations; Config or any other value reaches
				// default and raises E10010.
				switch (this.moMachineSetting.CertificateSetting.InFileType)
				{
					case E_InFileType.TextFile:
						oOperations.AddRange(this.MakeCertificateFromTextFile());
						break;
					case E_InFileType.Machine:
						oOperations.AddRange(this.MakeCertificateFromMachine());
						break;
					default:
						throw new SupportWareErrorException("E10010");
				}

				WaitDialog oProgress = new WaitDialog("Res_SystemTitle", "Res_CertificateMaking", oOperations);
				bool? bDialogResult = oProgress.ShowDialog();
				// ShowDialog returns bool?, and only true counts as success; AfterOutput changes
				// the certificate setting, so it is saved a second time to persist that change.
				if (bDialogResult == true)
				{
					MLangMessageBox.ShowInfomationDialog("Res_Title_Outputcomplete", "J00001");
					this.moMachineSetting.CertificateSetting.AfterOutput();
					this.SaveSetting();
				}
				else if (!string.IsNullOrEmpty(oProgress.DialogExceptionCode))
				{
					throw new SupportWareErrorException(oProgress.DialogExceptionCode);
				}
			}
			catch (SupportWareErrorException ex)
			{
				ex.ShowMessage();
				return;
			}
		}

		/// <summary>
		/// SFLEXDATAから証明書作成
		/// </summary>
		private List<IOperation> MakeCertificateFromMachine()
		{
			List<IOperation> oOperations = new List<IOperation>();

			// Throws E10033 before any read when the DAO is not open.
			this.CheckConnection(this.Dao);

			// Raises E10037 when none of the returned save statuses is true or when no SURFCOM
			// data is selected.
			if (!this.Machine.MeasData.GetMemorySaveStatus(this.Dao).Where(o => o.Value == true).Any() ||
				 !this.ctlSelectReadFile.SurfcomData.HasValue)
			{
				throw new SupportWareErrorException("E10037");
			}

			// The machine path uses GetMakeReport_RS and the text path uses GetMakeReport; both
			// pass the edited clone together with the same machine and DAO objects that InitData
			// stored.
			IOperation oMakeListingReport =
				this.Machine.ReportSetting.GetMakeReport_RS(
							  moMachineSetting,
							  this.PhysicalMachine.Machine,
				  this.PhysicalMachine.Dao);
			oOperations.Add(oMakeListingReport);

			return oOperations;
		}

		/// <summary>
		/// TextFileから証明書作成
		/// </summary>
		private List<IOperation> MakeCertificateFromTextFile()
		{
			List<IOperation> oOperations = new List<IOperation>();

			if (this.moMachineSetting.CertificateSetting.InFileType != E_InFileType.TextFile)
			{
				throw new SupportWareErrorException("E10010");
			}

			// A false CheckStatus from the output items control also gives E10010.
			if (!ctlOutputItems.CheckStatus())
			{
				throw new SupportWareErrorException("E10010");
			}

			IOperation oMakeListingReport =
				this.Machine.ReportSetting.GetMakeReport(this.moMachineSetting,
				this.PhysicalMachine.Machine,
				this.PhysicalMachine.Dao);

			oOperations.Add(oMakeListingReport);

			return oOperations;
		}

		/// <summary>
		/// DBと接続されているか
		/// </summary> 
		public bool CheckConnection(ICommDao dao)
		{
			if (!dao.IsOpen)
			{
				throw new SupportWareErrorException("E10033");
			}

			return true;
		}

		/// <summary>
		/// 戻るボタンクリックされた
		/// </summary>
		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{

			// mtEdit is cleared by SaveSetting; while it is still set, only a Yes answer lets the
			// window close and discard the edits.
			if (mtEdit)
			{
				if (MessageBox.Show(ResManager.GetString("Res_Confirm_Cancel"),
						   ResManager.GetString("Res_SystemTitle"),
						   MessageBoxButton.YesNo,
						   MessageBoxImage.Question) != MessageBoxResult.Yes)
				{
					return;
				}
			}

			this.Close();
		}
		#endregion

		#region メソッド

		/// <summary>
		/// ウィンドウの初期化
		/// </summary>
		private void InitData(PhysicalMachine oPhysicalMachine)
		{
			try
			{
				this.PhysicalMachine = oPhysicalMachine;
				this.Machine = oPhysicalMachine.Machine;
				this.Dao = oPhysicalMachine.Dao;
				this.MachineSetting = oPhysicalMachine.MachineSetting;


				// From here on, edits go only to the clone; the original is read only to fetch the
				// report settings below.
				this.moMachineSetting = this.MachineSetting.Clone();

				this.DataContext = this.moMachineSetting.CertificateSetting;

				moReportSettings = this.Machine.ReportSetting.GetData(this.MachineSetting);

				this.ctlSelectReadFile.InitData(this.PhysicalMachine);

				// The combo box must be filled before the ReportName check below, because that
				// check reads TemplateList.
				this.ctlCertificateTemplateType.InitComboBoxItems(moReportSettings);

				// A JPMode value sets the graph scale unit; a null JPMode hides it.
				if (this.PhysicalMachine.JPMode.HasValue)
				{
					this.ctlGraphScaleSetting.SettingUnit(this.PhysicalMachine.JPMode.Value);
				}
				else
				{
					this.ctlGraphScaleSetting.CollapsedUnit();
				}

				if (string.IsNullOrEmpty(moMachineSetting.CertificateSetting.ReportName) ||  // 初回起動または証明書名が取得できなかった場合
					!this.ctlCertificateTemplateType.TemplateList.Contains(moMachineSetting.CertificateSetting.ReportName))   // リストから消えた場合
				{
					// If TemplateList is empty, FirstOrDefault leaves ReportName null.
					moMachineSetting.CertificateSetting.ReportName = this.ctlCertificateTemplateType.TemplateList.FirstOrDefault();
				}
			}
			catch (SupportWareErrorException)
			{
				// Dummyの場合、はじかれるため。
				Close();
				// Closing and then rethrowing makes the constructor fail instead of leaving a
				// half-initialised window.
				throw;
			}
		}

		/// <summary>
		/// 検査証明書作成画面でのチェック
		/// </summary>
		/// <returns></returns>
		private bool PageValidation()
		{
			try
			{
				// ValidationRuleを持っているものは省かれる

				if (!Validator.ValidationTool.IsValid(this))
				{
					// The validator's ErrID becomes the code of the error shown.
					throw new SupportWareErrorException(Validator.ValidationTool.ErrID);
				}

				if (!Directory.Exists(moMachineSetting.CertificateSetting.OutFileDir))
				{
					throw new SupportWareErrorException("E10013");
				}

				// Rejects paths whose resolved full form differs apart from letter case; for
				// example, a relative "out" resolves to an absolute path, fails the comparison and
				// gives E10013 even though the directory exists.
				if (!new DirectoryInfo(moMachineSetting.CertificateSetting.OutFileDir).FullName.Equals(
					moMachineSetting.CertificateSetting.OutFileDir, StringComparison.OrdinalIgnoreCase))
				{
					throw new SupportWareErrorException("E10013");
				}

				// ネットワークパスチェック
				if (moMachineSetting.CertificateSetting.OutFileDir.StartsWith(@"\\"))
				{
					// Paths starting with a double backslash (UNC) give E10055.
					throw new SupportWareErrorException("E10055");
				}
			}
			catch (SupportWareException ex)
			{
				// Every exception caught here is shown and turned into a false return.
				ex.ShowMessage();
				return false;
			}

			return true;
		}

		/// <summary>
		/// 設定の保存
		/// </summary>
		private void SaveSetting()
		{
			// A fresh OutputCurveInfo filled from the control replaces the stored curve info, so
			// the saved choice always reflects the current check states.
			OutputCurveInfo oOutputCurveInfo = new OutputCurveInfo();
			ctlOutputItems.ApplyDataCurveInfo(oOutputCurveInfo);

			this.moMachineSetting.CertificateSetting.SetOutputCurveInfo(oOutputCurveInfo);

			this.PhysicalMachine.Machine.SaveSetting(this.PhysicalMachine.Dao, this.moMachineSetting);
			this.mtEdit = false;
		}

		#endregion

		/// <summary>
		/// returns output data flag
		/// </summary>
		private E_DataSelect GetDataSelect(E_InFileType oEnum)
		{
			// Maps the input source to a data-select flag; unknown values throw
			// NotSupportedException.
			switch (oEnum)
			{
				case E_InFileType.Config:
					return E_DataSelect.OnlySet;

				case E_InFileType.TextFile:
					return E_DataSelect.TextFile;

				case E_InFileType.Machine:
					return E_DataSelect.SFLEX;

				default:
					throw new NotSupportedException();
			}
		}

		private void ctlCertificateTemplateType_SelectionChanged(object sender, RoutedEventArgs e)
		{
			// Reads the current check states into the shared curve info before re-evaluating them
			// against the newly chosen template.
			ctlOutputItems.GetChecked(moOutputCurveInfo);
			ProductOutputItemCharaCurveEnable();
		}

		private void ctlCertificate_SelectReadFile_StateChanged_SettingOnly(object sender, RoutedEventArgs e)
		{
			moLog.Debug("ctlCertificate_SelectReadFile_StateChanged_SettingOnly");
			// カーブL-Aを表示できるようにする
			moOutputCurveInfo = Machine.MeasData.GetDefaultMachineCurve(null);
			// The default curve is pushed to the control and then read back, so moOutputCurveInfo
			// matches what the control shows.
			ctlOutputItems.GetChecked(moOutputCurveInfo);
			ctlOutputItems.OutputCurveSetting(moOutputCurveInfo);
			ctlOutputItems.ApplyDataCurveInfo(moOutputCurveInfo);
			ProductOutputItemCharaCurveEnable();
		}

		private void ctlCertificate_SelectReadFile_StateChanged_SFLEXDATA(object sender, RoutedEventArgs e)
		{
			moLog.Info("ctlSelectReadFile_StateChanged_SFLEXData");
			// A negative id, or a mode other than Machine, makes this handler return without doing
			// anything.
			int nSfData = ctlSelectReadFile.GetSurfcomDataId();

			// some point no valid needed just return.
			if (this.moMachineSetting.CertificateSetting.InFileType != E_InFileType.Machine || nSfData < 0)
			{
				return;
			}

			// A modeless wait dialog stays up during the read and is closed after the try/catch.
			WaitDialog diag = new WaitDialog("Res_SystemTitle", "Res_Communicating");
			diag.Show();
			try
			{
				OutputCurveInfo oOutputCurveInfo = new OutputCurveInfo();
				ctlOutputItems.ApplyDataCurveInfo(oOutputCurveInfo);

				// The read uses the curve choices currently applied in the control.
				MeasDataInfo measDataInfo = Machine.MeasData.Get(this.Dao, nSfData, oOutputCurveInfo);

				ctlSaveInfo.SetMeasDataInfo(measDataInfo.MeasTypeEtc);
				ctlOutputItems.OutputCurveSetting(measDataInfo);
				// Updates the shared field that ProductOutputItemCharaCurveEnable reads.
				ctlOutputItems.ApplyDataCurveInfo(moOutputCurveInfo);
				ProductOutputItemCharaCurveEnable();
			}
			catch (SupportWareErrorException ex)
			{
				ex.ShowMessage();
				ctlSaveInfo.SetMeasDataInfoWithError();
				// On failure the list selection is cleared, so the bad entry no longer counts as a
				// selection.
				ctlSelectReadFile.lstSurfcomData.UnselectAll();
			}
			diag.Close();
		}

		/// <summary>状態変更時:TEXTFILE</summary>
		private void ctlCertificate_SelectReadFile_StateChanged_TextData(object sender, RoutedEventArgs e)
		{
			moLog.Info("ctlSelectReadFile_StateChanged_TextData");

			string txtFileName = ctlSelectReadFile.GetTextFileName();

			//some point no valid needed just return.
			if (this.moMachineSetting.CertificateSetting.InFileType != E_InFileType.TextFile || string.IsNullOrEmpty(txtFileName))
			{
				return;
			}

			OutputCurveInfo oOutputCurveInfo = new OutputCurveInfo();
			ctlOutputItems.ApplyDataCurveInfo(oOutputCurveInfo);

			try
			{
				// Same flow as the machine handler, but it reads by file name, and on failure it
				// clears the output items instead of a list selection.
				MeasDataInfo measDataInfo = Machine.MeasData.Get(txtFileName, oOutputCurveInfo);
				ctlSaveInfo.SetMeasDataInfo(measDataInfo.MeasTypeEtc);
				ctlOutputItems.OutputCurveSetting(measDataInfo);
				ctlOutputItems.ApplyDataCurveInfo(moOutputCurveInfo);
				ProductOutputItemCharaCurveEnable();
			}
			catch (SupportWareErrorException ex)
			{
				ctlSaveInfo.SetMeasDataInfoWithError();
				ctlOutputItems.Clear(false);
				ex.ShowMessage();
			}

		}

		/// <summary>
		/// プロダクトに従って、出力項目のチャートカーブをコントロールします
		/// </summary>
		private void ProductOutputItemCharaCurveEnable()
		{
			if(moOutputCurveInfo==null)
			{
				// IRB20で、ひずみ曲線などを選解してから、テキストファイルに切り替えると
				// ここで null pointer exception が発生する
				return;
			}

			var lstAllowedCharaCurveFile = SettingManager.GetInstance().AppSettingData.FileBase_AllowedCharaCurve;
			// The template name loses its extension and is matched exactly, case included; for
			// example, "Cert.xls" becomes "Cert". A null ReportName gives null, which matches no
			// non-null entry.
			string sFilename = Path.GetFileNameWithoutExtension(moMachineSetting.CertificateSetting.ReportName);
			bool bIsAllowedCharaCurve = lstAllowedCharaCurveFile.Any(s => s == sFilename);
			
			ctlOutputItems.ProductOutputItemCharaCurve(moOutputCurveInfo, bIsAllowedCharaCurve);

		}
	}
}
