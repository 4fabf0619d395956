/*
 * Code-behind for the main window, which runs connection polling and the top-level report,
 * settings and text-data actions. SetModel must be called first, because it binds the view model,
 * sets the button state from the online flag and hides the connection panel when offline. Once the
 * content has rendered, a thread-pool timer polls the connection while the model is online, and
 * repeated poll failures close the port. The report, settings and text buttons stop the timer
 * before opening their dialog and restart it afterwards, so polling never runs during that work.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using Brasanor.Zalvinia;
using Brasanor.Zalvinia.Log;
using Brasanor.Zalvinia.MultiLanguage;
using Brasanor.Zalvinia.MultiLanguage.Component;
using SupportWareII.Common.Dialogs;
using SupportWareII.Common.Data;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Manager;
using SupportWareII.SysCond.Exceptions;
using SupportWareII.Windows;
using SupportWareII.Windows.Components;
using SupportWareII.Result.Data;
using SupportWareII.Common.Data.Report;

namespace SupportWareII.Windows
{
    /// <summary>
    /// Main.xaml の相互作用ロジック
    /// </summary>
    public partial class Main : MLangWindow
    {
        private enum E_GetParamState
        {
            /// <summary>
            /// 通信正常終了
            /// </summary>
            IS_GET_PARAM,
            /// <summary>
            /// 通信内部エラー
            /// </summary>
            ERROR_GET_PARAM,
            /// <summary>
            /// 通信中
            /// </summary>
            TIMERWAIT,
        }

        /// <summary>
        /// Log
        /// </summary>
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Field
        /// <summary>
        /// ビューモデルの取得
        /// </summary>
        private MainViewModel moModel;
        /// <summary>
        /// タイマースレッド
        /// </summary>
        private Timer moTimer;

        /// <summary>
        /// The lock is static, so it is shared by all instances. ThreadTimer holds it for a whole
        /// poll, so one slow tick cannot overlap the next and the error counter stays consistent.
        /// </summary>
        private static object moLockTimer = new object();
        /// <summary>
        /// 状態監視でのエラーの回数
        /// </summary>
        private int miTimerErrorCount = SettingManager.GetInstance().AppSettingData.NumberOfCheckCommunicationState;
        /// <summary>
        /// 状態監視でのエラーの回数インデックス
        /// </summary>
        private int miTimerErrorIndex = 1;
        #endregion

        #region constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Main()
        {
            InitializeComponent();
            // Polling starts only after the window is first drawn, and it is stopped when the
            // window closes.
            this.ContentRendered += new System.EventHandler(Main_ContentRendered);
            this.Closed += new System.EventHandler(Main_Closed);
        }
        #endregion

        #region Window_event
        /// <summary>
        /// 表示のロード完了時のイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント</param>
        private void Main_ContentRendered(object sender, EventArgs e)
        {
            this.TimerStart();
        }

        /// <summary>
        /// 画面閉
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント</param>
        private void Main_Closed(object sender, EventArgs e)
        {
            try
            {
                // Errors from stopping the timer while closing are swallowed, so closing never
                // fails here.
                this.TimerStop();
            }
            catch { }
        }
        #endregion

        #region ボタン押下 メソッド
        /// <summary>
        /// ポート開閉コントロールの更新ボタン押下処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void pnlConnection_UpdateClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Refreshes the panel using the current open state. The finally block re-syncs the
                // buttons even if the refresh throws.
                this.moModel.UpdateConnectionPanel(this.moModel.Dao.IsOpen);
            }
            finally
            {
                SetControllEnable(this.moModel.Dao.IsOpen);
            }
        }

        /// <summary>
        /// 接続状態変更ボタン押下
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void pnlConnection_ConnectionClick(object sender, RoutedEventArgs e)
        {
            // The wait dialog is shown modelessly, so the port work below runs on the UI thread
            // while the dialog is visible, and it is closed after the try.
            WaitDialog oWaitDialog = new WaitDialog("Res_SystemTitle", "Res_Communicating");
            oWaitDialog.Show();

            try
            {
                // Toggles the connection: an open port is closed and a closed one is reopened.
                // Failures arrive as SupportWareErrorException and are shown to the user.
                if (this.moModel.Dao.IsOpen)
                {
                    this.PortClose();
                }
                else
                {
                    this.PortOpen();
                }
            }
            catch (SupportWareErrorException exception)
            {
                exception.ShowMessage();
            }
            finally
            {
                // The buttons follow the port's actual state after the attempt, whether it
                // succeeded or failed.
                SetControllEnable(this.moModel.Dao.IsOpen);
            }

            oWaitDialog.Close();
        }

        /// <summary>
        /// [成績書作成]ボタンクリック処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void btnCertificateEasy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Polling stops first so the timer callback cannot use the connection while the
                // report is made, and the window stays disabled until the steps after the catch.
                TimerStop();
                // ログ出力
                moLog.Info("I00005", ResManager.GetErrString("I00005"));
                this.IsEnabled = false;

                // 測定条件の設定へ
                ReportSettings oReportSettings = this.moModel.Machine.ReportSetting.GetData(this.moModel.MachineSetting);

                // An empty report format aborts with E10039 before any operation is built, and the
                // catch below shows that message.
                if (string.IsNullOrEmpty(oReportSettings.CertificateFormat.ReportFormat))
                {
                    // 帳票フォーマットが指定されていない場合のエラー
                    throw new SupportWareErrorException("E10039");
                }

                List<IOperation> oOperations = new List<IOperation>();
                // The read-file selection is reset to entry 0 before the report operation is built
                // from these settings.
                oReportSettings.SelectReadFileInfo.SurfcomFlexData.SelectedDataNo = 0;

                oOperations.Add(this.moModel.Machine.ReportSetting.GetMakeReport_RS(this.moModel.MachineSetting, this.moModel.Machine, this.moModel.Dao));

                // The wait dialog runs the operation list (here one report operation) and reports
                // the outcome through its dialog result.
                WaitDialog oWaitDialog = new WaitDialog("Res_SystemTitle", "Res_CertificateMaking", oOperations);


                // 測定確認ダイアログを起動する
                bool? tResult = oWaitDialog.ShowDialog();

                // On true, a completion message is shown, then the after-output step runs and the
                // settings are saved over the connection. Otherwise an exception code from the
                // dialog is rethrown so the catch displays it; with no code, nothing is shown.
                if (tResult == true)
                {
                    MLangMessageBox.ShowInfomationDialog("Res_Title_Outputcomplete", "J00001");

                    this.moModel.MachineSetting.CertificateSetting.AfterOutput();
                    this.moModel.Machine.SaveSetting(this.moModel.Dao,this.moModel.MachineSetting);
                }
                else if (!string.IsNullOrEmpty(oWaitDialog.DialogExceptionCode))
                {
                    // 例外のエラーコードを渡します
                    throw new SupportWareErrorException(oWaitDialog.DialogExceptionCode);
                }

            }
            catch (SupportWareErrorException exception)
            {
                exception.ShowMessage();
            }
            // These steps follow the catch, so the window is re-enabled, the exit is logged and
            // polling restarts whether the report succeeded or failed with a
            // SupportWareErrorException.
            this.IsEnabled = true;
            // ログ出力
            moLog.Info("I00006", ResManager.GetErrString("I00006"));

            TimerStart();
        }

            #region 設定
        /// <summary>
        /// [設定]ボタンクリック処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void btnSetting_Click(object sender, RoutedEventArgs e)
        {
            // 成績書の設定
            TimerStop();

            // ログ出力
            moLog.Info("I00003", ResManager.GetErrString("I00003"));
            try
            {
                // ShowDialog blocks until the settings dialog closes. The machine setting is then
                // reloaded and the view model told, so the main window reflects any saved changes.
                new MakeInspectionCertificate(this.moModel.PhysicalMachine).ShowDialog();
                this.moModel.PhysicalMachine.LoadMachineSetting();
                moModel.ChangeMachineSetting();
            }
            catch (SupportWareErrorException exception)
            {
                exception.ShowMessage();
            }
            // ログ出力
            moLog.Info("I00004", ResManager.GetErrString("I00004"));
            TimerStart();
        }
        #endregion


        /// <summary>
        /// [テキストデータの作成]ボタンクリック処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void btnCreateText_Click(object sender, RoutedEventArgs e)
        {
            // テキストデータの作成
            TimerStop();

            // ログ出力
            moLog.Info("I00007", ResManager.GetErrString("I00007"));
            try
            {
                // Same sequence as the settings button: a modal text-data dialog (second argument
                // false), a reload of the machine setting, then a view-model refresh.
                new MakeDataText(this.moModel.PhysicalMachine, false).ShowDialog();
                this.moModel.PhysicalMachine.LoadMachineSetting();
                moModel.ChangeMachineSetting();
            }
            catch (SupportWareErrorException exception)
            {
                exception.ShowMessage();
            }

            // ログ出力
            moLog.Info("I00008", ResManager.GetErrString("I00008"));
            TimerStart();
        }
        #endregion

        /// <summary>
        /// 画面部品へのデータの割り当てと、画面のデータ取得オブジェクトの取得
        /// </summary>
        /// <param name="oModel">ビューモデル</param>
        /// <returns>画面のデータ取得オブジェクト</returns>
        public Main SetModel(MainViewModel oModel)
        {
            // データコンテキストを指定
            this.DataContext = this.moModel = oModel;

            // ボタン活性設定
            SetControllEnable(this.moModel.IsOnline);

            // Offline, the connection panel is collapsed, and TimerStart's online check also means
            // no polling takes place.
            if (!this.moModel.IsOnline)
            {
                // オフオン時は非対応
                this.pnlConnection.Visibility = Visibility.Collapsed;
            }

            // Returns the window itself so that creation and SetModel can be chained.
            return this;
        }

        /// <summary>
        /// ビューモデルの取得
        /// </summary>
        /// <returns>ビューモデル</returns>
        public MainViewModel GetModel()
        {
            return this.moModel;
        }

        #region private メソッド
        /// <summary>
        /// タイマー
        /// </summary>
        private void TimerStart()
        {
            if (moModel.IsOnline)
            {
                // The first callback comes 1000 ms after start and then repeats every 3000 ms.
                // Callbacks run on a thread-pool thread, which is why ThreadTimer sends UI work
                // through the Dispatcher.
                int dueTime = 1000;
                int period = 3000;
                moTimer = new Timer(new TimerCallback(ThreadTimer), null, dueTime, period);
            }
        }

        private delegate void TimerDelegate();

        /// <summary>
        /// タイマー停止
        /// </summary>
        private void TimerStop()
        {
            // The null check makes repeated stops harmless. Disposing prevents new ticks, though a
            // callback already queued may still run.
            if (moTimer != null)
            {
                moTimer.Dispose();
                moTimer = null;
            }
        }

        /// <summary>
        /// ThreadTimer
        /// </summary>
        /// <param name="state">パラメータ</param>
        private void ThreadTimer(object state)
        {
            lock (moLockTimer)
            {
                try
                {
                    // Calling UpdateConnectionPanel(true) is the poll itself, and any exception
                    // from it counts as a failed check.
                    this.moModel.UpdateConnectionPanel(true);
                    // 成功したら、エラーの回数を数え直す
                    this.miTimerErrorIndex = 1;
                }
                catch
                {
                    // 定数で設定したエラー数をタイムアウトしたら、ポートの状態を変更します
                    if (this.miTimerErrorCount < this.miTimerErrorIndex)
                    {
                        // The port is closed only when the index passes the configured count. With
                        // a count of 3, failures one to three raise the index to 4, and the fourth
                        // consecutive failure sees 3 < 4 and closes the port.
                        try
                        {
                            moLog.Debug("ThreadTimer : port close");

                            // Disposing the timer from inside its own callback stops further
                            // ticks, and errors during the close are only logged.
                            this.TimerStop();
                            this.moModel.Dao.Close();
                        }
                        catch
                        {
                            moLog.Debug("ThreadTimer : Serialport close false");
                        }
                        finally
                        {
                            // The counter resets whether or not the close succeeded, so a later
                            // restart begins counting from 1.
                            this.miTimerErrorIndex = 1;
                        }
                    }
                    else
                    {
                        this.miTimerErrorIndex++;
                    }
                }
                finally
                {
                    // Runs after every tick, whether it succeeded or failed. Controls can only be
                    // touched on the UI thread, so the button and panel update is queued on the
                    // Dispatcher without waiting for it.
                    this.Dispatcher.BeginInvoke(
                        new TimerDelegate(() =>
                        {
                            // ポートに合わせて、コントロールの活性を変化させます。
                            SetControllEnable(this.moModel.Dao.IsOpen);
                            // ボタンを接続状態に変更する処理
                            this.moModel.ChangeConnectionPanel();
                        }));
                }
            }
        }

        /// <summary>
        /// ポートを開けます。
        /// 失敗した場合は、ポートを閉じてください。
        /// </summary>
        private void PortOpen()
        {
            try
            {
                // Reopens the port, refreshes the panel with the resulting state, then restarts
                // polling. If ReOpen throws, no refresh or timer start happens.
                this.moModel.Dao.ReOpen();
                // モデルと画面の状態も変更します
                this.moModel.UpdateConnectionPanel(this.moModel.Dao.IsOpen);

                // タイマースタートへ
                this.TimerStart();
            }
            catch (ConnectSerialAccessException exception)
            {
                moLog.Debug("PortOpen: ConnectSerialAccessException");
                // Both serial exception types become E10033 for the caller to show, with the
                // original kept as the inner exception.
                throw new SupportWareErrorException("E10033", exception);
            }
            catch (ConnectSerialException exception)
            {
                moLog.Debug("PortOpen: ConnectSerialException");
                throw new SupportWareErrorException("E10033", exception);
            }
        }

        /// <summary>
        /// ポートを閉じます。
        /// </summary>
        private void PortClose()
        {
            try
            {
                // タイマーを止めて、ポートを閉じます。
                this.TimerStop();
                // The timer is stopped before the close so a tick cannot poll a port that is being
                // closed. Serial errors here become E10034.
                this.moModel.Dao.Close();

                // モデルと画面の状態も変更します
                this.moModel.UpdateConnectionPanel(this.moModel.Dao.IsOpen);
            }
            catch (ConnectSerialAccessException exception)
            {
                moLog.Debug("PortClose: ConnectSerialAccessException");
                throw new SupportWareErrorException("E10034", exception);
            }
            catch (ConnectSerialException exception)
            {
                moLog.Debug("PortClose: ConnectSerialException");
                throw new SupportWareErrorException("E10034", exception);
            }
        }

        /// <summary>
        /// Only the report and text buttons depend on the connection, and the settings button is
        /// left as it is.
        /// </summary>
        private void SetControllEnable(bool tValue)
        {
            this.btnCertificateEasy.IsEnabled = tValue;
            this.btnCreateText.IsEnabled = tValue;

        }
        #endregion
    }
}
