using System;
using System.Globalization;
using System.Threading;
using SupportWareII.SysCond.Extentions;

namespace SupportWareII.SysCond.Multilingual
{
    public static class ToMultilingual
    {
        /// <summary>
        ///  콤마,온점이 포함된 문자열을 국가별 기준으로 대체한다.
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        private static string MultilingualReplaceDecimalPointBasedOnOS(string sValue)
        {
            // 현재 실행되는 쓰레드가 속한 응용 프로그램 도메인의 CurrentCulture 속성을 가져옵니다.
            System.Globalization.NumberFormatInfo numberFormatInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;

            //제조사쪽에서 입력 스펙에서 온점(.)을 변경하여 사용할시 스펙을 뽑지 못하는 문제가 발생하여 분기 처리
            sValue = sValue.Replace(".", numberFormatInfo.NumberDecimalSeparator);
           
            sValue = sValue.Replace(",", numberFormatInfo.NumberDecimalSeparator);

            return sValue;
        }

        /// <summary>
        /// 십진수로 값을 반환한다.
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static double MultilingualDoubleParseBasedOnOS(this string sValue)
        {
            double deValue = 0.0;

            // 셋팅된 언어에 기반한 값을 반환해준다.
            try
            {
                deValue = Double.Parse(MultilingualReplaceDecimalPointBasedOnOS(sValue));
            }
            catch
            {  
                throw;
            }
            
            return deValue;
        }

        /// <summary>
        /// 문자열로 입력된 double형의 값을 국가코드로 반환하여 준다.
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
               deValue = -1;
               return false;
            }
        }
        /// <summary>
        /// 문자열 포맷을 변경시켜준다.(국가별 온점(.),콤마(,)를 변경하여 문자열포맷을 변경시켜줌)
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
            sVale = Decimal.Parse(sVale).ToString(sDecimalCount);
            return sValue.Replace(sChangeDotCodebackupValue, sVale);

       }
        /// <summary>
        /// 국가별로 온점(.) 콤마(,)를 변경하여 문자열을 변경시켜준다.
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
       public static string MultilingualChangeDecimalBasedOnOS(this string sValue)
       {
           string sVale = string.Empty;
           string sChangeDotCodebackupValue = string.Empty;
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
        /// 더블형의 값이 아닌 데이터를 분기 점을 국가별 코드 온점,콤마를 변경하며 변경된 값으로 문자열을 변경시켜줌.
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static string MultilingualNonDoubleParseChangeDecimalBasedOnOS(this string sValue)
        {
            string sVale = MultilingualReplaceDecimalPointBasedOnOS(sValue);
            if (sValue.Length == 0)
            {
                return sVale;
            }
            return sValue.Replace(sValue, sVale);
        }
    }
}
