/*
 * Builds the ROUTP command that reads whether output of one measurement item, numbered 0 to 200,
 * is enabled.
 */
using SupportWareII.Common.Data;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// 測定項目出力の有効無効読み込み
    /// </summary>
    public class CmdROUTP : AbstractCommand
    {
        public const string COMMAND = "ROUTP";

        /// <summary>
        /// 0～200：測定アイテム番号
        /// </summary>
        public CmdROUTP(int iParam)
            : base(COMMAND)
        {
            validate(iParam);
            AddParam(iParam);
        }

        /// <summary>
        /// エラー送信。
        /// </summary>
        /// <exception cref="SupportWareErrorException"></exception>
        private void validate(int iParam)
        {
            // Both bounds are inclusive. A failure raises E10003 with a message naming the
            // rejected number, not the bare E10033 used by the other commands here.
            if (0 > iParam || 200 < iParam)
            {
                // ここのエラーは内部エラーの為、本来通信エラーとして扱うべき
                throw new SupportWareErrorException("E10003", "ROUTP コマンドで対応できないパラメータ番号が指定されました " + iParam);
            }
        }
    }
}
