using System;

namespace SupportWareII.SysCond.Exceptions
{
    /// <summary>
    /// 시리얼 통신에 의한 장치 감지 시 발생하는 Exception
    /// </summary>
    [Serializable]
    public class ConnectSerialException : ConnectException
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public ConnectSerialException()
            : base(string.Empty, null)
        {
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="eReason">장치와 연결 실패의 이유</param>
        /// <param name="oInnerException">Inner exception of Exception</param>
        public ConnectSerialException(E_ConnectSerialErrorReason eReason, Exception oInnerException)
            : base(eReason.ToString(), oInnerException) { }

        /// <summary>
        /// 시리얼 통신에 의한 연결 여부
        /// </summary>
        public override bool IsSerialConnect
        {
            get
            {
                return true;
            }
        }
    }
}
