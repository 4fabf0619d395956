/*
 * Requests Certify information for either measurement conditions or measurement data. Parse
 * unpacks the reply's digits into flags numbered from 1.
 */
using System.Collections.Generic;
using System.Linq;
using SupportWareII.Common.Data;
using SupportWareII.Result.Data;
using SupportWareII.Result.Data.DataMember;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// Certify情報の取得
    /// </summary>
    public class CmdRSVCK : AbstractCommand
    {
        public const string COMMAND = "RSVCK";

        public enum EDataType
        {
            MeasCond = 0,
            MeasData = 1
        }

        public CmdRSVCK(EDataType eDataType)
            : base(COMMAND)
        {
            AddParam((int)eDataType);
        }

        public static Dictionary<int, bool> Parse(string sRes)
        {
            List<string> AryRes = sRes.Split(',').Select(o => o.TrimStart(' ').TrimEnd('\r', ' ')).ToList();

            // Split always returns at least one element, so First never throws here. A reply that
            // does not start with RSVCK gives an empty dictionary.
            if (AryRes.First() != COMMAND)
                return new Dictionary<int, bool>();

            AryRes.RemoveAt(0);

            var i = 1;

            // The remaining fields are joined and read one character at a time. For example,
            // "RSVCK,101,1" gives 1→true, 2→false, 3→true, 4→true. Any character other than '1'
            // counts as false.
            return string.Concat(AryRes).ToList()
                .Select(s => s == '1')
                .Aggregate(new Dictionary<int, bool>(), (prev, curr) => { prev.Add(i++, curr); return prev; });
        }
    }
}
