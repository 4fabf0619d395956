/*
 * Shows a wait window while a list of IOperation objects runs one after another on a background
 * STA thread, or just a fixed message when built with only a message key. On load it hooks the
 * window procedure to swallow the close-button command and, for the operation-list constructors,
 * starts the worker thread. The worker pushes each operation's message key and stop-button
 * visibility to the UI through the Dispatcher, stops at the first SupportWareException, and closes
 * with a result and error id. The Stop button aborts the thread, calls Stop on the current
 * operation and closes with false.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Interop;

using SupportWareII.Common.Interface;
using SupportWareII.SysCond.Exceptions;
using Brasanor.Zalvinia.Log;
using SupportWareII.Windows.Components;

namespace SupportWareII.Common.Dialogs
{
    /// <summary>
    /// WaitDialog.xaml の相互作用ロジック
    /// </summary>

    public partial class WaitDialog : MLangWindow
    {
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); // このクラスのログ

        /// <summary>
        /// These delegates let SetDispInfo and CloseDialog re-call themselves on the UI thread
        /// through Dispatcher.Invoke.
        /// </summary>
        private delegate void CloseDialogCallback(bool? tDialogResult, string sSupportWareExceptionCode);
        private delegate void SetDispInfoCallback(IOperation oOperation);

        /// <summary>
        /// Empty after a run that ends without a SupportWareException, the exception's ErrorId
        /// after a failure, and null when the user pressed Stop.
        /// </summary>
        public string DialogExceptionCode { get; private set; }

        private List<IOperation> moOperationList = new List<IOperation>();

        private Thread moThread;
        private IOperation moOperation;
        /// <summary>
        /// True only for the message-only constructor; then Loaded starts no worker and the stop
        /// button stays collapsed.
        /// </summary>
        private readonly bool mtIsShortOperation;

        private void MLangWindow_Loaded(object sender, RoutedEventArgs e)
        {
            MultiLangTool.CallLoadResource(this);
            // The window handle exists only once the window is loaded, which is why the hook is
            // added here rather than in a constructor.
            var findHwnd = new WindowInteropHelper(this).Handle;
            var findHwndSource = HwndSource.FromHwnd(findHwnd);

            findHwndSource.AddHook(new HwndSourceHook(WndProc));

            if(mtIsShortOperation == false)
            {
                ExecuteOperation();
            }
        }

        /// <summary>
        /// Shared by every public constructor; the exception code starts empty so callers never
        /// read an unset value.
        /// </summary>
        private WaitDialog(string sTitleResKey)
        {
            InitializeComponent();
            ResKey = sTitleResKey;
            DialogExceptionCode = string.Empty;
        }

        public WaitDialog(string sTitleResKey, string sMessageResKey) : this(sTitleResKey) 
        {
            lblMessage.ResKey = sMessageResKey;
            // A message-only dialog has no operations to stop, so the button is hidden.
            btnStop.Visibility = Visibility.Collapsed;
            mtIsShortOperation = true;
        }
        
        public WaitDialog(string sTitleResKey, List<IOperation> oOperationList) : this(sTitleResKey)
        {
            this.Height = 150;
            moOperationList = oOperationList;
            mtIsShortOperation = false;
        }

        /// <summary>
        /// Chains to the operation-list constructor, so the height and list are set first and the
        /// message key is then overridden.
        /// </summary>
        public WaitDialog(string sTitleResKey, string sMessageResKey, List<IOperation> oOperationList) : this(sTitleResKey, oOperationList)
        {
            lblMessage.ResKey = sMessageResKey;
        }
        
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            moLog.Debug("Stop_Click");

            if(moThread != null)
            {
                // The thread is aborted before Stop is called on the operation that was running.
                moThread.Abort();
            }

            if(moOperation != null)
            {
                moOperation.Stop();
            }

            CloseDialog(false, null);
        }

        private void ExecuteOperation()
        {
            moThread = new Thread(new ThreadStart(ThreadMain));

            // Operations run in a single-threaded apartment rather than the default multithreaded
            // one.
            moThread.SetApartmentState(ApartmentState.STA);
            moThread.Start();
        }

        private void SetDispInfo(IOperation oOperation)
        {
            // スレッドチェック
            if (Dispatcher.CheckAccess() == false)
            {
                //別スレッドから呼び出された場合、InvokeでUIスレッドにて再度呼び出す。
                SetDispInfoCallback oCallback = new SetDispInfoCallback(SetDispInfo);
                // Invoke blocks the worker until the UI update finishes, so the message is shown
                // before the operation's Execute starts.
                this.Dispatcher.Invoke(oCallback, oOperation);
                return;
            }

            lblMessage.ResKey = moOperation.MessageResKey;

            // ストップボタンを表示するか
            btnStop.Visibility = moOperation.StopButtonVisible ? Visibility.Visible
                                                               : Visibility.Collapsed;
        }

        private void CloseDialog(bool? tDialogResult, string sSupportWareExceptionCode)
        {
            //スレッドチェック
            if(Dispatcher.CheckAccess() == false)
            {
                //別スレッドから呼び出された場合、InvokeでUIスレッドにて再度呼び出す。
                CloseDialogCallback oCallback = new CloseDialogCallback(CloseDialog);
                // Called from the worker when the list ends and from the UI thread by Stop, so
                // both paths close on the UI thread.
                Dispatcher.Invoke(oCallback, tDialogResult, sSupportWareExceptionCode);
                return;
            }

            // Setting DialogResult is what a ShowDialog caller receives; Close then ends the
            // window.
            this.DialogResult = tDialogResult;
            this.DialogExceptionCode = sSupportWareExceptionCode;

            Close();
        }

        private const int WM_SYSCOMMAND = 0x0112; // ウィンドウメッセージ
        private const int SC_CLOSE = 0xF060;      // ClOSE(x)ボタン押下メッセージ

        /// <summary>
        /// IMEウィンドウ等から送られるWndMessageをフックする
        /// </summary>
        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam,
                                      ref bool handled)
        {
            //バツボタン押下メッセージが来たら、処理済みに
            if(msg == WM_SYSCOMMAND
               && wParam.ToInt32() == SC_CLOSE)
            {
                // Marking the close command handled keeps WPF from processing it, so the title-bar
                // X cannot close the dialog mid-run.
                handled = true;
            }

            return IntPtr.Zero;
        }

        private void ThreadMain()
        {
            // Stays true when every operation finishes, including when the list is empty.
            bool? tDialogResult = true;
            string sErrorId = string.Empty;

            foreach(var oOperation in moOperationList)
            {
                moLog.Debug("OperationThread: Operation Start");
                moOperation = oOperation;
                SetDispInfo(moOperation);

                try
                {
                    moOperation.Execute();
                }
                catch(SupportWareException ex)
                {
                    tDialogResult = false;
                    sErrorId = ex.ErrorId;

                    // Only SupportWareException is caught here; breaking skips all remaining
                    // operations.
                    break;
                }

                moLog.Debug("OperationThread: Operation End GoNextCommand");
            }

            moLog.Debug("OperationThread: Operation End AllCommand");
            // Example: with three operations where the second throws with ErrorId "E1", the third
            // never runs and the dialog closes with false and "E1".
            CloseDialog(tDialogResult, sErrorId);
        }
    }
}
