/*
 * Pulls header facts out of a measurement text file given as its list of lines: measurement type,
 * calculation standard, date and time, whether the λf cutoff is on, and the left and right
 * deletion lengths. GetTextFileInfo gathers these into one MeasEtc. Most lookups check only the
 * first 50 lines and yield an empty string when nothing matches. Index and argument errors met
 * while scanning become SupportWareErrorException E10014 in the methods that catch them, while the
 * keyword helpers leave splitting to CommandConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brasanor.Zalvinia.Attributes;
using SupportWareII.Common.Manager;
using SupportWareII.Result.Data;
using SupportWareII.Result.Data.DataMember;
using SupportWareII.Common.Converter;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550.Machine
{
    public class MeasInfoConverter
    {
        #region Const

        #region メイン情報
        /// <summary>
        /// A line that contains this text anywhere in it is taken as the cutoff line by
        /// JudgeLambda_f.
        /// </summary>
        private const string CUTOFF_VALUE = "Cutoff value";
        /// <summary>
        /// Any hyphen on the cutoff line counts as λf on, and a cutoff line without one counts as
        /// off.
        /// </summary>
        private const string JUDGE_LAMBDAF_CHAR = "-";
        private const string LAMBDAF_ON = "ON";
        private const string LAMBDAF_OFF = "OFF";
        #endregion メイン情報

        #region 計算条件と出力データ共通
        private const string MEASURE_LENGTH = "Eval.Length";
        private const string MEASURE_SPEED = "M.Speed";
        private const string DATE = "Date";
        private const string TIME = "Time";
        private const string SEP_DATE_TIME_STRING = " ";
        /// <summary>
        /// Unit marks stripped from deletion lengths: mm, and a double quote for inches.
        /// </summary>
        private const string MM = "mm";
        private const string INCH = "\"";
        #endregion 計算条件と出力データ共通
        #endregion Const

        #region Public Method

        /// <summary>
        /// Runs six lookups in order on the same line list. Each lookup is independent, and an
        /// error from any of them propagates unchanged, so no partly filled MeasEtc is returned.
        /// </summary>
        public static MeasEtc GetTextFileInfo(List<string> oTxtLineList)
        {
            MeasEtc measEtc = new MeasEtc();
            try
            {
                measEtc.MeasType = GetMeasType(oTxtLineList);
                measEtc.CalcStd = GetCalcstd(oTxtLineList);
                measEtc.DayTime = GetMeasDayTime(oTxtLineList);
                measEtc.Lambdaf = JudgeLambda_f(oTxtLineList);
                measEtc.LeftDelLength = GetLeftDeleteLength(oTxtLineList);
                measEtc.RightDelLength = GetRightDeleteLength(oTxtLineList);
            }

            catch (SupportWareErrorException)
            {
                throw;
            }

            return measEtc;
        }

        public static string GetMeasType(List<string> oTxtLineList)
        {
            var measType = "";

            try
            {
                // Builds the names to match from every E_MeasType member via ToStringEnum. The
                // sequence is lazy, so it is evaluated again for each line tested.
                IEnumerable<string> enumValues = Enum.GetValues(typeof(E_MeasType))
                                          .Cast<E_MeasType>()
                                          .Select(o => o.ToStringEnum());

                // A line matches only if it equals one of those names exactly, so leading spaces
                // or extra text on the line prevent a match. The first hit within the first 50
                // lines wins; otherwise the result is empty.
                measType = oTxtLineList
                                .Take(50)
                                .Where(s => enumValues.Contains(s))
                                .FirstOrDefault() ?? string.Empty;
            }

            catch (IndexOutOfRangeException ex)
            {
                throw new SupportWareErrorException("E10014", ex);
            }

            catch (ArgumentException ex)
            {
                throw new SupportWareErrorException("E10014", ex);
            }

            return measType.Trim();
        }

        public static string GetCalcstd(List<string> oTxtLineList)
        {
            var calcstd = "";

            try
            {
                // Uses the same exact-match scan as GetMeasType, over E_CalcStd names.
                // MakeCertificate_WithRS treats an empty result from this method as an error.
                IEnumerable<string> enumValues = Enum.GetValues(typeof(E_CalcStd))
                                                     .Cast<E_CalcStd>()
                                                     .Select(o => o.ToStringEnum());

                calcstd = oTxtLineList.Take(50)
                                      .Where(s => enumValues.Contains(s))
                                      .FirstOrDefault() ?? string.Empty;
            }

            catch (IndexOutOfRangeException ex)
            {
                throw new SupportWareErrorException("E10014", ex);
            }

            catch (ArgumentException ex)
            {
                throw new SupportWareErrorException("E10014", ex);
            }

            return calcstd.Trim().Trim();
        }

        /// <summary>
        /// λfの判定
        /// </summary>
        /// <param name="oTxtLineList"></param>
        /// <returns>λf ON or λf OFF</returns>
        public static string JudgeLambda_f(List<string> oTxtLineList)
        {
            // Stays empty when no cutoff line is found, and that empty value is what the method
            // then returns.
            string iniResource = string.Empty;
            string strLambda = string.Empty;
            SettingManager moSettingManager = SettingManager.GetInstance();

            try
            {
                int searchedLine = 0;

                foreach (string sLine in oTxtLineList)
                {
                    if (sLine.Contains(CUTOFF_VALUE))
                    {
                        iniResource = sLine;
                        break;
                    }

                    ++searchedLine;

                    if (searchedLine > 50)
                    {
                        return "";
                    }
                }


                // Checks the whole matched line, not only its value part, so a hyphen anywhere on
                // it, such as in a label, also yields ON.
                if (iniResource.Contains(JUDGE_LAMBDAF_CHAR))
                {
                    strLambda = LAMBDAF_ON;
                }

                // カットオフ値の行が無ければ、長いファイルと同じく空のまま
                else if (iniResource != string.Empty)
                {
                    strLambda = LAMBDAF_OFF;
                }
            }

            catch (IndexOutOfRangeException ex)
            {
                throw new SupportWareErrorException("E10014", ex);
            }

            catch (ArgumentException ex)
            {
                throw new SupportWareErrorException("E10014", ex);
            }

            return strLambda.Trim();
        }

        /// <summary>
        /// カットオフ値を求める
        /// </summary>
        /// <param name="oTxtLineList"></param>
        /// <returns></returns>
        public static string CutoffValue(List<string> oTxtLineList)
        {
            string sPost = string.Empty;
            // SearchKeyword and SeprateValue do the search and the split. Unlike the scans above,
            // this helper and the next two catch nothing, so their errors reach the caller as
            // thrown. GetTextFileInfo does not call them.
            string sAnalysisData = CommandConverter.SearchKeyword(oTxtLineList, CUTOFF_VALUE);

            return CommandConverter.SeprateValue(sAnalysisData);
        }

        /// <summary>
        /// 測定長を求める
        /// </summary>
        /// <param name="oTxtLineList"></param>
        /// <returns></returns>
        public static string MeasureLength(List<string> oTxtLineList)
        {
            string sPost = string.Empty;
            string sAnalysisData = CommandConverter.SearchKeyword(oTxtLineList, MEASURE_LENGTH);

            return CommandConverter.SeprateValue(sAnalysisData);
        }

        /// <summary>
        /// 測定速度を求める
        /// </summary>
        /// <param name="oTxtLineList"></param>
        /// <returns></returns>
        public static string MeasureSpeed(List<string> oTxtLineList)
        {
            string sPost = string.Empty;
            string sAnalysisData = CommandConverter.SearchKeyword(oTxtLineList, MEASURE_SPEED);

            return CommandConverter.SeprateValue(sAnalysisData);
        }

        /// <summary>
        /// 測定日時情報を求める
        /// </summary>
        /// <param name="oTxtLineList"></param>
        /// <returns></returns>
        public static string GetMeasDayTime(List<string> oTxtLineList)
        {
            string strDayTime = string.Empty;
            // getData takes the first line that starts with the key, or an empty string when none
            // does, and passes it to SeprateValue. Because this is a prefix match, any longer word
            // beginning with the key is also accepted.
            Func<IEnumerable<string>, string, string> getData = (oList, key) => CommandConverter.SeprateValue(oList.Where(o => o.StartsWith(key))
                                                                                                              .FirstOrDefault() ?? string.Empty);

            try
            {
                // Both lookups scan only the first 50 lines; Take is lazy, so the list is
                // enumerated once per key.
                var dates = oTxtLineList.Take(50);

                var date = getData(dates, DATE);
                var time = getData(dates, TIME);
                // Date and time are joined with one space, and when one part comes back empty the
                // Trim on return removes the leftover space.
                strDayTime = date + SEP_DATE_TIME_STRING + time;    // 例） "2010/07/20 14:05"
            }

            catch (IndexOutOfRangeException ex)
            {
                throw new SupportWareErrorException("E10014", ex);
            }

            catch (ArgumentException ex)
            {
                throw new SupportWareErrorException("E10014", ex);
            }

            return strDayTime.Trim();
        }

        /// <summary>
        /// 左端除去長さを求める
        /// </summary>
        /// <param name="oTxtLineList"></param>
        /// <returns></returns>
        public static string GetLeftDeleteLength(List<string> oTxtLineList)
        {
            string sPost = string.Empty;
            // The keyword is the ToStringEnum text of the calculation-condition member, so the
            // search follows that member's string form.
            string sAnalysisData = CommandConverter.SearchKeyword(oTxtLineList,
                                                                  E_CalcCondMember.LeftDelLength
                                                                        .ToStringEnum());

            // Removes every mm and every double quote, then trims. For example, a value of 0.25mm
            // gives 0.25 and 0.010" gives 0.010.
            return CommandConverter.SeprateValue(sAnalysisData).Replace(MM, "")
                                                               .Replace(INCH, "")
                                                               .Trim();
        }

        /// <summary>
        /// 右端除去長さを求める
        /// </summary>
        /// <param name="oTxtLineList"></param>
        /// <returns></returns>
        public static string GetRightDeleteLength(List<string> oTxtLineList)
        {
            string sPost = string.Empty;
            string sAnalysisData = CommandConverter.SearchKeyword(oTxtLineList,
                                                                  E_CalcCondMember.RightDelLength
                                                                        .ToStringEnum());

            // Applies the same unit stripping as the left deletion length.
            return CommandConverter.SeprateValue(sAnalysisData).Replace(MM, "")
                                                               .Replace(INCH, "")
                                                               .Trim();
        }
        #endregion Public Method
    }
}
