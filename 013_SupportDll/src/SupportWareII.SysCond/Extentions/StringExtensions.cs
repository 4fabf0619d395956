using System;

namespace SupportWareII.SysCond.Extentions
{
    /// <summary>
    /// 문자열 Extension dll  
    /// </summary>
    public  static class StringExtensions
    {
        /// <summary>
        ///  문자열의 반올림한 값을 구한다.
        /// </summary>
        /// <param name="sValue">문자열의 값을</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값을</returns>
        public static decimal ToRound(this string sValue, int iDigit)
        {
            return Decimal.Parse(sValue).ToRound(iDigit);
        }

        /// <summary>
        ///  문자열의 반올림한 값을 구한다.
        /// </summary>
        /// <param name="sValue">문자열의 값을</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값을</returns>
        public static string ToRoundString(this string sValue, int iDigit)
        {
            return sValue.ToRound(iDigit).ToRoundString(iDigit);
        }

        /// <summary>
        ///  문자열의 소숫점을 원하는 자리에서 버림한 값을 구한다.
        /// </summary>
        /// <param name="sValue">문자열의 값을</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값을</returns>
        public static decimal ToRoundDown(this string sValue, int iDigit)
        {
            return Decimal.Parse(sValue).ToRoundDown(iDigit);
        }

        /// <summary>
        ///  문자열의 소숫점을 원하는 자리에서 버림한 값을 구한다.
        /// </summary>
        /// <param name="sValue">문자열의 값을</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값을</returns>
        public static string ToRoundDownString(this string sValue, int iDigit)
        {
            return sValue.ToRoundDown(iDigit).ToRoundDownString(iDigit);
        }

        /// <summary>
        ///  문자열의 소숫점을 원하는 자리에서 올림한 값을 구한다.
        /// </summary>
        /// <param name="sValue">문자열의 값을</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값을</returns>
        public static decimal ToRoundUp(this string sValue, int iDigit)
        {
            return Decimal.Parse(sValue).ToRoundUp(iDigit);
        }

        /// <summary>
        ///  문자열의 소숫점을 원하는 자리에서 올림한 값을 구한다.
        /// </summary>
        /// <param name="sValue">문자열의 값을</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값을</returns>
        public static string ToRoundUpString(this string sValue, int iDigit)
        {
            return sValue.ToRoundUp(iDigit).ToRoundUpString(iDigit);
        }
    }
}
