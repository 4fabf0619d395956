/*
 * Rounding, truncation and power helpers for decimal values at a given count of decimal places.
 * ToRoundDown and ToRoundUp scale by a power of ten from ToPow, cut with Floor or Ceiling and
 * scale back, choosing the function by sign. As a result, truncation goes toward zero and rounding
 * up goes away from zero. ToRoundDownMin builds on ToRoundDown. The String variants apply the
 * numeric helper and then format with a pattern of zeros, so the text shows exactly that many
 * decimals.
 */
using System;
using System.Text;

namespace SupportWareII.SysCond.Extentions
{
    /// <summary>
    /// decimal の拡張メソッド
    /// </summary>
    public static class DecimalExtensions
    {
        /// <summary>
        ///  べき乗計算を行って結果を返却
        /// </summary>
        /// <param name="dValue">べき乗実行対象の値</param>
        /// <param name="iValue">べき乗数</param>
        /// <returns>計算結果</returns>
        public static decimal ToPow(this decimal dValue, int iValue)
        {
            // Multiplies one by the base iValue times, so 10m.ToPow(3) gives 1000. A zero or
            // negative exponent gives 1, and a result past the decimal range throws
            // OverflowException.
            decimal rtValue = decimal.One;

            for (int i = 0; iValue > i; ++i)
            {
                rtValue *= dValue;
            }

            return rtValue;
        }

        /// <summary>
        ///  平方根を返却
        /// </summary>
        /// <param name="dValue">平方根算出対象の値</param>
        /// <returns>平方根</returns>
        public static decimal ToSqrt(this decimal dValue)
        {
            // Goes through double, so the result has only double precision. A negative input gives
            // NaN, which the cast to decimal rejects with OverflowException.
            return (decimal)(Math.Sqrt((double)dValue));
        }

        /// <summary>
        ///  小数点以下を指定された桁数に四捨五入した値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public static decimal ToRound(this decimal dValue, int iDigit)
        {
            // Midpoints move away from zero: 2.345 at two places gives 2.35 and -2.345 gives
            // -2.35. Math.Round accepts only 0 to 28 places.
            return Math.Round(dValue, iDigit, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        ///  小数点以下を指定された桁数に四捨五入した値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>計算後文字列</returns>
        public static string ToRoundString(this decimal dValue, int iDigit)
        {
            StringBuilder oBuilder = new StringBuilder();

            // The pattern is 0. followed by iDigit zeros, e.g. 0.00 for two places, so 1.5 prints
            // as 1.50. Zero or fewer places gives the integer pattern 0.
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
        ///  小数点以下を指定された桁数に切り捨てた値を返却
        /// </summary>
        /// <param name="dValue">切り捨て対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>切り捨て後の値</returns>
        public static decimal ToRoundDown(this decimal dValue, int iDigit)
        {
            decimal dRound = new decimal(10);
            dRound = dRound.ToPow(iDigit);

            // Truncates toward zero. At two places, 1.239 becomes 123.9, floors to 123 and returns
            // 1.23, while -1.239 becomes -123.9, ceils to -123 and returns -1.23.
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
        ///  小数点以下を指定された桁数に切り捨てた値を返却
        ///  切り捨てた値が0の場合は、その桁の最小値 (桁数が2なら0.01) を返却
        /// </summary>
        /// <param name="dValue">切り捨て対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>切り捨て後の値</returns>
        public static decimal ToRoundDownMin(this decimal dValue, int iDigit)
        {
            decimal dPushValue = dValue.ToRoundDown(iDigit);

            // new Decimal(1, 0, 0, false, 1) is 0.1, so the loop builds ten to the power of minus
            // iDigit. For example, 0.004 at two places truncates to 0 and is replaced by 0.01.
            if (dPushValue == decimal.Zero)
            {
                dPushValue = decimal.One;
                for (int i = 0; i < iDigit; ++i)
                {
                    dPushValue *= new Decimal(1, 0, 0, false, 1);
                }
            }

            return dPushValue.ToRoundDown(iDigit);
        }

        /// <summary>
        ///  小数点以下を指定された桁数に切り捨てた値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>計算後文字列</returns>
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
        ///  小数点以下を指定された桁数に切り上げた値を返却
        /// </summary>
        /// <param name="dValue">切り上げ対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>切り上げ後の値</returns>
        public static decimal ToRoundUp(this decimal dValue, int iDigit)
        {
            decimal dRound = new decimal(10);
            dRound = dRound.ToPow(iDigit);

            // Rounds away from zero. At two places, 1.231 becomes 123.1, ceils to 124 and returns
            // 1.24, while -1.231 floors to -124 and returns -1.24.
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
        ///  小数点以下を指定された桁数に切り上げた値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>計算後文字列</returns>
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
