/*
 * Reads the number of applications the user has registered. The constructor builds the bare RAPID
 * command, and Parse turns the device's comma-separated reply into that count.
 */
using System.Collections.Generic;
using System.Linq;
using SupportWareII.Common.Data;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// ユーザー登録されているアプリケーション数の取得
    /// </summary>
    public class CmdRAPID : AbstractCommand
    {
        public const string COMMAND = "RAPID";

        public CmdRAPID()
            : base(COMMAND)
        {
        }

        public static int Parse(string sRes)
        {
            // カンマで切って配列にする
            List<string> AryRes =
                sRes.Split(',').Select(o => o.TrimStart(' ').TrimEnd('\r', ' ')).ToList();

            // 1要素目はコマンド名を格納しているので削除
            AryRes.RemoveAt(0);

            int iValue;
            
            // Example: the reply "RAPID, 3\r" splits and trims to ["RAPID", "3"]. After the
            // command name is dropped, "3" parses to 3. A non-numeric value raises E10033.
            if (int.TryParse(AryRes[0], out iValue))
            {
                return iValue;
            }

            throw new SupportWareErrorException("E10033");
        }
    }
}
