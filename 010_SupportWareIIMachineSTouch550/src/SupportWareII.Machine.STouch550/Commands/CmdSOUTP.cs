/*
 * Builds the SOUTP command that turns output of one measurement item on or off. The item number (0
 * to 200) is followed by 0 or 1.
 */
using SupportWareII.Common.Data;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// 測定項目出力の有効無効設定
    /// </summary>
    public class CmdSOUTP : AbstractCommand
    {
        public const string COMMAND = "SOUTP";

        public enum EOutput
        {
            // ＯＦＦ
            noOutput = 0,

            // ＯＮ
            output = 1
        }

        /// <summary>
        /// iParam：0～200：測定アイテム番号
        /// eOutput：0：出力しない 1：出力する
        /// </summary>
        public CmdSOUTP(int iParam, EOutput eOutput)
            : base(COMMAND)
        {
            // Validation runs first, so an invalid item throws E10033 before any parameter is
            // added. For example, new CmdSOUTP(12, EOutput.output) carries 12 then 1.
            validate(iParam);
            AddParam(iParam);
            AddParam((int)eOutput);
        }

        /// <summary>
        /// エラー送信。
        /// </summary>
        /// <exception cref="SupportWareErrorException"></exception>
        private void validate(int iParam)
        {
            if (0 > iParam || 200 < iParam)
            {
                //cmd 内でのエラーは通信不良以外にありえない
                throw new SupportWareErrorException("E10033");
            }
        }
    }
}
