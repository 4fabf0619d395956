/*
 * Shows a progress dialog on its own thread while the caller works, and lets the caller drive the
 * bar from its own thread. Start launches the thread, whose StartForm builds the dialog and blocks
 * in ShowDialog; the Minimum, Maximum, Value and ProgressStyle setters store into volatile fields
 * and, once the dialog has a window handle, use Invoke to copy them onto the bar on the dialog
 * thread. Values set earlier are applied by the dialog's Load handler. The dialog's cancel event
 * is re-raised as ProgressCancel, and Stop ends the dialog and its thread.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using Brasanor.Zalvinia.DisposeTool;
using Brasanor.Zalvinia.Log;

namespace Brasanor.Zalvinia.MultiLanguage.Component.ProgressDialog
{
    public sealed class ProgressDialogManager : DisposableType
    {
        private static readonly ZalviniaLogger moZalviniaLog = ZalviniaLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private string msTitleResKey;
        private string msStatusResKey;
        private string msCancelResKey;
        /// <summary>
        /// Written on the caller's thread and read on the dialog thread by the SetProgress methods,
        /// hence volatile.
        /// </summary>
        private volatile int miMin = 0;
        private volatile int miMax = 100;
        private volatile int miValue = 0;
        private volatile bool mtCanceled = false;
        private volatile ProgressBarStyle meStyle = ProgressBarStyle.Blocks;
        private Form moParentForm = null;

        [Using]
        private FrmProgressDialog moProgressDialog = null;
        private System.Threading.Thread oThread = null;
        public event System.EventHandler ProgressCancel;

        public int Minimum
        {
            get { return miMin; }
            set
            {
                miMin = value;
                if (moProgressDialog != null && moProgressDialog.IsHandleCreated)
                {
                    // Invoke blocks this thread until the dialog thread has applied the value;
                    // with no handle yet, only the field is stored.
                    moProgressDialog.Invoke(new MethodInvoker(SetProgressMinimum));
                }
            }
        }
        public int Maximum
        {
            get { return miMax; }
            set
            {
                miMax = value;
                if (moProgressDialog != null && moProgressDialog.IsHandleCreated)
                {
                    moProgressDialog.Invoke(new MethodInvoker(SetProgressMaximun));
                }
            }
        }
        public int Value
        {
            get { return miValue; }
            set
            {
                miValue = value;
                if (moProgressDialog != null && moProgressDialog.IsHandleCreated)
                {
                    moProgressDialog.Invoke(new MethodInvoker(SetProgressValue));
                }
            }
        }

        public ProgressBarStyle ProgressStyle
        {
            set
            {
                meStyle = value;
                if (moProgressDialog != null && moProgressDialog.IsHandleCreated)
                {
                    moProgressDialog.Invoke(new MethodInvoker(SetProgressStyle));
                }
            }
        }

        public ProgressDialogManager(Form ParentForm, string sTitleResKey, string sStatusResKey)
        {
            moParentForm = ParentForm;
            msTitleResKey = sTitleResKey;
            msStatusResKey = sStatusResKey;
        }

        public ProgressDialogManager(Form ParentForm, string sTitleResKey, string sStatusResKey, string sCancelReskey)
        {
            moParentForm = ParentForm;
            msTitleResKey = sTitleResKey;
            msStatusResKey = sStatusResKey;
            msCancelResKey = sCancelReskey;
        }

        /// <summary>
        /// Returns as soon as the thread is started, so the dialog may not be showing yet; values
        /// set in the meantime reach the bar through the Load handler.
        /// </summary>
        public void Start()
        {
            moZalviniaLog.Debug("TreadStart");
            moProgressDialog = new FrmProgressDialog(msTitleResKey, msStatusResKey, msCancelResKey);
            oThread = new Thread(new ThreadStart(StartForm));
            oThread.Priority = ThreadPriority.Highest;
            oThread.Start();
        }

        /// <summary>
        /// Wired to the dialog's ProgressCancel, so it runs on the dialog thread; subscribers that
        /// touch other forms must marshal to their own thread.
        /// </summary>
        public void Cancel(object sender, EventArgs e)
        {
            moZalviniaLog.Debug("TreadCancel");
            if (ProgressCancel != null)
            {
                ProgressCancel.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Needs Start to have run first; before that moProgressDialog and oThread are null and
        /// this throws NullReferenceException.
        /// </summary>
        public void Stop()
        {
            moZalviniaLog.Debug("TreadStop");
            moProgressDialog.FormAbortedEventHandler(null, EventArgs.Empty);
            oThread.Abort();
        }

        private void SetProgressMaximun()
        {
            if (moProgressDialog != null && !moProgressDialog.IsDisposed)
            {
                moProgressDialog.prbStatus.Maximum = miMax;
            }
        }

        private void SetProgressMinimum()
        {
            if (moProgressDialog != null && !moProgressDialog.IsDisposed)
            {
                moProgressDialog.prbStatus.Minimum = miMin;
            }
        }

        /// <summary>
        /// ProgressBar.Value throws ArgumentOutOfRangeException when outside Minimum..Maximum, so
        /// the bounds must be set before the value.
        /// </summary>
        private void SetProgressValue()
        {
            if (moProgressDialog != null && !moProgressDialog.IsDisposed)
            {
                moProgressDialog.prbStatus.Value = miValue;
            }
        }

        private void SetProgressStyle()
        {
            if (moProgressDialog != null && !moProgressDialog.IsDisposed)
            {
                moProgressDialog.prbStatus.Style = meStyle;
            }
        }

        private void StartForm()
        {
            //オブジェクト作成が先
            moProgressDialog = new FrmProgressDialog(msTitleResKey, msStatusResKey, msCancelResKey);
            moProgressDialog.ProgressCancel += new EventHandler(Cancel);
            // 表示前に設定された値を、ウィンドウができたところで反映する
            moProgressDialog.Load += (s, e) => { SetProgressMinimum(); SetProgressMaximun(); SetProgressValue(); SetProgressStyle(); };
            if (moParentForm != null)
            {
                moProgressDialog.StartPosition = FormStartPosition.Manual;
                // Centers on the parent with integer division: parent Left 100, Width 800 and
                // dialog Width 400 give Left 100 + 400 / 2 = 300.
                moProgressDialog.Left = moParentForm.Left + ((moParentForm.Width - moProgressDialog.Width) / 2);
                moProgressDialog.Top = moParentForm.Top + ((moParentForm.Height - moProgressDialog.Height) / 2);
            }
            // ShowDialog runs this thread's message loop and blocks until the dialog closes; only
            // then is the dialog disposed.
            moProgressDialog.ShowDialog();
            moProgressDialog.Dispose();
        }
    }
}
