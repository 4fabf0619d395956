using System;
using System.Text;

namespace SupportWareII.SysCond.Extentions
{
    /// <summary>
    /// 10진수 Extension dll
    /// </summary>
    public static class DecimalExtensions
    {
        /// <summary>
        ///  10진수 값의 정수승을 구한다.
        /// </summary>
        /// <param name="dValue">숫자</param>
        /// <param name="iValue">정수승</param>
        /// <returns>10진수</returns>
        public static decimal ToPow(this decimal dValue, int iValue)
        {
            decimal rtValue = decimal.One;

            for (int i = 0; iValue > i; ++i)
            {
                rtValue *= dValue;
            }

            return rtValue;
        }

        /// <summary>
        ///  10진수 값의 루트를 구한다.
        /// </summary>
        /// <param name="dValue">숫자</param>
        /// <returns>10진수</returns>
        public static decimal ToSqrt(this decimal dValue)
        {
            return (decimal)(Math.Sqrt((double)dValue));
        }

        /// <summary>
        ///  10진수 값의 반올림한 값을 구한다.
        /// </summary>
        /// <param name="dValue">10진수 값을</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수</returns>
        public static decimal ToRound(this decimal dValue, int iDigit)
        {
            return Math.Round(dValue, iDigit, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        ///  10진수 값의 반올림한 값을 구한다.
        /// </summary>
        /// <param name="dValue">10진수 값을</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 String 값을</returns>
        public static string ToRoundString(this decimal dValue, int iDigit)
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
        public static decimal ToRoundDown(this decimal dValue, int iDigit)
        {
            decimal dRound = new decimal(10);
            dRound = dRound.ToPow(iDigit);

            if (dValue > decimal.Zero)
            {
                return Math.Floor(dValue * dRound) / dRound;
            }
            else
            {
                return Math.Ceiling(dValue * dRound) / dRound;
            }
        }

        /// <summary>
        ///  10진수 값의 소숫점을 원하는 자리에서 버림한 값을 구한다.
        ///  값이 0 일경우 원하는 자리의 최저값을 찾아서 버림한 값을 반한다.
        /// </summary>
        /// <param name="dValue">10진수 값</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값</returns>
        public static decimal ToRoundDownMin(this decimal dValue, int iDigit)
        {
            decimal dPushValue = dValue.ToRoundDown(iDigit);

            if (dPushValue == decimal.Zero)
            {
                dPushValue = new Decimal(1, 0, 0, false, 1);
                for (int i = 1; i < iDigit; ++i)
                {
                    dPushValue *= new Decimal(1, 0, 0, false, 1);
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
        public static string ToRoundDownString(this decimal dValue, int iDigit)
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
        public static decimal ToRoundUp(this decimal dValue, int iDigit)
        {
            decimal dRound = new decimal(10);
            dRound = dRound.ToPow(iDigit);

            if (dValue > decimal.Zero)
            {
                return Math.Ceiling(dValue * dRound) / dRound;
            }
            else
            {
                return Math.Floor(dValue * dRound) / dRound;
            }
        }

        /// <summary>
        ///  10진수 값의 소숫점을 원하는 자리에서 올함한 값을 구한다.
        /// </summary>
        /// <param name="dValue">10진수 값</param>
        /// <param name="iDigit">소수 자릿수</param>
        /// <returns>10진수 값</returns>
        public static string ToRoundUpString(this decimal dValue, int iDigit)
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
