using System;

namespace SupportWareII.SysCond.Exceptions
{
    /// <summary>
    /// シリアルポートの接続時に発生する例外
    /// </summary>
    [Serializable]
    public class ConnectSerialException : ConnectException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConnectSerialException()
            : base(string.Empty, null)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="eReason">機器との接続に失敗した要因</param>
        /// <param name="oInnerException">Inner exception of Exception</param>
        public ConnectSerialException(E_ConnectSerialErrorReason eReason, Exception oInnerException)
            : base(eReason.ToString(), oInnerException) { }

        /// <summary>
        /// シリアル接続の例外かどうか
        /// </summary>
        public override bool IsSerialConnect
        {
            get
            {
                // Fixed true for every instance of this type. The base message is the reason
                // enum's name, or empty text when the parameterless constructor is used.
                return true;
            }
        }
    }
}
