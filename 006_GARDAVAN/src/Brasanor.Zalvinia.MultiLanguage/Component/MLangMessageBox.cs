/*
 * Shows message boxes whose title and body come from resource keys, with fixed buttons, icon and
 * default button for each kind of dialog. Every public method leads to ShowMessage, which builds
 * the body from the message id in brackets, the looked-up error text and an optional extra line.
 * When a handler is attached to OnSplashMessageBoxShow, the box is not shown directly. The handler
 * receives a SplashMessageBoxEventArgs whose ShowDialog shows the box over a chosen form and
 * stores the answer, which ShowMessage returns. Information and yes/no dialogs also log the id and
 * extra text.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text;
using Brasanor.Zalvinia.Log;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// 言語対応したメッセージボックスを作成するクラスです。
    /// </summary>
    public static class MLangMessageBox
    {
        #region private メンバー

        /// <summary>
        /// One logger shared by all methods of the class, named after its declaring type.
        /// </summary>
        private static readonly ZalviniaLogger moTimsLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion private メンバー

        #region public イベント

        /// <summary>
        /// スプラッシュ用のメッセージボックスを表示するイベントプロパティ
        /// </summary>
        public static event EventHandler<SplashMessageBoxEventArgs> OnSplashMessageBoxShow;

        #endregion

        #region static メソッド

        /// <summary>
        /// 情報用のメッセージボックスを表示します。ログ用にAdditionalMessageに表示したメッセージを記録します。
        /// </summary>
        /// <param name="sTitleResKey">タイトルのリソースキー</param>
        /// <param name="sMessageId">メッセージのリソースキー</param>
        public static void ShowInfomationDialog(string sTitleResKey, string sMessageId)
        {
            // Passes an empty extra message, which ShowMessage leaves out of the body.
            ShowInfomationDialog(sTitleResKey, sMessageId, "");
        }

        /// <summary>
        /// 情報用のメッセージボックスを表示します。ログ用にAdditionalMessageに表示したメッセージを記録します。
        /// </summary>
        /// <param name="sTitleResKey">タイトルのリソースキー</param>
        /// <param name="sMessageId">メッセージのリソースキー</param>
        /// <param name="sAdditionalMessage">補足メッセージ(ファイルパスなど)</param>
        public static void ShowInfomationDialog(string sTitleResKey, string sMessageId, string sAdditionalMessage)
        {
            // Logged before the box is shown, so the entry is written even while the dialog is
            // still open.
            moTimsLog.Info(sMessageId, sAdditionalMessage);

            ShowMessage(sTitleResKey, sMessageId, sAdditionalMessage, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// YESNOボタンのメッセージボックスを表示します。ログ用にAdditionalMessageに表示したメッセージを記録します。
        /// </summary>
        /// <param name="sTitleResKey">タイトルのリソースキー</param>
        /// <param name="sMessageId">メッセージのリソースキー</param>
        /// <returns>YESが選択されていれば真</returns>
        public static bool ShowYesNoDialog(string sTitleResKey, string sMessageId)
        {
            // Yes is the focused button by default, with no extra message.
            return ShowYesNoDialog(sTitleResKey, sMessageId, "", true);
        }

        /// <summary>
        /// YESNOボタンのメッセージボックスを表示します。ログ用にAdditionalMessageに表示したメッセージを記録します。
        /// </summary>
        /// <param name="sTitleResKey">タイトルのリソースキー</param>
        /// <param name="sMessageId">メッセージのリソースキー</param>
        /// <param name="tDefaultButtonYes">YESボタンをデフォルト表示にするか</param>
        /// <returns>YESが選択されていれば真</returns>
        public static bool ShowYesNoDialog(string sTitleResKey, string sMessageId, bool tDefaultButtonYes)
        {
            // Same as the two-argument form, but lets the caller move the default focus.
            return ShowYesNoDialog(sTitleResKey, sMessageId, "", tDefaultButtonYes);
        }

        /// <summary>
        /// YESNOボタンのメッセージボックスを表示します。ログ用にAdditionalMessageに表示したメッセージを記録します。
        /// </summary>
        /// <param name="sTitleResKey">タイトルのリソースキー</param>
        /// <param name="sMessageId">メッセージのリソースキー</param>
        /// <param name="sAdditionalMessage">補足メッセージ(ファイルパスなど)</param>
        /// <returns>YESが選択されていれば真</returns>
        public static bool ShowYesNoDialog(string sTitleResKey, string sMessageId, string sAdditionalMessage)
        {
            // Keeps Yes as the default button while adding the extra text.
            return ShowYesNoDialog(sTitleResKey, sMessageId, sAdditionalMessage, true);
        }

        /// <summary>
        /// YESNOボタンのメッセージボックスを表示します。ログ用にAdditionalMessageに表示したメッセージを記録します。
        /// </summary>
        /// <param name="sTitleResKey">タイトルのリソースキー</param>
        /// <param name="sMessageId">メッセージのリソースキー</param>
        /// <param name="sAdditionalMessage">補足メッセージ(ファイルパスなど)</param>
        /// <param name="tDefaultButtonYes">YESボタンをデフォルト表示にするか</param>
        /// <returns>YESが選択されていれば真</returns>
        public static bool ShowYesNoDialog(string sTitleResKey, string sMessageId, string sAdditionalMessage, bool tDefaultButtonYes)
        {
            moTimsLog.Info(sMessageId, sAdditionalMessage);
            // In a YesNo box Button1 is Yes and Button2 is No, so false moves the default focus to
            // No.
            MessageBoxDefaultButton oMessageBoxDefaultButton = MessageBoxDefaultButton.Button1;
            if (tDefaultButtonYes == false)
            {
                oMessageBoxDefaultButton = MessageBoxDefaultButton.Button2;
            }

            DialogResult oDialogResult = ShowMessage(sTitleResKey, sMessageId, sAdditionalMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, oMessageBoxDefaultButton);
            // Any result other than Yes counts as No, including DialogResult.None from a splash
            // handler that never called ShowDialog.
            if (oDialogResult == DialogResult.Yes)
            {
                moTimsLog.Debug("User Select Yes");
                return true;
            }

            moTimsLog.Debug("User Select No.");
            return false;
        }

        /// <summary>
        /// エラー用のメッセージボックスを表示します。
        /// </summary>
        /// <param name="sTitleResKey">タイトルのリソースキー</param>
        /// <param name="sMessageId">メッセージのリソースキー</param>
        /// <param name="sAdditionalMessage">補足メッセージ(ファイルパスなど)</param>
        public static void ShowErrorDialog(string sTitleResKey, string sMessageId, string sAdditionalMessage)
        {
            // Error dialogs are not logged here, unlike information and yes/no dialogs.
            ShowMessage(sTitleResKey, sMessageId, sAdditionalMessage, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 致命的なエラーの時のメッセージボックスを表示します。
        /// </summary>
        /// <param name="sTitleResKey">タイトルのリソースキー</param>
        /// <param name="sMessageId">メッセージのリソースキー</param>
        /// <param name="sAdditionalMessage">補足メッセージ(ファイルパスなど)</param>
        public static void ShowFatalErrorDialog(string sTitleResKey, string sMessageId, string sAdditionalMessage)
        {
            // Same as the error dialog except for the Hand icon.
            ShowMessage(sTitleResKey, sMessageId, sAdditionalMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// メッセージボックスを表示します
        /// </summary>
        /// <param name="sTitleResKey">タイトルのリソースキー</param>
        /// <param name="sMessageId">メッセージのリソースキー</param>
        /// <param name="sAdditionalMessage">補足メッセージ(ファイルパスなど)</param>
        /// <param name="oMessageBoxButtons">メッセージボックスのボタン</param>
        /// <param name="oMessageBoxIcon">アイコンの種類</param>
        /// <param name="oMessageBoxDefaultButton">デフォルトボタン</param>
        /// <returns>何のボタンが押されたかのキー</returns>
        private static DialogResult ShowMessage(string sTitleResKey, string sMessageId, string sAdditionalMessage, MessageBoxButtons oMessageBoxButtons, MessageBoxIcon oMessageBoxIcon, MessageBoxDefaultButton oMessageBoxDefaultButton)
        {
            // The title uses the ordinary string lookup while the body uses the separate
            // error-string lookup keyed by the message id.
            string sTitle = ResManager.GetString(sTitleResKey);
            string sMessage = ResManager.GetErrString(sMessageId);

            // リソースキーと補足メッセージを付ける
            StringBuilder oStringBuilder = new StringBuilder();
            // Example: id E001 with extra text sample.txt gives three lines, [E001], the error
            // text, then sample.txt, each ending in a newline. With no extra text only the first
            // two lines appear.
            oStringBuilder.AppendLine("[" + sMessageId + "]");
            oStringBuilder.AppendLine(sMessage);

            if (!string.IsNullOrEmpty(sAdditionalMessage))
            {
                oStringBuilder.AppendLine(sAdditionalMessage);
            }

            sMessage = oStringBuilder.ToString();

            // With no handler attached the box is shown with no owner window.
            if (OnSplashMessageBoxShow == null)
            {
                // スプラッシュが出ていない時の処理
                return MessageBox.Show(sMessage, sTitle, oMessageBoxButtons, oMessageBoxIcon, oMessageBoxDefaultButton);
            }

            // スプラッシュが出ている時の処理
            SplashMessageBoxEventArgs oArgs = new SplashMessageBoxEventArgs(sMessage, sTitle, oMessageBoxButtons, oMessageBoxIcon, oMessageBoxDefaultButton);

            // The sender is null because the class is static. Handlers run synchronously, so any
            // ShowDialog call they make completes before the result is read below.
            OnSplashMessageBoxShow(null, oArgs);

            // If no handler called ShowDialog this is DialogResult.None, the field's default.
            return oArgs.DialogResult;
        }

        #endregion static
    }

    /// <summary>
    /// メッセージボックスを作成するためのイベントで種のイベント引数です。
    /// </summary>
    public class SplashMessageBoxEventArgs : EventArgs
    {
        #region private メンバー

        /// <summary>プロパティMessageのメンバー</summary>
        private readonly string msMessage;

        /// <summary>プロパティTitleのメンバー</summary>
        private readonly string msTitle;

        /// <summary>プロパティMessageBoxButtonsのメンバー</summary>
        private readonly MessageBoxButtons moMessageBoxButtons;

        /// <summary>プロパティMessageBoxIconのメンバー</summary>
        private readonly MessageBoxIcon moMessageBoxIcon;

        /// <summary>プロパティMessageBoxDefaultButtonのメンバー</summary>
        private readonly MessageBoxDefaultButton moMessageBoxDefaultButton;

        /// <summary>プロパティDialogResultのメンバー</summary>
        private DialogResult moDialogResult;

        #endregion private メンバー

        /// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="sMessage">表示されるメッセージ</param>
        /// <param name="sTitle">表示されるタイトル</param>
        /// <param name="oMessageBoxButtons">メッセージボックスの種類</param>
        /// <param name="oMessageBoxIcon">表示されるアイコン</param>
        /// <param name="oMessageBoxDefaultButton">デフォルトのボタン</param>
        internal SplashMessageBoxEventArgs(string sMessage, string sTitle, MessageBoxButtons oMessageBoxButtons, MessageBoxIcon oMessageBoxIcon, MessageBoxDefaultButton oMessageBoxDefaultButton)
        {
            // The display settings are fixed here and never change; only the answer is written
            // later, by ShowDialog.
            msMessage = sMessage;
            msTitle = sTitle;
            moMessageBoxButtons = oMessageBoxButtons;
            moMessageBoxIcon = oMessageBoxIcon;
            moMessageBoxDefaultButton = oMessageBoxDefaultButton;
        }

        #region internal プロパティ

        /// <summary>
        /// ユーザーが応答した値
        /// </summary>
        internal DialogResult DialogResult
        {
            // Readable only inside the assembly, where ShowMessage returns it to the caller.
            get
            {
                return moDialogResult;
            }
        }
        #endregion internal プロパティ

        #region public メソッド

        /// <summary>
        /// 表示するフォームを指定してメッセージボックスを表示する
        /// </summary>
        /// <param name="oForm">表示するフォーム(スプラッシュ画面など)</param>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public void ShowDialog(Form oForm)
        {
            // The given form becomes the owner of the box. The answer is stored for ShowMessage to
            // return; calling this twice shows two boxes and keeps the last answer.
            moDialogResult = MessageBox.Show(oForm, msMessage, msTitle, moMessageBoxButtons, moMessageBoxIcon, moMessageBoxDefaultButton);
        }
        #endregion public メソッド
    }
}
