/*
 * Supplies double counterparts of the decimal helpers: absolute value, rounding with midpoints
 * away from zero, truncation toward zero with a variant that replaces a zero result, rounding away
 * from zero, and zero-padded string forms of these. DoubleChanger forwards each call to
 * Process_Double, except ToPrice, which takes a decimal and so binds to Process_Decimal.ToPrice.
 * The truncating and round-up extensions scale by Math.Pow(10, iDigit) and do the Floor/Ceiling
 * work on decimal copies before converting back to double. Every extension rethrows any exception
 * as ValueChangerException built from the caught one.
 */
using System;

namespace Brasanor.Zalvinia.ValueChanger
{
    /// <summary>
    /// doubleへの変換クラスです。
    /// </summary>
    public class DoubleChanger
    {
        #region Abs Method

        /// <summary>
        /// 絶対値を返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <returns>計算結果</returns>
        public double ToAbs(double dValue)
        {
            // Follows Math.Abs: NaN stays NaN and negative infinity becomes positive infinity.
            return dValue.ToAbs();
        }

        #endregion

        #region Round Method

        /// <summary>
        /// Doubleの四捨五入
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>変換結果</returns>
        public double ToRound(double dValue, int iDigit)
        {
            // Midpoints round away from zero, so 2.5 with 0 digits gives 3.
            return dValue.ToRound(iDigit);
        }

        /// <summary>
        /// Doubleの四捨五入(文字列)
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>変換結果</returns>
        public string ToRoundString(double dValue, int iDigit)
        {
            // Rounds, then pads the text with zeros to iDigit places.
            return dValue.ToRoundString(iDigit);
        }

        #endregion

        #region DigitCut Round Method
        /// <summary>
        /// 引数に対して指定されたの桁の切り下げの値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public double ToRoundDown(double dValue, int iDigit)
        {
            // Unlike the decimal version, a negative iDigit here cuts to tens, hundreds and so on.
            return dValue.ToRoundDown(iDigit);
        }

        /// <summary>
        /// 引数に対して指定されたの桁の切り下げの値を返却（0の場合は下限を返す）
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public double ToRoundDownMin(double dValue, int iDigit)
        {
            // A zero result is replaced by 10^-iDigit, as in the decimal version.
            return dValue.ToRoundDownMin(iDigit);
        }

        /// <summary>
        /// 引数に対して指定された数の桁数としての切り下げの値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">切捨て桁数</param>
        /// <returns>計算後文字列</returns>
        public string ToRoundDownString(double dValue, int iDigit)
        {
            return dValue.ToRoundDownString(iDigit);
        }
        #endregion

        #region DigitCutUp Round Method

        /// <summary>
        /// 引数に対して指定されたの桁の切り上げの値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public double ToRoundUp(double dValue, int iDigit)
        {
            return dValue.ToRoundUp(iDigit);
        }
        #endregion

        #region DigitCutUpRound Method
        /// <summary>
        /// 引数に対して指定された数の桁数としての切り上げの値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">切上げ桁数</param>
        /// <returns>計算後文字列</returns>
        public string ToRoundUpString(double dValue, int iDigit)
        {
            return dValue.ToRoundUpString(iDigit);
        }
        #endregion

        #region Price Convert Method

        /// <summary>
        /// 金額文字列返却
        /// </summary>
        /// <param name="dValue">数値</param>
        public string ToPrice(decimal dValue)
        {
            // dValue is a decimal here, so this resolves to Process_Decimal.ToPrice and not
            // Process_Double.ToPrice.
            return dValue.ToPrice();
        }

        #endregion
    }

    /// <summary>
    /// doubleへの変換処理拡張メソッド
    /// </summary>
    public static class Process_Double
    {
        #region Abs Method

