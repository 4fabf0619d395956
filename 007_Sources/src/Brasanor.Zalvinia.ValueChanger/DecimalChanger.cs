/*
 * Provides decimal arithmetic and formatting helpers: integer powers, a square root, rounding with
 * midpoints away from zero, truncation toward zero, rounding up away from zero, and a
 * thousands-grouped price string. Each rounding kind has a fixed six-place default and a string
 * form padded to the requested number of decimals. DecimalChanger is an instance front end whose
 * methods forward one-to-one to the extensions in Process_Decimal. Within Process_Decimal, the
 * default methods call their digit versions with 6, the string versions build a "0.000…" pattern
 * and format the numeric result, and ToRoundDown and ToRoundUp take their scale factor from ToPow.
 * Every extension rethrows any exception as ValueChangerException built from the caught one.
 */
using System;
using System.Text;

namespace Brasanor.Zalvinia.ValueChanger
{
    /// <summary>
    /// decimalへの変換クラスです。
    /// </summary>
    public class DecimalChanger
    {
        #region Converter to String
        /// <summary>
        /// (decimal、Null)を文字列に変換します。
        /// Nullの場合には空白にします。
        /// </summary>
        /// <param name="dValue">変換される(decimal、Null)</param>
        /// <returns> 変換された文字列(値、空白)</returns>
        public string ToStringOrEmpty(decimal? dValue)
        {
            // Null becomes string.Empty; any other value prints its own text, which keeps the
            // scale stored in the decimal.
            return dValue.ToStringOrEmpty();
        }
        #endregion
    
    	#region Pow Round Method

        /// <summary>
        /// べき乗計算を行って結果を返却
        /// </summary>
        /// <param name="dValue">べき乗実行対象の値</param>
        /// <param name="iValue">べき乗数</param>
        /// <returns>計算結果</returns>
        public decimal ToPow(decimal dValue, int iValue)
        {
            // Only a positive exponent multiplies; zero and negative exponents both return 1, as
            // Process_Decimal.ToPow shows.
            return dValue.ToPow(iValue);
        }

    	#endregion

        #region Sqrt Round Method

        /// <summary>
        /// 平方根を返却
        /// </summary>
        /// <param name="dValue">平方根算出対象の値</param>
        /// <returns>平方根</returns>
        public decimal ToSqrt(decimal dValue)
        {
            // The root is computed through double, so the result has double precision and not full
            // decimal precision.
            return dValue.ToSqrt();
        }

        #endregion

        #region Round Method

        /// <summary>
        /// 引数に対して指定されたのの四捨五入の値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public decimal ToRound(decimal dValue, int iDigit)
        {
            // Midpoints round away from zero, so 2.5 with 0 digits gives 3 and not the banker's 2.
            return dValue.ToRound(iDigit);
        }

    	/// <summary>
        /// 引数に対して小数点第六位で四捨五入の値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <returns>四捨五入後の値</returns>
        public decimal ToRound_Default(decimal dValue)
        {
            // Equivalent to ToRound with 6 decimal places.
            return dValue.ToRound_Default();
        }

    	/// <summary>
        /// 引数に対して指定された数の四捨五入の値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>計算後文字列</returns>
        public string ToRoundString(decimal dValue, int iDigit)
        {
            // The text is padded with zeros to iDigit places, so 1.5 with 2 digits gives "1.50".
            return dValue.ToRoundString(iDigit);
        }

    	/// <summary>
        /// 引数に対して小数点第六位で四捨五入の値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <returns>計算後文字列</returns>
        public string ToRoundString_Default(decimal dValue)
        {
            return dValue.ToRoundString_Default();
        }

    	#endregion

        #region DigitCut Down Round Method

        /// <summary>
        /// 引数に対して指定されたの桁の切り下げの値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public decimal ToRoundDown(decimal dValue, int iDigit)
        {
            // Cuts toward zero for both signs: 1.239 gives 1.23 and -1.239 gives -1.23 at 2
            // places.
            return dValue.ToRoundDown(iDigit);
        }

