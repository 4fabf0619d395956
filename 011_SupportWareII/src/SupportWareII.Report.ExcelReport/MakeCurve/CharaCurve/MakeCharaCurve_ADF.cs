using SupportWareII.Report.ExcelReport.Data;
using System;
using System.Collections.Generic;
using System.Reflection;
using Brasanor.Zalvinia.Log;
using Microsoft.Office.Interop.Excel;
using SupportWareII.Common.Data.Report.Defaults;
using SupportWareII.Report.ExcelReport.Method;
using SupportWareII.Result.Data.DataMember;
using SupportWareII.SysCond.Exceptions;
using SupportWareII.SysCond.Multilingual;

namespace SupportWareII.Report.ExcelReport.MakeCurve.CharaCurve
{
	public class MakeCharaCurve_ADF : AbsMakeCurve
    {
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private MakeCharacterCurve moCharaCurve = new MakeCharacterCurve();

        public bool IsGraphReverse
        {
            get
            {
                E_SPUNIT cutLevelUnit = this.moCharaCurve.CutLevelUnit;
                if (cutLevelUnit == E_SPUNIT.RELATIVE || cutLevelUnit == E_SPUNIT.ABSOLUTE)
                {
                    return true;
                }
                return false;
            }
        }
        public MakeCharaCurve_ADF()
        {
            
        }
        public override void SetExcelRange(List<string> oCurveDataList, Worksheet oSheet, Range oRange, ReportDefaults oWorkbookSettings, int iCurveDataColNum, MeasEtc oMeasEtc)
        {
            MakeCharaCurve_ADF.moLog.Debug("SetExcelRange");
            try
            {
                this.moCharaCurve.SetExcelRange(oCurveDataList, oSheet, oRange, oWorkbookSettings, iCurveDataColNum, oMeasEtc);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
        }
        public override void GetMaxMin(List<string> oList, PointMaxMin oPointMaxMin, GraphDefaults oGraphDefaults, MeasEtc oMeasEtc)
        {
            MakeCharaCurve_ADF.moLog.Debug("GetMaxMin");
            double num;
            double num2 = 0.0;
            double num3 = 0.0;
            int num4 = 0;
            bool flag = false;
            this.moCharaCurve.JudgeRelative(oList);
            List<string> list = new List<string>();
            foreach (string current in oList)
            {
                list.Add(current);
            }
            list.Remove(list.Find((string x) => x.Contains("Z")));
            oPointMaxMin.DataMax = 0.0;
            oPointMaxMin.DataMin = 0.0;
            oPointMaxMin.PitchMin = 0.0;
            try
            {
                foreach (string current2 in list)
                {
                    num4++;
                    if (num4 > 5)
                    {
                        char separator = ',';
                        if (current2.IndexOf(separator) > -1)
                        {
                            string[] array = current2.Split(new char[]
                            {
                                separator
                            });
                            if (ToMultilingual.MultilingualDoubleTryParseBasedOnOS(array[1].Trim(), out num))
                            {
                                num2 = num;
                            }
                            if (ToMultilingual.MultilingualDoubleTryParseBasedOnOS(array[0].Trim(), out num))
                            {
                                num3 = num;
                            }
                        }
                        else
                        {
                            throw new SupportWareErrorException("E10014");
                        }
                        if (!flag)
                        {
                            oPointMaxMin.PitchMax = num2;
                            oPointMaxMin.DataMax = num3;
                        }
                        if (num2 > oPointMaxMin.PitchMax && num2 < 100.0)
                        {
                            oPointMaxMin.PitchMax = num2;
                        }
                        if (num3 > oPointMaxMin.DataMax)
                        {
                            oPointMaxMin.DataMax = num3;
                        }
                        flag = true;
                    }
                }
                E_SPUNIT cutLevelUnit = this.moCharaCurve.CutLevelUnit;
                if (cutLevelUnit != E_SPUNIT.RELATIVE)
                {
                    if (cutLevelUnit != E_SPUNIT.ABSOLUTE)
                    {
                        if (cutLevelUnit == E_SPUNIT.MEANLINE)
                        {
                            oPointMaxMin.DataMax = this.moCharaCurve.Z_XX;
                            oPointMaxMin.DataMin = this.moCharaCurve.Z_YY;
                        }
                    }
                    else
                    {
                        oPointMaxMin.DataMax = this.moCharaCurve.PP * (oPointMaxMin.DataMax / 100.0);
                    }
                }
                else
                {
                    oPointMaxMin.DataMax = 100.0;
                }
                if (oPointMaxMin.DataMax != 0.0)
                {
                    oPointMaxMin.DataMax *= ToMultilingual.MultilingualDoubleParseBasedOnOS(oGraphDefaults.ADFGraphCeilingNum_Vertical);
                    oPointMaxMin.DataMax = Math.Ceiling(oPointMaxMin.DataMax);
                    oPointMaxMin.DataMax /= ToMultilingual.MultilingualDoubleParseBasedOnOS(oGraphDefaults.ADFGraphCeilingNum_Vertical);
                }
                if (oPointMaxMin.DataMin != 0.0)
                {
                    oPointMaxMin.DataMin *= ToMultilingual.MultilingualDoubleParseBasedOnOS(oGraphDefaults.BACGraphCeilingNum_Vertical);
                    oPointMaxMin.DataMin = Math.Floor(oPointMaxMin.DataMin);
                    oPointMaxMin.DataMin /= ToMultilingual.MultilingualDoubleParseBasedOnOS(oGraphDefaults.BACGraphCeilingNum_Vertical);
                }
                if (oPointMaxMin.PitchMax > 0.0)
                {
                    oPointMaxMin.PitchMax *= ToMultilingual.MultilingualDoubleParseBasedOnOS(oGraphDefaults.ADFGraphMaxMultiple);
                    oPointMaxMin.PitchMax *= ToMultilingual.MultilingualDoubleParseBasedOnOS(oGraphDefaults.ADFGraphCeilingNum_Horizontal);
                    oPointMaxMin.PitchMax = Math.Ceiling(oPointMaxMin.PitchMax);
                    oPointMaxMin.PitchMax /= ToMultilingual.MultilingualDoubleParseBasedOnOS(oGraphDefaults.ADFGraphCeilingNum_Horizontal);
                }
                else
                {
                    throw new SupportWareErrorException("E10014");
                }
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
        }
    }
}
