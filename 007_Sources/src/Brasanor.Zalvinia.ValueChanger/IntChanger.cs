/*
 * Offers small int helpers: an inclusive or exclusive range test, null-to-zero and null-to-empty
 * conversions for int?, a mapping of 1 to true, thousands-grouped price text, and a builder for
 * "0.000…" format patterns. IntChanger forwards each call to the same-named extension in
 * Process_Int. Every extension body rethrows any exception as ValueChangerException built from the
 * caught one.
 */
using System;

namespace Brasanor.Zalvinia.ValueChanger
{
    /// <summary>
    /// Intへの変換クラスです。
    /// </summary>
    public class IntChanger
    {
        #region Int Determining

        /// <summary>
        /// 対象データが指定された値の範囲内によって「はい」またが「いいええ」で返却
        /// </summary>
        /// <param name="iValue">比較対象データ</param>
        /// <param name="iMin">相対する値の最小</param>
        /// <param name="iMax">相対する値の最大</param>
        /// <param name="tBoundary">境界値の含むか含むかないか</param>
        public bool IsRange(int iValue,int iMin,int iMax,bool tBoundary)
        {
            // tBoundary chooses between inclusive and exclusive ends; see Process_Int.IsRange.
            return iValue.IsRange(iMin, iMax, tBoundary);
        }
        #endregion

        #region Converter to Int
        /// <summary>
        /// (Int、Null)をIntに変換する
        /// Nullの場合には0にする
        /// </summary>
        /// <param name="iValue">変換されるInt(Null)</param>
        /// <returns>変換されたInt(0)</returns>
        public int ToIntOrZero(int? iValue)
        {
            return iValue.ToIntOrZero();
        }
        #endregion

        #region Converter to String
        /// <summary>
        /// (Int、Null)をStringに変換する
        /// Nullの場合には空白にする
        /// </summary>
        /// <param name="iValue">変換されるInt(Null)</param>
        /// <returns> 変換されたString(空白)</returns>
        public string ToStringOrEmpty(int? iValue)
        {
            return iValue.ToStringOrEmpty();
        }
        #endregion

        #region Converter to Bool

        /// <summary>
        /// 「1」または「0」を「はい」または「いいえ」に変換する
        /// </summary>
        /// <param name="iValue">変換されるInt(1、0)</param>
        /// <returns>変換された値(Ture、False)</returns>
        public bool ToBool(int iValue)
        {
        	// Only exactly 1 maps to true.
        	return iValue.ToBool();
        }
        #endregion

        #region Price Convert

        /// <summary>
        /// 金額文字列返却
        /// </summary>
        /// <param name="iValue">数値</param>
        public string ToPrice(int iValue)
        {
        	return iValue.ToPrice();
        }
        #endregion

        #region Zero Number
        /// <summary>
        /// 値を指定された桁数までに変換して返却
        /// </summary>
        /// <param name="iDigit">桁数</param>
        /// <returns>値</returns>
        public string MakeNumberOfDigits(int iDigit)
        {
        	// The argument is the number of zero places in the returned pattern, not a value to be
        	// formatted.
        	return iDigit.MakeNumberOfDigits();
        }
        #endregion
    }

    /// <summary>
    /// Intへの変換処理拡張メソッド
    /// </summary>
    public static class Process_Int
    {
        #region Int Determining

        /// <summary>
        /// 対象データが指定された値の範囲内によって「はい」またが「いいええ」で返却
        /// </summary>
        /// <param name="iValue">適用対象の値</param>
        /// <param name="iMin">相対する値の最小</param>
        /// <param name="iMax">相対する値の最大</param>
        /// <param name="tBoundary">境界値の含むか含むかないか</param>
        public static bool IsRange(this int iValue, int iMin,int iMax,bool tBoundary)
        {
            try
            {
                // Starts as false and becomes true only when the chosen comparison holds; if iMin
                // is greater than iMax, no value passes.
                Boolean result = false;

                // When tBoundary is true, both ends count, so 5 in 5..10 is true. When it is
                // false, the ends are excluded and 5 in 5..10 is false.
                if (tBoundary == true)
                {
                    if (iValue >= iMin && iValue <= iMax)
                    {
                        result = true;
                    }
                }
                else
                {
                    if (iValue > iMin && iValue < iMax)
                    {
                        result = true;
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region Converter to Int
        /// <summary>
        /// (Int、Null)をIntに変換する
        /// Nullの場合には0にする
        /// </summary>
        /// <param name="iValue">変換されるInt(Null)</param>
        /// <returns>変換されたInt(0)</returns>
        public static int ToIntOrZero(this int? iValue)
        {
            try
            {
                // Null gives 0 and any value comes back unchanged, so 0 and null cannot be told
                // apart afterwards.
                return iValue == null ? 0 : (int)iValue;
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region Converter to String
        /// <summary>
        /// (Int、Null)をStringに変換する
        /// Nullの場合には空白にする
        /// </summary>
        /// <param name="iValue">変換されるInt(Null)</param>
        /// <returns> 変換されたString(空白)</returns>
        public static string ToStringOrEmpty(this int? iValue)
        {
            try
            {
                // Null gives string.Empty; otherwise int.ToString in the current culture, so -5
                // gives "-5".
                return iValue == null ? string.Empty : iValue.ToString();
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region Converter to Bool

        /// <summary>
        /// 「1」または「0」を「はい」または「いいえ」に変換する
        /// </summary>
        /// <param name="iValue">変換されるInt(1、0)</param>
        /// <returns>変換された値(Ture、False)</returns>
        public static bool ToBool(this int iValue)
        {
            try
            {
                bool result;
                // Only exactly 1 is true; 0, 2 and -1 all give false.
                if (iValue == 1)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                return result;
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region Price Convert

        /// <summary>
        /// 金額文字列返却
        /// </summary>
        /// <param name="iValue">数値</param>
        public static string ToPrice(this int iValue)
        {
            try
            {
                // Groups thousands with the current culture's separator, so 1234567 prints
                // "1,234,567" where that separator is a comma; negative values keep their sign.
                return string.Format("{0:#,0}", iValue);
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region Zero Number
        /// <summary>
        /// 値を指定された桁数までに変換して返却
        /// </summary>
        /// <param name="iDigit">桁数</param>
        /// <returns>値</returns>
        public static string MakeNumberOfDigits(this int iDigit)
        {
            try
            {
                // Always starts with "0.", so a zero or negative iDigit gives "0." with a trailing
                // point; the rounding string methods build "0" in that case instead.
                var builder = new System.Text.StringBuilder("0.");

                // Adds one zero per digit, so 3 gives "0.000".
                for (int i = 0; i < iDigit; i++)
                {
                    builder.Append("0");
                }
                return builder.ToString();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion
    }
}
