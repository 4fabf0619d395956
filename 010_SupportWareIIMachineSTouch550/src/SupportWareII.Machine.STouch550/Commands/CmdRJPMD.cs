/*
 * Builds the RJPMD command that asks for the job area mode. Parse converts the first value after
 * the command name into E_JPMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brasanor.Zalvinia.Attributes;
using SupportWareII.Common.Data;
using static SupportWareII.Common.PluginDefine;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// ジョブエリアのモード取得
    /// </summary>
    public class CmdRJPMD : AbstractCommand
    {
        public const string COMMAND = "RJPMD";

        public CmdRJPMD()
            : base(COMMAND)
        {
        }

        public static E_JPMode Parse(string sRes)
        {
            // Every failure in this block, including a missing field or non-numeric text, is
            // rethrown as E10033, so callers see only that one code.
            try
            {
                // カンマで切って配列にする
                List<string> AryRes =
                    sRes.Split(',').Select(o => o.TrimStart(' ').TrimEnd('\r', ' ')).ToList();

                // 1要素目はコマンド名を格納しているので削除
                AryRes.RemoveAt(0);

                int iValue;

                if (!int.TryParse(AryRes[0], out iValue))
                {
                    throw new SupportWareErrorException("E10033");
                }

                // The cast accepts any integer, so a number with no matching E_JPMode member still
                // comes back as that numeric value.
                return (E_JPMode)iValue;
            }
            catch
            {
                throw new SupportWareErrorException("E10033");
            }
        }
    }
}
