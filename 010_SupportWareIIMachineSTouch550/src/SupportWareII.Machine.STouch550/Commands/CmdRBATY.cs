/*
 * Requests battery information and turns the RBATY reply into a BatteryInfo with charge state and
 * battery level. Parse returns null for any reply it cannot use instead of throwing.
 */
using System;
using SupportWareII.Common.Data;
using SupportWareII.Common.Data.Report;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// バッテリー情報取得
    /// </summary>
    public class CmdRBATY : AbstractCommand
    {
        public const string COMMAND = "RBATY";

        public CmdRBATY()
            : base(COMMAND)
        {
        }

        public static BatteryInfo Parse(string sRes)
        {
            try
            {
                // Only leading spaces and a trailing carriage return are stripped before
                // splitting. int.Parse still accepts spaces around each number.
                var splitted = sRes.TrimStart(' ').TrimEnd('\r').Split(new[] { ',' });
                // Needs the echoed command name plus two numeric fields. For example,
                // "RBATY,1,2\r" yields ChargeState 1 and BatteryLevel 2, cast without a range
                // check.
                if (splitted.Length >= 3 && splitted[0] == COMMAND)
                {
                    return new BatteryInfo
                    {
                        ChargeState = (BatteryInfo.EChargeState)int.Parse(splitted[1]),
                        BatteryLevel = (BatteryInfo.EBatteryLevel)int.Parse(splitted[2]),
                    };
                }
            }
            catch
            {
            }

            return null;
        }
    }
}
