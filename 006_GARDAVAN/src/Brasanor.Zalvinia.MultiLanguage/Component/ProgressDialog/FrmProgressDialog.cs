/*
 * Fixed-size progress dialog that takes its title, status text and cancel caption as resource
 * keys. The Cancel button does not close the dialog: it only raises ProgressCancel, and the work
 * reacts to it. The dialog closes when FormAbortedEventHandler is called, which can happen from a
 * worker thread.
 */
using System;
using System.Windows.Forms;

namespace Brasanor.Zalvinia.MultiLanguage.Component.ProgressDialog
{
    /// <summary>
    /// 進捗ダイアログです。タイトル、状態、キャンセルの文言をリソースキーで受け取ります。
    /// </summary>
    public class FrmProgressDialog : MLangForm
    {
        #region メンバー

        /// <summary>進捗バー</summary>
        internal ProgressBar prbStatus;

        /// <summary>状態表示</summary>
        private MLangLabel lblStatus;

        /// <summary>キャンセルボタン</summary>
        private MLangButton btnCancel;

        /// <summary>キャンセルされたとき発生します。</summary>
        public event EventHandler ProgressCancel;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sTitleResKey">タイトルのリソースキー</param>
        /// <param name="sStatusResKey">状態のリソースキー</param>
        /// <param name="sCancelResKey">キャンセルのリソースキー (null のときキャンセル不可)</param>
        public FrmProgressDialog(string sTitleResKey, string sStatusResKey, string sCancelResKey)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Removes the title-bar buttons, leaving Cancel and FormAbortedEventHandler as the
            // intended ways to finish.
            ControlBox = false;
            Width = 360;
            Height = 150;
            lblStatus = new MLangLabel { Left = 12, Top = 12, Width = 320 };
            prbStatus = new ProgressBar { Left = 12, Top = 40, Width = 320 };
            // The button is hidden when no cancel key is given, so cancellation is offered only
            // when asked for.
            btnCancel = new MLangButton { Left = 232, Top = 72, Width = 100, Visible = sCancelResKey != null };
            // Only raises the event; the dialog stays open until FormAbortedEventHandler is
            // called.
            btnCancel.Click += (s, e) => ProgressCancel?.Invoke(this, EventArgs.Empty);
            Controls.AddRange(new Control[] { lblStatus, prbStatus, btnCancel });

            // This is the form's own ResKey, which sets the title text.
            ResKey = sTitleResKey;
            lblStatus.ResKey = sStatusResKey;
            if (sCancelResKey != null)
            {
                btnCancel.ResKey = sCancelResKey;
            }
        }

        /// <summary>
        /// 処理の終了でダイアログを閉じます。(別スレッドからも呼べます)
        /// </summary>
        public void FormAbortedEventHandler(object sender, EventArgs e)
        {
            // Returns early when the dialog is already gone, so a late finish signal does nothing.
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                // A call from a worker thread is passed to the UI thread, and Invoke waits until
                // Close has run there.
                Invoke(new MethodInvoker(Close));
            }
            else
            {
                Close();
            }
        }
    }
}
