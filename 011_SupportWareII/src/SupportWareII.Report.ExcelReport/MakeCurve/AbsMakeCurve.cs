/*
 * Works out graph axis limits from curve data that arrives as a list of text lines, and gives
 * derived classes a shared way to write one string into an Excel cell. Derived classes supply
 * SetExcelRange to write a whole curve into a sheet, and can use SetDataCell for single header
 * cells. GetMaxMin reads the measurement length from the third line and scans the lines after the
 * first four for numeric values. It then calls SetMaxMin, which widens and rounds those limits
 * using the factors in GraphDefaults.
 */
using System;
using System.Collections.Generic;
using Brasanor.Zalvinia.Log;
using Microsoft.Office.Interop.Excel;

using SupportWareII.Common.Data.Report.Defaults;
using SupportWareII.Common.Manager;
using SupportWareII.SysCond.Multilingual;
using SupportWareII.Report.ExcelReport.Data;
using SupportWareII.Report.ExcelReport.Method;
using SupportWareII.Result.Data.DataMember;


namespace SupportWareII.Report.ExcelReport.MakeCurve
{
    /// <summary>
    /// 曲線データのExcel出力とグラフの最大値・最小値を扱う基底クラス
    /// </summary>
    public abstract class AbsMakeCurve
    {
        /// <summary>
        /// 曲線データをExcelへ出力
        /// </summary>
        /// <param name="oCurveDataList">曲線データ(1行ごとの文字列)</param>
        /// <param name="oSheet">出力先のワークシート</param>
        /// <param name="oRange">作業用のRange</param>
        /// <param name="oWorkbookSettings">レポート出力関連初期値</param>
        /// <param name="iCurveDataColNum">出力先の列番号</param>
        /// <param name="oMeasEtc">測定条件(左右の削除長さ)</param>
        /// <exception cref="SupportWareII.SysCond.Exceptions.SupportWareErrorException">
        /// Excelの処理に失敗した場合</exception>
        public abstract void SetExcelRange(List<String> oCurveDataList, Worksheet oSheet, Range oRange,
                                           ReportDefaults oWorkbookSettings, int iCurveDataColNum,
                                           MeasEtc oMeasEtc);

        public AbsMakeCurve() { }

        /// <summary>
        /// 文字列を指定したセルへ出力
        /// </summary>
        /// <param name="oRange">出力先のセル</param>
        /// <param name="sLine">出力する文字列</param>
        /// <param name="tChangeDecimalPoint">小数点・区切りをOSの地域設定に合わせて変換する場合はtrue</param>
        /// <exception cref="SupportWareErrorException">
        /// Excelの処理に失敗した場合</exception>
        protected void SetDataCell(Range oRange, string sLine, bool tChangeDecimalPoint)
        {
            // The value is trimmed before any decimal conversion and is assigned inside a lambda
            // handed to CommonExcel.DoRetryCOM, together with the resource key used when the Excel
            // call fails.
            CommonExcel.DoRetryCOM(
                // Excelの処理
                () => oRange.Value2 = MakeSetValueString(sLine.Trim(), tChangeDecimalPoint),

                // 失敗時のリソースKey
                "E10015"
                );
        }

        /// <summary>
        /// セルへ出力する文字列を作成
        /// </summary>
        /// <param name="sValue">出力する文字列</param>
        /// <param name="tChangeDecimalPoint">小数点・区切りをOSの地域設定に合わせて変換する場合はtrue</param>
        /// <returns>セルへ出力する文字列</returns>
        private string MakeSetValueString(string sValue, bool tChangeDecimalPoint)
        {
            // When the flag is false the trimmed text goes to the cell exactly as received.
            if (tChangeDecimalPoint == true)
                return sValue.MultilingualChangeDecimalBasedOnOS();

            return sValue;
        }

        /// <summary>
        /// 文字列を指定したセルへ出力
        /// </summary>
        /// <param name="oRange">出力先のセル</param>
        /// <param name="sLine">出力する文字列</param>
        /// <exception cref="SupportWareErrorException">
        /// Excelの処理に失敗した場合</exception>
        protected void SetDataCell(Range oRange, string sLine)
        {
            // Header lines written through this overload keep their decimal separators unchanged.
            SetDataCell(oRange, sLine, false);
        }