        /// <summary>
        /// 引数に対して指定されたの桁の切り下げの値を返却（0の場合は下限を返す）
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public decimal ToRoundDownMin(decimal dValue, int iDigit)
        {
            // Returns the step 10^-iDigit instead of a zero result, for example 0.01 at 2 places.
            return dValue.ToRoundDownMin(iDigit);
        }

    	/// <summary>
        /// 引数に対して小数点第六位で切り下げの値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <returns>四捨五入後の値</returns>
        public decimal ToRoundDown_Default(decimal dValue)
        {
            return dValue.ToRoundDown_Default();
        }

    	/// <summary>
        /// 引数に対して指定された数の桁数の切り下げの値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>計算後文字列</returns>
        public string ToRoundDownString(decimal dValue, int iDigit)
        {
            // Truncates first, then pads the text to iDigit places.
            return dValue.ToRoundDownString(iDigit);
        }

    	/// <summary>
        /// 引数に対して小数点第六位で切り下げの値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <returns>計算後文字列</returns>
        public string ToRoundDownString_Default(decimal dValue)
        {
            return dValue.ToRoundDownString_Default();
        }

    	#endregion

        #region DigitCut Up Round Method

        /// <summary>
        /// 引数に対して指定されたの桁の切り上げの値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public decimal ToRoundUp(decimal dValue, int iDigit)
        {
            // Moves away from zero for both signs: 1.231 gives 1.24 and -1.231 gives -1.24 at 2
            // places.
            return dValue.ToRoundUp(iDigit);
        }

    	/// <summary>
        /// 引数に対して小数点第六位で切り上げの値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <returns>四捨五入後の値</returns>
        public decimal ToRoundUp_Default(decimal dValue)
        {
            return dValue.ToRoundUp_Default();
        }

    	/// <summary>
        /// 引数に対して指定された数の桁数切り上げの値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>計算後文字列</returns>
        public string ToRoundUpString(decimal dValue, int iDigit)
        {
            return dValue.ToRoundUpString(iDigit);
        }

    	/// <summary>
        /// 引数に対して小数点第六位切り上げの値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <returns>計算後文字列</returns>
        public string ToRoundUpString_Default(decimal dValue)
        {
            return dValue.ToRoundUpString_Default();
        }

    	#endregion

    	#region Price Convert

        /// <summary>
        /// 金額文字列返却
        /// </summary>
        /// <param name="dValue">数値</param>
        public string ToPrice(decimal dValue)
        {
            // Grouped whole-number text with no decimal places.
            return dValue.ToPrice();
        }

    	#endregion

    }

