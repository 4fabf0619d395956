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
    /// \悩蚊_\釈楳\御\\
    /// </summary>
    public abstract class AbsMakeCurve
    {
        /// <summary>
        /// 胆細\鷹粁\方暃
        /// </summary>
        /// <param name="oCurveDataList">悩蚊_\鹸準15p楳徨方</param>
        /// <param name="oSheet">散了</param>
        /// <param name="oRange">散了船</param>
        /// <param name="oWorkbookSettings">胆僥強</param>
        /// <param name="iCurveDataColNum">悩蚊_掲\</param>
        /// <param name="oMeasEtc">叔楳\僥ソ\野拙</param>
        /// <exception cref="SupportWareII.SysCond.Exceptions.SupportWareErrorException">
        /// Excel背闘業</exception>
        public abstract void SetExcelRange(List<String> oCurveDataList, Worksheet oSheet, Range oRange,
                                           ReportDefaults oWorkbookSettings, int iCurveDataColNum,
                                           MeasEtc oMeasEtc);

        public AbsMakeCurve() { }

        /// <summary>
        /// 胆細\セル\厘医
        /// </summary>
        /// <param name="oRange">胆細\散了船</param>
        /// <param name="sLine">胆細\授称</param>
        /// <param name="tChangeDecimalPoint">巷巴\卿粁攫羈匆</param>
        /// <exception cref="SupportWareErrorException">
        /// Excel背闘業</exception>
        protected void SetDataCell(Range oRange, string sLine, bool tChangeDecimalPoint)
        {
            CommonExcel.DoRetryCOM(
                // Excel背闘業
                () => oRange.Value2 = MakeSetValueString(sLine.Trim(), tChangeDecimalPoint),

                // 巒送
                "E10015"
                );
        }

        /// <summary>
        /// 胆細\聞痕\景及
        /// </summary>
        /// <param name="sValue">胆細\歌\</param>
        /// <param name="tChangeDecimalPoint">巷巴\卿粁攫羈匆</param>
        /// <returns>胆細\聞痕\方</returns>
        private string MakeSetValueString(string sValue, bool tChangeDecimalPoint)
        {
            if (tChangeDecimalPoint == true)
                return sValue.MultilingualChangeDecimalBasedOnOS();

            return sValue;
        }

        /// <summary>
        /// 胆細\セル\厘医
        /// </summary>
        /// <param name="oRange">胆細\散了船</param>
        /// <param name="sLine">胆細\授称</param>
        /// <exception cref="SupportWareErrorException">
        /// Excel背闘業</exception>
        protected void SetDataCell(Range oRange, string sLine)
        {
            SetDataCell(oRange, sLine, false);
        }

        /// <summary>
        /// 距\琶嬌, 断\琶嬌\柵律振
        /// </summary>
        /// <param name="oCurveDataList">悩蚊_\鹸準15p楳徨方</param>
        /// <param name="oPointMaxMin">悦暗多絃曝</param>
        /// <param name="oGraphDefaults">距僥船</param>
        /// <param name="oMeasEtc">叔楳\僥ソ\野拙</param>
        /// <exception cref="SupportWareErrorException">
        /// 腎廠屎炎\方
        /// Excel\方
        /// ﾕﾖｺ軍於</exception>
        public virtual void GetMaxMin(List<String> oCurveDataList, PointMaxMin oPointMaxMin,
                                      GraphDefaults oGraphDefaults, MeasEtc oMeasEtc)
        {
            double dMaxMinTest;

            // シャフトヘッド\沢
            oPointMaxMin.PitchMin = 0;


            // シャフトヘッド\琶嬌

            // 1p赤\楳喘ﾖﾖ\徨方\柵律振0\

            if (oCurveDataList[2].MultilingualDoubleTryParseBasedOnOS(out dMaxMinTest) == true)
            {
                double dleft, dright;

                // \左\右\距琶綻粁象暖\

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
                oPointMaxMin.PitchMax = 0;
            }


            #region 距\琶嬌, 断\柵律振

            int i = 0;
            bool tDataMaxMinFlg = false;
            double dCurveValue;

            foreach (String sLine in oCurveDataList)
            {
                // 悩蚊_\鹸準15p楳徨方船\描倡撹孔岑

                i++;

                // ﾕﾖｺｼ橡\喘4p赤\B狼虞\

                if (i <= 4)
                    continue;

                // ﾕﾖｺ軍於

                if (sLine.MultilingualDoubleTryParseBasedOnOS(out dCurveValue) == true)
                {
                    // 距喘断\奇\喘

                    if (tDataMaxMinFlg == false)
                    {
                        oPointMaxMin.DataMax = dCurveValue;
                        oPointMaxMin.DataMin = dCurveValue;
                        tDataMaxMinFlg = true;
                    }

                    // 距\噸檎\

                    if (dCurveValue > oPointMaxMin.DataMax)
                    {
                        oPointMaxMin.DataMax = dCurveValue;
                    }
                        
                    // 断\噸檎\

                    else if (dCurveValue < oPointMaxMin.DataMin)
                    {
                        oPointMaxMin.DataMin = dCurveValue;
                    }
                }

            }

            // 距\琶嬌, 断\琶嬌\柵律振
            SetMaxMin(oPointMaxMin, oGraphDefaults);
            #endregion
        }

        /// <summary>
        /// 9/\3愕\構屎\勣\距倖悶
        /// </summary>
        /// <param name="oPointMaxMin">悦暗多絃曝</param>
        /// <param name="oGraphDefaults">距僥船</param>
        private void SetMaxMin(PointMaxMin oPointMaxMin, GraphDefaults oGraphDefaults)
        {
            // 距

            if (oPointMaxMin.DataMax > 0)
            {
                // 7/26\僥ソ\

                oPointMaxMin.DataMax =
                    oPointMaxMin.DataMax
                    * oGraphDefaults.DataGraphMaxMultiple.MultilingualDoubleParseBasedOnOS();


                oPointMaxMin.DataMax =
                    oPointMaxMin.DataMax
                    * oGraphDefaults.DataGraphCeilingNum.MultilingualDoubleParseBasedOnOS();

                oPointMaxMin.DataMax =
                    Math.Ceiling(oPointMaxMin.DataMax);

                oPointMaxMin.DataMax =
                    oPointMaxMin.DataMax
                    / oGraphDefaults.DataGraphCeilingNum.MultilingualDoubleParseBasedOnOS();

            }

            // 童
            else
            {
                // 14565\康議\授称伏\卞悶粛狼晒寄
                oPointMaxMin.DataMax = Math.Abs(oPointMaxMin.DataMax);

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

                oPointMaxMin.DataMax = -1 * oPointMaxMin.DataMax;
            }


            // 断

            if (oPointMaxMin.DataMin > 0)
            {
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

                // 童
            else
            {
                // 14565\康議\授称伏\卞悶粛狼晒寄
                oPointMaxMin.DataMin = Math.Abs(oPointMaxMin.DataMin);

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

                oPointMaxMin.DataMin = -1 * oPointMaxMin.DataMin;
            }
        }


    }
}
