using System;

namespace SupportWareII.SysCond.Exceptions
{
    /// <summary>
    /// 機器との通信 (送受信) 時に発生する例外
    /// </summary>
    [Serializable]
    public class ConnectSerialAccessException : Exception
    {
        /// <summary>
        /// 通信時に発生した例外の要因
        /// </summary>
        public E_ConnectSerialAccessErrorReason ConnectSerialAccessErrorReason { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="eReason">例外の要因</param>
        /// <param name="oInnerException">Inner exception of Exception</param>
        public ConnectSerialAccessException(E_ConnectSerialAccessErrorReason eReason, Exception oInnerException)
            : base(eReason.ToString(), oInnerException)
        {
            // Does not derive from ConnectException, so handlers catching that type miss it. The
            // message is the enum name, or the number for an undefined value.
            ConnectSerialAccessErrorReason = eReason;
        }
    }
}