        /// <summary>
        /// グラフ用にピッチとデータの最大値・最小値を取得
        /// </summary>
        /// <param name="oCurveDataList">曲線データ(1行ごとの文字列)</param>
        /// <param name="oPointMaxMin">最大値・最小値の格納先</param>
        /// <param name="oGraphDefaults">グラフ初期値</param>
        /// <param name="oMeasEtc">測定条件(左右の削除長さ)</param>
        /// <exception cref="SupportWareErrorException">
        /// 特性曲線の行が','で区切られていない場合 (派生クラス)
        /// PPの値を数値に変換できない場合 (派生クラス)
        /// Z行の値が不正な場合 (派生クラス)</exception>
        public virtual void GetMaxMin(List<String> oCurveDataList, PointMaxMin oPointMaxMin,
                                      GraphDefaults oGraphDefaults, MeasEtc oMeasEtc)
        {
            // Receives the measurement length parsed from the third line (index 2); the list must
            // have at least three lines or the indexer throws.
            double dMaxMinTest;

            // ピッチの最小値は0
            oPointMaxMin.PitchMin = 0;


            // ピッチの最大値は測定長さ

            // 3行目(測定長さ)が数値でなければ0

            if (oCurveDataList[2].MultilingualDoubleTryParseBasedOnOS(out dMaxMinTest) == true)
            {
                // Example: length 4.0 with deletion lengths 0.5 and 0.5 gives PitchMax 5.0; if
                // either deletion length fails to parse, only the 4.0 is used.
                double dleft, dright;

                // 左右の削除長さが数値なら測定長さに足す

                if ((oMeasEtc.LeftDelLength.MultilingualDoubleTryParseBasedOnOS(out dleft) == true)
                    && (oMeasEtc.RightDelLength.MultilingualDoubleTryParseBasedOnOS(out dright) == true))
                {
                    oPointMaxMin.PitchMax = dMaxMinTest + dright + dleft;
                }
                else

                    oPointMaxMin.PitchMax = dMaxMinTest;
            }

            else
            {
                // A non-numeric measurement length leaves the pitch axis spanning 0 to 0.
                oPointMaxMin.PitchMax = 0;
            }


            #region データの最大値・最小値

            // One-based line counter, so the value after the increment is compared against 4 to
            // skip the header lines.
            int i = 0;
            // Stays false until the first numeric data line; if no line after the header parses,
            // DataMax and DataMin keep whatever values oPointMaxMin already held.
            bool tDataMaxMinFlg = false;
            double dCurveValue;

            // Lines that do not parse as a single number, such as comma-separated pairs, are
            // ignored here; derived classes may override this method for other formats.
            foreach (String sLine in oCurveDataList)
            {
                // 行を数える

                i++;

                // 先頭4行(単位・曲線名・測定長さ・データ数)は飛ばす

                if (i <= 4)
                    continue;

                // 数値の行のみ

                if (sLine.MultilingualDoubleTryParseBasedOnOS(out dCurveValue) == true)
                {
                    // 最初の値で最大値・最小値を初期化

                    if (tDataMaxMinFlg == false)
                    {
                        // Seeding both limits from the first value means the comparisons below
                        // cannot change them on that same line.
                        oPointMaxMin.DataMax = dCurveValue;
                        oPointMaxMin.DataMin = dCurveValue;
                        tDataMaxMinFlg = true;
                    }

                    // 最大値を更新

                    if (dCurveValue > oPointMaxMin.DataMax)
                    {
                        // Because of the else, a value that raises the maximum is not also tested
                        // against the minimum; this holds once both limits have been seeded from
                        // the same first value.
                        oPointMaxMin.DataMax = dCurveValue;
                    }
                        
                    // 最小値を更新

                    else if (dCurveValue < oPointMaxMin.DataMin)
                    {
                        oPointMaxMin.DataMin = dCurveValue;
                    }
                }

            }

            // グラフ初期値で最大値・最小値を丸める
            SetMaxMin(oPointMaxMin, oGraphDefaults);
            #endregion
        }

