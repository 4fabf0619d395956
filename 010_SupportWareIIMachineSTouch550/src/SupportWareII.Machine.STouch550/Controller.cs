/*
 * Wraps a command-and-reply protocol to a Surfcom Touch device behind static calls that keep no
 * state of their own. Each public method builds a command object, sends it with ICommDao.SendSync,
 * splits the reply on carriage returns and checks its first line with CheckResponse before the
 * command's Parse reads the whole reply. Serial connection failures of both kinds are rethrown as
 * SupportWareErrorException E10033; error codes that CheckResponse raises pass through unchanged.
 * GetMeasDataInfo chains several of these calls in a fixed order. It changes device output
 * settings along the way and puts back any it switched on.
 */
using System.Collections.Generic;
using System.Linq;
using SupportWareII.Common;
using SupportWareII.Common.Data.Report;
using SupportWareII.Machine.STouch550.Commands;
using SupportWareII.SysCond.Exceptions;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Data;

namespace SupportWareII.Machine.STouch550
{
    /// <summary>
    /// SurfcomTouchの制御を行います。
    /// </summary>
    public static class Controller
    {
        #region STouchコントローラ
        /// <summary>
        /// STouchの接続状態を取得します。
        /// </summary>
        /// <returns>接続状態</returns>
        public static BatteryInfo ConnectionState(ICommDao dao)
        {
            try
            {
                // This is the only call here that passes a second argument (500) to SendSync. The
                // first reply line, with leading spaces trimmed, must be the "RBATY" status; the
                // full reply is then parsed.
                var sResponse = dao.SendSync(new CmdRBATY(), 500);
                CheckResponse(sResponse.Split('\r').Select(o => o.TrimStart(' ')).First(), "RBATY");
                return CmdRBATY.Parse(sResponse);
            }
            catch (ConnectSerialException ex)
            {
                // Only the two serial exception types are converted, both to E10033. The
                // SupportWareErrorException thrown by CheckResponse is not caught here and reaches
                // the caller with its own code.
                throw new SupportWareErrorException("E10033", ex);
            }
            catch (ConnectSerialAccessException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
        }

        /// <summary>
        /// STouchの装置ＩＤを取得します。
        /// </summary>
        /// <returns>装置ＩＤ</returns>
        public static int GetMachineId(ICommDao dao)
        {
            try
            {
                // The same pattern is used with RAPID. The first trimmed line is checked and the
                // whole reply is parsed into an int.
                var sResponse = dao.SendSync(new CmdRAPID());
                CheckResponse(sResponse.Split('\r').Select(o => o.TrimStart(' ')).First(), "RAPID");
                return CmdRAPID.Parse(sResponse);
            }
            catch (ConnectSerialException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
            catch (ConnectSerialAccessException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
        }

        /// <summary>
        /// STouchのシステム種別名を取得します
        /// </summary>
        /// <returns>装置名</returns>
        public static string GetSystemTypeName(ICommDao dao)
        {
            try
            {
                var sResponse = dao.SendSync(new CmdRSTYP());
                CheckResponse(sResponse.Split('\r').Select(o => o.TrimStart(' ')).First(), "RSTYP");
                return CmdRSTYP.Parse(sResponse);
            }
            catch(ConnectSerialException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
            catch(ConnectSerialAccessException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
        }


        /// <summary>
        /// STouchのJPモードを取得します
        /// </summary>
        /// <returns>JPモード(未設定時:null)</returns>
        public static PluginDefine.E_JPMode? GetJPMode(ICommDao dao)
        {
            try
            {
                var sResponse = dao.SendSync(new CmdRJPMD());

                // The trimmed first line is kept in a variable so it can be inspected before
                // CheckResponse runs.
                var sRes = sResponse.Split('\r').Select(o => o.TrimStart(' ')).First();

                // A reply containing CERR gives null here, where CheckResponse would otherwise
                // throw E10032 for it.
                if(sRes.IndexOf("CERR") > -1)
                {
                    return null;
                }

                CheckResponse(sRes, "RJPMD");

                return CmdRJPMD.Parse(sResponse);
            }
            catch (ConnectSerialException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
            catch (ConnectSerialAccessException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
        }


        /// <summary>
        /// 測定データ保存状態リストを取得します。
        /// </summary>
        /// <returns>測定データ保存状態リスト</returns>
        public static Dictionary<int, bool> GetMeasDataMemorySaveStatus(ICommDao dao)
        {
            try
            {
                // The data and condition variants share the command name RSVCK and differ only in
                // the EDataType passed. Both parse into a dictionary keyed by int.
                var sResponse = dao.SendSync(new CmdRSVCK(CmdRSVCK.EDataType.MeasData));
                CheckResponse(sResponse.Split('\r').Select(o => o.TrimStart(' ')).First(), "RSVCK");
                return CmdRSVCK.Parse(sResponse);
            }
            catch (ConnectSerialException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
            catch (ConnectSerialAccessException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
        }

        /// <summary>
        /// 測定条件書式保存状態リストを取得します。
        /// </summary>
        /// <returns>測定条件書式保存状態リスト</returns>
        public static Dictionary<int, bool> GetMeasCondMemorySaveStatus(ICommDao dao)
        {
            try
            {
                var sResponse = dao.SendSync(new CmdRSVCK(CmdRSVCK.EDataType.MeasCond));
                CheckResponse(sResponse.Split('\r').Select(o => o.TrimStart(' ')).First(), "RSVCK");
                return CmdRSVCK.Parse(sResponse);
            }
            catch (ConnectSerialException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
            catch (ConnectSerialAccessException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
        }

        /// <summary>
        /// 出力指定ビットのＯＮ／ＯＦＦを取得します。
        /// </summary>
        /// <param name="eOutputItem">出力アイテム</param>
        /// <returns>状態</returns>
        public static CmdSOUTI.EStatus GetOutputItem(ICommDao dao, CmdSOUTI.EOutputItem eOutputItem)
        {
            try
            {
                // The reply is parsed into a key/value pair. The key echoes the item that was
                // asked about.
                var sResponse = dao.SendSync(new CmdROUTI(eOutputItem));
                CheckResponse(sResponse.Split('\r').Select(o => o.TrimStart(' ')).First(), "ROUTI");
                var oRes = CmdROUTI.Parse(sResponse);
                // If the echoed item differs from the requested one, E10004 is thrown. The serial
                // catches below do not touch it.
                if(eOutputItem != oRes.Key)
                {
                    throw new SupportWareErrorException("E10004");
                }
                return oRes.Value;
            }
            catch (ConnectSerialException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
            catch (ConnectSerialAccessException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
        }

        /// <summary>
        /// 出力指定ビットのＯＮ／ＯＦＦを設定します。
        /// </summary>
        /// <param name="eOutputItem">出力アイテム</param>
        /// <param name="eStatus">状態</param>
        public static void SetOutputItem(ICommDao dao, CmdSOUTI.EOutputItem eOutputItem, CmdSOUTI.EStatus eStatus)
        {
            try
            {
                // Nothing is parsed; success means only that the first line passed CheckResponse.
                var sResponse = dao.SendSync(new CmdSOUTI(eOutputItem, eStatus));
                CheckResponse(sResponse.Split('\r').Select(o => o.TrimStart(' ')).First(), "SOUTI");
            }
            catch (ConnectSerialException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
            catch (ConnectSerialAccessException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
        }

        /// <summary>
        /// 測定データ転送処理を行います。
        /// </summary>
        /// <param name="iDataNum">測定データ番号</param>
        /// <param name="eOutputItems">出力アイテム</param>
        /// <returns>測定データ</returns>
        private static string[] GetMeasDataTransfer(ICommDao dao,int iDataNum, List<CmdRMDTX.EOutputItem> eOutputItems)
        {
            try
            {
                // The lines are kept untrimmed. Only the first line is trimmed, and only for the
                // comparisons below.
                var oLines = dao.SendSync(new CmdRMDTX(iDataNum, eOutputItems)).Split('\r').ToList();
                var sResponse = oLines.First();
                // The exact reply "RMDTX81" returns an empty array instead of reaching
                // CheckResponse, which would throw E10036 for it.
                if(sResponse.TrimStart(' ') == "RMDTX81")
                {
                    return new string[0];
                }
                CheckResponse(sResponse.TrimStart(' '), "RMDTX");
                // The header is dropped only when it names RMDTX. CheckResponse lets unlisted
                // replies through, so a first line without RMDTX stays in the result as data.
                if (sResponse.TrimStart(' ').Contains("RMDTX"))
                {
                    oLines.RemoveAt(0);
                }

                return oLines.ToArray();
            }
            catch (ConnectSerialException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
            catch (ConnectSerialAccessException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
        }

        /// <summary>
        /// 測定データ転送処理を行います。
        /// </summary>
        /// <param name="iDataNum">測定データ番号</param>
        /// <param name="oOptions">出力項目オプション</param>
        public static string[] GetMeasDataTransfer(ICommDao dao, int iDataNum, MeasDataTransferOptions oOptions)
        {
            // Options are turned into their item list (a copy) before the private overload builds
            // CmdRMDTX.
            return GetMeasDataTransfer(dao, iDataNum, oOptions.GetOutputItems());
        }

        /// <summary>
        /// 指定データを送信するよう設定します。
        /// </summary>
        /// <param name="dao">接続インスタンス</param>
        /// <param name="eFormatType">測定データの保存形式</param>
        public static void SetMode(ICommDao dao, CmdSFOMT.EFormatType eFormatType)
        {
            try
            {
                // This selects the format the device uses for later data replies; GetMeasDataInfo
                // relies on it being Text.
                var sResponse = dao.SendSync(new CmdSFOMT(eFormatType));
                CheckResponse(sResponse.Split('\r').Select(o => o.TrimStart(' ')).First(), "SFOMT");
            }
            catch (ConnectSerialException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
            catch (ConnectSerialAccessException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
        }

        /// <summary>
        /// 指定データを読み込みます。
        /// </summary>
        /// <param name="dao">接続インスタンス</param>
        /// <param name="eDataType">測定データ／測定条件書式の指定</param>
        /// <param name="iDataNum">測定データ／測定条件書式の読み出し番号</param>
        public static void ReadData(ICommDao dao, CmdSREAD.EDataType eDataType, int iDataNum)
        {
            try
            {
                // This selects a stored data or condition entry by number on the device. The reply
                // gives only a status.
                var sResponse = dao.SendSync(new CmdSREAD(eDataType, iDataNum));
                CheckResponse(sResponse.Split('\r').Select(o => o.TrimStart(' ')).First(), "SREAD");
            }
            catch (ConnectSerialException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
            catch (ConnectSerialAccessException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
        }

        /// <summary>
        /// 測定データを読み込みます。
        /// </summary>
        /// <param name="dao">接続インスタンス</param>
        /// <param name="iDataNum">測定データ／測定条件書式の読み出し番号</param>
        /// <returns>測定データ</returns>
        public static string[] GetMeasData(ICommDao dao, int iDataNum)
        {
            try
            {
                // Unlike GetMeasDataTransfer, every line is returned, including the status header
                // line, and none are trimmed.
                var sResponse = dao.SendSync(new CmdSDATA(iDataNum)).Split('\r');
                CheckResponse(sResponse.First().TrimStart(' '), "SDATA");
                return sResponse;
            }
            catch (ConnectSerialException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
            catch (ConnectSerialAccessException ex)
            {
                throw new SupportWareErrorException("E10033", ex);
            }
        }




        /// <summary>
        /// データ送信後に返却された情報を判定します。
        /// </summary>
        /// <param name="sTarget">判定文字列</param>
        /// <param name="sCommand">コマンド名</param>
        private static void CheckResponse(string sTarget, string sCommand)
        {
            // Only an exact match with the command name plus "80" returns at once; "RSVCK80" is
            // one example. A reply containing CERR anywhere throws E10032 before the suffix
            // checks. Exact matches with suffix a0, 90, 88, 84, 82 or 81 each map to their own
            // code, so "RSVCK84" throws E10004. Any other text returns without an error.
            if (sTarget == sCommand + "80") return;

            if (sTarget.IndexOf("CERR") > -1)
            {
                throw new SupportWareErrorException("E10032");
            }

            if (sTarget == sCommand + "a0")
            {
                throw new SupportWareErrorException("E10029");
            }

            if (sTarget == sCommand + "90")
            {
                throw new SupportWareErrorException("E10035");
            }

            if (sTarget == sCommand + "88")
            {
                throw new SupportWareErrorException("E10003");
            }

            if (sTarget == sCommand + "84")
            {
                throw new SupportWareErrorException("E10004");
            }

            if (sTarget == sCommand + "82")
            {
                throw new SupportWareErrorException("E10030");
            }

            if (sTarget == sCommand + "81")
            {
                throw new SupportWareErrorException("E10036");
            }
        }

        #endregion


        #region MeasDataTransferOptions

       

        /// <summary>
        /// 測定データ情報を取得します。
        /// </summary>
        /// <param name="iDataNum">測定データ番号</param>
        /// <param name="oOutputCurveInfo">測定データ転送設定</param>
        internal static Result.Data.DataMember.MeasDataInfo GetMeasDataInfo(ICommDao dao, int iDataNum, Result.Data.DataMember.OutputCurveInfo oOutputCurveInfo)
        {
            // The order matters. The text format is set first, then SREAD selects entry iDataNum,
            // and only then are the output settings read and the data fetched.
            Controller.SetMode(dao, CmdSFOMT.EFormatType.Text);

            Controller.ReadData(dao, CmdSREAD.EDataType.MeasData, iDataNum);

            // Both statuses are read before the try block. If either read fails, nothing has been
            // changed yet and there is nothing to restore.
            CmdSOUTI.EStatus eMeasDateStatus = Controller.GetOutputItem(dao, CmdSOUTI.EOutputItem.MeasDate);
            CmdSOUTI.EStatus eMeasCondStatus = Controller.GetOutputItem(dao, CmdSOUTI.EOutputItem.MeasCond);

            string[] sMeasData;
            try
            {
                // Only items that are currently Off are switched on. Items already On are left as
                // the device had them.
                if (eMeasDateStatus == CmdSOUTI.EStatus.Off)
                {
                    Controller.SetOutputItem(dao, CmdSOUTI.EOutputItem.MeasDate, CmdSOUTI.EStatus.On);
                }

                if (eMeasCondStatus == CmdSOUTI.EStatus.Off)
                {
                    Controller.SetOutputItem(dao, CmdSOUTI.EOutputItem.MeasCond, CmdSOUTI.EStatus.On);
                }

                // The number passed is 0; the entry was already selected by the ReadData call
                // above.
                sMeasData = Controller.GetMeasData(dao, 0);
            }
            finally
            {
                // 読み出しが失敗しても出力項目を元に戻す
                if (eMeasDateStatus == CmdSOUTI.EStatus.Off)
                {
                    // The finally block sets back to Off only the items that were Off before. It
                    // runs even if switching on or reading failed. An exception raised here would
                    // replace the original one.
                    Controller.SetOutputItem(dao, CmdSOUTI.EOutputItem.MeasDate, CmdSOUTI.EStatus.Off);
                }

                if (eMeasCondStatus == CmdSOUTI.EStatus.Off)
                {
                    Controller.SetOutputItem(dao, CmdSOUTI.EOutputItem.MeasCond, CmdSOUTI.EStatus.Off);
                }
            }

#pragma warning disable CS0618 // コンパイラ警告（レベル 2）を無効にする
            // The reply lines are given as a list to MeasInfoConverter.GetTextFileInfo, and the
            // result is paired with oOutputCurveInfo.
            return new Result.Data.DataMember.MeasDataInfo(Machine.MeasInfoConverter.GetTextFileInfo(sMeasData.ToList()), oOutputCurveInfo);
#pragma warning restore CS0618 // コンパイラ警告（レベル 2）を有効にする
        }


        #endregion
    }
}
