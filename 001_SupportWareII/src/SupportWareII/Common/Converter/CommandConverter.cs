/*
 * Static helpers that turn prober text responses and names into values the program uses. They pick
 * the first line holding a keyword, take the value after '=', map names to E_MeasType or E_CalcStd
 * by their ToStringEnum text, and split responses on carriage returns. Some helpers wrap failures
 * in SupportWareErrorException with a message code, while the measurement-type string helpers
 * swallow failures and return an empty string.
 */
using Brasanor.Zalvinia.Attributes;
using Brasanor.Zalvinia.MultiLanguage;
using SupportWareII.Result.Data;
using SupportWareII.SysCond.Exceptions;
using SupportWareII.SysCond.Extentions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SupportWareII.Common.Converter
{
    /// <summary>
    /// 名前：CommandConverter
    /// 概説：コマンド変換クラス
    /// </summary>
    public static class CommandConverter
    {
        /// <summary>
        /// 文字列配列から指定のキーワードを含む文字列を返す。
        /// </summary>
        /// <param name="oList"></param>
        /// <param name="sKeyword"></param>
        /// <returns></returns>
        public static string SearchKeyword(List<string> oList, string sKeyword)
        {
            try
            {
                // Returns the first element that contains sKeyword, or an empty string when none
                // does; a null list or keyword raises ArgumentNullException, which, being an
                // ArgumentException, is reported as E10014.
                return oList.Where<string>(o => o.Contains(sKeyword)).FirstOrDefault() ?? string.Empty;
            }
            catch (IndexOutOfRangeException ex)
            {
                throw new SupportWareErrorException("E10014", ex);
            }
            catch (ArgumentException ex)
            {
                throw new SupportWareErrorException("E10014", ex);
            }
        }

        /// <summary>
        /// 文字列を「＝」で区切り、右側の文字列を返します。
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static string SeprateValue(string sValue)
        {
            var sRes = sValue.Split('=');

            // For "GAIN = 12" the split gives "GAIN " and " 12", so "12" is returned; with no '='
            // the fixed "****" comes back, and with several '=' only the text between the first
            // and second is returned.
            if (sRes.Length <= 1) return "****";
  
            return sRes[1].Trim();
        }

        /// <summary>
        /// 文字列よりE_MeasTypeを取得する
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        public static E_MeasType GetMeasType(string sName)
        {
            // Single throws InvalidOperationException when no value, or more than one, has
            // ToStringEnum text equal to sName.
            return Enum.GetValues(typeof(E_MeasType)).OfType<E_MeasType>().Single(o => o.ToStringEnum() == sName);
        }

        /// <summary>
        /// 文字列よりE_CalcStdを取得する
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        public static E_CalcStd GetCalcStd(string sName)
        {
            return Enum.GetValues(typeof(E_CalcStd)).OfType<E_CalcStd>().Single(o => o.ToStringEnum() == sName);
        }

        /// <summary>
        /// SWIIの測定方向に対応するリソースの文字列を返す
        /// </summary> 
        /// <param name="sMeasType"></param>
        /// <returns></returns>
        public static string SetMeasTypeString(string sMeasType)
        {
            try
            {
                // Any failure, including an unknown name rejected by GetMeasType, yields an empty
                // string.
                return ResManager.GetString(GetMeasType(sMeasType).ToResKey());
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// ProberDllの測定方向に対応するリソースの文字列を返す
        /// </summary>
        /// <param name="sMeasType"></param>
        /// <returns></returns>
        public static string GetMeasTypeString(string sMeasType)
        {
            try
            {
                // GetMeasType matched on ToStringEnum() == sMeasType, so this returns sMeasType
                // itself when it names exactly one E_MeasType, and an empty string otherwise.
                return GetMeasType(sMeasType).ToStringEnum();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// DGSのレスポンスを１行ずつ分裂したリストに変換する。
        /// </summary>
        /// <param name="sArray"></param>
        /// <returns></returns>
        public static List<string> GetRSDataList(string[] sArray)
        {
            try
            {
                // Each element is split on '\r' and the pieces appended in order, so {"A\rB", "C"}
                // gives A, B, C and a trailing '\r' leaves an empty last piece; a null array is
                // reported as E10004.
                return sArray.Aggregate(new List<string>(),
                    (prev, curr) => { prev.AddRange(curr.Split('\r').ToList()); return prev; });
            }
            catch (ArgumentNullException)
            {
                throw new SupportWareErrorException("E10004");
            }
        }
    }

}
