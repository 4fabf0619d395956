/*
 * Marks an error as not fatal. The four constructors pass the error ID, an optional inner
 * exception and an optional extra message straight to SupportWareException. The two overrides
 * answer that base class's IsFatal and TitleKey hooks with fixed values.
 */
using System;

namespace SupportWareII.SysCond.Exceptions
{
    /// <summary>
    /// SupportWareII のエラー例外 (致命的でないエラー)
    /// </summary>
    [Serializable]
    public class SupportWareErrorException : SupportWareException
    {
        /// <summary>エラーダイアログのタイトルキー</summary>
        private const string TITLE_KEY = "Res_Title_Error";

        #region Constructor

        public SupportWareErrorException(string sErrorID)
            : base(sErrorID) { }

        public SupportWareErrorException(string sErrorID, Exception oInnerException)
            : base(sErrorID, oInnerException) { }

        public SupportWareErrorException(string sErrorID, string sAdditionalMessage)
            : base(sErrorID, sAdditionalMessage) { }

        public SupportWareErrorException(string sErrorID, Exception oInnerException, string sAdditionalMessage)
            : base(sErrorID, oInnerException, sAdditionalMessage) { }

        #endregion Constructor

        /// <summary>
        /// Every instance answers false, whichever constructor made it.
        /// </summary>
        protected override bool IsFatal()
        {
            return false;
        }

        /// <summary>
        /// Returns a resource key rather than the title text, and it is the same key for every
        /// instance.
        /// </summary>
        protected override string TitleKey()
        {
            return TITLE_KEY;
        }
    }
}
