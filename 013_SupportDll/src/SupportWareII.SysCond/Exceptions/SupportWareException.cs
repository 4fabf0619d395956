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
        /// 작성이유 - LOG를 쉽게 보기 위한 Tag <br/>
        /// </summary>
        private static readonly ZalviniaLogger moTimsLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 작성이유 - 에러 ID 변수 <br/>
        /// </summary>
        private string msErrorId;

        /// <summary>
        /// 작성이유 - 추가 메세지 <br/>
        /// </summary>
        private string msAdditionalMessage;

        #endregion Field
       

        #region abstract
        
        /// <summary>
        /// 작성이유 - Fatal 체크 여부 <br/>
        /// </summary>
        protected abstract bool IsFatal();

        /// <summary>
        /// 작성이유 - 해당 작업<br/>
        /// </summary>
        protected abstract string TitleKey();
        #endregion abstract

        #region Constructor

        /// <summary>
        /// 작성이유 : 보호된 생성자 <br/>
        /// </summary>
        protected SupportWareException(string sErrorID)
        {
            this.ErrorId = sErrorID;
        }

        /// <summary>
        /// 작성이유 : 보호된 생성자 <br/>
        /// </summary>
        protected SupportWareException(string sErrorID, Exception oInnerException)
            : base(sErrorID, oInnerException)
        {
            this.ErrorId = sErrorID;
        }

        /// <summary>
        /// 작성이유 : 보호된 생성자 <br/>
        /// </summary>
        protected SupportWareException(string sErrorID, string sAdditionalMessage )
        {
            this.ErrorId = sErrorID;
            this.AdditionalMessage = sAdditionalMessage;
        }

        /// <summary>
        /// 작성이유 : 보호된 생성자 <br/>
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
        /// 작성이유 - 에러 Id 프로퍼티 <br/>
        /// </summary>
        public string ErrorId
        {
            get
            {
                return msErrorId;
            }

            protected set
            {
                msErrorId = value;
            }
        }

        /// <summary>
        /// 작성이유 - 추가 메세지 프로퍼티 <br/>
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
        /// 작성이유 : 메세지를 보여주는 함수 <br/>
        /// </summary>
        public virtual void ShowMessage()
        {
            if (IsFatal() == true)
            {
                moTimsLog.Fatal(this.ErrorId, this.AdditionalMessage, this.InnerException);

                MLangMessageBox.ShowFatalErrorDialog(this.TitleKey(), this.ErrorId,
                    (this.AdditionalMessage));
            }
            else
            {
                moTimsLog.Error(this.ErrorId, this.AdditionalMessage, this.InnerException);
                if ( this.InnerException != null )
                {
                    this.AdditionalMessage = this.AdditionalMessage + "\n" + this.InnerException.Message;
                    if ( this.InnerException.InnerException != null )
                    {
                        this.AdditionalMessage = this.AdditionalMessage + "\n" + this.InnerException.InnerException.Message;
                    }
                }

                MLangMessageBox.ShowErrorDialog(this.TitleKey(), this.ErrorId,
                    (this.AdditionalMessage));
            }
        }

        #endregion Method
    }
}
