/*
 * Builds the SDATA command that selects measurement data, sent either with no parameter or with a
 * data number from 0 to 20.
 */
using SupportWareII.Common.Data;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// 測定データの選択
    /// </summary>
    public class CmdSDATA : AbstractCommand
    {
        public const string COMMAND = "SDATA";

        /// <summary>
        /// 0:データOutputなし
        /// 1:データOutputあり
        /// </summary>
        public enum EOutput
        {
            noOutput = 0,
            output = 1
        }

        /// <summary>
        /// This form adds no parameter, so the command name is sent alone.
        /// </summary>
        public CmdSDATA()
            : base(COMMAND)
        {
        }

        /// <summary>
        /// 0～20で出力設定
        /// </summary>
        public CmdSDATA(int iParam)
            : base(COMMAND)
        {
            // The number is checked before AddParam, so an out-of-range value throws E10033 and
            // nothing is added.
            validate(iParam);
            AddParam(iParam);
        }

        /// <summary>
        /// エラー送信。
        /// </summary>
        /// <exception cref="SupportWareErrorException"></exception>
        private void validate(int iParam)
        {
            if (0 > iParam || 20 < iParam)
            {
                //cmd 内でのエラーは通信不良以外にありえない
                throw new SupportWareErrorException("E10033");
            }
        }
    }
}