        /// <summary>
        /// 絶対値を返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <returns>計算結果</returns>
        public static double ToAbs(this double dValue)
        {
            try
            {
                return Math.Abs(dValue);
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        #endregion

        #region Round Method

        /// <summary>
        /// Doubleの四捨五入
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>変換結果</returns>
        public static double ToRound(this double dValue, int iDigit)
        {
            try
            {
                // Math.Round on double accepts only 0 to 15 digits and throws
                // ArgumentOutOfRangeException for any other count.
                return Math.Round(dValue, iDigit,MidpointRounding.AwayFromZero);
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// Doubleの四捨五入(文字列)
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>変換結果</returns>
        public static string ToRoundString(this double dValue, int iDigit)
        {
            try
            {
                // Builds a pattern with iDigit zero places, or "0" when iDigit is zero or
                // negative, the same as the decimal version.
                var sBuilder = new System.Text.StringBuilder();

                if (iDigit > 0)
                {
                    sBuilder.Append("0.");
                    for (int i = 0; i < iDigit; i++)
                    {
                        sBuilder.Append("0");
                    }
                }
                else
                {
                    sBuilder.Append("0");
                }

                // Formats the rounded double with the pattern in the current culture, so 1.2 with
                // 3 digits prints "1.200".
                return dValue.ToRound(iDigit).ToString(sBuilder.ToString());
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        #endregion

        #region DigitCut Round Method

        /// <summary>
        /// 引数に対して指定されたの桁の切り下げの値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public static double ToRoundDown(this double dValue, int iDigit)
        {
            try
            {
                // A negative iDigit gives a fractional factor: -2 gives 0.01, so 1234.5 becomes
                // 12.345, then 12 after Floor, then 1200.
                double dPowerOfTen = Math.Pow(10, iDigit);

                if (dValue > 0)
                {
                    // The casts to decimal throw OverflowException for NaN, infinities and values
                    // outside the decimal range, and the catch rethrows it. For 1.239 at 2 places:
                    // 123.9 becomes 123, which gives 1.23.
                    return (double)(Math.Floor((decimal)dValue * (decimal)dPowerOfTen) / (decimal)dPowerOfTen);
                }
                else
                {
                    // Handles zero and negative values with Ceiling, so -1.239 at 2 places gives
                    // -1.23.
                    return (double)(Math.Ceiling((decimal)dValue * (decimal)dPowerOfTen) / (decimal)dPowerOfTen);
                }
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// 引数に対して指定されたの桁の切り下げの値を返却（0の場合は下限を返す）
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public static double ToRoundDownMin(this double dValue, int iDigit)
        {
            try
            {
                var res = ToRoundDown(dValue, iDigit);

                // An exact zero after truncation, as from 0.004 at 2 places, is replaced by the
                // step 10^-iDigit.
                if (res == 0.0)
                {
                    res = 1.0;
                    for (int i = 0; i < iDigit; i++)
                    {
                        // Repeated multiplication by 0.1 is inexact in double; two steps give
                        // slightly more than 0.01.
                        res *= 0.1;
                    }
                }
                // The final truncation goes through decimal and brings that product back to iDigit
                // places, giving 0.01.
                return ToRoundDown(res, iDigit);
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        #region DigitCutRound Method
        /// <summary>
        /// 引数に対して、指定された数の桁数としての切り下げの値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">切捨て桁数</param>
        /// <returns>計算後文字列</returns>
        public static string ToRoundDownString(this double dValue, int iDigit)
        {
            try
            {
                var sBuilder = new System.Text.StringBuilder();

                if (iDigit > 0)
                {
                    sBuilder.Append("0.");
                    for (int i = 0; i < iDigit; i++)
                    {
                        sBuilder.Append("0");
                    }
                }
                else
                {
                    sBuilder.Append("0");
                }

                // Truncates, then formats: 1.239 at 2 places prints "1.23".
                return dValue.ToRoundDown(iDigit).ToString(sBuilder.ToString());
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion
        #endregion

        #region DigitCutUp Round Method

        /// <summary>
        /// 引数に対して指定されたの桁の切り上げの値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public static double ToRoundUp(this double dValue, int iDigit)
        {
            try
            {
                // Uses the same Math.Pow factor as ToRoundDown, so a negative iDigit rounds away
                // from zero to tens, hundreds and so on.
                double dPowerOfTen = Math.Pow(10, iDigit);

                if (dValue > 0)
                {
                    // Positive values use Ceiling and the rest use Floor, moving away from zero:
                    // 1.231 at 2 places gives 1.24, and -1.231 gives -1.24.
                    return (double)(Math.Ceiling((decimal)dValue * (decimal)dPowerOfTen) / (decimal)dPowerOfTen);
                }
                else
                {
                    return (double)(Math.Floor((decimal)dValue * (decimal)dPowerOfTen) / (decimal)dPowerOfTen);
                }
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region DigitCutUpRound Method

        /// <summary>
        /// 引数に対して、指定された数の桁数としての切り上げの値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">切上げ桁数</param>
        /// <returns>計算後文字列</returns>
        public static string ToRoundUpString(this double dValue, int iDigit)
        {
            try
            {
                var sBuilder = new System.Text.StringBuilder();

                if (iDigit > 0)
                {
                    sBuilder.Append("0.");
                    for (int i = 0; i < iDigit; i++)
                    {
                        sBuilder.Append("0");
                    }
                }
                else
                {
                    sBuilder.Append("0");
                }

                // Rounds up, then pads to iDigit places, so 1.2 with 2 digits prints "1.20".
                return dValue.ToRoundUp(iDigit).ToString(sBuilder.ToString());
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region Price Convert Method

        /// <summary>
        /// 金額文字列返却
        /// </summary>
        /// <param name="dValue">数値</param>
        public static string ToPrice(this double dValue)
        {
            try
            {
                // Uses the same "#,0" grouping as the decimal ToPrice, applied directly to the
                // double.
                return string.Format("{0:#,0}", dValue);
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion
    }
}