    /// <summary>
    /// decimalへの変換処理拡張メソッド
    /// </summary>
    public static class Process_Decimal
    {
        #region Converter to String
        /// <summary>
        /// (decimal、Null)を文字列に変換します。
        /// Nullの場合には空白にします。
        /// </summary>
        /// <param name="dValue">変換される値(decimal、Null)</param>
        /// <returns> 変換された文字列値(値、空白)</returns>
        public static string ToStringOrEmpty(this decimal? dValue)
        {
            try
            {
                // decimal.ToString keeps the stored scale and uses the current culture, so 1.50m
                // prints as "1.50" and not "1.5".
                return dValue == null ? string.Empty : dValue.ToString();
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }
        #endregion

    	#region Round Method

        /// <summary>
        /// べき乗計算を行って結果を返却
        /// </summary>
        /// <param name="dValue">べき乗実行対象の値</param>
        /// <param name="iValue">べき乗数</param>
        /// <returns>計算結果</returns>
        public static decimal ToPow(this decimal dValue, int iValue)
        {
            try
            {
                // Repeated multiplication starting from 1. For 10 with iValue 3 this is 10*10*10 =
                // 1000; a zero or negative iValue skips the loop and returns 1.
                decimal result = 1;
                int count = 0;
                while (iValue > count)
                {
                    count++;
                    // A product beyond the decimal range throws OverflowException, which the catch
                    // rethrows as ValueChangerException.
                    result *= dValue;
                }

                return result;
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

    	#endregion

        #region Sqrt Round Method

        /// <summary>
        /// 平方根を返却
        /// </summary>
        /// <param name="dValue">平方根算出対象の値</param>
        /// <returns>平方根</returns>
        public static decimal ToSqrt(this decimal dValue)
        {
            try
            {
                // Works through double. A negative input gives NaN, and converting NaN back to
                // decimal throws OverflowException, which the catch below rethrows.
                return (decimal)Math.Sqrt((double)dValue);
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        #endregion

        #region Round Method

        /// <summary>
        /// 引数に対して指定されたの四捨五入の値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>四捨五入後の値</returns>
        public static decimal ToRound(this decimal dValue, int iDigit)
        {
            try
            {
                // Math.Round on decimal accepts only 0 to 28 digits and throws
                // ArgumentOutOfRangeException for any other count. Examples at 2 digits: 1.2345
                // gives 1.23, and the midpoint 1.235 gives 1.24.
                return Math.Round(dValue, iDigit,MidpointRounding.AwayFromZero);
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// 引数に対して小数点第六位で四捨五入の値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <returns>四捨五入後の値</returns>
        public static decimal ToRound_Default(this decimal dValue)
        {
            try
            {
                // Six places: 0.1234565 is a midpoint at the seventh digit and becomes 0.123457.
                return ToRound(dValue, 6);
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// 引数に対して指定された数の四捨五入の値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">小数点以下の桁数</param>
        /// <returns>計算後文字列</returns>
        public static string ToRoundString(this decimal dValue, int iDigit)
        {
            try
            {
                // Builds a custom format pattern with exactly iDigit zero places so that trailing
                // zeros are shown; a zero or negative iDigit gives the bare pattern "0" with no
                // fraction.
                var sBuilder = new StringBuilder();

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

                // Rounds first, then formats with the pattern in the current culture. For example,
                // 2.005 at 2 digits rounds to 2.01 and prints "2.01", and 3 prints "3.00". A
                // negative iDigit fails in Math.Round before any formatting takes place.
                return dValue.ToRound(iDigit).ToString(sBuilder.ToString());
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// 引数に対して小数点第六位で四捨五入した値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <returns>計算後文字列</returns>
        public static string ToRoundString_Default(this decimal dValue)
        {
            try
            {
                // Six places, padded, so 1.5 prints "1.500000".
                return ToRoundString(dValue, 6);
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
        public static decimal ToRoundDown(this decimal dValue, int iDigit)
        {
            try
            {
                // Scale factor 10^iDigit comes from ToPow; a zero or negative iDigit gives a
                // factor of 1, so such calls cut to a whole number.
                decimal dPowerOfTen = 10;
                dPowerOfTen = ToPow(dPowerOfTen, iDigit);

                // Positive values use Floor, and zero and negative values use Ceiling, so the cut
                // is always toward zero. For 1.2345 at 2 places: 123.45 becomes 123, then 1.23.
                // For -1.2345 the same steps give -1.23.
                if (dValue > 0)
                {
                    return Math.Floor(dValue * dPowerOfTen) / dPowerOfTen;
                }
                else
                {
                    // This branch also handles zero, which Ceiling leaves at 0.
                    return Math.Ceiling(dValue * dPowerOfTen) / dPowerOfTen;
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
        public static decimal ToRoundDownMin(this decimal dValue, int iDigit)
        {
            try
            {
                // Truncates first; the substitution below happens only when nothing is left at
                // iDigit places.
                var res = ToRoundDown(dValue, iDigit);

                // A zero result, as from 0.004 or -0.004 at 2 places, is replaced by the smallest
                // positive step at that precision, so even a negative input can come back
                // positive.
                if (res == 0)
                {
                    res = 1M;
                    // Multiplies 1 by 0.1 once per digit: 2 digits give 0.01, and 0 digits leave
                    // 1.
                    for (int i = 0; i < iDigit; i++)
                    {
                        res *= 0.1M;
                    }
                }
                // Truncates again so the value has at most iDigit places; a non-zero first result
                // comes back unchanged.
                return ToRoundDown(res, iDigit);
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// 引数に対して小数点第六位で切り下げの値を返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <returns>切り下げ後の値</returns>
        public static decimal ToRoundDown_Default(this decimal dValue)
        {
            try
            {
                // Six places: 1.23456789 becomes 1.234567, and -1.23456789 becomes -1.234567.
                return ToRoundDown(dValue, 6);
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
        public static string ToRoundDownString(this decimal dValue, int iDigit)
        {
            try
            {
                // Uses the same zero-pattern builder as ToRoundString, so the text is padded to
                // iDigit places.
                var sBuilder = new StringBuilder();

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

                // 1.2399 at 2 places truncates to 1.23 and prints "1.23"; -0.999 gives -99.9, then
                // -99 after Ceiling, and prints "-0.99".
                return dValue.ToRoundDown(iDigit).ToString(sBuilder.ToString());
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// 引数に対して小数点第六位以下を切捨てで計算して文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <returns>計算後文字列</returns>
        public static string ToRoundDownString_Default(this decimal dValue)
        {
            try
            {
                // Six places, padded, so 2 prints "2.000000".
                return ToRoundDownString(dValue, 6);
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
        public static decimal ToRoundUp(this decimal dValue, int iDigit)
        {
            try
            {
                // Scale factor comes from ToPow, so a zero or negative iDigit rounds up to a whole
                // number.
                decimal dPowerOfTen = 10;
                dPowerOfTen = ToPow(dPowerOfTen, iDigit);

                // Positive values use Ceiling and the rest use Floor, which moves away from zero.
                // For 1.231 at 2 places: 123.1 becomes 124, then 1.24. For -1.231 the result is
                // -1.24.
                if (dValue > 0)
                {
                    return Math.Ceiling(dValue * dPowerOfTen) / dPowerOfTen;
                }
                else
                {
                    return Math.Floor(dValue * dPowerOfTen) / dPowerOfTen;
                }
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// 引数に対して小数点第六位で切り上げの値を返却
        /// </summary>
        /// <param name="dValue">四捨五入対象の値</param>
        /// <returns>四捨五入後の値</returns>
        public static decimal ToRoundUp_Default(this decimal dValue)
        {
            try
            {
                // Six places: 0.0000001 becomes 0.000001.
                return ToRoundUp(dValue, 6);
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        #region DigitCutUpRound Method
        /// <summary>
        /// 引数に対して、指定された数の桁数としての切り上げの値を文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <param name="iDigit">切上げ桁数</param>
        /// <returns>計算後文字列</returns>
        public static string ToRoundUpString(this decimal dValue, int iDigit)
        {
            try
            {
                var sBuilder = new StringBuilder();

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

                // 1.201 at 2 places rounds up to 1.21 and prints "1.21"; 1 prints "1.00".
                return dValue.ToRoundUp(iDigit).ToString(sBuilder.ToString());
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// 引数に対して小数点第六位以下を切上げで計算して文字列として返却
        /// </summary>
        /// <param name="dValue">数値</param>
        /// <returns>計算後文字列</returns>
        public static string ToRoundUpString_Default(this decimal dValue)
        {
            try
            {
                // Six places, padded to six decimals.
                return ToRoundUpString(dValue, 6);
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion
        #endregion
        
        #region Price Convert Method

       	/// <summary>
        /// 金額文字列返却
        /// </summary>
        /// <param name="dValue">数値</param>
        public static string ToPrice(this decimal dValue)
        {
            try
            {
                // The custom format "#,0" groups thousands with the current culture's separator
                // and shows no decimals. For example, 1234567.4 prints as "1,234,567" where the
                // separator is a comma.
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
