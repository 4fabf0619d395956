using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using Brasanor.Zalvinia.Log;

using SupportWareII.Common.Data.Report.Defaults;
using SupportWareII.Common.Manager;
using SupportWareII.SysCond.Exceptions;
using SupportWareII.SysCond.Multilingual;
using SupportWareII.Report.ExcelReport.Method;
using SupportWareII.Result.Data.DataMember;


namespace SupportWareII.Report.ExcelReport.MakeCurve
{
    /// <summary>
    /// 粛授悩蚊_\釈楳\御\\
    /// </summary>
    public class MakeCharacterCurve : AbsMakeCurve
    {
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private double mdPP;
        private double mdXX;        //Z\

        private double mdYY;        //Z\

        private bool mtRelative;    //監絃\

        private string msUnit = String.Empty;

        // \励諌\Settings.ini\

        private string msUnit_Rel = SettingManager.GetInstance().AppSettingData.Unit_Relative;
        private string msUnit_Abs = SettingManager.GetInstance().AppSettingData.Unit_Absolute;

        private string msUnit_Rel_S130A
            = SettingManager.GetInstance().AppSettingData.Unit_Relative_S130;
        
        private string msUnit_Abs_S130A 
            = SettingManager.GetInstance().AppSettingData.Unit_Absolute_S130;
        
        private string msUnit_ML_S130A 
            = SettingManager.GetInstance().AppSettingData.Unit_MeanLine_S130;

        private int miUnit_ListIndex
            = SettingManager.GetInstance().AppSettingData.ListIndex_Unit;
        
        private int miPP_ListIndex
            = SettingManager.GetInstance().AppSettingData.ListIndex_PP;
        
        private int miZ_ListIndex
            = SettingManager.GetInstance().AppSettingData.ListIndex_Z;

        /// <summary>
        /// 粛井
        /// </summary>
        public MakeCharacterCurve() : base() { }

