/*
 * Window for creating measurement result text from data stored on a machine, and for editing the
 * text output settings. The constructor takes a PhysicalMachine, keeps its Machine, Dao and
 * MachineSetting, and binds the controls to the MakeTextSetting of a clone of that setting. Unless
 * opened in setting-only mode, it lists the memory numbers whose save status is true. Selecting
 * one reads that measurement over the Dao and fills the file type, save info and output item
 * controls. Apply validates and saves the clone through Machine.SaveSetting. Create also checks
 * the connection and the selection, runs the text operation in a WaitDialog, then calls
 * AfterOutput and saves again. Failures arrive as SupportWareErrorException and are shown through
 * ShowMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace SupportWareII.Windows
{
    using Brasanor.Zalvinia.Log;
    using SupportWareII.Common.Controller;
    using SupportWareII.Common.Dialogs;
    using SupportWareII.Common.Interface;
    using SupportWareII.Result.Data.DataMember;
    using SupportWareII.SysCond.Exceptions;
    using SupportWareII.Windows.Components;
    
    /// <summary>
    /// 測定結果テキスト作成の画面
    /// </summary>
    public partial class MakeDataText : MLangEditWindow
    {
        #region 定数

        /// <summary>
        /// ロガー
        /// </summary>
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region プロパティ

        /// <summary>
        /// ローカルで使用するPhysicalMachine
        /// </summary>
        private PhysicalMachine PhysicalMachine { get; set; }

        /// <summary>
        /// ローカルで使用するマシン
        /// </summary>
        private IMachine Machine { get; set; }

        /// <summary>
        /// ローカルで使用するI/Oアクセス
        /// </summary>
        private ICommDao Dao { get; set; }

        /// <summary>
        /// ローカルで使用するマシン設定
        /// </summary>
        private SupportWareII.Common.Interface.IMachineSetting MachineSetting { get; set; }

        /// <summary>
        /// ローカルで使用するマシン設定
        /// </summary>
        private SupportWareII.Common.Interface.IMachineSetting moMachineSetting;

        #endregion

        #region 変数

        /// <summary>
        /// 出力結果のデータカーブ情報
        /// </summary>
        private OutputCurveInfo moOutputCurveInfo = new OutputCurveInfo();

        #endregion

        #region コンストラクタ
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="oPhysicalMachine">物理マシン情報</param>
        /// <param name="tSettingOnly">BaseLine/PM結果の画面からの透過呼び出しかどうか true：透過呼び出し</param>
        public MakeDataText(PhysicalMachine oPhysicalMachine, bool tSettingOnly)
        {
            InitializeComponent();
            // InitData can close the window and rethrow, so the constructor may fail with a
            // SupportWareErrorException.
            InitData(oPhysicalMachine, tSettingOnly);
        }
        #endregion

        #region メソッド

        /// <summary>
        /// ローカルで使用する情報を登録する
        /// </summary>
        /// <param name="oPhysicalMachine">物理マシン情報</param>
        /// <param name="tSettingOnly">BaseLine/PM結果の画面からの透過呼び出しかどうか true：透過呼び出し</param>
        private void InitData(PhysicalMachine oPhysicalMachine, bool tSettingOnly)
        {
            try
            {
                this.PhysicalMachine = oPhysicalMachine;
                this.Machine = oPhysicalMachine.Machine;
                this.Dao = oPhysicalMachine.Dao;
                this.MachineSetting = oPhysicalMachine.MachineSetting;
                // The controls are bound to the Clone() result, not to the machine's own setting
                // object. SaveSetting later passes this clone to Machine.SaveSetting.
                this.moMachineSetting = MachineSetting.Clone();
                this.DataContext = this.moMachineSetting.MakeTextSetting;

                // In setting-only mode, Create is disabled and no memory list is read, so the
                // machine is not queried.
                if (tSettingOnly)   // 透過呼び出しの場合は、結果作成は無効にする
                {
                    this.btnCreate.IsEnabled = false;
                }
                else
                {
                    // InitSurfcomList catches its own errors and disables Create instead of
                    // failing construction.
                    this.InitSurfcomList();// SDファイルがある一覧出力する。
                }
            }
            catch (SupportWareErrorException)
            {
                // エラーの場合は、画面を表示せず終了
                this.Close();

                // The rethrow comes after Close so the caller learns that construction failed.
                throw;
            }
        }

        /// <summary>
        /// 取込むデータの形式を有効／無効にする
        /// </summary>
        /// <param name="tValue">true:有効 false:無効</param>
        private void SetControlEnable(bool tValue)
        {
            // Whether the output items are enabled depends only on the file type setting, through
            // ctl_OutputItemsEnabledControl.
            ctl_OutputItemsEnabledControl();
        }
        #endregion

        #region イベント

        #region ボタンイベント

        #region Windowsによる自動生成イベント
        /// <summary>
        /// [キャンセル]ボタンが押された時のイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // 編集中の場合はキャンセルの確認を行う
            if (this.mtEdit
                && MessageBox.Show(
                    Brasanor.Zalvinia.MultiLanguage.ResManager.GetString("Res_Confirm_Cancel"),
                    Brasanor.Zalvinia.MultiLanguage.ResManager.GetString("Res_SystemTitle"),
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                // While mtEdit is set, any answer other than Yes keeps the window open;
                // SaveSetting clears mtEdit, so after a save the window closes without asking.
                return;
            }
            
            this.Close();
        }

        /// <summary>
        /// [適用]ボタンが押された時
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            moLog.Info("btnApply_Click");
            // PageValidation has already shown its error, so this only stops.
            if (!this.PageValidation())
            {
                return;
            }
            try
            {
                // Saving clears the edit flag, so a later Cancel closes without a prompt.
                this.SaveSetting();
                MessageBox.Show(Brasanor.Zalvinia.MultiLanguage.ResManager.GetString("Res_Applied"));
            }
            catch (SupportWareErrorException ex)
            {
                moLog.Error("MakeText:SaveSetting");
                ex.ShowMessage();
            }
        }

        #endregion

        #region 独自定義のイベント
        /// <summary>
        /// A file type change re-evaluates whether the output items control is enabled.
        /// </summary>
        private void ctlCertificate_FileType_SelectedFileTypeChanged(object sender, EventArgs e)
        {
            moLog.Info("ctlCertificate_SelectSFlexData_SelectedListIndexChanged");
            ctl_OutputItemsEnabledControl();
        }
        #endregion

        #endregion

        #region 独自定義のイベント
        /// <summary>
        /// 結果テキスト作成ボタン
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // CheckConnection throws instead of returning false, so a closed Dao goes straight
                // to the catch below.
                moLog.Info("btnCreate_Click");
                //1.接続チェック
                CheckConnection(this.Dao);
                //2.出力済みかのチェック
                if (!Machine.MeasData.GetMemorySaveStatus(Dao).Any((o) => o.Value) || this.lstSurfcomData.SelectedIndex < 0)
                {
                    // Raised when no memory number has a true save status or nothing is selected.
                    // For example, status {1:true, 2:false} with SelectedIndex -1 raises it.
                    throw new SupportWareErrorException("E10037");
                }

                if (!this.PageValidation())
                {
                    return;
                }

                // Saving first copies the output item selections into moMachineSetting, which the
                // operation below is built from, and persists them.
                this.SaveSetting();
                // 出力
                List<IOperation> oOperations = new List<IOperation>();
                IOperation oOperationMakeDataText = this.Machine.CreateText.GetMakeDataText(moMachineSetting, Machine, Dao);
                oOperations.Add(oOperationMakeDataText);

                // The WaitDialog runs the operation list. A ShowDialog result of true means it
                // succeeded.
                WaitDialog oWait = new WaitDialog("Res_SystemTitle", "Res_MeasureTextCreating", oOperations);
                bool? bResult = oWait.ShowDialog();
                // A result of null and a result of false both go to the else branch.
                if (bResult == true)
                {
                    Brasanor.Zalvinia.MultiLanguage.Component.MLangMessageBox.ShowInfomationDialog("Res_Title_Outputcomplete", "J00001");
                    // テキスト作成後処理
                    moMachineSetting.MakeTextSetting.AfterOutput();
                    // A second save persists whatever AfterOutput changed in the setting.
                    this.SaveSetting();
                }
                else
                {
                    // A failure without an exception code shows nothing to the user.
                    if (!string.IsNullOrEmpty(oWait.DialogExceptionCode))
                    {
                        throw new SupportWareErrorException(oWait.DialogExceptionCode);
                    }
                }
            }
            catch (SupportWareErrorException ex)
            {
                ex.ShowMessage();
            }

        }

        /// <summary>
        /// SDファイルの一覧の選択が変更されたとき
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void lstSurfcomData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            moLog.Info("ctlSelectReadFile_StateChanged_SurfcomData");
            // UnselectAll also raises this event with index -1, and that case returns here.
            if (this.lstSurfcomData.SelectedIndex < 0)
            {
                return;
            }

            // The list items are the int keys set in InitSurfcomList, so the selected value's text
            // parses back to a memory number.
            int siSelectNumber = int.Parse(this.lstSurfcomData.SelectedValue.ToString());
            if (siSelectNumber < 0)
            {
                return;
            }
            WaitDialog oWaitWindow = new WaitDialog("Res_SystemTitle", "Res_Communicating");
            // Show is non-modal, so the wait window stays visible while the synchronous read below
            // runs; it is closed after the try block.
            oWaitWindow.Show();
            try
            {
                OutputCurveInfo oCurveInfo = new OutputCurveInfo();
                // ApplyDataCurveInfo fills its argument from the control's current selections, and
                // Get below uses that info to read the measurement.
                ctlOutputItems.ApplyDataCurveInfo(oCurveInfo);

                MeasDataInfo oMeasDataInfo = Machine.MeasData.Get(Dao, siSelectNumber, oCurveInfo);

                ctlFileType.SetFileType(oMeasDataInfo);
                ctlSaveInfo.SetMeasDataInfo(oMeasDataInfo.MeasTypeEtc);
                ctlOutputItems.OutputCurveSetting(oMeasDataInfo);

                // Records the control's state after OutputCurveSetting has adjusted it for the
                // loaded data.
                ctlOutputItems.ApplyDataCurveInfo(this.moOutputCurveInfo);

                this.SetControlEnable(oMeasDataInfo.IsEnableData);
            }
            catch (SupportWareErrorException ex)
            {
                ex.ShowMessage();
                // On error, the save info is marked as failed and the selection is cleared, which
                // re-enters this handler with index -1.
                this.ctlSaveInfo.SetMeasDataInfoWithError();
                this.lstSurfcomData.UnselectAll();
            }
            oWaitWindow.Close();
        }
        #endregion

        #endregion

        #region 関数

        /// <summary>
        /// SDファイルの一覧を作成する
        /// </summary>
        private void InitSurfcomList()
        {
            try
            {
                
                Dictionary<int, bool> oSurfcomMeasResult = this.Machine.MeasData.GetMemorySaveStatus(Dao);
                // Only keys whose save status is true are listed. For example, {1:true, 2:false,
                // 3:true} gives [1, 3].
                this.lstSurfcomData.ItemsSource = (from o in oSurfcomMeasResult
                                                   where o.Value
                                                   select o.Key).ToList();
            }
            catch (SupportWareErrorException e)
            {
                e.ShowMessage();
                // Without a list, creation is impossible, so Create is disabled.
                this.btnCreate.IsEnabled = false;
            }
        }

        /// <summary>
        /// Dao接続チェック
        /// </summary>
        /// <param name="dao">dao対象</param>
        /// <returns>true:接続 false:接続エラー(例外)</returns>
        private bool CheckConnection(ICommDao dao)
        {
            if (!dao.IsOpen)
            {
                throw new SupportWareErrorException("E10033");
            }
            // Reached only when the Dao is open, so the result is always true; failure is reported
            // only by the exception.
            return true;
        }

        /// <summary>
        /// 出力カーブ情報の選択コントロールの有効切り替え
        /// </summary>
        private void ctl_OutputItemsEnabledControl()
        {
            // Only the Standard file type enables the output item selection; every other type
            // disables it.
            this.ctlOutputItems.IsEnabled = this.moMachineSetting.MakeTextSetting.FileType == Common.E_FileType.Standard;
        }

        /// <summary>
        /// 設定情報を保存する
        /// </summary>
        private void SaveSetting()
        {
            OutputCurveInfo oCurveInfo = new OutputCurveInfo();
            // The control's current selections are copied into a fresh OutputCurveInfo, which is
            // stored in the clone's text setting before saving.
            this.ctlOutputItems.ApplyDataCurveInfo(oCurveInfo);
            this.moMachineSetting.MakeTextSetting.SetOutputCurveInfo(oCurveInfo);

            // Writes the edited clone to the machine through its Dao.
            this.PhysicalMachine.Machine.SaveSetting(this.PhysicalMachine.Dao, moMachineSetting);
            this.mtEdit = false;
        }
        /// <summary>
        /// Returns false after showing the first failing check's message, and true when every check
        /// passes.
        /// </summary>
        private bool PageValidation()
        {
            try
            {
                if (!SupportWareII.Windows.Validator.ValidationTool.IsValid(this))
                {
                    // ValidationTool supplies the error id of the failed control validation.
                    throw new SupportWareErrorException(SupportWareII.Windows.Validator.ValidationTool.ErrID);
                }
                // 指定フォルダーの存在チェック
                if (!Directory.Exists(this.moMachineSetting.MakeTextSetting.OutFileDir))
                {
                    throw new SupportWareErrorException("E10013");
                }

                //-----------------------------------------------------
                // 絶対パス化したパスと文字列として同じでない場合はエラーとする
                //-----------------------------------------------------
                var oDirInfo = new DirectoryInfo(this.moMachineSetting.MakeTextSetting.OutFileDir);
                // The stored path must equal its resolved full path, ignoring case. For example,
                // "C:\out\..\out" exists, but its FullName "C:\out" differs, so it is rejected; a
                // relative path resolves against the current directory and fails the same way.
                if (!oDirInfo.FullName.Equals(this.moMachineSetting.MakeTextSetting.OutFileDir, StringComparison.OrdinalIgnoreCase))
                {
                    throw new SupportWareErrorException("E10013");
                }

                // 指定フォルダーがネットワークパス
                if (this.moMachineSetting.MakeTextSetting.OutFileDir.StartsWith(@"\\"))
                {
                    // Paths starting with two backslashes, such as "\\server\share", are rejected
                    // even when they exist and are absolute.
                    throw new SupportWareErrorException("E10055");
                }
            }
            catch (SupportWareException ex)
            {
                ex.ShowMessage();
                return false;
            }
            return true;
        }
        #endregion
    }
}
