/*
 * Single exception type raised by the value conversion methods, keeping the original error as the
 * inner exception.
 */
using System;

namespace Brasanor.Zalvinia.ValueChanger
{
    /// <summary>
    /// ValueChanger処理で使用する例外
    /// </summary>
    [Serializable]
    public class ValueChangerException : Exception
    {
        /// <summary>
        /// {0} takes the failing value or message, and the one-argument constructor leaves the
        /// parentheses empty.
        /// </summary>
        private const string ERROR_MESSAGE = "変換に失敗しました。({0})";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="eInnerException"></param>
        public ValueChangerException(Exception eInnerException) :
            base(string.Format(ERROR_MESSAGE, string.Empty), eInnerException) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sMessage"></param>
        /// <param name="eInnerException"></param>
        public ValueChangerException(string sMessage, Exception eInnerException) :
            base(string.Format(ERROR_MESSAGE, sMessage), eInnerException) { }
    }
}
