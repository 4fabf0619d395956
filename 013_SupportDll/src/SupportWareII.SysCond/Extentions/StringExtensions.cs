using System;

namespace SupportWareII.SysCond.Extentions
{
    /// <summary>
    /// 文字列の拡張メソッド
    /// </summary>
    public  static class StringExtensions
    {
        /// <summary>
        ///  文字列をdecimalにして、小数点以下を指定された桁数に四捨五入した値を返却
        /// </summary>
        /// <param name="sValue">数値の文字列</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public static decimal ToRound(this string sValue, int iDigit)
        {
            // Decimal.Parse follows the current culture and throws for null, malformed or
            // out-of-range text. Example: "1.005" with 2 digits -> 1.01.
            return Decimal.Parse(sValue).ToRound(iDigit);
        }

        /// <summary>
        ///  文字列をdecimalにして、小数点以下を指定された桁数に四捨五入した値を文字列として返却
        /// </summary>
        /// <param name="sValue">数値の文字列</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>計算後文字列</returns>
        public static string ToRoundString(this string sValue, int iDigit)
        {
            // The value is already at iDigit places, so the second rounding only formats it: "2.5"
            // with 0 digits -> "3".
            return sValue.ToRound(iDigit).ToRoundString(iDigit);
        }

        /// <summary>
        ///  文字列をdecimalにして、小数点以下を指定された桁数に切り捨てた値を返却
        /// </summary>
        /// <param name="sValue">数値の文字列</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>切り捨て後の値</returns>
        public static decimal ToRoundDown(this string sValue, int iDigit)
        {
            return Decimal.Parse(sValue).ToRoundDown(iDigit);
        }

        /// <summary>
        ///  文字列をdecimalにして、小数点以下を指定された桁数に切り捨てた値を文字列として返却
        /// </summary>
        /// <param name="sValue">数値の文字列</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>計算後文字列</returns>
        public static string ToRoundDownString(this string sValue, int iDigit)
        {
            // Truncation is toward zero: "-1.239" with 2 digits -> "-1.23".
            return sValue.ToRoundDown(iDigit).ToRoundDownString(iDigit);
        }

        /// <summary>
        ///  文字列をdecimalにして、小数点以下を指定された桁数に切り上げた値を返却
        /// </summary>
        /// <param name="sValue">数値の文字列</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>切り上げ後の値</returns>
        public static decimal ToRoundUp(this string sValue, int iDigit)
        {
            return Decimal.Parse(sValue).ToRoundUp(iDigit);
        }

        /// <summary>
        ///  文字列をdecimalにして、小数点以下を指定された桁数に切り上げた値を文字列として返却
        /// </summary>
        /// <param name="sValue">数値の文字列</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>計算後文字列</returns>
        public static string ToRoundUpString(this string sValue, int iDigit)
        {
            return sValue.ToRoundUp(iDigit).ToRoundUpString(iDigit);
        }
    }
}
