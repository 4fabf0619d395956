/*
 * Builds the data worksheet of an Excel report from a ReportDatas object, and lists enabled output
 * curves that could not be charted. SetDataSheet selects the data sheet and writes measurement
 * conditions, unit, measurement data and results down fixed columns starting at
 * ReportDefaults.RowNum. It then passes each data-curve and characteristic-curve list to the curve
 * builders, two columns apart. Every cell line goes through the SetExcel and SetDataCell overload
 * chains, which fill defaults and can split a line into a name cell and a value cell. The two
 * Paste_ methods compare the user's curve settings with chart titles and result data, append
 * messages to NoOutputCurveMessages, and then reselect the result sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SupportWareII.Report.ExcelReport.MakeCurve;
using SupportWareII.Report.ExcelReport.Method;
using SupportWareII.Report.ExcelReport.Data;
using SupportWareII.SysCond.Exceptions;
using SupportWareII.Common.Manager;
using Brasanor.Zalvinia.MultiLanguage;
using Microsoft.Office.Interop.Excel;
using SupportWareII.SysCond.Multilingual;
using Brasanor.Zalvinia.Attributes;
using SupportWareII.Result.Data;

namespace SupportWareII.Report.ExcelReport.Reporter
{
    /// <summary>
    /// 意味的な単位のデータを選定し、Excelシートに書き出し
    /// </summary>
    internal class DataReporter
    {
        /// <summary>
        /// Reports enabled curves whose result data exists (the type is a key of OutputCurveType)
        /// but which have no chart with a matching title on the sheet; together with
        /// Paste_NoDataOutputCurveInfo, each enabled curve lands in at most one of the two lists.
        /// </summary>
        internal void Paste_CannotOutputCurveInfo( ChartObjects oCharts, ReportDatas oReportDatas, Worksheet wsData,
            Worksheet wsResult, Range oRange)
        {
            List<string> oGraphTitleList = new List<string>();       //シート上のグラフリスト
            List<string> oCannotOutputCurveList = new List<string>();   //シート上になく、出力したいができない曲線のリスト

            // Titles are read once up front so each enabled curve is only compared against this
            // in-memory list.
            foreach (ChartObject oChart in oCharts)
            {
                oGraphTitleList.Add(oChart.Chart.ChartTitle.Text);
            }
            //ユーザの出力曲線情報を確認
            foreach (var curveInfo in oReportDatas.Settings.OutputItems.OutputCurveInfo.CurveInfos)
            {
                if (curveInfo.Value)
                {
                    var isFind = false;
                    // Matching is by localized resource text, so a chart counts as present only
                    // when its title equals the resource string for that curve type exactly.
                    string itemString = ResManager.GetString(EnumExtention.ToResKeyEnum(curveInfo.CurveType));
                    foreach (var str in oGraphTitleList)
                    {
                        if (str == itemString)
                        {
                            isFind = true;
                            break;
                        }
                    }
                    if (!isFind)
                    {
                        // A missing chart is reported here only when data exists for the curve;
                        // curves with no data are left to Paste_NoDataOutputCurveInfo.
                        foreach (var key in oReportDatas.ResultData.OutputCurveType.Keys)
                        {
                            if (key == curveInfo.CurveType)
                            {
                                oCannotOutputCurveList.Add(itemString);
                                break;
                            }
                        }
                    }
                }
            }
            if (oCannotOutputCurveList.Count > 0)
            {
                // Each row holds its message in column 0; column 1 is never assigned and stays
                // null.
                var sArray = new string[oCannotOutputCurveList.Count, 2];
                var index = 0;
                // The order is reversed before writing, so sheet rows and NoOutputCurveMessages
                // both run opposite to the settings order; for example, enabled A then B gives B
                // first.
                oCannotOutputCurveList.Reverse();
                foreach (var str in oCannotOutputCurveList)
                {
                    sArray[index, 0] = str + ResManager.GetString("Res_NoGraphCurve");
                    // The same text is kept in ReportDatas so callers can show it outside the
                    // sheet.
                    oReportDatas.NoOutputCurveMessages.Add(sArray[index, 0]);
                    ++index;
                }
                #region Excel COM オブジェクト　使用後の解放処理
                // The data sheet is selected before its range is written, and the result sheet is
                // reselected afterwards.
                CommonExcel.DoRetryCOM(() => { wsData.Select(Type.Missing); }, "E10015");

                // The incoming range is released before the parameter is reused; the parameter is
                // not ref, so the reassignment never reaches the caller's variable.
                CommonExcel.ReleaseComObject(oRange);
                // The block runs from row RowNum down to row Count in NoGraphCurveColNum; for
                // example, RowNum 2 and three messages give rows 2 to 3.
                oRange = CommonExcel.DoRetryCOM(() => wsData.Range[wsData.Cells[oReportDatas.ReportDefaults.RowNum, oReportDatas.ReportDefaults.NoGraphCurveColNum], wsData.Cells[oCannotOutputCurveList.Count, oReportDatas.ReportDefaults.NoGraphCurveColNum]], "E10015");
                if (CommonExcel.DoRetryCOM(() => oRange != null, "E10015")) CommonExcel.DoRetryCOM(() => { oRange.Value2 = sArray; }, "E10015");
                CommonExcel.ReleaseComObject(oRange);
                #endregion
                // The result sheet is selected again, leaving the view the caller had before.
                CommonExcel.DoRetryCOM(() => { wsResult.Select(Type.Missing); }, "E10015");
            }
        }

        /// <summary>
        /// Reports enabled curves for which the result data has no OutputCurveType key, writing "no
        /// data" messages in NoDataCurveColNum with the same layout, reversal and sheet selection
        /// as Paste_CannotOutputCurveInfo.
        /// </summary>
        internal void Paste_NoDataOutputCurveInfo(ReportDatas oReportDatas, Worksheet wsData, Worksheet wsResult,
            Range oRange)
        {
            List<string> oNoDataOutputCurveList = new List<string>();

            foreach (var curveInfo in oReportDatas.Settings.OutputItems.OutputCurveInfo.CurveInfos)
            {
                if (curveInfo.Value)
                {
                    var isFind = false;
                    var itemType = curveInfo.CurveType;
                    // A linear search over the keys; finding one match is enough.
                    foreach (var key in oReportDatas.ResultData.OutputCurveType.Keys)
                    {
                        if (key == itemType)
                        {
                            isFind = true;
                            break;
                        }
                    }
                    // Only enabled curves with no data at all are listed, whether or not a chart
                    // exists.
                    if (!isFind)
                    {
                        oNoDataOutputCurveList.Add(ResManager.GetString(EnumExtention.ToResKeyEnum(curveInfo.CurveType)));
                    }
                }
            }
            if (oNoDataOutputCurveList.Count > 0)
            {
                var sArray = new string[oNoDataOutputCurveList.Count, 2];
                var index = 0;
                // Reversed as in the chart case, so the written order is the reverse of the
                // settings order.
                oNoDataOutputCurveList.Reverse();
                foreach (var str in oNoDataOutputCurveList)
                {
                    sArray[index, 0] = str + ResManager.GetString("Res_NoDataCurve");
                    oReportDatas.NoOutputCurveMessages.Add(sArray[index, 0]);
                    ++index;
                }
                #region Excel COM オブジェクト　使用後の解放処理
                CommonExcel.DoRetryCOM(() => { wsData.Select(Type.Missing); }, "E10015");
                CommonExcel.ReleaseComObject(oRange);
                // The range spans rows RowNum to Count in the no-data column, written from the
                // two-column array built above.
                oRange = CommonExcel.DoRetryCOM(() => wsData.Range[wsData.Cells[oReportDatas.ReportDefaults.RowNum, oReportDatas.ReportDefaults.NoDataCurveColNum], wsData.Cells[oNoDataOutputCurveList.Count, oReportDatas.ReportDefaults.NoDataCurveColNum]], "E10015");
                if (CommonExcel.DoRetryCOM(() => oRange != null, "E10015")) CommonExcel.DoRetryCOM(() => { oRange.Value2 = sArray; }, "E10015");
                CommonExcel.ReleaseComObject(oRange);
                #endregion
                CommonExcel.DoRetryCOM(() => { wsResult.Select(Type.Missing); }, "E10015");
            }

        }

        /// <summary>
        /// Excel（データシート）への貼り付け
        /// </summary>
        /// <param name="oReportDatas"></param>
        /// <param name="wsData"></param>
        /// <param name="wsResult"></param>
        /// <param name="oRange"></param>
        /// <param name="wbReport"></param>
        internal void SetDataSheet(ReportDatas oReportDatas, Worksheet wsData, Worksheet wsResult, Range oRange, Workbook wbReport)
        {
            // The data sheet stays selected when this method returns; it does not reselect
            // wsResult.
            CommonExcel.DoRetryCOM(() => { wsData.Select(Type.Missing); }, "E10015");

            //レポートの設定情報をExcelに出力
            //測定条件情報
            SetExcelString(oReportDatas.ResultData.MeasEtc.MeasType, wsData, oReportDatas.ReportDefaults.MeasTypeCol, oReportDatas, oRange);
            // Uses the overload that writes the text whole, so a calculation standard containing
            // '=' or ',' is not split into name and value cells.
            SetExcelString(oReportDatas.ResultData.MeasEtc.CalcStd, wsData, oReportDatas.ReportDefaults.CalcStdCol, oReportDatas, oRange, false);

            //単位
            if (oReportDatas.ResultData.lstMeasData.Count > 4 && oReportDatas.ResultData.Unit != null)
            {
                // The unit is written only when there are more than four measurement lines and a
                // unit is set.
                SetExcelString(oReportDatas.ResultData.Unit, wsData, oReportDatas.ReportDefaults.UnitColNum, oReportDatas, oRange);
            }

            //測定データ
            if (oReportDatas.ResultData.lstMeasData.Count > 0)
            {
                // Lines are split into name and value cells with decimal-point conversion, no text
                // prefix and no digit wrapping.
                SetExcel(oReportDatas.ResultData.lstMeasData, wsData, oReportDatas.ReportDefaults.DataColNum, oReportDatas, oRange, true);

            }
            //結果
            if (oReportDatas.ResultData.lstMeasResult.ParamList.Count > 0)
            {
                // Result parameters use every option: decimal conversion, splitting, a leading
                // apostrophe and wrapping with a per-name decimal count.
                SetExcel(oReportDatas.ResultData.lstMeasResult.ParamList, wsData, oReportDatas.ReportDefaults.ResultColNum, oReportDatas, oRange, true, true, true, true);
            }

            //データ曲線の検索
            var iCurveDataColOffset = 0;
            // Each curve list takes two adjacent columns, so the offset steps by 2; with
            // CurveDataColNum 10, the lists start at columns 10, 12 and 14.
            foreach (var oCurveList in oReportDatas.ResultData.lstDataCurvelist)
            {
                SetDataCurveData(oCurveList, oReportDatas.ReportDefaults.CurveDataColNum + iCurveDataColOffset, oReportDatas, wsData, wsResult, oRange, wbReport);
                ++iCurveDataColOffset;
                ++iCurveDataColOffset;
            }

            //特性曲線の検索
            var iCharacterCurveColOffset = 0;
            // Characteristic curves use the same two-column stepping, starting from
            // CharacterCurveColNum.
            foreach (var oCurveList in oReportDatas.ResultData.lstCharacterCurvelist)
            {
                SetCharacterCurveData(oCurveList, 
                    oReportDatas.ReportDefaults.CharacterCurveColNum + iCharacterCurveColOffset,
                    oReportDatas, wsData, wsResult, oRange, wbReport);
                ++iCharacterCurveColOffset;
                ++iCharacterCurveColOffset;
            }
        }


        /// <summary>
        /// データ曲線をExcelへ出力
        /// </summary>
        /// <param name="oCurveList"></param>
        /// <param name="iCurveDataColNum"></param>
        /// <param name="oReportDatas"></param>
        /// <param name="wsData"></param>
        /// <param name="wsResult"></param>
        /// <param name="oRange"></param>
        /// <param name="wbReport"></param>
        private void SetDataCurveData(List<string> oCurveList, int iCurveDataColNum, ReportDatas oReportDatas,
            Worksheet wsData, Worksheet wsResult, Range oRange, Workbook wbReport)
        {
            // MakeDataCurve writes the curve points into the data sheet from the given column.
            var oMakeDataCurve = new MakeDataCurve();
            try
            {
                oMakeDataCurve.SetExcelRange(oCurveList, wsData, oRange, oReportDatas.ReportDefaults, iCurveDataColNum, oReportDatas.ResultData.MeasEtc);
            }
            catch (IndexOutOfRangeException)
            {
                // An index overrun while writing the curve is raised again as error E10014, so
                // callers see one error code for malformed curve data.
                throw new SupportWareErrorException("E10014");
            }
        }

        /// <summary>
        /// 特性曲線をExcelへ出力
        /// </summary>
        /// <param name="oCurveList"></param>
        /// <param name="iCurveDataColNum"></param>
        /// <param name="oReportDatas"></param>
        /// <param name="wsData"></param>
        /// <param name="wsResult"></param>
        /// <param name="oRange"></param>
        /// <param name="wbReport"></param>
        private void SetCharacterCurveData(List<string> oCurveList, int iCurveDataColNum, ReportDatas oReportDatas,
            Worksheet wsData, Worksheet wsResult, Range oRange, Workbook wbReport)
        {
            // Same as SetDataCurveData, but uses MakeCharacterCurve for characteristic curves.
            var oMakeDataCurve = new MakeCharacterCurve();
            try
            {
                oMakeDataCurve.SetExcelRange(oCurveList, wsData, oRange, oReportDatas.ReportDefaults, iCurveDataColNum, oReportDatas.ResultData.MeasEtc);
            }
            catch (IndexOutOfRangeException)
            {
                // Mapped to E10014 exactly as for data curves.
                throw new SupportWareErrorException("E10014");
            }
        }

        /// <summary>
        /// Reads back the displayed text of the key cell at row RowNum in the given column and
        /// releases the cell before returning.
        /// </summary>
        public string GetExcelString(Worksheet oSheet, int iColNum, ReportDatas oReportDatas)
        {
            int iRowNum = oReportDatas.ReportDefaults.RowNum; //フォーマットExcelのKeyの格納場所

            Range oRange = CommonExcel.DoRetryCOM(() => (Range)oSheet.Cells[iRowNum, iColNum], "E10015");
            // Text is the cell's formatted display string, not its stored value.
            var value = CommonExcel.DoRetryCOM<string>(() => oRange.Text.ToString(), "E10015");
            CommonExcel.ReleaseComObject(oRange);
            return value; //内容を返す
        }

        /// <summary>
        /// Excelの指定したセルへ文字列を出力（セル毎に出力）
        /// </summary>
        /// <param name="sString"></param>
        /// <param name="oSheet"></param>
        /// <param name="iColNum"></param>
        /// <param name="oReportDatas"></param>
        /// <param name="oRange"></param>
        void SetExcelString(string sString, Worksheet oSheet, int iColNum, ReportDatas oReportDatas, Range oRange)
        {
            // Goes through SetDataCell's splitting path, so "Type=Fast" puts "Type" in this column
            // and the value in the next.
            int iRowNum = oReportDatas.ReportDefaults.RowNum; //フォーマットExcelのKeyの格納場所
            CommonExcel.ReleaseComObject(oRange);
            oRange = CommonExcel.DoRetryCOM(() => (Range)oSheet.Cells[iRowNum, iColNum], "E10015");
            if (CommonExcel.DoRetryCOM(() => oRange != null, "E10015"))
                         SetDataCell(oRange, sString);
            CommonExcel.ReleaseComObject(oRange);
        }

        /// <summary>
        /// Writes the string whole and trimmed into the key cell, with no '=' or ',' splitting and
        /// no decimal conversion.
        /// </summary>
        void SetExcelString(string sString, Worksheet oSheet, int iColNum, ReportDatas oReportDatas, Range oRange, bool tSplit)
        {
             int iRowNum = oReportDatas.ReportDefaults.RowNum; //フォーマットExcelのKeyの格納場所
             CommonExcel.ReleaseComObject(oRange);
             oRange = CommonExcel.DoRetryCOM(() => (Range)oSheet.Cells[iRowNum, iColNum], "E10015");
            if (CommonExcel.DoRetryCOM(() => oRange != null, "E10015"))
                SetDataCell(oRange, sString, false, false);
            CommonExcel.ReleaseComObject(oRange);
        }

        /// <summary>
        /// リストの配列を指定したセルの範囲に出力
        /// </summary>
        /// <param name="oList"></param>
        /// <param name="oSheet"></param>
        /// <param name="iColNum"></param>
        /// <param name="oReportDatas"></param>
        /// <param name="oRange"></param>
        void SetExcel(List<string> oList, Worksheet oSheet, int iColNum, ReportDatas oReportDatas, Range oRange)
        {
            SetExcel(oList, oSheet, iColNum, oReportDatas, oRange, false);
        }

        /// <summary>
        /// リストの配列を指定したセルの範囲に出力
        /// </summary>
        /// <param name="oList"></param>
        /// <param name="oSheet"></param>
        /// <param name="iColNum"></param>
        /// <param name="oReportDatas"></param>
        /// <param name="oRange"></param>
        void SetExcel(List<string> oList, Worksheet oSheet, int iColNum, ReportDatas oReportDatas, Range oRange, bool tChangeDecimalPoint)
        {
            SetExcel(oList, oSheet, iColNum, oReportDatas, oRange, tChangeDecimalPoint , true);
        }

        /// <summary>
        /// リストの配列を指定したセルの範囲に出力
        /// </summary>
        /// <param name="oList"></param>
        /// <param name="oSheet"></param>
        /// <param name="iColNum"></param>
        /// <param name="oReportDatas"></param>
        /// <param name="oRange"></param>
        void SetExcel(List<string> oList, Worksheet oSheet, int iColNum, ReportDatas oReportDatas, Range oRange, bool tChangeDecimalPoint, bool tSplit)
        {
            SetExcel(oList, oSheet, iColNum, oReportDatas, oRange, tChangeDecimalPoint, tSplit, false);
        }

        void SetExcel(List<string> oList, Worksheet oSheet, int iColNum, ReportDatas oReportDatas, Range oRange, bool tChangeDecimalPoint, bool tSplit, bool tChangeString)
        {
            SetExcel(oList, oSheet, iColNum, oReportDatas, oRange, tChangeDecimalPoint, tSplit, tChangeString, false);
        }

        void SetExcel(List<string> oList, Worksheet oSheet, int iColNum, ReportDatas oReportDatas, Range oRange, bool tChangeDecimalPoint, bool tSplit, bool tChangeString, bool tWrapping)
        {          
            // Writes one list item per row, starting at RowNum and moving down; an empty list
            // writes nothing and only releases the range.
            int iRowNum = oReportDatas.ReportDefaults.RowNum; //フォーマットExcelのKeyの格納場所
            foreach (var s in oList)
            {
                CommonExcel.ReleaseComObject(oRange);
                oRange = CommonExcel.DoRetryCOM(() => (Range)oSheet.Cells[iRowNum, iColNum], "E10015");
                // The row number advances even when no cell is obtained, so later items keep their
                // row positions.
                if (CommonExcel.DoRetryCOM(() => oRange != null, "E10015"))
                SetDataCell(oRange, s, tChangeDecimalPoint, tSplit, tChangeString, tWrapping);
                iRowNum++;
            }
            // Releases the range from the last row; earlier ranges are released at the top of each
            // loop pass.
            CommonExcel.ReleaseComObject(oRange);
        }

        /// <summary>
        /// 文字列を指定したセルへ出力
        /// </summary>
        /// <param name="oRange"></param>
        /// <param name="sLine"></param>
        private void SetDataCell(Range oRange, string sLine)
        {
            // The one-argument overloads default to splitting on, decimal conversion off, no
            // apostrophe and no wrapping.
            SetDataCell(oRange, sLine, false, true);
        }

        /// <summary>
        /// 文字列を指定したセルへ出力
        /// </summary>
        /// <param name="oRange"></param>
        /// <param name="sLine"></param>
        private void SetDataCell(Range oRange, string sLine, bool tChangeDecimalPoint)
        {
            SetDataCell(oRange, sLine, tChangeDecimalPoint, true);
        }

        /// <summary>
        /// 文字列を指定したセルへ出力
        /// </summary>
        /// <param name="oRange"></param>
        /// <param name="sLine"></param>
        /// <param name="tChangeDecimalPoint"></param>
        /// <param name="tSplit"></param>
        private void SetDataCell(Range oRange, string sLine, bool tChangeDecimalPoint, bool tSplit)
        {
            SetDataCell(oRange, sLine, tChangeDecimalPoint, tSplit, false);
        }
        #region セル出力
        private void SetDataCell(Range oRange, string sLine, bool tChangeDecimalPoint, bool tSplit, bool tChangString)
        {
            SetDataCell(oRange, sLine, tChangeDecimalPoint, tSplit, tChangString, false);
        }
        /// <summary>
        /// 文字列を指定したセルへ出力
        /// </summary>
        /// <param name="oRange"></param>
        /// <param name="sLine"></param>
        private void SetDataCell(Range oRange, string sLine, bool tChangeDecimalPoint, bool tSplit, bool tChangString,bool tWrapping)
        {            
            // Writes one line into a cell and, when it splits, its value into the cell to the
            // right. '=' is checked before ',', so "a,b=1" splits at '='.
            string[] sArray;
            char cComma = ',';
            char cEqual = '=';

            // Without splitting, the whole line is written after the apostrophe is added, then
            // trimmed; only spaces outside the apostrophe are removed, so " 1.5" becomes "' 1.5".
            if (!tSplit)
            {
                CommonExcel.DoRetryCOM(() => { oRange.Value2 = MakeExcelString(sLine, tChangString).Trim(); }, "E10015");
                return;
            }
            if (sLine.Contains(cEqual))
            {
                // Only the parts before the first and second '=' are used; for "a=b=c" the name is
                // "a" and the value is "b".
                sArray = sLine.Split(cEqual);
                CommonExcel.DoRetryCOM(() => { oRange.Value2 = sArray[0].Trim(); }, "E10015");
                // Names in NoChangeDecimalPointList always get an apostrophe and an untouched
                // value. Names in NoCheckChangeDecimalPointList get the non-parsing OS decimal
                // conversion. All other names use the tChangeDecimalPoint setting. No wrapping is
                // applied in this '=' path.
                if (SettingManager.GetInstance().AppSettingData.NoChangeDecimalPointList.Contains(sArray[0].Trim()))
                    CommonExcel.DoRetryCOM(() => { oRange.Columns.Next.Value2 =
                       MakeExcelString(sArray[1], true); }, "E10015");
                else if (SettingManager.GetInstance().AppSettingData.NoCheckChangeDecimalPointList.Contains(sArray[0].Trim()))
                    CommonExcel.DoRetryCOM(() => { oRange.Columns.Next.Value2 = MakeExcelString(MakeSetValueString(sArray[1]), tChangString).Trim(); }, "E10015");
                else
                    CommonExcel.DoRetryCOM(() => { oRange.Columns.Next.Value2 =
                        MakeExcelString(MakeSetValueString(sArray[1], tChangeDecimalPoint),tChangString).Trim(); }, "E10015");
            }
            else if (sLine.Contains(cComma))
            {
                // Splits at the last comma, so "Gain,Lo,1.25" gives the name "Gain,Lo" and the
                // value "1.25".
                var sName = sLine.Substring(0, sLine.LastIndexOf(cComma));
                var sValue = sLine.Substring(sLine.LastIndexOf(cComma) + 1);

                CommonExcel.DoRetryCOM(() => { oRange.Value2 = sName.Trim(); }, "E10015");

                // The value is trimmed before conversion, and the trimmed name picks the decimal
                // count for wrapping; the result is not trimmed again after the apostrophe is
                // added.
                CommonExcel.DoRetryCOM(() => { oRange.Columns.Next.Value2 =
                    MakeExcelString(MakeSetValueString(sValue.Trim(), tChangeDecimalPoint, tWrapping, sName.Trim()),tChangString); }, "E10015");
            }
            else
            {
                // A line with neither '=' nor ',' is written whole into the first cell, and
                // nothing is written to the right.
                CommonExcel.DoRetryCOM(() => { oRange.Value2 = MakeExcelString(sLine, tChangString).Trim(); }, "E10015");
            }
        }
        /// <summary>
        /// Decimal conversion through the non-parsing variant, used for names in
        /// NoCheckChangeDecimalPointList.
        /// </summary>
        private string MakeSetValueString(string sValue)
        {
            return sValue.MultilingualNonDoubleParseChangeDecimalBasedOnOS();
        }

        private string MakeSetValueString(string sValue, bool tChangeDecimalPoint)
        {
            return MakeSetValueString(sValue, tChangeDecimalPoint, false);
        }

        /// <summary>
        /// Wrapping takes effect only together with decimal conversion. (false, true) returns the
        /// input unchanged, (true, false) only converts, and (true, true) converts and then wraps
        /// to the global DecimalCount.
        /// </summary>
        private string MakeSetValueString(string sValue, bool tChangeDecimalPoint, bool tWrapping)
        {
            var s = sValue;

            // The non-short-circuit & gives the same result here as && because both operands are
            // plain bools.
            if (!tChangeDecimalPoint & tWrapping)		//ラップのみ
                return sValue;
            
            if (tChangeDecimalPoint)
                s = sValue.MultilingualChangeDecimalBasedOnOS();
            
            if (tWrapping)
                s = s.MultilingualWrappingNumber(SettingManager.GetInstance().AppSettingData.ParamsInfo.DecimalCount);
            
            return s;
        }

        /// <summary>
        /// Same rules as the three-argument form, but the wrap precision comes from GetDecimalCount
        /// for the item's name.
        /// </summary>
        private string MakeSetValueString(string sValue, bool tChangeDecimalPoint, bool tWrapping, string sKey)
        {
            var s = sValue;

            if (!tChangeDecimalPoint & tWrapping)		//ラップのみ
                return sValue;
            
            if (tChangeDecimalPoint)
                s = sValue.MultilingualChangeDecimalBasedOnOS();
            
            if (tWrapping)
                s = s.MultilingualWrappingNumber(SettingManager.GetInstance().AppSettingData.ParamsInfo.GetDecimalCount(sKey));
            
            return s;
        }

        /// <summary>
        /// Excel reads a leading apostrophe as a text prefix, so the value is stored as typed and
        /// not converted to a number.
        /// </summary>
        private string MakeExcelString(string sValue, bool tChangeString)
        {
            //Excelに登録する場合の先頭文字列の指定付加　"'"
            if (tChangeString == true)
            {
                sValue = "'" + sValue;
            }
            return sValue;
        }
        #endregion
    }
}
