/*
 * Switches the output format for measurement data transfer, sending the chosen EFormatType as its
 * number: HEX 0, Text 1, SPC 2.
 */
using SupportWareII.Common.Data;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// 測定データ転送情報出力フォーマット切換え
    /// </summary>
    public class CmdSFOMT : AbstractCommand
    {
        public const string COMMAND = "SFOMT";

        public enum EFormatType
        {
            /// <summary>
            /// HEX形式
            /// </summary>
            HEX = 0,
            /// <summary>
            /// Text形式
            /// </summary>
            Text = 1,
            /// <summary>
            /// SPC形式
            /// </summary>
            SPC = 2
        }

        public CmdSFOMT(EFormatType eFormatType)
            : base(COMMAND)
        {
            // MakeOutputTextList passes EFormatType.Text to Controller.SetMode before it reads
            // data as text.
            AddParam((int)eFormatType);
        }
    }
}
