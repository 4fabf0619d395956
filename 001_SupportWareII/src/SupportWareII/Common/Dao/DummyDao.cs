/*
 * Stands in for a real communication link by answering each sent command string from a fixed table
 * of canned replies, built once in the constructor. SendSync and SendSyncMultiLine both log the
 * command, get the reply from _sendSync, and log at most 199 characters of it. Some table entries
 * also carry an action that runs before the lookup and rewrites the stored "SDATA,0" reply, so
 * what "SDATA,0" returns depends on which "SREAD" command was sent last. Open, ReOpen and Close
 * only set a flag, while SendAsync and OnRecv throw NotSupportedException.
 */
using Brasanor.Zalvinia.Attributes;
using Brasanor.Zalvinia.Log;
using SupportWareII.Common.Data;
using SupportWareII.Common.Interface;
using SupportWareII.Result.Data;
using SupportWareII.SysCond;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SupportWareII.Common.Dao
{
    public partial class DummyDao : ICommDao
    {
        /// <summary>
        /// Maps exact command strings to the full reply text, including its trailing CR.
        /// </summary>
        private Dictionary<string, string> moCommandList;
        /// <summary>
        /// Side effects keyed by the same command strings as moCommandList; _sendSync runs a
        /// matching one before it looks up the reply.
        /// </summary>
        private Dictionary<string, Action> moActionList;
        
        /// <summary>
        /// ICommDaoの実装
        /// </summary>
        public string TypeText
        {
            get { return "DUMMY"; }
        }

        /// <summary>
        /// ICommDaoの実装
        /// </summary>
        private bool mtIsOpen;
        /// <summary>
        /// Reflects only calls to Open, ReOpen and Close; _sendSync never checks it, so sending
        /// works whether or not the instance is open.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return mtIsOpen;
            }
        }

        /// <summary>
        /// ICommDaoの実装
        /// </summary>
        public void Open(ICommSetting oCommSetting)
        {
            // The setting argument is not read.
            mtIsOpen = true;
        }

        public void ReOpen()
        {
            mtIsOpen = true;
        }

        /// <summary>
        /// ICommDaoの実装
        /// </summary>
        public void Close()
        {
            mtIsOpen = false;
        }

        /// <summary>
        /// ICommDaoの実装
        /// </summary>
        public string SendSync(AbstractCommand oCommand, int? iTimeout = null)
        {
            moLog.Debug("SEND: " + oCommand.GetCommandString());
            string res = _sendSync(oCommand, iTimeout);
            // The trimming affects only the logged text, and the untrimmed reply is returned;
            // Math.Min keeps Substring in range for replies shorter than 199 characters.
            string sRecv = res.TrimEnd('\r', '\n', ' ', '\t');
            moLog.Debug("RECV: " + sRecv.Substring(0, Math.Min(sRecv.Length, 199)));
            return res;
        }
        public string SendSyncMultiLine(AbstractCommand oCommand, int? iTimeout = null)
        {
            // The " - 0x04" suffix appears only in the log; the reply comes from the same table
            // that SendSync uses.
            moLog.Debug("SEND: " + oCommand.GetCommandString() + " - 0x04");
            string res = _sendSync(oCommand, iTimeout);
            string sRecv = res.TrimEnd('\r', '\n', ' ', '\t');
            moLog.Debug("RECV: " + sRecv.Substring(0, Math.Min(sRecv.Length, 199)));
            return res;
        }
        private string _sendSync(AbstractCommand oCommand, int? iTimeout = null)
        {
            string send = oCommand.GetCommandString();
            // The action runs first so that one command can both change state and answer, e.g.
            // "SREAD,1,2" replaces the "SDATA,0" entry with an R-curve reply and then returns
            // "SREAD80\r".
            if (moActionList.Keys.Contains(send))
            {
                moActionList[send]();
            }
            if (moCommandList.Keys.Contains(send))
            {
                return moCommandList[send];
            }
            else
            {
                // 未対応コマンドは「コマンド名+81」とする
                return oCommand.Command + "81\r";
            }
        }

        /// <summary>
        /// ICommDaoの実装
        /// </summary>
        public void SendAsync(AbstractCommand oCommand)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// ICommDaoの実装
        /// </summary>
        public EventHandler OnRecv
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// ICommDaoの実装
        /// </summary>
        public ICommDao Clone()
        {
            // A fresh instance rebuilds the table, so "SDATA,0" changes made by SREAD actions are
            // not carried over.
            return new DummyDao();
        }

        public string GetUniqueSettingId()
        {
            return "DUMMY";
        }

        public DummyDao()
        {
            // それっぽい応答を返す
            InitCommandList();
        }
        /// <summary>
        /// Both dictionaries must exist before any send, because _sendSync reads them without a
        /// null check.
        /// </summary>
        private void InitCommandList()
        {
            moCommandList = new Dictionary<string, string>();
            moActionList = new Dictionary<string, Action>();

            // Add throws on a duplicate key, so each command string can be registered only once;
            // Update overwrites an entry and is what the actions use.
            Action<string, string> Add = (send, recv) => moCommandList.Add(send, recv);
            Action<string, string> Update = (send, recv) => moCommandList[send] = recv;
            Action<string, string, Action> AddWithAction = (send, recv, action) =>
            {
                Add(send, recv);
                moActionList.Add(send, action);
            };

            Add("RBATY", "RBATY,1,2\r");
            Add("SSYSC,5,0", "SSYSC80\r");
            Add("RSVCK,0", "RSVCK,1111000000,000000000,000000000\r");
            Add("RSVCK,1", "RSVCK,1111000000,000000000,000000000\r");
            Add("SFOMT,1", "SFOMT80\r");
            // Each action calls resSDATA when it runs, so the date and time in the "SDATA,0" reply
            // are refreshed at every SREAD.
            AddWithAction("SREAD,1,1", "SREAD80\r", () => Update("SDATA,0", resSDATA(E_MeasType.PCurve, E_CalcStd.ISO_97_09)));
            AddWithAction("SREAD,1,2", "SREAD80\r", () => Update("SDATA,0", resSDATA(E_MeasType.RCurve, E_CalcStd.ISO_97_09)));
            AddWithAction("SREAD,1,3", "SREAD80\r", () => Update("SDATA,0", resSDATA(E_MeasType.WCurve, E_CalcStd.ISO_97_09)));
            AddWithAction("SREAD,1,4", "SREAD80\r", () => Update("SDATA,0", resSDATA(E_MeasType.FilteredWaviness, E_CalcStd.ISO_97_09)));
            Add("ROUTI,0", "ROUTI,0,1\r");
            Add("ROUTI,2", "ROUTI,2,1\r");
            Add("ROUTI,5", "ROUTI,5,1\r");
            Add("SOUTI,0,1", "SOUTI80\r");
            Add("SOUTI,2,1", "SOUTI80\r");
            Add("SOUTI,0,0", "SOUTI80\r");
            Add("SOUTI,2,0", "SOUTI80\r");
            Add("SDATA,0", resSDATA(E_MeasType.PCurve, E_CalcStd.ISO_97_09));

            Add("RMDTX,0,4", StripLineFeed(resMeasCond()));
            Add("RMDTX,0,5", StripLineFeed(resMeasData()));
            Add("RMDTX,0,30", StripLineFeed(resParameter()));
            Add("RMDTX,0,DF00", StripLineFeed(resData()));
            // 010 の CmdRMDTX が組み立てるコード (1:測定日 4:測定条件 8:演算条件 100:P曲線 200:R曲線)
            var asCurves = StripLineFeed(resData()).Split(new[] { "\r\r" }, StringSplitOptions.None);
            // Codes 8 and C share the measurement-condition reply, and 9 and D share the
            // measurement-data reply.
            Add("RMDTX,0,8", StripLineFeed(resMeasCond()));
            Add("RMDTX,0,C", StripLineFeed(resMeasCond()));
            Add("RMDTX,0,9", StripLineFeed(resMeasData()));
            Add("RMDTX,0,D", StripLineFeed(resMeasData()));
            Add("RMDTX,0,100", asCurves[0] + "\r");
            Add("RMDTX,0,200", "RMDTX80\r" + asCurves[1]);
            Add("RMDTX,0,300", StripLineFeed(resData()));
            Add("RAPID", "RAPID,9999\r");
            Add("RSTYP", "RSTYP,0\r");
            Add("RJPMD", "RJPMD,2\r");
        }

        /// <summary>
        /// Replacing "\r\n" before "\n" keeps a CRLF from turning into two CRs.
        /// </summary>
        private string StripLineFeed(string s)
        {
            // 応答文の改行はソースの改行 (CRLF でも LF だけでも) を CR にする
            return s.Replace("\r\n", "\r").Replace("\n", "\r");
        }

        /// <summary>
        /// Fills the template's {Date} (yyyy/MM/dd), {Time} (HH:mm:ss), {MeasType} and {CalcStd}
        /// placeholders after converting its line breaks to CR.
        /// </summary>
        private string resSDATA(E_MeasType eMeasType, E_CalcStd eCalcStd)
        {
            return StripLineFeed(resSDATAtemplate())
                    .Replace("{Date}", DateTime.Now.ToString("yyyy/MM/dd"))
                    .Replace("{Time}", DateTime.Now.ToString("HH:mm:ss"))
                   .Replace("{MeasType}", eMeasType.ToStringEnum())
                   .Replace("{CalcStd}", eCalcStd.ToStringEnum());
        }
    }
}
