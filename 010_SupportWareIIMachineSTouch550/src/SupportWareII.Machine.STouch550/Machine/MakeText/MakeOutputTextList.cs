/*
 * Gathers the text lines for a measurement report by querying the device through Controller over
 * the shared ICommDao. GetOutputList switches to text format and concatenates three blocks:
 * conditions, measured parameters and curves. It requires a calculation standard in the combined
 * result. GetOutputListForPrfile only checks the condition block and returns reshaped
 * profile-curve data instead. Each read builds a MeasDataTransferOptions set, skips the device
 * when that set is empty, and drops the first "Measure data" header line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brasanor.Zalvinia.Attributes;
using Brasanor.Zalvinia.Log;
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Interface;
using SupportWareII.Machine.STouch550.Commands;
using SupportWareII.Result.Data;
using SupportWareII.Result.Data.DataMember;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550.Machine.MakeText
{
    /// <summary>
    /// SupportWare用のテキストファイル作成クラス
    /// </summary>
    public class MakeOutputTextList
    {
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IMachine moMachine;
        /// <summary>
        /// This is the connection that every Controller call in this class goes through.
        /// </summary>
        private ICommDao moDao;


        public MakeOutputTextList(IMachine oMachine, ICommDao oDao)
        {
            moMachine = oMachine;
            moDao = oDao;
        }

        public List<string> GetOutputList(OutputItems oOutputCurve, int iDataNo)
        {
            List<string> Ary = new List<string>();
            // The mode is set first, so all three reads below happen after the switch to Text.
            Controller.SetMode(moDao, CmdSFOMT.EFormatType.Text);
            // RMDTX(Text形式)で出力するデータ2つを取得(分割取得 cond, curve list)
            Ary.AddRange(GetOutputCond(oOutputCurve, iDataNo));
            Ary.AddRange(GetOutputMeasParam(oOutputCurve, iDataNo));
            // The blocks stay in this order: conditions, then measured parameters, then curves.
            Ary.AddRange(GetOutputCurveList(oOutputCurve.OutputCurveInfo, iDataNo));

            // GetCalcstd scans the combined lines. An empty string from it raises E10035 instead
            // of returning the list.
            string calcTermSs = MeasInfoConverter.GetCalcstd(Ary);
            if (string.Empty == calcTermSs)
            {
                throw new SupportWareErrorException("E10035");
            }

            return Ary;
        }

        public List<string> GetOutputListForPrfile(OutputItems oOutputCurve, int iDataNo)
        {
            List<string> rowAry = new List<string>();
            List<string> resultAry = new List<string>();
            try
            {
                // The condition block is read only to confirm a calculation standard. It is not
                // part of the returned list, which holds only the profile data.
                resultAry.AddRange(GetOutputCond(oOutputCurve, iDataNo));
                string calcTermSs = MeasInfoConverter.GetCalcstd(resultAry);
                if (string.Empty == calcTermSs)
                {
                    throw new SupportWareErrorException("E10035");
                }

                MeasDataTransferOptions oOptions = new MeasDataTransferOptions().Add(CmdRMDTX.EOutputItem.ProfileCurve);
                rowAry.AddRange(GetDataList(iDataNo, oOptions));


                // Blank lines are dropped first so they cannot shift the marker index checked
                // next.
                rowAry.RemoveAll(s => s == string.Empty);
                // "Prifile curve = 1"が格納されているか
                if (0 >= rowAry.FindIndex(s => s == SupportWareII.Result.Data.E_CurveString.Profile.ToStringEnum()))
                {
                    // Reached when the profile marker line is missing (FindIndex gives -1) or is
                    // the very first line (0). The marker must therefore follow at least one other
                    // line.
                    throw new SupportWareErrorException("E10046");
                }

                // 整形
                rowAry = new TX1Data().ConvertForProfileData(rowAry);

            }
            catch
            {
                throw;
            }

            return rowAry;
        }

        /// <summary>
        /// Builds the option set for the condition block from the report's date and condition
        /// flags.
        /// </summary>
        public List<string> GetOutputCond(OutputItems oOutputCurve, int iDataNo)
        {
            MeasDataTransferOptions oOptions = new MeasDataTransferOptions();
            if (oOutputCurve.MeasDate)
                oOptions.Add(CmdRMDTX.EOutputItem.MeasDate);

            if (oOutputCurve.MeasCondition)
                oOptions.Add(CmdRMDTX.EOutputItem.MeasCond);

            // CalcCond is requested every time, so this option set is never empty. The device is
            // therefore always asked for the calculation conditions, which both public readers
            // check through GetCalcstd.
            oOptions.Add(CmdRMDTX.EOutputItem.CalcCond);

            moLog.Debug("OutputCond-Inibit: (" + oOptions.GetParamCode() + ") "
                + string.Join(", ", oOptions.GetOptionNames()));

            return GetCondDataList(iDataNo, oOptions);
        }

        /// <summary>
        /// When MeasResult is false, the option set stays empty, no device read happens, and the
        /// block is empty.
        /// </summary>
        public List<string> GetOutputMeasParam(OutputItems oOutputCurve, int iDataNo)
        {
            MeasDataTransferOptions oOptions = new MeasDataTransferOptions();
            if (oOutputCurve.MeasResult)
            {
                oOptions.Add(CmdRMDTX.EOutputItem.Parameter);
                
                // AreaValue is added only if the device currently reports that output item as On.
                // This costs one extra device query per call.
                if (Controller.GetOutputItem(moDao, CmdSOUTI.EOutputItem.AreaValue) == CmdSOUTI.EStatus.On)
                {
                    oOptions.Add(CmdRMDTX.EOutputItem.AreaValue);
                }
            }

            moLog.Debug("MeasParam-Inibit: (" + oOptions.GetParamCode() + ") "
                + string.Join(", ", oOptions.GetOptionNames()));

            // Parameters go through the raw reader, so these lines skip the GetRSDataList
            // conversion used for the condition block and the first curve request.
            return GetDataListForParam(iDataNo, oOptions);
        }

        public List<string> GetOutputCurveList(OutputCurveInfo oOutputCurve, int iDataNo)
        {
            List<string> rowAry = new List<string>();

            MeasDataTransferOptions commonOptions = new MeasDataTransferOptions(oOutputCurve);

            // curveList
            MeasDataTransferOptions curveOptions = commonOptions.Clone().And(
                CmdRMDTX.EOutputItem.Waviness,
                CmdRMDTX.EOutputItem.RoughnessCurve,
                CmdRMDTX.EOutputItem.ProfileCurve);

            moLog.Debug("OutputCurve-iCurveParam: (" + curveOptions.GetParamCode() + ") "
                + string.Join(", ", curveOptions.GetOptionNames()));

            // The first request combines a clone of the shared options through And with the
            // waviness, roughness and profile curves. It is read through GetDataList, so its lines
            // come first.
            rowAry.AddRange(GetDataList(iDataNo, curveOptions));

            // characterCurve
            MeasDataTransferOptions characterCurveOptions = commonOptions.Clone().And(
                CmdRMDTX.EOutputItem.BAC_P,
                CmdRMDTX.EOutputItem.BAC_R,
                CmdRMDTX.EOutputItem.BAC_WC,
                CmdRMDTX.EOutputItem.ADF_P,
                CmdRMDTX.EOutputItem.ADF_R,
                CmdRMDTX.EOutputItem.ADF_WC
                ).Remove(curveOptions);

            moLog.Debug("OutputCurve-iCharacterCurveParam: (" + characterCurveOptions.GetParamCode() + ") "
                + string.Join(", ", characterCurveOptions.GetOptionNames()));

            // The second request combines another clone with the load and amplitude-distribution
            // curves and passes curveOptions to Remove. It is then read raw through
            // GetDataListForCharactorCurve, and an empty set adds nothing.
            rowAry.AddRange(GetDataListForCharactorCurve(iDataNo, characterCurveOptions));

            return rowAry;
        }

        /// <summary>
        /// Returns an empty list without any device call when no items are set. Otherwise the
        /// transfer is converted by GetRSDataList.
        /// </summary>
        private List<string> GetDataList(int iDataNo, MeasDataTransferOptions oOptions)
        {
            List<string> rowAry = new List<string>();

            // オプションの指定がない場合はそのまま返す
            if (!oOptions.HasOutputItems())
                return rowAry;

            moLog.Debug("GetDataList-Param: " + iDataNo.ToString() + " / (" + oOptions.GetParamCode() + ") "
                + string.Join(", ", oOptions.GetOptionNames()));

            // List.Remove drops only the first line equal to "Measure data", so any later
            // identical line stays.
            rowAry = SupportWareII.Common.Converter.CommandConverter.GetRSDataList(Controller.GetMeasDataTransfer(moDao, iDataNo, oOptions));

            // 1行目のコメントをはずす。
            rowAry.Remove("Measure data");

            return rowAry;
        }

        private List<string> GetCondDataList(int iDataNo, MeasDataTransferOptions oOptions)
        {
            List<string> rowAry = new List<string>();

            // オプションの指定がない場合はそのまま返す
            if (!oOptions.HasOutputItems())
                return rowAry;

            moLog.Debug("GetDataList-Param: " + iDataNo.ToString() + " / (" + oOptions.GetParamCode() + ") "
                + string.Join(", ", oOptions.GetOptionNames()));

            rowAry = SupportWareII.Common.Converter.CommandConverter.GetRSDataList(Controller.GetMeasDataTransfer(moDao, iDataNo, oOptions));

            // 1行目のコメントをはずす。
            rowAry.Remove("Measure data");

            return rowAry;
        }

        /// <summary>
        /// MeasParam用
        /// CurveTextを解釈し、Curveを取りきる。
        /// (改行コードで区切る)
        /// </summary>
        private List<string> GetDataListForParam(int iDataNo, MeasDataTransferOptions oOptions)
        {
            // ここからシングルCurveの場合。
            return GetDataListForCharactorCurve(iDataNo, oOptions);
        }

        /// <summary>
        /// Bac, Adf用
        /// CurveTextを解釈し、Curveを取りきる。
        /// 戻りValueがないパラメータの場合、空行になるだけ。
        /// </summary>
        private List<string> GetDataListForCharactorCurve(int iDataNo, MeasDataTransferOptions oOptions)
        {
            List<string> rowAry = new List<string>();

            // オプションの指定がない場合はそのまま返す
            if (!oOptions.HasOutputItems())
                return rowAry;

            moLog.Debug("GetDataList-Param: " + iDataNo.ToString() + " / (" + oOptions.GetParamCode() + ") "
                + string.Join(", ", oOptions.GetOptionNames()));

            // The transfer lines are kept exactly as received, without GetRSDataList. Only the
            // first "Measure data" line is removed next.
            rowAry.AddRange(Controller.GetMeasDataTransfer(moDao, iDataNo, oOptions));

            // 1行目のコメントをはずす。
            rowAry.Remove("Measure data");

            return rowAry;
        }

    }
}
