/*
 * Asks the device whether one data-transfer output item is currently on or off. Parse turns the
 * reply into an item/status pair using CmdSOUTI's enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SupportWareII.Common.Data;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// 測定データ転送情報出力項目の出力状態の読み込み
    /// </summary>
    public class CmdROUTI : AbstractCommand
    {
        public const string COMMAND = "ROUTI";

        public CmdROUTI(CmdSOUTI.EOutputItem eItem)
            : base(COMMAND)
        {
            // The item is sent as its CmdSOUTI.EOutputItem number; for example, AreaValue is sent
            // as 5.
            AddParam((int)eItem);
        }

        public static KeyValuePair<CmdSOUTI.EOutputItem, CmdSOUTI.EStatus> Parse(string sRes)
        {
            try
            {
                var res = sRes.Split(',').Select(s => s.TrimStart(' ').TrimEnd('\r', ' ')).ToList();

                if (res.FirstOrDefault() != COMMAND)
                    throw new ArgumentException();

                // Example: "ROUTI,5,1" gives (AreaValue, On). A wrong command name, a missing
                // field or non-numeric text all end up as E10033.
                var outputItem = (CmdSOUTI.EOutputItem)int.Parse(res[1]);
                var status = (CmdSOUTI.EStatus)int.Parse(res[2]);

                return new KeyValuePair<CmdSOUTI.EOutputItem, CmdSOUTI.EStatus>(outputItem, status);
            }
            catch (Exception)
            {
                throw new SupportWareErrorException("E10033");
            }
        }
    }
}
