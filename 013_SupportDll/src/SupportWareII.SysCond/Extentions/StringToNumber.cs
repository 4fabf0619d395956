/*
 * Pulls number text out of mixed strings by keeping chosen characters in their original order. The
 * double and integer forms return an empty string when the kept characters do not parse.
 * Characters are compared by code, so only ASCII 0 to 9 count as digits. The single-argument
 * overloads keep the minus sign.
 */
using System;
using System.Text;

namespace SupportWareII.SysCond.Extentions
{
    public static class StringToNumber
    {
        public static string ExtractNumeric(this string sString)
        {
            StringBuilder builder = new StringBuilder();

            foreach (char c in sString)
            {
                // Keeps every digit wherever it sits, so A-12.5 gives 125.
                if (0 <= c.CompareTo('0') && c.CompareTo('9') <= 0)
                {
                    builder.Append(c);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// 文字列に含まれる数字・カンマ(,)・小数点(.)・マイナス(-)だけを返します (doubleにできない時は空文字)
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        public static string ExtractDoubleFromString(this string sString)
        {
            return ExtractDoubleFromString(sString, true);
        }

        /// <summary>
        /// 文字列に含まれる数字・カンマ(,)・小数点(.) (tMinusがtrueならマイナス(-)も) だけを返します (doubleにできない時は空文字)
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        public static string ExtractDoubleFromString(this string sString, bool tMinus)
        {
            string sValue = string.Empty;
            // A null input throws here on Trim.
            string sBase = sString.Trim();

            double dValue;

            if (tMinus)
            {
                foreach (var sTemp in sBase)
                {
                    // Kept characters are joined even when apart, so Ra 1.2 um gives 1.2 but 1 2
                    // gives 12.
                    if ((0 <= sTemp.CompareTo('0')) && (sTemp.CompareTo('9') <= 0) ||
                        sTemp == ',' ||
                        sTemp == '.' ||
                        sTemp == '-')
                    {
                        sValue += sTemp;
                    }
                }
            }
            else
            {
                foreach (var sTemp in sBase)
                {
                    if ((0 <= sTemp.CompareTo('0')) && (sTemp.CompareTo('9') <= 0) ||
                        sTemp == ',' ||
                        sTemp == '.')
                    {
                        sValue += sTemp;
                    }
                }
            }           

            // TryParse uses the current culture, so 1,234.5 parses where the comma groups
            // thousands and can fail where the comma is the decimal mark. A misplaced minus, as in
            // 1-2, also fails and yields an empty string.
            if (!double.TryParse(sValue, out dValue))
            {
                sValue = string.Empty;
            }

            return sValue;
        }

        /// <summary>
        /// 文字列の最初のカンマ(,)・小数点(.)より前にある数字とマイナス(-)だけを返します (intにできない時は空文字)
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        public static string ExtractIntegerFromString(this string sString)
        {
            return ExtractIntegerFromString(sString, true);
        }

        /// <summary>
        /// 文字列の最初のカンマ(,)・小数点(.)より前にある数字 (tMinusがtrueならマイナス(-)も) だけを返します (intにできない時は空文字)
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        public static string ExtractIntegerFromString(this string sString, bool tMinus)
        {
            string sValue = string.Empty;
            string sBase = sString.Trim();

            int iValue;

            if (tMinus)
            {
                foreach (var sTemp in sBase)
                {
                    if ((0 <= sTemp.CompareTo('0')) && (sTemp.CompareTo('9') <= 0) ||
                         sTemp == '-')
                    {
                        sValue += sTemp;
                    }
                    else if (',' == sTemp || '.' == sTemp)
                    {
                        // Stops at the first comma or dot, so -12.7mm gives -12 and 3,500 gives 3.
                        break;
                    }
                }
            }
            else
            {
                foreach (var sTemp in sBase)
                {
                    if ((0 <= sTemp.CompareTo('0')) && (sTemp.CompareTo('9') <= 0))
                    {
                        sValue += sTemp;
                    }
                    else if (',' == sTemp || '.' == sTemp)
                    {
                        break;
                    }
                }
            }

            // int.TryParse accepts only a leading sign, so 12- fails. An empty or out-of-range
            // result also comes back as an empty string.
            if (!int.TryParse(sValue, out iValue))
            {
                sValue = string.Empty;
            }

            return sValue;
        }
    }
}
