/*
 * Writes a characteristic curve into a worksheet, converting the cut-level column according to the
 * unit named in the data. SetExcelRange first calls JudgeRelative, which reads the unit line and
 * stores the unit kind, PP, XX and YY in fields; the conversion below depends on those fields. It
 * then copies the lines, drops the Z line, and writes header lines one cell at a time until it
 * reaches a unit line. Every comma-separated line is packed into a two-column array, which is
 * written to the sheet in a single Value2 assignment. The public properties report the values from
 * the most recent JudgeRelative call.
 */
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
    /// 特性曲線データをExcelへ出力するクラス
    /// </summary>
    public class MakeCharacterCurve : AbsMakeCurve
    {
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by the absolute and mean-line branches of JudgeRelative; the relative branch leaves
        /// it unchanged.
        /// </summary>
        private double mdPP;
        private double mdXX;        //Z行の上側の値(XX)

        private double mdYY;        //Z行の下側の値(YY)

        /// <summary>
        /// Only the relative branch of JudgeRelative sets this field; the other branches leave it
        /// as it was.
        /// </summary>
        private bool mtRelative;    //切断レベルが相対値か

        /// <summary>
        /// Holds the raw unit line read by JudgeRelative, compared without trimming.
        /// </summary>
        private string msUnit = String.Empty;

        // 単位の文字列とリスト上の位置は設定(AppSettingData)から取得

        private string msUnit_Rel = SettingManager.GetInstance().AppSettingData.Unit_Relative;
        /// <summary>
        /// The unit strings and list positions below are read from the application settings each
        /// time an instance is constructed.
        /// </summary>
        private string msUnit_Abs = SettingManager.GetInstance().AppSettingData.Unit_Absolute;

        /// <summary>
        /// S130A-style unit strings are accepted on input; the relative and absolute forms are
        /// replaced with msUnit_Rel and msUnit_Abs when written to the sheet.
        /// </summary>
        private string msUnit_Rel_S130A
            = SettingManager.GetInstance().AppSettingData.Unit_Relative_S130;
        
        private string msUnit_Abs_S130A 
            = SettingManager.GetInstance().AppSettingData.Unit_Absolute_S130;
        
        /// <summary>
        /// The mean-line S130A string is used only to detect the end of the header; JudgeRelative
        /// treats any unit other than relative or absolute as mean-line.
        /// </summary>
        private string msUnit_ML_S130A 
            = SettingManager.GetInstance().AppSettingData.Unit_MeanLine_S130;

        /// <summary>
        /// Index in the curve line list where JudgeRelative expects the unit line.
        /// </summary>
        private int miUnit_ListIndex
            = SettingManager.GetInstance().AppSettingData.ListIndex_Unit;
        
        private int miPP_ListIndex
            = SettingManager.GetInstance().AppSettingData.ListIndex_PP;
        
        /// <summary>
        /// Index of the Z line in the caller's list; JudgeRelative reads it before the Z line is
        /// removed from the copy.
        /// </summary>
        private int miZ_ListIndex
            = SettingManager.GetInstance().AppSettingData.ListIndex_Z;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MakeCharacterCurve() : base() { }

        /// <summary>
        /// 切断レベルの単位が相対値かどうか
        /// </summary>
        /// <value>
        /// <c>true</c> 相対値の場合; それ以外の場合, <c>false</c>
        /// </value>
        public bool IsRelative {
            // Meaningful only after JudgeRelative has run.
            get { return this.mtRelative; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <value>
        /// PP値(切断レベルの換算に使う高さ)
        /// </value>
        public double PP {
            get { return this.mdPP; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <value>
        /// 切断レベルの単位(相対値・絶対値・平均線基準)
        /// </value>
        public E_SPUNIT CutLevelUnit
        {
            get { return this.meCutLevelUnit; }
        }

        /// <summary>
        /// Assigned in every branch of JudgeRelative and drives the conversion switch in
        /// SetExcelRange.
        /// </summary>
        private E_SPUNIT meCutLevelUnit;

        /// <summary>
        /// Z行の上側の値(XX)
        /// </summary>
        /// <value>
        /// Z行の2番目の値
        /// </value>
        public double Z_XX {
            get { return this.mdXX; }
        }

        /// <summary>
        /// Z行の下側の値(YY)
        /// </summary>
        /// <value>
        /// Z行の3番目の値
        /// </value>
        public double Z_YY {
            get { return this.mdYY; }
        }

        /// <summary>
        /// 特性曲線データをExcelへ出力
        /// </summary>
        /// <param name="oCurveDataList">特性曲線データ(1行ごとの文字列)</param>
        /// <param name="oSheet">出力先のワークシート</param>
        /// <param name="oRange">作業用のRange</param>
        /// <param name="oWorkbookSettings">レポート出力関連初期値</param>
        /// <param name="iCurveDataColNum">出力先の列番号</param>
        /// <param name="oMeasEtc">測定条件(未使用)</param>
        /// <exception cref="SupportWareII.SysCond.Exceptions.SupportWareErrorException">
        /// 切断レベルの単位・Z行が不正な場合 (JudgeRelative)
        /// 曲線データを数値に変換できない場合
        /// Excelの処理に失敗した場合
        /// 曲線データの形式が不正な場合</exception>
        public override void SetExcelRange(List<String> oCurveDataList, Worksheet oSheet, Range oRange,
                                           ReportDefaults oWorkbookSettings, int iCurveDataColNum,
                                           MeasEtc oMeasEtc)
        {
            // JudgeRelative runs before the try block, so its SupportWareErrorException reaches
            // the caller directly.
            moLog.Debug("SetExcelRange");

            // 切断レベルの単位を判定

            JudgeRelative(oCurveDataList);

            // 曲線データをコピー

            List<String> oCurveData = new List<string>();

            // The copy lets the Z line be removed without altering the caller's list. The removal
            // deletes the first line containing an uppercase Z anywhere; when no line matches,
            // Find returns null and Remove(null) deletes nothing.
            foreach (String sLine in oCurveDataList) {
                oCurveData.Add(sLine);
            }

            
            // Z行を除く

            oCurveData.Remove(
                oCurveData.Find(
                    x => x.Contains("Z")
                )
            );

            // FormatException and ArgumentException raised while parsing or building ranges are
            // converted to SupportWareErrorException with key E10014.
            try
            {

                // ヘッダの出力開始行
                int iRowNum = oWorkbookSettings.RowNum;
                // Counted after the Z line is removed; it sizes the array and is also used as the
                // last sheet row of the output range.
                int iRowCount = oCurveData.Count;

                // ヘッダ(単位の行まで)を1行ずつ出力

                foreach (String sLine in oCurveData)
                {
                    // The previous Range, starting with the one passed in, is released before the
                    // next cell is fetched.
                    CommonExcel.ReleaseComObject(oRange);

                    oRange = CommonExcel.DoRetryCOM<Range>(
                             // Excelの処理
                             () => (Range)oSheet.Cells[iRowNum, iCurveDataColNum],

                             // 失敗時のリソースKey
                             "E10015");

                    // Rangeが取れたらセルへ出力 (測定条件補足値用の単位名は略称に置換)

                    #region セルへ出力

                    if (CommonExcel.DoRetryCOM<Boolean>(
                            // Excelの処理
                            () => oRange != null,

                            // 失敗時のリソースKey
                            "E10015"
                            ) == true)
                    {
                        String sText = string.Empty;

                        // Lines are trimmed for the comparison but written untrimmed; SetDataCell
                        // trims them later anyway.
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
                        // Header cells are written with decimal conversion turned on, so numeric
                        // header values such as lengths follow the OS setting.
                        SetDataCell(oRange, sText, true);
                    }

                    #endregion


                    #region ヘッダの終わりの判定

                    // 単位の行ならヘッダはここまで

                    if ((sLine.Trim() == this.msUnit_Rel)
                        || (sLine.Trim() == this.msUnit_Rel_S130A)
                        || (sLine.Trim() == this.msUnit_Abs)
                        || (sLine.Trim() == this.msUnit_Abs_S130A)
                        || (sLine.Trim() == this.msUnit_ML_S130A)
                        || (sLine.Trim() == "MEA"))
                    {
                        // データは特性曲線の開始行から出力
                        iRowNum = oWorkbookSettings.CharaCurveRowNum;
                        // Data then starts at CharaCurveRowNum. If no line matches a unit string
                        // or "MEA", iRowNum ends one row past the last header line written.
                        break;
                    }

                    // Each header line that is not the unit line moves output down one row from
                    // RowNum.
                    iRowNum++;

                    #endregion

                }



                /*--- 特性曲線データの出力 ---*/

                Double dXX; Double dYY;

                // 曲線データ ==> 2列の配列

                Double[,] darry = new Double[iRowCount, 2];
                // Counts array rows used; only lines containing a comma use one, even when neither
                // value parses.
                int j = 0;

                foreach (String sLine in oCurveData)
                {
                    Char ch = Convert.ToChar(",");

                    // ','を含む行のみ

                    if (sLine.IndexOf(ch) > -1)
                    {
                        // A line containing a comma always splits into at least two parts, so
                        // sAry[1] is always present.
                        String[] sAry = sLine.Split(ch);

                        // 1番目の値(切断レベル)が数値の場合

                        if (sAry[0].Trim().MultilingualDoubleTryParseBasedOnOS(out dYY) == true)
                        {
                            // 切断レベルの単位ごとに換算

                            switch (this.meCutLevelUnit)
                            {
                                // Example for each unit with an input of 25: relative stores 25.
                                // Absolute with PP 2.0 stores 2.0 × 0.25 = 0.5. Mean-line with XX
                                // 3.0 and YY 1.0 (so PP 2.0) stores 3.0 − 0.5 = 2.5.
                                case E_SPUNIT.RELATIVE:

                                    // 相対値はそのまま

                                    darry[j, 0] = sAry[0].Trim().MultilingualDoubleParseBasedOnOS();

                                    break;

                                case E_SPUNIT.ABSOLUTE:

                                    // PP × (値 / 100)

                                    Double dAbs = sAry[0].Trim().MultilingualDoubleParseBasedOnOS();

                                    darry[j, 0] = this.mdPP * (dAbs / 100);

                                    break;

                                case E_SPUNIT.MEANLINE:

                                    // XX - (PP × 値 / 100)
                                    Double dMean = sAry[0].Trim().MultilingualDoubleParseBasedOnOS();
                                    darry[j, 0] = this.mdXX - (this.mdPP * (dMean / 100));
                                    break;
                            }

                        }

                        // 2番目の値が数値の場合

                        if (sAry[1].Trim().MultilingualDoubleTryParseBasedOnOS(out dXX) == true)
                        {
                            // A second value that does not parse leaves 0 in column 1, and the row
                            // is still used.
                            darry[j, 1] = sAry[1].Trim().MultilingualDoubleParseBasedOnOS();
                        }

                        // Rows of darry after the last comma line stay at 0.
                        j++;
                    }
                }

                // 配列をデータの開始行から一括で出力

                CommonExcel.ReleaseComObject(oRange);

                // The range runs from row iRowNum to row iRowCount and spans two columns starting
                // at iCurveDataColNum; its height depends on both values and is not tied to j.
                oRange = CommonExcel.DoRetryCOM<Range>(
                         // Excelの処理
                         () => oSheet.Range[oSheet.Cells[iRowNum, iCurveDataColNum], oSheet.Cells[iRowCount, (iCurveDataColNum + 1)]],

                         // 失敗時のリソースKey
                         "E10015");

                if (CommonExcel.DoRetryCOM<Boolean>(
                        // Excelの処理
                        () => oRange != null,

                        // 失敗時のリソースKey
                        "E10015"
                        ) == true)
                {
                    // 配列をRangeへ設定

                    CommonExcel.DoRetryCOM(
                        // Excelの処理
                        () => oRange.Value2 = darry,

                        // 失敗時のリソースKey
                        "E10015"
                        );
                }

                // Releases the Range that received the array; this step is reached only when no
                // exception was thrown.
                CommonExcel.ReleaseComObject(oRange);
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
                // Errors that already carry a resource key are passed through unchanged rather
                // than wrapped again.
                throw;
            }


        }

        /// <summary>
        /// 曲線データから切断レベルの単位を判定し、PP(・XX・YY)を求める
        /// </summary>
        /// <param name="oList">特性曲線データ</param>
        /// <exception cref="SupportWareErrorException">
        /// Z行の項目が3つ未満、またはYYがXXより大きい場合
        /// PP・Z行の値を数値に変換できない場合        
        /// PP・Z行の値がnullの場合        
        /// PP・Z行の値が範囲外の場合</exception>
        public void JudgeRelative(List<String> oList)
        {
            // Must run before SetExcelRange builds its array, because the conversion reads
            // meCutLevelUnit, mdPP and mdXX.
            moLog.Debug("JudgeRelative");

            try
            {

                // 切断レベルの単位

                this.msUnit = oList[this.miUnit_ListIndex];

                #region ==== 相対値 ===================================================

                // The comparison is exact and untrimmed, unlike the header-end check in
                // SetExcelRange, which trims the line.
                if (
                    (this.msUnit == msUnit_Rel) ||
                    (this.msUnit == msUnit_Rel_S130A)
                    )
                {
                    this.meCutLevelUnit = E_SPUNIT.RELATIVE;

                    // 相対値

                    this.mtRelative = true;

                }

                #endregion

                #region ==== 絶対値 ===================================================

                else if (
                    (this.msUnit == msUnit_Abs) ||
                    (this.msUnit == msUnit_Abs_S130A)
                    )
                {
                    // Only PP is read here; XX and YY keep their earlier values.
                    this.meCutLevelUnit = E_SPUNIT.ABSOLUTE;

                    // PPは曲線データの値

                    this.mdPP = oList[this.miPP_ListIndex].MultilingualDoubleParseBasedOnOS();
                }

                #endregion

                // 平均線基準

                #region ==== 平均線基準 ===================================================

                else
                {
                    // Any unit string that is neither relative nor absolute falls into this
                    // branch, including unrecognised text.
                    this.meCutLevelUnit = E_SPUNIT.MEANLINE;

                    // A Z line with fewer than three comma-separated fields is rejected below;
                    // extra fields are ignored.
                    String[] saText = oList[this.miZ_ListIndex].Split( new Char[] { ',' });

                    // Z行は3項目(Z,XX,YY)必要

                    if (saText.Length < 3)
                    {
                       // Z行の形式が不正

                        throw new SupportWareErrorException("E10014");
                    }

                    // XX (2番目の値)
                    this.mdXX = saText[1].MultilingualDoubleParseBasedOnOS();

                    // YY (3番目の値)
                    this.mdYY = saText[2].MultilingualDoubleParseBasedOnOS();

                    // YY equal to XX is accepted and gives PP 0; YY above XX is rejected. Example:
                    // XX 3.0 and YY 1.0 give PP 2.0.
                    if (this.mdYY > this.mdXX)
                    {
                        // YYがXXより大きい

                        throw new SupportWareErrorException("E10014");
                    }

                    // PP = XX - YY

                    this.mdPP = this.mdXX - this.mdYY;
                }

                #endregion

            }

            catch (FormatException ex_)
            {
                // Parse failures, null values and overflow are converted to key E10014. An index
                // outside the list raises ArgumentOutOfRangeException, which these catches do not
                // convert.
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