        /// <summary>
        /// データの最大値・最小値にグラフ初期値の倍率を掛け、目盛りの刻みで丸める
        /// </summary>
        /// <param name="oPointMaxMin">最大値・最小値の格納先</param>
        /// <param name="oGraphDefaults">グラフ初期値</param>
        private void SetMaxMin(PointMaxMin oPointMaxMin, GraphDefaults oGraphDefaults)
        {
            // 最大値が正の場合

            if (oPointMaxMin.DataMax > 0)
            {
                // 倍率(DataGraphMaxMultiple)を掛け、1/DataGraphCeilingNum刻みに切り上げる

                oPointMaxMin.DataMax =
                    oPointMaxMin.DataMax
                    * oGraphDefaults.DataGraphMaxMultiple.MultilingualDoubleParseBasedOnOS();


                // Multiplying by DataGraphCeilingNum, taking the ceiling and dividing back rounds
                // up to steps of 1/DataGraphCeilingNum. Example: max 12.3, multiple 1.1, ceiling
                // number 10 gives 13.53, then 135.3, then 136, so 13.6.
                oPointMaxMin.DataMax =
                    oPointMaxMin.DataMax
                    * oGraphDefaults.DataGraphCeilingNum.MultilingualDoubleParseBasedOnOS();

                oPointMaxMin.DataMax =
                    Math.Ceiling(oPointMaxMin.DataMax);

                oPointMaxMin.DataMax =
                    oPointMaxMin.DataMax
                    / oGraphDefaults.DataGraphCeilingNum.MultilingualDoubleParseBasedOnOS();

            }

            // 0以下の場合
            else
            {
                // 絶対値で計算し、最後に符号を戻す
                oPointMaxMin.DataMax = Math.Abs(oPointMaxMin.DataMax);

                // For a max of zero or below, the magnitude is divided by the multiple rather than
                // multiplied, which moves the limit upward. Example: max -5, multiple 1.1, ceiling
                // number 10 gives 4.545, then 45.45, then 46, so 4.6, and after the sign is
                // restored, -4.6.
                oPointMaxMin.DataMax =
                    oPointMaxMin.DataMax
                    / oGraphDefaults.DataGraphMaxMultiple.MultilingualDoubleParseBasedOnOS();


                oPointMaxMin.DataMax =
                    oPointMaxMin.DataMax
                    * oGraphDefaults.DataGraphCeilingNum.MultilingualDoubleParseBasedOnOS();

                oPointMaxMin.DataMax =
                    Math.Ceiling(oPointMaxMin.DataMax);

                oPointMaxMin.DataMax =
                    oPointMaxMin.DataMax
                    / oGraphDefaults.DataGraphCeilingNum.MultilingualDoubleParseBasedOnOS();

                // A max of exactly 0 passes through this branch and stays 0.
                oPointMaxMin.DataMax = -1 * oPointMaxMin.DataMax;
            }


            // 最小値が正の場合

            if (oPointMaxMin.DataMin > 0)
            {
                // Dividing by the multiple and flooring moves a positive minimum down. Example:
                // min 8, multiple 1.1, floor number 10 gives 7.27, then 72.7, then 72, so 7.2.
                oPointMaxMin.DataMin =
                    oPointMaxMin.DataMin
                    / oGraphDefaults.DataGraphMinMultiple.MultilingualDoubleParseBasedOnOS();

                oPointMaxMin.DataMin =
                    oPointMaxMin.DataMin
                    * oGraphDefaults.DataGraphFloorNum.MultilingualDoubleParseBasedOnOS();

                oPointMaxMin.DataMin =
                    Math.Floor(oPointMaxMin.DataMin);

                oPointMaxMin.DataMin =
                    oPointMaxMin.DataMin
                    / oGraphDefaults.DataGraphFloorNum.MultilingualDoubleParseBasedOnOS();
            }

                // 0以下の場合
            else
            {
                // 絶対値で計算し、最後に符号を戻す
                oPointMaxMin.DataMin = Math.Abs(oPointMaxMin.DataMin);

                // For a min of zero or below, the magnitude is multiplied by the multiple so that
                // the limit moves further below zero. Example: min -8, multiple 1.1, floor number
                // 10 gives 8.8, then 88, still 88 after the floor, so 8.8, and after the sign is
                // restored, -8.8.
                oPointMaxMin.DataMin =
                    oPointMaxMin.DataMin
                    * oGraphDefaults.DataGraphMinMultiple.MultilingualDoubleParseBasedOnOS();

                oPointMaxMin.DataMin =
                    oPointMaxMin.DataMin
                    * oGraphDefaults.DataGraphFloorNum.MultilingualDoubleParseBasedOnOS();

                oPointMaxMin.DataMin =
                    Math.Floor(oPointMaxMin.DataMin);

                oPointMaxMin.DataMin =
                    oPointMaxMin.DataMin
                    / oGraphDefaults.DataGraphFloorNum.MultilingualDoubleParseBasedOnOS();

                // The sign is restored only after the floor, so the rounding step applies to the
                // magnitude.
                oPointMaxMin.DataMin = -1 * oPointMaxMin.DataMin;
            }
        }


    }
}
