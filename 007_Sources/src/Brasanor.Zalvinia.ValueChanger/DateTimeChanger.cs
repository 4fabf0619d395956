/*
 * Formats a DateTime with a format supplied by the caller, and returns an empty string when the
 * formatted output is just the format text itself. A second extension moves a timestamp to
 * 23:59:59 of its own day. DateTimeChanger forwards to Process_DateTime, whose methods rethrow any
 * failure as ValueChangerException.
 */
using System;

namespace Brasanor.Zalvinia.ValueChanger
{
    /// <summary>
    /// DateTimeへの変換クラスです。
    /// </summary>
    public class DateTimeChanger
    {

        #region Converter to String
        /// <summary>
        /// 日付と時間を指定した書式の文字列表現に変換します。
        /// </summary>
        /// <param name="dtValue">日付と時間</param>
        /// <param name="sFormat">書式</param>
        /// <returns>指定した書式の文字列表現（変換結果が書式と同じ場合は空白）</returns>
        public string ToStringOrEmpty(DateTime dtValue, string sFormat)
        {
            return dtValue.ToStringOrEmpty(sFormat);
        }
        #endregion

    }

    /// <summary>
    /// DateTimeへの変換処理拡張メソッド
    /// </summary>
    public static class Process_DateTime
    {
        #region Converter to String
        /// <summary>
        /// 日付と時間を指定した書式の文字列表現に変換します。
        /// </summary>
        /// <param name="dtValue">日付と時間</param>
        /// <param name="sFormat">書式</param>
        /// <returns>指定した書式の文字列表現</returns>
        public static string ToStringOrEmpty(this DateTime dtValue, string sFormat)
        {
            try
            {
                // DateTime.ToString(format) uses the current culture; an invalid format throws
                // FormatException, and the catch below rethrows it.
                string sresult = dtValue.ToString(sFormat);
                // When formatting leaves the text identical to sFormat, the output is treated as
                // meaningless and string.Empty is returned.
                if (sresult == sFormat)
                {
                    return string.Empty; 
                }
                return sresult;
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region DateTOne Method

        /// <summary>
        /// 当日の最終時刻(23:59:59)を返却
        /// </summary>
        /// <param name="dValue">変換元</param>
        /// <returns>当日の最終時刻</returns>
        public static DateTime ToLastTime(this DateTime dValue)
        {
            try
            {
                // Keeps the year, month, day and Kind, and sets 23:59:59 with zero milliseconds,
                // so every time on a given day maps to the same result.
                return new DateTime(dValue.Year, dValue.Month, dValue.Day, 23, 59, 59, dValue.Kind);
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        #endregion
    }
}
