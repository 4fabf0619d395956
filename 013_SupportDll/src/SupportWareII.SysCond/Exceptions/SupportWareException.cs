/*
 * Base for the application's error exceptions. Each one carries an error ID and an optional extra
 * message, and derived classes decide, through IsFatal and TitleKey, how ShowMessage logs it and
 * which error dialog it opens. Every constructor stores the ID in ErrorId. Only the constructors
 * that take an inner exception also pass the ID to Exception as its Message.
 */
using Brasanor.Zalvinia.Log;
using System;
using Brasanor.Zalvinia.MultiLanguage.Component;
using System.Reflection;

namespace SupportWareII.SysCond.Exceptions
{
    public abstract class SupportWareException : Exception
    {
        #region Field

        /// <summary> 
        /// ログ出力 (クラス名をタグにしてログを見やすくする) <br/>
        /// </summary>
        private static readonly ZalviniaLogger moTimsLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// エラーID <br/>
        /// </summary>
        private string msErrorId;

        /// <summary>
        /// 追加メッセージ <br/>
        /// </summary>
        private string msAdditionalMessage;

        #endregion Field
       

        #region abstract
        
        /// <summary>
        /// 致命的なエラーかどうか <br/>
        /// </summary>
        protected abstract bool IsFatal();

        /// <summary>
        /// エラーダイアログのタイトルキー<br/>
        /// </summary>
        protected abstract string TitleKey();
        #endregion abstract

        #region Constructor

        /// <summary>
        /// 派生クラス用のコンストラクタ <br/>
        /// </summary>
        protected SupportWareException(string sErrorID)
        {
            // The base Exception receives no message here, so Message is the default exception
            // text and not the ID.
            this.ErrorId = sErrorID;
        }

        /// <summary>
        /// 派生クラス用のコンストラクタ <br/>
        /// </summary>
        protected SupportWareException(string sErrorID, Exception oInnerException)
            : base(sErrorID, oInnerException)
        {
            this.ErrorId = sErrorID;
        }

        /// <summary>
        /// 派生クラス用のコンストラクタ <br/>
        /// </summary>
        protected SupportWareException(string sErrorID, string sAdditionalMessage )
        {
            this.ErrorId = sErrorID;
            this.AdditionalMessage = sAdditionalMessage;
        }

        /// <summary>
        /// 派生クラス用のコンストラクタ <br/>
        /// </summary>
        protected SupportWareException(string sErrorID, Exception oInnerException, string sAdditionalMessage)
            : base(sErrorID, oInnerException)
        {
            this.ErrorId = sErrorID;
            this.AdditionalMessage = sAdditionalMessage;
        }

        #endregion Constructor

        #region Property
        /// <summary>
        /// エラーIDのプロパティ <br/>
        /// </summary>
        public string ErrorId
        {
            get
            {
                return msErrorId;
            }

            // The setters are protected, so only the constructors and derived classes can change
            // these values.
            protected set
            {
                msErrorId = value;
            }
        }

        /// <summary>
        /// 追加メッセージのプロパティ <br/>
        /// </summary>
        public string AdditionalMessage
        {
            get
            {
                return msAdditionalMessage;
            }
            protected set
            {
                msAdditionalMessage = value;
            }
        }


        #endregion Property

        #region Method
        /// <summary>
        /// ログを出力し、エラーダイアログでメッセージを表示する <br/>
        /// </summary>
        public virtual void ShowMessage()
        {
            // A fatal error is logged with Fatal and its dialog shows only AdditionalMessage. Any
            // other error is logged with Error, and its dialog text also includes the inner
            // exception messages.
            if (IsFatal() == true)
            {
                moTimsLog.Fatal(this.ErrorId, this.AdditionalMessage, this.InnerException);

                MLangMessageBox.ShowFatalErrorDialog(this.TitleKey(), this.ErrorId,
                    (this.AdditionalMessage));
            }
            else
            {
                moTimsLog.Error(this.ErrorId, this.AdditionalMessage, this.InnerException);
                // Builds the dialog text from up to two levels of inner exceptions, one per line.
                // For example, additional text Port busy with an inner exception Access denied
                // gives Port busy, a newline, then Access denied. A null AdditionalMessage
                // concatenates as empty, so the text then starts with a newline.
                string sMessage = this.AdditionalMessage;
                if ( this.InnerException != null )
                {
                    sMessage = sMessage + "\n" + this.InnerException.Message;
                    if ( this.InnerException.InnerException != null )
                    {
                        sMessage = sMessage + "\n" + this.InnerException.InnerException.Message;
                    }
                }

                MLangMessageBox.ShowErrorDialog(this.TitleKey(), this.ErrorId,
                    (sMessage));
            }
        }

        #endregion Method
    }
}