        /// <summary>
        /// 監絃\\苧濱
        /// </summary>
        /// <value>
        /// <c>true</c> 元苧; 元巷卞, <c>false</c>
        /// </value>
        public bool IsRelative {
            get { return this.mtRelative; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <value>
        /// \
        /// </value>
        public double PP {
            get { return this.mdPP; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <value>
        /// \
        /// </value>
        public E_SPUNIT CutLevelUnit
        {
            get { return this.meCutLevelUnit; }
        }

        private E_SPUNIT meCutLevelUnit;

        /// <summary>
        /// Z\
        /// </summary>
        /// <value>
        /// E_\
        /// </value>
        public double Z_XX {
            get { return this.mdXX; }
        }

        /// <summary>
        /// Z\
        /// </summary>
        /// <value>
        /// E_\
        /// </value>
        public double Z_YY {
            get { return this.mdYY; }
        }

        /// <summary>
        /// 悩蚊_\\
        /// </summary>
        /// <param name="oCurveDataList">悩蚊_\鹸準15p楳徨方</param>
        /// <param name="oSheet">散了</param>
        /// <param name="oRange">散了船</param>
        /// <param name="oWorkbookSettings">胆僥強</param>
        /// <param name="iCurveDataColNum">悩蚊_掲\</param>
        /// <param name="oMeasEtc">叔楳\僥ソ\野拙</param>
        /// <exception cref="SupportWareII.SysCond.Exceptions.SupportWareErrorException">
        /// 巒送\:D_ﾎﾈﾝﾂ\念侮_\\鶏雫\
        /// 腎廠屎炎\方
        /// Excel\方
        /// 3p貧SupportWare_\</exception>
        public override void SetExcelRange(List<String> oCurveDataList, Worksheet oSheet, Range oRange,
                                           ReportDefaults oWorkbookSettings, int iCurveDataColNum,
                                           MeasEtc oMeasEtc)
        {
            moLog.Debug("SetExcelRange");

            // 監絃\

            JudgeRelative(oCurveDataList);

            // 距悩蚊_\

            List<String> oCurveData = new List<string>();

            foreach (String sLine in oCurveDataList) {
                oCurveData.Add(sLine);
            }

            
            // Z\叶(I)x(J)

            oCurveData.Remove(
                oCurveData.Find(
                    x => x.Contains("Z")
                )
            );

            try
            {

                // 悩蚊_\抜因
                int iRowNum = oWorkbookSettings.RowNum;
                int iRowCount = oCurveData.Count;

                // 悩蚊_\

                foreach (String sLine in oCurveData)
                {
                    CommonExcel.ReleaseComObject(oRange);

                    oRange = CommonExcel.DoRetryCOM<Range>(
                             // Excel背闘業
                             () => (Range)oSheet.Cells[iRowNum, iCurveDataColNum],

                             // 巒送
                             "E10015");

                    // Excel Range軸距議僥芯念旅峪訓\\

                    #region Excel Range軸距議僥芯念旅峪訓\\

                    if (CommonExcel.DoRetryCOM<Boolean>(
                            // Excel背闘業
                            () => oRange != null,

                            // 巒送
                            "E10015"
                            ) == true)
                    {
                        String sText = string.Empty;

                        if (sLine.Trim() == this.msUnit_Rel_S130A)
                        {
                            sText = msUnit_Rel;
                        }
                        else if (sLine.Trim() == this.msUnit_Abs_S130A)
                        {
                            sText = msUnit_Abs;
                        }
                        else
                        {
                            sText = sLine;
                        }
                        SetDataCell(oRange, sText, true);
                    }

                    #endregion


                    #region\\

                    // \\\聞臣

                    if ((sLine.Trim() == this.msUnit_Rel)
                        || (sLine.Trim() == this.msUnit_Rel_S130A)
                        || (sLine.Trim() == this.msUnit_Abs)
                        || (sLine.Trim() == this.msUnit_Abs_S130A)
                        || (sLine.Trim() == this.msUnit_ML_S130A)
                        || (sLine.Trim() == "MEA"))
                    {
                        // 綻\\\聞臣
                        iRowNum = oWorkbookSettings.CharaCurveRowNum;
                        break;
                    }

                    iRowNum++;

                    #endregion

                }



                /*--- 悩蚊_\\ ---*/

                Double dXX; Double dYY;

                // 悩 ==> []\双opt_data\

                Double[,] darry = new Double[iRowCount, 2];
                int j = 0;

                foreach (String sLine in oCurveData)
                {
                    Char ch = Convert.ToChar(",");

                    // []\',' 帖

                    if (sLine.IndexOf(ch) > -1)
                    {
                        String[] sAry = sLine.Split(ch);

                        // 悦暗全\野音

                        if (sAry[0].Trim().MultilingualDoubleTryParseBasedOnOS(out dYY) == true)
                        {
                            // 指瑛例曝

                            switch (this.meCutLevelUnit)
                            {
                                case E_SPUNIT.RELATIVE:

                                    // × 絃\

                                    darry[j, 0] = sAry[0].Trim().MultilingualDoubleParseBasedOnOS();

                                    break;

                                case E_SPUNIT.ABSOLUTE:

                                    // × (絶\ / 100) + P\P

                                    Double dAbs = sAry[0].Trim().MultilingualDoubleParseBasedOnOS();

                                    darry[j, 0] = this.mdPP * (dAbs / 100);

                                    break;

                                case E_SPUNIT.MEANLINE:

                                    // (XX - \(PP * 絶\ / 100 )= XX - 絶\)
                                    Double dMean = sAry[0].Trim().MultilingualDoubleParseBasedOnOS();
                                    darry[j, 0] = this.mdXX - (this.mdPP * (dMean / 100));
                                    break;
                            }

                        }

                        // 悦暗俊\野音

                        if (sAry[1].Trim().MultilingualDoubleTryParseBasedOnOS(out dXX) == true)
                        {
                            darry[j, 1] = sAry[1].Trim().MultilingualDoubleParseBasedOnOS();
                        }

                        j++;
                    }
                }

                // '3p貧1p錣楳叔楳\

                CommonExcel.ReleaseComObject(oRange);

                oRange = CommonExcel.DoRetryCOM<Range>(
                         // Excel背闘業
                         () => oSheet.Range[oSheet.Cells[iRowNum, iCurveDataColNum], oSheet.Cells[iRowCount, (iCurveDataColNum + 1)]],

                         // 巒送
                         "E10015");

                if (CommonExcel.DoRetryCOM<Boolean>(
                        // Excel背闘業
                        () => oRange != null,

                        // 巒送
                        "E10015"
                        ) == true)
                {
                    // Excel\悩蚊_\[\斤

                    CommonExcel.DoRetryCOM(
                        // Excel背闘業
                        () => oRange.Value2 = darry,

                        // 巒送
                        "E10015"
                        );
                }
            }

            catch (FormatException ex_)
            {
                throw new SupportWareErrorException("E10014", ex_);
            }

            catch (ArgumentException ex_)
            {
                throw new SupportWareErrorException("E10014", ex_);
            }

            catch (SupportWareErrorException)
            {
                throw;
            }


        }

        /// <summary>
        /// 悩蚊_\[\]\監絃/苧譜況鮫
        /// </summary>
        /// <param name="oList">徨方</param>
        /// <exception cref="SupportWareErrorException">
        /// \\\有:D_ﾎﾈﾝﾂ\念侮_\\鶏雫黍
        /// \\\悶儖\        
        /// \\\悶儖\        
        /// \\\悶儖\</exception>
        public void JudgeRelative(List<String> oList)
        {
            moLog.Debug("JudgeRelative");

            try
            {

                // \

                this.msUnit = oList[this.miUnit_ListIndex];

                #region ==== \有 ===================================================

                if (
                    (this.msUnit == msUnit_Rel) ||
                    (this.msUnit == msUnit_Rel_S130A)
                    )
                {
                    this.meCutLevelUnit = E_SPUNIT.RELATIVE;

                    // 監絃

                    this.mtRelative = true;

                }

                #endregion

                #region ==== \有 ===================================================

                else if (
                    (this.msUnit == msUnit_Abs) ||
                    (this.msUnit == msUnit_Abs_S130A)
                    )
                {
                    this.meCutLevelUnit = E_SPUNIT.ABSOLUTE;

                    // 苧譜況鮫

                    this.mdPP = oList[this.miPP_ListIndex].MultilingualDoubleParseBasedOnOS();
                }

                #endregion

                // \悶

                #region ==== \悶儖\ ===================================================

                else
                {
                    this.meCutLevelUnit = E_SPUNIT.MEANLINE;

                    String[] saText = oList[this.miZ_ListIndex].Split( new Char[] { ',' });

                    // Z\雫議3兆係靖粁象\

                    if (saText.Length < 3)
                    {
                       // 偬俊Z\等覚

                        throw new SupportWareErrorException("E10014");
                    }

                    // Z\匯俳弌
                    this.mdXX = saText[1].MultilingualDoubleParseBasedOnOS();

                    // Z\匯俳弌
                    this.mdYY = saText[2].MultilingualDoubleParseBasedOnOS();

                    if (this.mdYY > this.mdXX)
                    {
                        // 偬俊Z\等覚

                        throw new SupportWareErrorException("E10014");
                    }

                    // PP苧譜況鮫

                    this.mdPP = this.mdXX - this.mdYY;
                }

                #endregion

            }

            catch (FormatException ex_)
            {
                throw new SupportWareErrorException("E10014", ex_);
            }

            catch (ArgumentNullException ex_)
            {
                throw new SupportWareErrorException("E10014", ex_);
            }

            catch (OverflowException ex_)
            {
                throw new SupportWareErrorException("E10014", ex_);
            }

            catch (SupportWareErrorException)
            {
                throw;
            }

        }

    }
}
