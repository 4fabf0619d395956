/*
 * Extension methods that turn HTML into bare text, strip non-breaking space entities, round
 * decimal lists to strings, and join string lists with a separator. Each method wraps any failure
 * in a ValueChangerException, so callers only need to catch that one type. HtmlToText depends on
 * the root tags below to parse a fragment as a single XML document. The decimal list methods hand
 * each element to Process_Decimal and keep the input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace Brasanor.Zalvinia.ValueChanger
{
    public static class Process_Uncategorized
    {
        /// <summary>
        /// Wrapping the input in this pair lets a fragment with several top-level elements, or bare
        /// text, load as one well-formed XML document.
        /// </summary>
        const string TAG_ROOT_BIGIN = "<root>"; // データ復旧用<ROOT>
        const string TAG_ROOT_END = "</root>"; // データ復旧用</ROOT>

        // 文字列にしてから、&nbspを取り除く
        static String NBSP = "&nbsp;";

        /// <summary>
        /// HTMLの記述をテキストに変換
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static String HtmlToText(this String sValue)
        {
            try
            {
                // The entity is removed before parsing because XmlDocument does not define it and
                // LoadXml would fail on it.
                sValue = sValue.Replace(NBSP, String.Empty);

                StringBuilder sXml = new StringBuilder();
                sXml.Append(TAG_ROOT_BIGIN);
                sXml.Append(sValue);
                sXml.Append(TAG_ROOT_END);

                var oXmlDoc = new XmlDocument();
                // With no resolver set, the loader does not fetch external resources named in the
                // markup.
                oXmlDoc.XmlResolver = null;

                // Markup that is not well-formed XML, such as an unclosed tag, throws here and is
                // wrapped below.
                oXmlDoc.LoadXml(sXml.ToString());

                // InnerText joins every text node in document order, so tags disappear and only
                // their content is kept.
                sValue = oXmlDoc.InnerText;
                sValue = sValue.Replace("\t", String.Empty);
                sValue = sValue.Replace("\n", String.Empty);
                sValue = sValue.Replace("\r", String.Empty);
                // Every ASCII space is removed, including those between words, so "a b" becomes
                // "ab".
                sValue = sValue.Replace(" ", String.Empty);

                return sValue;
            }
            catch (Exception ex)
            {
                // sValue has already had the entity removed at this point, so the message shows
                // that version, not the caller's exact input.
                throw new ValueChangerException(sValue, ex);
            }
        }

        public static string NbspToBlank(this string sValue)
        {
            try
            {
                // A null input throws here and is rethrown as a ValueChangerException.
                return sValue.Replace(NBSP, string.Empty).Trim();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(sValue, ex);
            }
        }

        /// <summary>
        /// decimalリストをint型:iDigit桁のの丸めを行い、切り捨てた値をstring型でList化する
        /// </summary>
        /// <param name="oValue"></param>
        /// <param name="iDigit"></param>
        /// <returns></returns>
        public static List<string> ToRoundDownString(this List<decimal> oValue, int iDigit)
        {
            try
            {
                List<string> oNewList = new List<string>();

                foreach (decimal decValue in oValue)
                {
                    // Output has one entry per input element, in the same order.
                    oNewList.Add(Process_Decimal.ToRoundDownString(decValue, iDigit));
                }

                return oNewList;
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// decimalリストをint型:iDigit桁のの丸めを行った値をstring型でList化する
        /// </summary>
        /// <param name="oValue"></param>
        /// <param name="iDigit"></param>
        /// <returns></returns>
        public static List<string> ToRoundString(this List<decimal> oValue, int iDigit)
        {
            try
            {
                List<string> oNewList = new List<string>();

                foreach (decimal decValue in oValue)
                {
                    oNewList.Add(Process_Decimal.ToRoundString(decValue, iDigit));
                }

                return oNewList;
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// The separator is appended after every item and then removed from the end, so ["a","b"]
        /// with "," builds "a,b," and returns "a,b".
        /// </summary>
        public static string ToString(this List<string> oValue, string sSep)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (string str in oValue)
                {
                    sb.Append(str);
                    sb.Append(sSep);
                }

                string strret = sb.ToString();

                // This check is skipped for an empty list (result "") and for an empty separator,
                // where LastIndexOf would not mark a trailing separator.
                if(sSep.Length > 0 && strret.Contains(sSep))
                {
                    // The built string always ends with the separator, so its last occurrence is
                    // the trailing one and Remove cuts only that.
                    strret = strret.Remove(strret.LastIndexOf(sSep));
                }

                return strret;
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
    }
}
