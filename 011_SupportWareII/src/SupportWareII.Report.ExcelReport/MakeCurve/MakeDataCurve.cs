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
                int num = oWorkbookSettings.RowNum;
                int count = oCurveDataList.Count;
                foreach (string current in oCurveDataList)
                {
                    double flag;
                    if (ToMultilingual.MultilingualDoubleTryParseBasedOnOS(current, out flag))
                    {
                        num = oWorkbookSettings.DataCurveRowNum;
                        break;
                    }
                    CommonExcel.ReleaseComObject(oRange);
                    oRange = CommonExcel.DoRetryCOM<Range>(() => (Range)oSheet.Cells[num, iCurveDataColNum], "E10015");
                    if (CommonExcel.DoRetryCOM(delegate { return oRange != null; }, "E10015"))
                    {
                        SetDataCell(oRange, current, true);
                    }
                    num++;
                }
                double[,] array = new double[count, 2];
                double num2 = 0.0;
                double num3 = 0.0;
                double num8 = 0.0;
                int num4 = 0;
                foreach (string current2 in oCurveDataList)
                {
                    double num5;
                    if (ToMultilingual.MultilingualDoubleTryParseBasedOnOS(current2, out num5))
                    {
                        if (num4 < 1)
                        {
                            num2 = ToMultilingual.MultilingualDoubleParseBasedOnOS(current2);
                            array[num4, 1] = 0.0;
                            double num6;
                            double num7;
                            if (ToMultilingual.MultilingualDoubleTryParseBasedOnOS(oMeasEtc.LeftDelLength, out num6) && ToMultilingual.MultilingualDoubleTryParseBasedOnOS(oMeasEtc.RightDelLength, out num7))
                            {
                                num2 += num7 + num6;
                            }
                        }
                        else if (num4 < 2)
                        {
                            num3 = ToMultilingual.MultilingualDoubleParseBasedOnOS(current2);
                            num8 = num2 / (num3 - 1.0);
                            array[num4, 1] = num8;
                        }
                        else if (num4 < 3)
                        {
                            array[num4, 1] = 0.0;
                        }
                        else
                        {
                            array[num4, 1] = array[num4 - 1, 1] + num8;
                        }
                        array[num4, 0] = ToMultilingual.MultilingualDoubleParseBasedOnOS(current2);
                        num4++;
                    }
                }
                CommonExcel.ReleaseComObject(oRange);
                oRange = CommonExcel.DoRetryCOM<Range>(() => oSheet.Range[oSheet.Cells[num, iCurveDataColNum], oSheet.Cells[count, iCurveDataColNum + 1]], "E10015");
                if (CommonExcel.DoRetryCOM(delegate { return oRange != null; }, "E10015"))
                {
                    CommonExcel.DoRetryCOM(delegate { oRange.Value2 = array; }, "E10015");
                }
            }
            catch (FormatException ex)
            {
                throw new SupportWareErrorException("E10014", ex);
            }
            catch (ArgumentException ex2)
            {
                throw new SupportWareErrorException("E10014", ex2);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
        }
	}
}
