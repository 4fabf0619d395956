/*
 * Computes the plot limits for a characteristic curve whose horizontal range is fixed at 0 to 100,
 * and hands cell writing to a MakeCharacterCurve instance. GetMaxMin calls JudgeRelative on that
 * instance, then reads CutLevelUnit, PP, Z_XX and Z_YY from it. IsGraphReverse reads the same
 * object. Only column 0 of each comma-separated row after the first five lines is used. The
 * vertical limits are rounded to the step set by BACGraphCeilingNum_Vertical.
 */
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
    public class MakeCharaCurve_BAC : AbsMakeCurve
    {
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// One instance serves every member, so GetMaxMin and IsGraphReverse read the same state.
        /// </summary>
        private MakeCharacterCurve moCharaCurve = new MakeCharacterCurve();

        /// <summary>
        /// True for RELATIVE or ABSOLUTE cut level units, false for MEANLINE and anything else.
        /// </summary>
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
        public MakeCharaCurve_BAC()
        {
            
        }
        /// <summary>
        /// Passes every argument unchanged to the shared MakeCharacterCurve.
        /// </summary>
        public override void SetExcelRange(List<string> oCurveDataList, Worksheet oSheet, Range oRange, ReportDefaults oWorkbookSettings, int iCurveDataColNum, MeasEtc oMeasEtc)
        {
            MakeCharaCurve_BAC.moLog.Debug("SetExcelRange");
            try
            {
                this.moCharaCurve.SetExcelRange(oCurveDataList, oSheet, oRange, oWorkbookSettings, iCurveDataColNum, oMeasEtc);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
        }
        /// <summary>
        /// Sets the data limits from the rows and fixes the pitch range to 0 through 100 without
        /// reading any pitch value; oMeasEtc is not read.
        /// </summary>
        public override void GetMaxMin(List<string> oList, PointMaxMin oPointMaxMin, GraphDefaults oGraphDefaults, MeasEtc oMeasEtc)
        {
            MakeCharaCurve_BAC.moLog.Debug("GetMaxMin");
            double dValue;
            double dDataValue = 0.0;
            int iLineCount = 0;
            bool tMaxSet = false;
            this.moCharaCurve.JudgeRelative(oList);
            // Works on a copy, so removing the Z line leaves the caller's list untouched.
            List<string> oCurveData = new List<string>();
            foreach (string sLine in oList)
            {
                oCurveData.Add(sLine);
            }
            // Removes only the first line containing Z; with none, Find yields null and Remove
            // returns false.
            oCurveData.Remove(oCurveData.Find((string x) => x.Contains("Z")));
            oPointMaxMin.DataMax = 0.0;
            oPointMaxMin.DataMin = 0.0;
            oPointMaxMin.PitchMin = 0.0;
            oPointMaxMin.PitchMax = 100.0;
            try
            {
                foreach (string sLine in oCurveData)
                {
                    iLineCount++;
                    // The first five remaining lines are header and are skipped.
                    if (iLineCount > 5)
                    {
                        char separator = ',';
                        if (sLine.IndexOf(separator) > -1)
                        {
                            string[] saValues = sLine.Split(new char[]
                            {
                                separator
                            });
                            // Only column 0 is read, so a row such as "12.5," is enough. An
                            // unparsable value repeats the previous row's value, or 0 on the first
                            // row.
                            if (ToMultilingual.MultilingualDoubleTryParseBasedOnOS(saValues[0].Trim(), out dValue))
                            {
                                dDataValue = dValue;
                            }
                        }
                        else
                        {
                            throw new SupportWareErrorException("E10014");
                        }
                        // The first data row seeds DataMax, so all-negative data still yields its
                        // real maximum rather than 0.
                        if (!tMaxSet)
                        {
                            oPointMaxMin.DataMax = dDataValue;
                        }
                        if (dDataValue > oPointMaxMin.DataMax)
                        {
                            oPointMaxMin.DataMax = dDataValue;
                        }
                        tMaxSet = true;
                    }
                }
                // RELATIVE fixes the top at 100, and ABSOLUTE scales the largest value by PP as a
                // percentage (PP 4 and 50 give 2). MEANLINE takes both limits from Z_XX and Z_YY,
                // and other units keep the raw maximum.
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
                // A zero maximum skips rounding; otherwise it rounds up to steps of 1/factor, so
                // factor 4 turns 2.1 into 8.4, then 9, then 2.25.
                if (oPointMaxMin.DataMax != 0.0)
                {
                    oPointMaxMin.DataMax *= ToMultilingual.MultilingualDoubleParseBasedOnOS(oGraphDefaults.BACGraphCeilingNum_Vertical);
                    oPointMaxMin.DataMax = Math.Ceiling(oPointMaxMin.DataMax);
                    oPointMaxMin.DataMax /= ToMultilingual.MultilingualDoubleParseBasedOnOS(oGraphDefaults.BACGraphCeilingNum_Vertical);
                }
                // Only a nonzero DataMin, set here only by MEANLINE, is floored on the same grid:
                // factor 4 turns -0.3 into -1.2, then -2, then -0.5.
                if (oPointMaxMin.DataMin != 0.0)
                {
                    oPointMaxMin.DataMin *= ToMultilingual.MultilingualDoubleParseBasedOnOS(oGraphDefaults.BACGraphCeilingNum_Vertical);
                    oPointMaxMin.DataMin = Math.Floor(oPointMaxMin.DataMin);
                    oPointMaxMin.DataMin /= ToMultilingual.MultilingualDoubleParseBasedOnOS(oGraphDefaults.BACGraphCeilingNum_Vertical);
                }
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
        }
    }
}
