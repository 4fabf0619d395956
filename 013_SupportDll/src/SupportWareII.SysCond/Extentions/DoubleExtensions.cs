using System;
using System.Text;

namespace SupportWareII.SysCond.Extentions
{
    /// <summary>
    /// Doulbe Extension dll
    /// </summary>
    public static class DoubleExtensions
    {
        /// <summary>
        ///  10진수 값의 반올림한 값을 구한다.
        /// </summary>
        /// <param name="dValue">10진수 값을</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값을</returns>
        public static double ToRound(this double dValue, int iDigit)
        {
            return Math.Round(dValue, iDigit, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        ///  10진수 값의 반올림한 값을 구한다.
        /// </summary>
        /// <param name="dValue">10진수 값을</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 String 값을</returns>
        public static string ToRoundString(this double dValue, int iDigit)
        {
            StringBuilder oBuilder = new StringBuilder();

            if (iDigit > 0)
            {
                oBuilder.Append("0.");
                for (int i = 0; i < iDigit; i++)
                {
                    oBuilder.Append("0");
                }
            }
            else
            {
                oBuilder.Append("0");
            }

            return dValue.ToRound(iDigit).ToString(oBuilder.ToString());
        }

        /// <summary>
        ///  10진수 값의 소숫점을 원하는 자리에서 버림한 값을 구한다.
        /// </summary>
        /// <param name="dValue">10진수 값만</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값</returns>
        public static double ToRoundDown(this double dValue, int iDigit)
        {
            double dRound = Math.Pow(10, iDigit);

            if (dValue > 0)
            {
                return (double)(Math.Floor((decimal)dValue * (decimal)dRound) / (decimal)dRound);
            }
            else
            {
                return (double)(Math.Ceiling((decimal)dValue * (decimal)dRound) / (decimal)dRound);
            }
        }

        /// <summary>
        ///  10진수 값의 소숫점을 원하는 자리에서 버림한 값을 구한다.
        ///  값이 0 일경우 원하는 자리의 최저값을 찾아서 버림한 값을 반한다.
        /// </summary>
        /// <param name="dValue">10진수 값</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값</returns>
        public static double ToRoundDownMin(this double dValue, int iDigit)
        {
            double dPushValue = dValue.ToRoundDown(iDigit);

            if (dPushValue == 0)
            {
                dPushValue = 0.1;
                for (int i = 1; i < iDigit; ++i)
                {
                    dPushValue *= 0.1;
                }
            }

            return dPushValue.ToRoundDown(iDigit);
        }

        /// <summary>
        ///  10진수 값의 소숫점을 원하는 자리에서 버림한 값을 구한다.
        /// </summary>
        /// <param name="dValue">10진수 값</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 String 값을</returns>
        public static string ToRoundDownString(this double dValue, int iDigit)
        {
            StringBuilder oBuilder = new StringBuilder();

            if (iDigit > 0)
            {
                oBuilder.Append("0.");
                for (int i = 0; i < iDigit; i++)
                {
                    oBuilder.Append("0");
                }
            }
            else
            {
                oBuilder.Append("0");
            }

            return dValue.ToRoundDown(iDigit).ToString(oBuilder.ToString());
        }

        /// <summary>
        ///  10진수 값의 소숫점을 원하는 자리에서 올함한 값을 구한다.
        /// </summary>
        /// <param name="dValue">10진수 값</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값</returns>
        public static double ToRoundUp(this double dValue, int iDigit)
        {
            double dRound = Math.Pow(10, iDigit);

            if (dValue > 0)
            {
                return (double)(Math.Ceiling((decimal)dValue * (decimal)dRound) / (decimal)dRound);
            }
            else
            {
                return (double)(Math.Floor((decimal)dValue * (decimal)dRound) / (decimal)dRound);
            }
        }

        /// <summary>
        ///  10진수 값의 소숫점을 원하는 자리에서 올함한 값을 구한다.
        /// </summary>
        /// <param name="dValue">10진수 값</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값</returns>
        public static string ToRoundUpString(this double dValue, int iDigit)
        {
            StringBuilder oBuilder = new StringBuilder();

            if (iDigit > 0)
            {
                oBuilder.Append("0.");
                for (int i = 0; i < iDigit; i++)
                {
                    oBuilder.Append("0");
                }
            }
            else
            {
                oBuilder.Append("0");
            }

            return dValue.ToRoundUp(iDigit).ToString(oBuilder.ToString());
        }
    }
}
