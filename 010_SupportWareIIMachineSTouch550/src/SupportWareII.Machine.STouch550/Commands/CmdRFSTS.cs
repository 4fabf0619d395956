/*
 * Defines the parameterless RFSTS command that asks for the function start state of form and
 * groove measurement.
 */
using SupportWareII.Common.Data;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// 面取測定 / 溝測定 (FORM/GROOVE) のFunction着手状態取得
    /// </summary>
    public class CmdRFSTS : AbstractCommand
    {
        public const string COMMAND = "RFSTS";

        public CmdRFSTS()
            : base(COMMAND)
        {
        }
    }
}
