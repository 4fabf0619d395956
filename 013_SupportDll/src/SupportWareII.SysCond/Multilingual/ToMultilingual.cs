/*
 * Makes number text follow the decimal mark of the current thread's culture. Every public method
 * goes through MultilingualReplaceDecimalPointBasedOnOS, which turns both dots and commas into
 * that mark. The parse methods then call Double.Parse. The wrapping methods extract the number
 * with ExtractDoubleFromString, rewrite it and substitute it back into the original string.
 */
using System;
using System.Globalization;
using System.Threading;
using SupportWareII.SysCond.Extentions;

namespace SupportWareII.SysCond.Multilingual
{
    public static class ToMultilingual
    {
        /// <summary>
        ///  文字列中の小数点(.)・カンマ(,)を、OSの地域設定の小数点記号に置き換える。
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        private static string MultilingualReplaceDecimalPointBasedOnOS(string sValue)
        {
            // 現在のスレッドの CurrentCulture の数値書式を取得します。
            System.Globalization.NumberFormatInfo numberFormatInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;

            //メーカー側の入力スペックで小数点(.)を変えて使うとスペックを取り出せない問題があったため、(.)も(,)も小数点記号に置き換える
            sValue = sValue.Replace(".", numberFormatInfo.NumberDecimalSeparator);
           
            // Because both characters become the decimal mark, a grouped number like 1,234.5 ends
            // up with two marks and will not parse. A plain 1.5 becomes 1,5 under a comma culture.
            sValue = sValue.Replace(",", numberFormatInfo.NumberDecimalSeparator);

            return sValue;
        }

        /// <summary>
        /// OSの地域設定の小数点記号に合わせて double に変換した値を返す。
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static double MultilingualDoubleParseBasedOnOS(this string sValue)
        {
            double deValue = 0.0;

            // OSの地域設定の書式で変換した値を返す。
            try
            {
                deValue = Double.Parse(MultilingualReplaceDecimalPointBasedOnOS(sValue));
            }
            catch
            {  
                // Rethrows the parse exception unchanged, so callers see the exceptions of
                // Double.Parse, such as FormatException.
                throw;
            }
            
            return deValue;
        }

        /// <summary>
        /// 文字列の double 値をOSの地域設定の小数点記号に合わせて変換する。(失敗時は -1 を入れて false を返す)
        /// </summary>
        /// <param name="deValue"></param>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static bool MultilingualDoubleTryParseBasedOnOS ( this string sValue,  out  double deValue)
        {             
            try
            {           
               deValue = MultilingualDoubleParseBasedOnOS ( sValue);
               return true;
            }
            catch
            {
               // Here -1 only marks failure; check the returned flag, since -1 is also a valid
               // parse result.
               deValue = -1;
               return false;
            }
        }
        /// <summary>
        /// 文字列の書式を変える。(文字列中の数値の小数点(.)・カンマ(,)をOSの地域設定に合わせ、sDecimalCountの書式にする)
        /// </summary>
        /// <param name="sValue"></param>
        /// <param name="sDecimalCount"></param>
        /// <returns></returns>
       public static string MultilingualWrappingNumber(this string sValue, string sDecimalCount)
       {
           string sVale = string.Empty;
           string sChangeDotCodebackupValue = string.Empty;
           sVale = sValue.ExtractDoubleFromString();
            if (string.IsNullOrEmpty(sVale))
            {
                return sValue;
            }
            sChangeDotCodebackupValue = sVale;
            sVale = MultilingualReplaceDecimalPointBasedOnOS(sVale);
            // Under a dot culture, Ra 1.2345 um with F3 extracts 1.2345, parses it and formats
            // 1.235, giving Ra 1.235 um. Replace finds the extracted text only if its characters
            // were contiguous in sValue; otherwise the string comes back unchanged.
            sVale = Decimal.Parse(sVale).ToString(sDecimalCount);
            return sValue.Replace(sChangeDotCodebackupValue, sVale);

       }
        /// <summary>
        /// 文字列中の数値の小数点(.)・カンマ(,)をOSの地域設定の小数点記号に変えた文字列を返す。
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
       public static string MultilingualChangeDecimalBasedOnOS(this string sValue)
       {
           string sVale = string.Empty;
           string sChangeDotCodebackupValue = string.Empty;
           // Extracting without the minus leaves a sign outside the replaced part, so -1.5 becomes
           // -1,5 under a comma culture.
           sVale = sValue.ExtractDoubleFromString(false);
           if (string.IsNullOrEmpty(sVale))
           {
               return sValue;
           }
           sChangeDotCodebackupValue = sVale;
            sVale = MultilingualReplaceDecimalPointBasedOnOS(sVale);
            return sValue.Replace(sChangeDotCodebackupValue, sVale);
        }
        /// <summary>
        /// 数値を取り出さずに、文字列全体の小数点(.)・カンマ(,)をOSの地域設定の小数点記号に変えた文字列を返す。
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static string MultilingualNonDoubleParseChangeDecimalBasedOnOS(this string sValue)
        {
            string sVale = MultilingualReplaceDecimalPointBasedOnOS(sValue);
            // String.Replace throws ArgumentException for an empty old value, so an empty input is
            // returned before the whole-string Replace. For any other input, that Replace yields
            // the converted text.
            if (sValue.Length == 0)
            {
                return sVale;
            }
            return sValue.Replace(sValue, sVale);
        }
    }
}
