/*
 * Reads the machine type and maps the reply's code to the E_SystemType string that identifies the
 * model.
 */
using System.Collections.Generic;
using System.Linq;
using Brasanor.Zalvinia.Attributes;
using SupportWareII.Common.Data;
using static SupportWareII.Common.PluginDefine;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// 測定機種ごとに付加価値機能が異なるマシン機種情報読み込み
    /// </summary>
    public class CmdRSTYP : AbstractCommand
    {
        public const string COMMAND = "RSTYP";

        public CmdRSTYP()
            : base(COMMAND)
        {
        }

        /// <summary>
        /// The reply must start with the command name. That field is discarded without being
        /// compared.
        /// </summary>
        public static string Parse(string sRes)
        {
            // カンマで切って配列にする
            List<string> AryRes =
                sRes.Split(',').Select(o => o.TrimStart(' ').TrimEnd('\r', ' ')).ToList();

            // 1要素目はコマンド名を格納しているので削除
            AryRes.RemoveAt(0);

            // Matching uses the exact trimmed text: "0", "1" and "2" map to STouch, STouch550 and
            // HANDYPlus, while "00" or an empty field raises E10033.
            switch (AryRes[0])
            {
                case "0":
                    return E_SystemType.STouch.ToStringEnum();

                case "1":
                    return E_SystemType.STouch550.ToStringEnum();

                case "2":
                    return E_SystemType.HANDYPlus.ToStringEnum();

                default:
                    throw new SupportWareErrorException("E10033");
            }
        }
    }
}
