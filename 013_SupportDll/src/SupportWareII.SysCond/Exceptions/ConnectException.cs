using System;

namespace SupportWareII.SysCond.Exceptions
{
    /// <summary>
    /// 機器との接続時に発生する例外の基底クラス
    /// </summary>
    [Serializable]
    public class ConnectException : Exception
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sMessage">メッセージ</param>
        /// <param name="oInnerException">内部例外</param>
        public ConnectException(string sMessage, Exception oInnerException)
            : base(sMessage, oInnerException) { }

        /// <summary>
        /// シリアル接続の例外かどうか
        /// </summary>
        public virtual bool IsSerialConnect
        {
            // The base class always reports false. Derived types may override this to mark
            // serial-connection failures.
            get
            {
                return false;
            }
        }
    }
}
