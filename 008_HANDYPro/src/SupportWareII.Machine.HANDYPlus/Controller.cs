/*
 * Sends single text commands to the measuring device through an ICommDao and turns the replies
 * into typed values. Each public method sends one command with SendSync and splits the reply on
 * carriage returns. The first line, with leading spaces trimmed, goes to CheckResponse, which maps
 * the status suffix to a SupportWareErrorException. The full reply then goes to the command
 * class's Parse. Serial connection and access exceptions are rethrown as E10033, while errors
 * raised by CheckResponse pass out unchanged. GetMeasDataInfo chains the other methods in a fixed
 * order: text format, select a record, switch on date and condition output, read, then restore the
 * output switches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brasanor.Zalvinia.Log;
using SupportWareII.SysCond.Exceptions;
using SupportWareII.Result.Data.DataMember;
using SupportWareII.Common.Manager;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Data;
using SupportWareII.Common.Data.Report;
using SupportWareII.Result.Data;

using SupportWareII.Machine.STouch550.Commands;
using SupportWareII.Machine.STouch550.Machine;
using static SupportWareII.Common.PluginDefine;




namespace SupportWareII.Machine.HANDYPlus
{
    /// <summary>
    /// プログラムが行うメイン処理を行うクラスです
    /// </summary>
    public static class Controller
    {
        /// <summary>
        /// バッテリー情報を取得します。
        /// </summary>
        /// <param name="dao"></param>
        /// <returns></returns>
        public static BatteryInfo ConnectionState(ICommDao dao)
        {
            try
            {
                // Unlike the other commands here, this call passes 500 as a second argument to
                // SendSync.
                string sRes = dao.SendSync(new CmdRBATY(), 500);
                // The first reply line is the status header; for a reply like " RBATY80\r..." this
                // yields "RBATY80", which CheckResponse accepts by returning.
                string sData = sRes.Split('\r').Select(o => o.TrimStart(' ')).First();
                CheckResponse(sData, "RBATY");
                // Parse gets the whole raw reply, header line included, not just sData.
                return CmdRBATY.Parse(sRes);
            }
            catch (ConnectSerialException e)
            {
                // Only these two connection exception types become E10033; any other exception,
                // including the SupportWareErrorException from CheckResponse, leaves the method as
                // thrown.
                throw new SupportWareErrorException("E10033", e);
            }
            catch (ConnectSerialAccessException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
        }

        /// <summary>
        /// 機器識別番号を取得します。
        /// </summary>
        /// <param name="dao"></param>
        /// <returns></returns>
        public static int GetMachineId(ICommDao dao)
        {
            try
            {
                // SendSync is called here without the extra argument ConnectionState passes; the
                // header check and Parse follow the same pattern.
                string sRes = dao.SendSync(new CmdRAPID());
                string sData = sRes.Split('\r').Select(o => o.TrimStart(' ')).First();
                CheckResponse(sData, "RAPID");
                return CmdRAPID.Parse(sRes);
            }
            catch (ConnectSerialException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
            catch (ConnectSerialAccessException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
        }

        /// <summary>
        /// 機器のシステム種別名称を取得します。
        /// </summary>
        /// <param name="dao"></param>
        /// <returns></returns>
        public static string GetSystemTypeName(ICommDao dao)
        {
            try
            {
                string sRes = dao.SendSync(new CmdRSTYP());
                string sData = sRes.Split('\r').Select(o => o.TrimStart(' ')).First();
                CheckResponse(sData, "RSTYP");
                return CmdRSTYP.Parse(sRes);
            }
            catch (ConnectSerialException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
            catch (ConnectSerialAccessException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
        }

        /// <summary>
        /// 機器のプローバー兼用モードを取得します。
        /// </summary>
        /// <param name="dao"></param>
        /// <returns></returns>
        public static E_JPMode? GetJPMode(ICommDao dao)
        {
            try
            {
                string sRes = dao.SendSync(new CmdRJPMD());
                string sData = sRes.Split('\r').Select(o => o.TrimStart(' ')).First();
                // A header containing CERR yields null here, before CheckResponse would turn it
                // into an E10032 exception, so callers must handle a null mode.
                if (sData.IndexOf("CERR") > -1) return null;
                CheckResponse(sData, "RJPMD");
                return CmdRJPMD.Parse(sRes);
            }
            catch (ConnectSerialException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
            catch (ConnectSerialAccessException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
        }

        /// <summary>
        /// 機器の測定データの保存状態を取得します。
        /// </summary>
        /// <param name="dao"></param>
        /// <returns></returns>
        public static Dictionary<int, bool> GetMeasDataMemorySaveStatus(ICommDao dao)
        {
            try
            {
                // The same RSVCK command serves both the data and the condition status queries;
                // only the EDataType argument differs, and the reply is parsed into a dictionary
                // keyed by int.
                string sRes = dao.SendSync(new CmdRSVCK(CmdRSVCK.EDataType.MeasData));
                string sData = sRes.Split('\r').Select(o => o.TrimStart(' ')).First();
                CheckResponse(sData, "RSVCK");
                return CmdRSVCK.Parse(sRes);
            }
            catch (ConnectSerialException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
            catch (ConnectSerialAccessException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
        }

        /// <summary>
        /// 機器の測定条件の保存状態を取得します
        /// </summary>
        /// <param name="dao"></param>
        /// <returns></returns>
        public static Dictionary<int, bool> GetMeasCondMemorySaveStatus(ICommDao dao)
        {
            try
            {
                string sRes = dao.SendSync(new CmdRSVCK(CmdRSVCK.EDataType.MeasCond));
                string sData = sRes.Split('\r').Select(o => o.TrimStart(' ')).First();
                CheckResponse(sData, "RSVCK");
                return CmdRSVCK.Parse(sRes);
            }
            catch (ConnectSerialException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
            catch (ConnectSerialAccessException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
        }

        /// <summary>
        /// 機器の出力項目設定を取得します
        /// </summary>
        /// <param name="dao"></param>
        /// <param name="eOutputItem"></param>
        /// <returns></returns>
        public static CmdSOUTI.EStatus GetOutputItem(ICommDao dao, CmdSOUTI.EOutputItem eOutputItem)
        {
            try
            {
                // The item enum and the returned status are CmdSOUTI types, the same ones
                // SetOutputItem writes, so a value read here can be passed back to SetOutputItem
                // unchanged.
                string sRes = dao.SendSync(new CmdROUTI(eOutputItem));
                string sData = sRes.Split('\r').Select(o => o.TrimStart(' ')).First();
                CheckResponse(sData, "ROUTI");
                var outputItem = CmdROUTI.Parse(sRes);
                // The reply echoes the item it describes; if that differs from the one requested,
                // E10004 is thrown instead of returning a status for the wrong item.
                if (eOutputItem != outputItem.Key)
                {
                    throw new SupportWareErrorException("E10004");
                }

                return outputItem.Value;
            }
            catch (ConnectSerialException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
            catch (ConnectSerialAccessException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
        }

        /// <summary>
        /// 機器の出力項目を設定を設定します
        /// </summary>
        /// <param name="dao"></param>
        /// <param name="eOutputItem"></param>
        /// <param name="eStatus"></param>
        public static void SetOutputItem(ICommDao dao, CmdSOUTI.EOutputItem eOutputItem, CmdSOUTI.EStatus eStatus)
        {
            try
            {
                // Only the status header is checked; the rest of the reply is ignored.
                string sRes = dao.SendSync(new CmdSOUTI(eOutputItem, eStatus));
                string sData = sRes.Split('\r').Select(o => o.TrimStart(' ')).First();
                CheckResponse(sData, "SOUTI");
            }
            catch (ConnectSerialException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
            catch (ConnectSerialAccessException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
        }

        /// <summary>
        /// Returns the reply lines after the header, or an empty array when the device reports no
        /// matching data.
        /// </summary>
        private static string[] GetMeasDataTransfer(ICommDao dao, int iDataNum, List<CmdRMDTX.EOutputItem> eOutputItems)
        {
            try
            {
                // Kept as a List so the header line can be removed below.
                var contents = dao.SendSync(new CmdRMDTX(iDataNum, eOutputItems)).Split('\r').ToList();
                string sData = contents.First();
                // 該当データなし
                if (sData.TrimStart(' ') == "RMDTX81")
                {
                    // The no-data reply becomes an empty result here; passing it on to
                    // CheckResponse would throw E10036 instead.
                    return new string[0];
                }
                // Any other failure suffix for RMDTX still throws through CheckResponse.
                CheckResponse(sData.TrimStart(' '), "RMDTX");

                // The header is dropped only when it names RMDTX; the remaining lines are returned
                // as split, without trimming leading spaces.
                if(sData.TrimStart(' ').Contains("RMDTX")) contents.RemoveAt(0);
                return contents.ToArray();
            }
            catch (ConnectSerialException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
            catch (ConnectSerialAccessException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
        }

        /// <summary>
        /// 機器から測定データを取得します
        /// </summary>
        /// <param name="dao"></param>
        /// <param name="iDataNum"></param>
        /// <param name="oOptions">取得する項目</param>
        /// <returns></returns>
        public static string[] GetMeasDataTransfer(ICommDao dao, int iDataNum, MeasDataTransferOptions oOptions)
        {
            // GetOutputItems returns a copy of the option list, so later changes to oOptions do
            // not affect this call.
            return GetMeasDataTransfer(dao, iDataNum, oOptions.GetOutputItems());
        }

        /// <summary>
        /// 機器のデータフォーマットを設定します
        /// </summary>
        /// <param name="dao"></param>
        /// <param name="eFormatType"></param>
        public static void SetMode(ICommDao dao, CmdSFOMT.EFormatType eFormatType)
        {
            try
            {
                // GetMeasDataInfo calls this with Text before reading, and parses the later SDATA
                // reply with MeasInfoConverter.GetTextFileInfo.
                string sRes = dao.SendSync(new CmdSFOMT(eFormatType));
                string sData = sRes.Split('\r').Select(o => o.TrimStart(' ')).First();
                CheckResponse(sData, "SFOMT");
            }
            catch (ConnectSerialException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
            catch (ConnectSerialAccessException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
        }

        /// <summary>
        /// 記憶しているデータからデータを取得して内部データにセットします
        /// </summary>
        /// <param name="dao"></param>
        /// <param name="eDataType"></param>
        /// <param name="iDataNum"></param>
        public static void ReadData(ICommDao dao, CmdSREAD.EDataType eDataType, int iDataNum)
        {
            try
            {
                // This only selects the stored record iDataNum on the device and returns nothing;
                // the data itself is fetched afterwards with GetMeasData.
                string sRes = dao.SendSync(new CmdSREAD(eDataType, iDataNum));
                string sData = sRes.Split('\r').Select(o => o.TrimStart(' ')).First();
                CheckResponse(sData, "SREAD");
            }
            catch (ConnectSerialException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
            catch (ConnectSerialAccessException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
        }

        /// <summary>
        /// 機器から測定データを取得します
        /// </summary>
        /// <param name="dao"></param>
        /// <param name="iDataNum"></param>
        /// <returns></returns>
        public static string[] GetMeasData(ICommDao dao, int iDataNum)
        {
            try
            {
                // Unlike GetMeasDataTransfer, the returned array keeps the header line as its
                // first element, untrimmed.
                var contents = dao.SendSync(new CmdSDATA(iDataNum)).Split('\r');

                string sData = contents.First().TrimStart(' ');
                CheckResponse(sData, "SDATA");
                return contents;
            }
            catch (ConnectSerialException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
            catch (ConnectSerialAccessException e)
            {
                throw new SupportWareErrorException("E10033", e);
            }
        }

        /// <summary>
        /// 応答チェックを行う
        /// </summary>
        /// <param name="sTarget">応答メッセージ</param>
        /// <param name="sCommand">コマンド</param>
        private static void CheckResponse(string sTarget, string sCommand)
        {
            // The success suffix 80 is tested first, then CERR anywhere in the line, then exact
            // matches of the other suffixes; for sCommand "SREAD", "SREAD80" returns and "SREAD84"
            // throws E10004. A header matching none of these checks returns without an exception,
            // the same as success.
            if (sTarget == (sCommand + "80"))
            {
                return;
            }

            // CERR is searched anywhere in the line, not as a suffix after sCommand, so it is
            // caught whatever prefix the reply carries.
            if(sTarget.IndexOf("CERR") > -1)
            {
                throw new SupportWareErrorException("E10032");
            }
            // [a0 未対応コマンド
            if (sTarget == (sCommand + "a0"))
            {
                throw new SupportWareErrorException("E10029");
            }
            // [90 入力データ異常
            if (sTarget == (sCommand + "90"))
            {
                throw new SupportWareErrorException("E10035");
            }
            // [88 ファイルナンバー異常
            if (sTarget == (sCommand + "88"))
            {
                throw new SupportWareErrorException("E10003");
            }
            // [84 ファイルナンバー領域未使用
            if (sTarget == (sCommand + "84"))
            {
                throw new SupportWareErrorException("E10004");
            }
            // [82 未対応項目
            if (sTarget == (sCommand + "82"))
            {
                throw new SupportWareErrorException("E10030");
            }
            // [81 該当データなし
            if (sTarget == (sCommand + "81"))
            {
                throw new SupportWareErrorException("E10036");
            }
        }

        internal static MeasDataInfo GetMeasDataInfo(ICommDao dao, int iDataNum, OutputCurveInfo oOutputCurveInfo)
        {
            // The steps run in this order: text format, select record iDataNum, read the two
            // output item states, enable them, read the data, restore.
            SetMode(dao, CmdSFOMT.EFormatType.Text);

            // GetMeasData below reads with argument 0, so the record to read is chosen only by
            // this call.
            ReadData(dao, CmdSREAD.EDataType.MeasData, iDataNum);

            //出力項目の設定値を取得します
            var measDateState = GetOutputItem(dao, CmdSOUTI.EOutputItem.MeasDate);
            // Both states are read before the try block, so a failure here leaves the device's
            // output settings unchanged.
            var measCondState = GetOutputItem(dao, CmdSOUTI.EOutputItem.MeasCond);

            string[] contents;
            try
            {
                // 出力項目をONにする
                if (measDateState == CmdSOUTI.EStatus.Off) SetOutputItem(dao, CmdSOUTI.EOutputItem.MeasDate, CmdSOUTI.EStatus.On);
                // Items already On are left alone, so the finally block below only switches back
                // what was changed here.
                if (measCondState == CmdSOUTI.EStatus.Off) SetOutputItem(dao, CmdSOUTI.EOutputItem.MeasCond, CmdSOUTI.EStatus.On);

                contents = GetMeasData(dao, 0);                     // テキスト出力時SDATAの引数は0固定
            }
            finally
            {
                // 出力項目を元に戻す (読み出しが失敗しても)
                if (measDateState == CmdSOUTI.EStatus.Off) SetOutputItem(dao, CmdSOUTI.EOutputItem.MeasDate, CmdSOUTI.EStatus.Off);
                // If a restoring SetOutputItem throws, that exception replaces any exception from
                // GetMeasData, and contents is not used.
                if (measCondState == CmdSOUTI.EStatus.Off) SetOutputItem(dao, CmdSOUTI.EOutputItem.MeasCond, CmdSOUTI.EStatus.Off);
            }
            // The full SDATA reply, header line included, is turned into a list for
            // GetTextFileInfo and wrapped together with the caller's curve info.
            return new MeasDataInfo(MeasInfoConverter.GetTextFileInfo(contents.ToList()), oOutputCurveInfo);
        }
    }


}
