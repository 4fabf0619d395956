using System;

namespace SupportWareII.SysCond.Exceptions
{
    /// <summary>
    /// 시리얼 통신에 의하여 기기 감지 시도 시 접속이 끊어졌을때 발생하는 Exception
    /// </summary>
    [Serializable]
    public class ConnectSerialAccessException : Exception
    {
        /// <summary>
        /// 시리얼 통신 시 접속이 끊어졌을때
        /// </summary>
        public E_ConnectSerialAccessErrorReason ConnectSerialAccessErrorReason { get; set; }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="eReason">접속이 끊어진 사유</param>
        /// <param name="oInnerException">Inner exception of Exception</param>
        public ConnectSerialAccessException(E_ConnectSerialAccessErrorReason eReason, Exception oInnerException)
            : base(eReason.ToString(), oInnerException)
        {
            ConnectSerialAccessErrorReason = eReason;
        }
    }
}
