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
                if (0 <= c.CompareTo('0') && c.CompareTo('9') <= 0)
                {
                    builder.Append(c);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// 문자열에 포함된 숫자값과 소수점(.) - (마이너스)
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        public static string ExtractDoubleFromString(this string sString)
        {
            return ExtractDoubleFromString(sString, true);
        }

        /// <summary>
        /// 문자열에 포함된 숫자값만 반환한다.
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        public static string ExtractDoubleFromString(this string sString, bool tMinus)
        {
            string sValue = string.Empty;
            string sBase = sString.Trim();

            double dValue;

            if (tMinus)
            {
                foreach (var sTemp in sBase)
                {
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

            if (!double.TryParse(sValue, out dValue))
            {
                sValue = string.Empty;
            }

            return sValue;
        }

        /// <summary>
        /// 문자열에 포함된 숫자값만 반환한다.
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        public static string ExtractIntegerFromString(this string sString)
        {
            return ExtractIntegerFromString(sString, true);
        }

        /// <summary>
        /// 문자열에 포함된 숫자값만 반환한다.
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

            if (!int.TryParse(sValue, out iValue))
            {
                sValue = string.Empty;
            }

            return sValue;
        }
    }
}
