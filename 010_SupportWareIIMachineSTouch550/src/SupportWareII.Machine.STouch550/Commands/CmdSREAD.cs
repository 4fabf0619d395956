/*
 * Builds the SREAD command that selects either a measurement condition number or a measurement
 * data number. It checks the number against the range for the chosen kind, then sends the kind and
 * the number as two parameters.
 */
using SupportWareII.Common.Data;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// 測定条件・データの番号を選択
    /// </summary>
    public class CmdSREAD : AbstractCommand
    {
        public const string COMMAND = "SREAD";

        /// <summary>
        /// 選択したい測定条件・データの番号
        /// </summary>
        public enum EDataType
        {
            // 測定条件
            MeasCond = 0,
            // 測定データ
            MeasData = 1
        }

        /// <summary>
        /// iParam:0～15：測定条件番号 / 0～20：測定データ番号
        /// </summary>
        public CmdSREAD(EDataType eDataType, int iParam = 0)
            : base(COMMAND)
        {
            // MeasCond allows 0 to 15 and MeasData allows 0 to 20. The default branch catches
            // integers cast to EDataType that match no member. The default iParam of 0 passes both
            // checks.
            switch (eDataType)
            {
                case EDataType.MeasCond:
                    validateMeasCond(iParam);
                    break;

                case EDataType.MeasData:
                    validateMeasData(iParam);
                    break;

                default:
                    // 引数は内部でしか使わない値なので外部への通信エラーではない
                    // エラーは内部エラー
                    throw new SupportWareErrorException("E10033");
            }

            // Example: new CmdSREAD(EDataType.MeasData, 20) carries 1 then 20, while MeasCond with
            // 20 throws E10033 before anything is added.
            AddParam((int)eDataType);
            AddParam(iParam);
        }

        /// <summary>
        /// 測定条件設定が有効かどうか
        /// 返すのはエラーのみ
        /// 有効の場合は何も送信しない
        /// </summary>
        /// <param name="iDataIndex"></param>
        private void validateMeasCond(int iDataIndex)
        {
            if (0 > iDataIndex || 15 < iDataIndex)
            {
                // ここのエラーは内部エラーの為、本来通信エラーとして扱うべき
                throw new SupportWareErrorException("E10033");
            }
        }

        /// <summary>
        /// 測定データ設定が有効かどうか
        /// 返すのはエラーのみ
        /// 有効の場合は何も送信しない
        /// </summary>
        /// <param name="iDataIndex"></param>
        private void validateMeasData(int iDataIndex)
        {
            if (0 > iDataIndex || 20 < iDataIndex)
            {
                throw new SupportWareErrorException("E10033");
            }
        }
    }
}
