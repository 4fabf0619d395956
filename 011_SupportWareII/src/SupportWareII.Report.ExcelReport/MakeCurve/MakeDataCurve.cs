/*
 * Writes a data curve to a worksheet. Text header lines go one per row in a single column, and
 * numeric lines become a two-column block of value and computed horizontal position. The first
 * numeric line is the measurement length, the second the point count, and the pitch derived from
 * them spaces the later points. Format and argument errors are reported as E10014.
 */
using SupportWareII.Report.ExcelReport.Data;
using System.Collections.Generic;
using Brasanor.Zalvinia.Log;
using System;

using Microsoft.Office.Interop.Excel;
using SupportWareII.Common.Data.Report.Defaults;
using SupportWareII.Report.ExcelReport.Method;
using SupportWareII.Result.Data.DataMember;
using SupportWareII.SysCond.Exceptions;
using SupportWareII.SysCond.Multilingual;

namespace SupportWareII.Report.ExcelReport.MakeCurve
{
	public class MakeDataCurve : AbsMakeCurve
	{

        public MakeDataCurve()
        {
        }
        public override void SetExcelRange(List<string> oCurveDataList, Worksheet oSheet, Range oRange, ReportDefaults oWorkbookSettings, int iCurveDataColNum, MeasEtc oMeasEtc)
        {
            try
            {
                // Header lines start at RowNum. The first numeric line ends the header loop and
                // moves the block start to DataCurveRowNum; if no line parses, iRowNum ends one
                // row below the last header.
                int iRowNum = oWorkbookSettings.RowNum;
                int count = oCurveDataList.Count;
                foreach (string sLine in oCurveDataList)
                {
                    double dValue;
                    if (ToMultilingual.MultilingualDoubleTryParseBasedOnOS(sLine, out dValue))
                    {
                        iRowNum = oWorkbookSettings.DataCurveRowNum;
                        break;
                    }
                    // The previous range is passed to ReleaseComObject before oRange is pointed at
                    // the next cell. Each COM access goes through DoRetryCOM with E10015.
                    CommonExcel.ReleaseComObject(oRange);
                    oRange = CommonExcel.DoRetryCOM<Range>(() => (Range)oSheet.Cells[iRowNum, iCurveDataColNum], "E10015");
                    if (CommonExcel.DoRetryCOM(delegate { return oRange != null; }, "E10015"))
                    {
                        SetDataCell(oRange, sLine, true);
                    }
                    iRowNum++;
                }
                // Sized for every line, headers included; rows past the last numeric line stay 0.
                double[,] dCurveData = new double[count, 2];
                double dMeasLength = 0.0;
                double dDataCount = 0.0;
                double dPitch = 0.0;
                int iDataIndex = 0;
                foreach (string sLine in oCurveDataList)
                {
                    double dValue;
                    if (ToMultilingual.MultilingualDoubleTryParseBasedOnOS(sLine, out dValue))
                    {
                        // First numeric line: the measurement length, widened by both deleted
                        // lengths only when both parse, so 4.0 with 0.5 and 0.5 gives 5.0.
                        if (iDataIndex < 1)
                        {
                            dMeasLength = ToMultilingual.MultilingualDoubleParseBasedOnOS(sLine);
                            dCurveData[iDataIndex, 1] = 0.0;
                            double dLeft;
                            double dRight;
                            if (ToMultilingual.MultilingualDoubleTryParseBasedOnOS(oMeasEtc.LeftDelLength, out dLeft) && ToMultilingual.MultilingualDoubleTryParseBasedOnOS(oMeasEtc.RightDelLength, out dRight))
                            {
                                dMeasLength += dRight + dLeft;
                            }
                        }
                        else if (iDataIndex < 2)
                        {
                            dDataCount = ToMultilingual.MultilingualDoubleParseBasedOnOS(sLine);
                            // Pitch is the full length over the gaps between points: 5.0 over 11
                            // points gives 0.5.
                            dPitch = dMeasLength / (dDataCount - 1.0);
                            dCurveData[iDataIndex, 1] = dPitch;
                        }
                        else if (iDataIndex < 3)
                        {
                            dCurveData[iDataIndex, 1] = 0.0;
                        }
                        else
                        {
                            // From the fourth numeric line on, each position adds one pitch to the
                            // one before: with the third at 0, they run 0.5, 1.0, and so on.
                            dCurveData[iDataIndex, 1] = dCurveData[iDataIndex - 1, 1] + dPitch;
                        }
                        dCurveData[iDataIndex, 0] = ToMultilingual.MultilingualDoubleParseBasedOnOS(sLine);
                        iDataIndex++;
                    }
                }
                CommonExcel.ReleaseComObject(oRange);
                // The block spans from iRowNum to row count across two columns and receives the
                // whole array through a single Value2 assignment.
                oRange = CommonExcel.DoRetryCOM<Range>(() => oSheet.Range[oSheet.Cells[iRowNum, iCurveDataColNum], oSheet.Cells[count, iCurveDataColNum + 1]], "E10015");
                if (CommonExcel.DoRetryCOM(delegate { return oRange != null; }, "E10015"))
                {
                    CommonExcel.DoRetryCOM(delegate { oRange.Value2 = dCurveData; }, "E10015");
                }
                CommonExcel.ReleaseComObject(oRange);
            }
            catch (FormatException ex)
            {
                // Parsing and argument failures become E10014, with the original exception kept as
                // the inner one.
                throw new SupportWareErrorException("E10014", ex);
            }
            catch (ArgumentException ex)
            {
                throw new SupportWareErrorException("E10014", ex);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
        }
	}
}
