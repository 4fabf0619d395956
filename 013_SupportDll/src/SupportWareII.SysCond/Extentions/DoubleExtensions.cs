/*
 * Double counterparts of the decimal rounding helpers. ToRoundDown and ToRoundUp convert the value
 * and the power of ten to decimal, do the scaled Floor or Ceiling in decimal arithmetic, then
 * convert back. ToRoundDownMin and the String variants build on them as in the decimal version.
 */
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
        ///  小数点以下を指定された桁数に四捨五入した値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public static double ToRound(this double dValue, int iDigit)
        {
            // Midpoints go away from zero; Math.Round on a double accepts only 0 to 15 places.
            return Math.Round(dValue, iDigit, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        ///  小数点以下を指定された桁数に四捨五入した値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>計算後文字列</returns>
        public static string ToRoundString(this double dValue, int iDigit)
        {
            StringBuilder oBuilder = new StringBuilder();

            // Same zero pattern as the decimal version: two places gives 0.00, and zero or fewer
            // gives 0.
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
        public static double ToRoundDown(this double dValue, int iDigit)
        {
            double dRound = Math.Pow(10, iDigit);

            if (dValue > 0)
            {
                // Scaling in double can land just under an integer: 0.29 * 100 gives
                // 28.999999999999996, which would floor to 28. Converted to decimal, 0.29 stays
                // 0.29, so the result is 0.29. Values outside the decimal range throw
                // OverflowException, including NaN and infinities, and so does a power of ten for
                // iDigit 29 or more.
                return (double)(Math.Floor((decimal)dValue * (decimal)dRound) / (decimal)dRound);
            }
            else
            {
                return (double)(Math.Ceiling((decimal)dValue * (decimal)dRound) / (decimal)dRound);
            }
        }

        /// <summary>
        ///  小数点以下を指定された桁数に切り捨てた値を返却
        ///  切り捨てた値が0の場合は、その桁の最小値 (桁数が2なら0.01) を返却
        /// </summary>
        /// <param name="dValue">切り捨て対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>切り捨て後の値</returns>
        public static double ToRoundDownMin(this double dValue, int iDigit)
        {
            double dPushValue = dValue.ToRoundDown(iDigit);

            // Multiplying by 0.1 in double is inexact, so for three places the loop yields
            // 0.0010000000000000002; the final ToRoundDown trims that to 0.001.
            if (dPushValue == 0)
            {
                dPushValue = 1.0;
                for (int i = 0; i < iDigit; ++i)
                {
                    dPushValue *= 0.1;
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
        ///  小数点以下を指定された桁数に切り上げた値を返却
        /// </summary>
        /// <param name="dValue">切り上げ対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>切り上げ後の値</returns>
        public static double ToRoundUp(this double dValue, int iDigit)
        {
            double dRound = Math.Pow(10, iDigit);

            // Away from zero: at two places, 1.231 gives 1.24 and -1.231 gives -1.24, with the
            // scaling done in decimal as in ToRoundDown.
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
        ///  小数点以下を指定された桁数に切り上げた値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>計算後文字列</returns>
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
