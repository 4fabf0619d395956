/*
 * Turns line-based raw measurement text into a ResultData for reports, and decides which curves a
 * measurement can output. SetReadFileData (lines read from a file) and SetReadRSData (lines given
 * by the caller) both go through SetCertificateData, which can put certificate lines in front, and
 * then MakeReadDataList. MakeReadDataList walks the lines once: a line equal to the metric or inch
 * marker starts a new section, and the line after it chooses measurement results, a data curve, a
 * character curve, or skipping. The current section kind and unit are instance fields shared
 * across calls, so SetDefault resets them after every read. InitCurveInfo, from ICurveInfoEdit,
 * first turns every curve off, then re-enables curves by measurement type and calculation
 * standard.
 */
using Brasanor.Zalvinia.Attributes;
using Brasanor.Zalvinia.Log;
using SupportWareII.Common.Converter;
using SupportWareII.Common.Controller;
using SupportWareII.Common.Data.Report;
using SupportWareII.Result.Data;
using SupportWareII.Result.Data.DataEdit;
using SupportWareII.Result.Data.DataMember;
using SupportWareII.SysCond.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SupportWareII.Machine.STouch550.Machine.Report
{
    /// <summary>
    /// ファイル抽出クラス
    /// </summary>
    public partial class ReadFileController : ICurveInfoEdit
    {
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        // λ
        private const string LAMBDA_OFF = "OFF";

        /// <summary>
        /// 現在の読み込みデータ子区分
        /// </summary>
        private E_Datakind moDatakind;
        // 単位
        private string msUnit;

        /// <summary>
        /// 読み込みデータ区分
        /// </summary>
        private enum E_Datakind
        {
            None = 0,
            /// <summary>
            /// MeasCondition is the start state set by SetDefault; it has no case of its own in
            /// MakeReadDataList, so its lines reach the default branch that fills lstMeasData.
            /// </summary>
            MeasCondition = 1,
            MeasResult = 2,
            DataCurve = 3,
            CharacterCurve = 4,
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReadFileController() { SetDefault(); }

        /// <summary>
        /// 帳票ファイル読み込み
        /// </summary>
        /// <param name="oData">帳票設定情報</param>
        /// <returns>読み込みデータ</returns>
        public ResultData SetReadFileData(ReportSettings oData)
        {
            ResultData oResult = new ResultData();
            try
            {
                // Reads the whole report source file as lines before any parsing starts.
                List<string> oReadLineList = new FileController().ReadFile(oData.SelectReadFileInfo.ReadFile);
                oResult = SetCertificateData(oReadLineList, oData);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            finally
            {
                // The finally block resets the section kind and unit even when parsing throws, so
                // the next read on this instance starts in MeasCondition with an empty unit.
                SetDefault();
            }
            return oResult;
        }

        /// <summary>
        /// 検査結果を帳票化差せるために読み込む
        /// </summary>
        /// <param name="oData">帳票設定情報</param>
        /// <param name="oList">検査結果テキスト情報</param>
        /// <returns>読み込みデータ</returns>
        public ResultData SetReadRSData(ReportSettings oData, List<string> oList)
        {
            ResultData oResult = new ResultData();
            try
            {
                // Same as SetReadFileData, but the caller supplies the lines; SetCertificateData
                // still logs oData.SelectReadFileInfo.ReadFile.
                oResult = SetCertificateData(oList, oData);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            finally
            {
                SetDefault();
            }
            return oResult;
        }

        /// <summary>
        /// 生データテキストファイルから測定条件等の取得
        /// </summary>
        /// <param name="sArray">生データテキストファイル行リスト</param>
        /// <param name="oOutputCurveInfo">出力曲線情報</param>
        /// <returns>測定条件等</returns>
        public MeasDataInfo GetTextFileInfo(String[] sArray, OutputCurveInfo oOutputCurveInfo)
        {
            MeasEtc oEtc = new MeasEtc();
            try
            {
                // Passes this instance along, so MeasDataInfo receives this class's ICurveInfoEdit
                // implementation together with the parsed conditions.
                return new MeasDataInfo(MeasInfoConverter.GetTextFileInfo(sArray.ToList()), oOutputCurveInfo, this);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
        }

        /// <summary>
        /// 生データテキストファイルから測定条件等の取得
        /// </summary>
        /// <param name="sFilePath">生データテキストフルパス</param>
        /// <param name="oOutputCurveInfo">出力曲線情報</param>
        /// <returns>測定条件等</returns>
        public MeasDataInfo GetTextFileInfo(String sFilePath, OutputCurveInfo oOutputCurveInfo)
        {
            List<string> oReadLineList = new List<string>();
            MeasEtc oEtc = new MeasEtc();
            try
            {
                oReadLineList = new FileController().ReadFile(sFilePath);
                return new MeasDataInfo(MeasInfoConverter.GetTextFileInfo(oReadLineList), oOutputCurveInfo, this);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
        }

        /// <summary>
        /// 帳票出力用のデータを作成
        /// </summary>
        /// <param name="oReadLineList">読み取った生データファイルの行のリスト</param>
        /// <param name="oData">帳票設定情報</param>
        /// <returns></returns>
        private ResultData SetCertificateData(List<string> oReadLineList, ReportSettings oData)
        {
            moLog.Info("I0000019", oData.SelectReadFileInfo.ReadFile);
            List<string> oTxtLineList = new List<string>();

            //証明書データを格納
            //証明書にチェックがある場合
            if (oData.OutputItems.CertificateInfo)
            {
                // The four certificate lines are placed ahead of the file's lines. None of them is
                // empty, because each holds at least "key=", so they keep indices 0 to 3 after
                // MakeReadDataList filters empty lines. That is why its iIndex < 4 rule picks out
                // exactly these lines.
                oTxtLineList.Add(E_ConditionMember.SerialNum.ToStringEnum() + "=" + oData.CertificateInfo.SerialNumber);
                oTxtLineList.Add(E_ConditionMember.WorkName.ToStringEnum() + "=" + oData.CertificateInfo.WorkName);
                oTxtLineList.Add(E_ConditionMember.Inspector.ToStringEnum() + "=" + oData.CertificateInfo.Machine);
                oTxtLineList.Add(E_ConditionMember.Comment.ToStringEnum() + "=" + oData.CertificateInfo.Comment);
            }

            foreach (string item in oReadLineList)
            {
                oTxtLineList.Add(item);
            }
            return MakeReadDataList(oTxtLineList, oData.OutputItems);
        }

        /// <summary>
        /// 読み取った生データファイルを、ReportDataクラスに格納
        /// </summary>
        /// <param name="oTxtLineList">読み取った生データファイルの行のリスト</param>
        /// <param name="oOutputItem">帳票出力項目管理クラス</param>
        /// <returns>読み込んだ生データ情報が格納されているデータ</returns>
        private ResultData MakeReadDataList(List<string> oTxtLineList, OutputItems oOutputItem)
        {
            ResultData oReadData = new ResultData();
            // The MM and INCH enum strings act as section markers: every section in the raw text
            // starts with one of them.
            String sMeasurementDataStart = E_Unit.MM.ToStringEnum();
            String sMeasurementDataEnd = E_Unit.INCH.ToStringEnum();
            int iIndex = 0;
            int iCount = 0;
            string sAdd = string.Empty;
            try
            {
                // Null and empty lines are removed first, so iIndex, the iIndex + 1 lookahead and
                // the iIndex < 4 rule all count only non-empty lines.
                oTxtLineList = oTxtLineList.Where(o => !string.IsNullOrEmpty(o)).ToList();

                iIndex = 0;
                iCount = oTxtLineList.Count();
                foreach (string sGetString in oTxtLineList)
                {
                    sAdd = sGetString;

                    // Measurement type, standard and the two extension lengths are collected from
                    // every line whatever the current section is, before the marker check. A later
                    // section decision in JudgeBACADF2 can therefore use a type line that came
                    // earlier.
                    ExtractMeasEtc(oReadData, sGetString);

                    //「Metric」「Inch」を判定
                    if (sGetString == sMeasurementDataStart || sGetString == sMeasurementDataEnd)
                    {
                        msUnit = sGetString;
                        oReadData.Unit = msUnit;
                        // The line after the marker decides the new section. If a marker is the
                        // last line, oTxtLineList[iIndex + 1] throws ArgumentOutOfRangeException
                        // here, before ChangeDataType is entered, and the general catch below
                        // turns it into E10014.
                        this.ChangeDataType(oTxtLineList[iIndex + 1], oReadData, oOutputItem);
                    }

                    // The switch uses the kind just set, so the marker line itself belongs to the
                    // new section. A new curve list gets the marker as its first entry, and with
                    // MeasResult on, the marker is added to lstMeasResult.
                    switch (moDatakind)
                    {
                        case E_Datakind.MeasResult:
                            if (oOutputItem.MeasResult)
                            {
                                oReadData.lstMeasResult.Add(sGetString);
                            }
                            break;
                        case E_Datakind.DataCurve:
                            //取得単位を後ろに記入
                            if (oReadData.lstDataCurvelist[oReadData.lstDataCurvelist.Count - 1].Count < 1 && sGetString != sMeasurementDataStart && sGetString != sMeasurementDataEnd)
                            {
                                oReadData.lstDataCurvelist[oReadData.lstDataCurvelist.Count - 1].Add(msUnit);
                            }
                            oReadData.lstDataCurvelist[oReadData.lstDataCurvelist.Count - 1].Add(sGetString);
                            break;
                        case E_Datakind.CharacterCurve:
                            //取得単位を後ろに記入
                            if (oReadData.lstCharacterCurvelist[oReadData.lstCharacterCurvelist.Count - 1].Count < 1 && sGetString != sMeasurementDataStart && sGetString != sMeasurementDataEnd)
                            {
                                oReadData.lstCharacterCurvelist[oReadData.lstCharacterCurvelist.Count - 1].Add(msUnit);
                            }
                            oReadData.lstCharacterCurvelist[oReadData.lstCharacterCurvelist.Count - 1].Add(sGetString);
                            break;
                        // None means the curve named after the marker is not selected, so lines
                        // are dropped until the next marker.
                        case E_Datakind.None:
                            break;
                        default:
                            //検査条件更新
                            if (oOutputItem.MeasCondition)
                            {
                                // With conditions selected, every line in this section is kept
                                // except the "Measure data" heading.
                                if (sGetString != "Measure data")
                                {
                                    oReadData.lstMeasData.Add(sGetString);
                                }
                            }
                            else if (oOutputItem.CertificateInfo)
                            {
                                //証明書用の見出しを飛ばす
                                if (iIndex < 4)
                                {
                                    oReadData.lstMeasData.Add(sGetString);
                                }
                            }
                            break;
                    }
                    iIndex++;
                    // Logs progress once every 1000 lines, for example "3000 / 5200...".
                    if (iIndex % 1000 == 0)
                    {
                        moLog.Debug(iIndex + " / " + iCount + "...");
                    }
                }
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception oException)
            {
                // Other exceptions are logged with the position and the line being handled, then
                // rethrown as E10014; SupportWareErrorException passes through unchanged.
                string sMessage =string.Format("ListIndex: {0}, ListCount: {1}, AddString: {2}",iIndex, iCount, sAdd);
                moLog.Error("MakeReadDataList", sMessage, oException);
                throw new SupportWareErrorException("E10014", oException);
            }
            return oReadData;
        }

        /// <summary>
        /// 生データから以下の情報を取得
        /// ・測定タイプ
        /// ・規格
        /// ・左脚延長距離
        /// ・右脚延長距離
        /// </summary>
        /// <param name="oReadData"></param>
        /// <param name="sAddstring"></param>
        private static void ExtractMeasEtc(ResultData oReadData, string sAddstring)
        {
            //測定タイプ取得
            if (string.IsNullOrEmpty(oReadData.MeasEtc.MeasType) && 
                oReadData.AllMeasType.Where(s => s == sAddstring).Count() > 0)
            {
                // Only the first line that exactly equals one of ResultData's known measurement
                // types is kept; later matches are ignored because the field is no longer empty.
                oReadData.MeasEtc.MeasType = sAddstring;
            }

            //規格取得
            if (string.IsNullOrEmpty(oReadData.MeasEtc.CalcStd) &&
                oReadData.AllCalcStd.Where(s => s == sAddstring).Count() > 0)
            {
                // The standard follows the same first-exact-match rule, using AllCalcStd.
                oReadData.MeasEtc.CalcStd = sAddstring;
            }

            //左脚延長距離取得
            if (string.IsNullOrEmpty(oReadData.MeasEtc.LeftDelLength) &&
                sAddstring.Contains(E_CalcCondMember.LeftDelLength.ToStringEnum()))
            {
                // Taken from the first line that contains the left-length key. "mm" and double
                // quotes are removed from the separated value and it is trimmed, so "0.5mm"
                // becomes "0.5" and "0.02\"" becomes "0.02".
                oReadData.MeasEtc.LeftDelLength = CommandConverter.SeprateValue(sAddstring).Replace("mm", "").Replace("\"", "").Trim();
            }

            //右脚延長距離取得
            if (string.IsNullOrEmpty(oReadData.MeasEtc.RightDelLength) &&
                sAddstring.Contains(E_CalcCondMember.RightDelLength.ToStringEnum()))
            {
                oReadData.MeasEtc.RightDelLength = CommandConverter.SeprateValue(sAddstring).Replace("mm", "").Replace("\"", "").Trim();
            }
        }

        /// <summary>
        /// 文字列を判定→enum型変換
        /// </summary>
        /// <param name="sJudge">行リスト</param>
        /// <param name="oReportData">読込結果</param>
        /// <param name="oOutputItem">帳票出力項目管理クラス</param>
        private void ChangeDataType(String sJudge, ResultData oReportData, OutputItems oOutputItem)
        {
            try
            {
                // IndexOutOfRangeException and ArgumentException thrown inside _ChangeDataType
                // become E10014. Other exceptions reach MakeReadDataList's general catch, which
                // also reports E10014.
                moDatakind = _ChangeDataType(sJudge, oReportData, oOutputItem);
            }
            catch (IndexOutOfRangeException oException)
            {
                throw new SupportWareErrorException("E10014", oException);
            }
            catch (ArgumentException oException)
            {
                throw new SupportWareErrorException("E10014", oException);
            }
        }

        /// <summary>
        /// 文字列を判定→enum型変換
        /// </summary>
        /// <param name="sJudge">行リスト</param>
        /// <param name="oReportData">読込結果</param>
        /// <param name="oOutputItem">帳票出力項目管理クラス</param>
        private E_Datakind _ChangeDataType(String sJudge, ResultData oReportData, OutputItems oOutputItem)
        {
            // The candidates are the configured curves whose CurveString list contains the line
            // after the marker exactly.
            List<CurveInfo> oExtractionList = oOutputItem.OutputCurveInfo.CurveInfos.Where(x =>
            {
                foreach (var eCurveString in x.CurveString)
                {
                    if (sJudge == eCurveString.ToStringEnum())
                    {
                        return true;
                    }
                }
                return false;
            }).ToList();

            if (!oExtractionList.Any())
            {
                // A line that names no configured curve means a measurement result section
                // follows.
                return E_Datakind.MeasResult;
            }

            if (!oExtractionList.Any(x => x.Value))
            {
                // The line names a curve, but none of the matching curves is selected (Value
                // false), so the section is skipped.
                return E_Datakind.None;
            }
            CurveInfo oExtraction = JudgeBACADF2(sJudge, oReportData, oExtractionList);

            // Records which curve type this section was read as, keyed by the curve type with the
            // line text as value.
            oReportData.OutputCurveType.Add(oExtraction.CurveType, sJudge);
            // Character curves and data curves go to separate list-of-lists. A new inner list is
            // opened for each section, and MakeReadDataList appends to the last one.
            if (oExtraction.DataOrChara == E_DataOrChara.CharaCurve)
            {
                oReportData.lstCharacterCurvelist.Add(new List<string>());
                return E_Datakind.CharacterCurve;
            }

            oReportData.lstDataCurvelist.Add(new List<string>());
            return E_Datakind.DataCurve;
        }

        /// <summary>
        /// A-C-B-C-A-D-F2内で複数の曲線が選択されている場合、どの曲線を読み込むか判定するメソッド
        /// </summary>
        /// <param name="sJudge">判定文字</param>
        /// <param name="oReportData">データ</param>
        /// <param name="oList">選択されている曲線の種類</param>
        /// <returns>読み込むべき曲線</returns>
        private static CurveInfo JudgeBACADF2(String sJudge, ResultData oReportData, List<CurveInfo> oList)
        {
            //一つだけならそのまま抜き取って返す
            if (oList.Where(y => y.Value).Count() <= 1)
            {
                // With zero or one selected candidate it is returned directly; _ChangeDataType
                // calls this only after finding at least one selected candidate.
                return oList.Where(x => x.Value).FirstOrDefault();
            }

            // With several selected candidates, the measurement type already taken from earlier
            // lines decides. For R-curve measurements, an ADF2 or ADC2 line maps to ADF_R and
            // anything else to BAC_R. For every other type, the same split picks ADF_WC or BAC_WC.
            // If the chosen type is not among the candidates, null comes back and the dereference
            // at the caller throws into MakeReadDataList's general catch.
            if (oReportData.MeasEtc.MeasType == E_MeasType.RCurve.ToStringEnum())
            {
                if (sJudge == E_CurveString.ADF2.ToStringEnum() || sJudge == E_CurveString.ADC2.ToStringEnum())
                {
                    return oList.Where(z => z.CurveType == E_CurveType.ADF_R).FirstOrDefault();
                }
                return oList.Where(z => z.CurveType == E_CurveType.BAC_R).FirstOrDefault();
            }

            if (sJudge == E_CurveString.ADF2.ToStringEnum() || sJudge == E_CurveString.ADC2.ToStringEnum())
            {
                return oList.Where(z => z.CurveType == E_CurveType.ADF_WC).FirstOrDefault();
            }
            return oList.Where(x => x.CurveType == E_CurveType.BAC_WC).FirstOrDefault();
        }

        /// <summary>
        /// フィールド初期化
        /// </summary>
        private void SetDefault()
        {
            // MeasCondition is the start state, so lines before the first unit marker count as
            // measurement conditions.
            moDatakind = E_Datakind.MeasCondition;
            msUnit = string.Empty;
        }

        #region ICurveInfoEdit メンバ

        /// <summary>
        /// 曲線情報を初期化する。
        /// </summary>
        /// <param name="oMeasDataInfo">測定条件等</param>
        public void InitCurveInfo(MeasDataInfo oMeasDataInfo)
        {
            try
            {
                // Both the standard and the measurement type are needed. A missing one throws
                // E10028, which the outer catch passes on after calling FileError.
                if (string.IsNullOrEmpty(oMeasDataInfo.MeasTypeEtc.CalcStd)||
                    string.IsNullOrEmpty(oMeasDataInfo.MeasTypeEtc.MeasType))
                {
                    throw new SupportWareErrorException("E10028");
                }
                //曲線を無効にする
                oMeasDataInfo.DataCurveInfo.CurveInfos.ForEach(o => o.Enable = o.Value = false);

                //測定タイプから曲線を取得
                try
                {
                    // An unrecognised measurement type throws ArgumentException, which the empty
                    // catch absorbs. All curves then stay off and the standard step still runs.
                    switch (CommandConverter.GetMeasType(oMeasDataInfo.MeasTypeEtc.MeasType))
                    {
                        case E_MeasType.PCurve:
                            FLEX_PType(oMeasDataInfo); break;
                        case E_MeasType.RCurve:
                            FLEX_RType(oMeasDataInfo); break;
                        case E_MeasType.WCurve:
                            FLEX_WType(oMeasDataInfo); break;
                        case E_MeasType.FilteredWaviness:
                            FLEX_FWType(oMeasDataInfo); break;
                        case E_MeasType.RollCircleWaviness:
                        case E_MeasType.RollCircleWaviness_old:
                            FLEX_RCWType(oMeasDataInfo); break;
                        default:
                            throw new ArgumentException();
                    }
                }
                catch (System.ArgumentException)
                { }

                //規格から特性曲線を取得
                try
                {
                    // The standard step runs after the type step, so it can turn off curves the
                    // type step enabled. DIN_90 and ASME_02_09 change nothing. An unrecognised
                    // standard calls FileError but does not throw.
                    switch (CommandConverter.GetCalcStd(oMeasDataInfo.MeasTypeEtc.CalcStd))
                    {
                        case E_CalcStd.JIS82:
                            FLEX_JIS82Calc(oMeasDataInfo); break;
                        case E_CalcStd.JIS94:
                            FLEX_JIS94Calc(oMeasDataInfo); break;
                        case E_CalcStd.JIS01_13:
                            FLEX_JIS01_13(oMeasDataInfo); break;
                        case E_CalcStd.ISO_97_09:
                            FLEX_ISO_97_09(oMeasDataInfo); break;
                        case E_CalcStd.ASME_95:
                            FLEX_ASME_95(oMeasDataInfo); break;
                        case E_CalcStd.DIN_90:
                        case E_CalcStd.ASME_02_09:
                            break;
                        default:
                            oMeasDataInfo.FileError();
                            break;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            catch (SupportWareErrorException)
            {
                // FileError is called before rethrowing, so the MeasDataInfo is marked for any
                // SupportWareErrorException raised here, including E10028.
                oMeasDataInfo.FileError();
                throw;
            }
        }

        /// <summary>
        /// JIS94計算時
        /// </summary>
        /// <param name="oMeasDataInfo">測定条件等</param>
        private void FLEX_JIS94Calc(MeasDataInfo oMeasDataInfo)
        {
        }

        /// <summary>
        /// JIS0621-2013計算時
        /// </summary>
        /// <param name="oMeasDataInfo">測定条件等</param>
        private void FLEX_JIS01_13(MeasDataInfo oMeasDataInfo)
        {
        }

        /// <summary>
        /// ISO 1328-1:1997計算時
        /// </summary>
        /// <param name="oMeasDataInfo">測定条件等</param>
        private void FLEX_ISO_97_09(MeasDataInfo oMeasDataInfo)
        {
        }

        /// <summary>
        /// ASME95計算時
        /// </summary>
        /// <param name="oMeasDataInfo">測定条件等</param>
        private void FLEX_ASME_95(MeasDataInfo oMeasDataInfo)
        {
            // Only for W-curve measurements: BAC_WC, which the type step may have switched on, is
            // switched off again.
            if (oMeasDataInfo.MeasTypeEtc.MeasType == E_MeasType.WCurve.ToStringEnum())
            {
                //シグマ3ｆｆ(μｍ)-曲線を無効にする
                oMeasDataInfo.SetEnabledAndValue(false, E_CurveType.BAC_WC);
            }
        }

        /// <summary>
        /// JIS82計算時
        /// </summary>
        /// <param name="oMeasDataInfo">測定条件等</param>
        private void FLEX_JIS82Calc(MeasDataInfo oMeasDataInfo)
        {
        }

        /// <summary>
        ///PType
        /// </summary>
        /// <param name="oMeasDataInfo">測定条件等</param>
        private void FLEX_PType(MeasDataInfo oMeasDataInfo)
        {
            // P-type measurements pass true for the profile curve and the P variants of the BAC
            // and ADF curves.
            oMeasDataInfo.SetEnabledAndValue(true, E_CurveType.ProfileCurve,
                                                   E_CurveType.BAC_P,
                                                   E_CurveType.ADF_P);
        }

        /// <summary>
        /// RCWType
        /// </summary>
        /// <param name="oMeasDataInfo">測定条件等</param>
        private void FLEX_RCWType(MeasDataInfo oMeasDataInfo)
        {
            // Both roll circle waviness codes, current and old, come here and pass true for the WE
            // and WEC curves.
            oMeasDataInfo.SetEnabledAndValue(true, E_CurveType.WE,
                                                   E_CurveType.WEC);
        }


        #endregion
    }

}
