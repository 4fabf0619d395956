/*
 * Supplies this machine's image, name and battery reading by overriding the S-TOUCH(550) Infos.
 * Every other member, and how commands are sent, comes from that base class unchanged.
 */
using System.Drawing;
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Interface;
using SupportWareII.Machine.HANDYPlus.Properties;

namespace SupportWareII.Machine.HANDYPlus.Machine
{
    /// <summary>
    /// 機能固有の情報 (名前・画像)。通信は S-TOUCH(550) と同じコマンドで行う。
    /// </summary>
    public class Infos : STouch550.Machine.Infos
    {
        /// <summary>
        /// 装置画像
        /// </summary>
        public override Bitmap GetImage()
        {
            // Each call builds a new blank 128 by 128 bitmap in Resources, so callers never share
            // one instance.
            return Resources.MachineImage;
        }

        /// <summary>
        /// 機種名
        /// </summary>
        public override string GetMachineName()
        {
            return Common.MACHINE_NAME;
        }

        /// <summary>
        /// バッテリー情報 (RBATY)
        /// </summary>
        public override BatteryInfo GetBatteryInfo(ICommDao oDao)
        {
            // Hands the same connection to Controller.ConnectionState.
            return Controller.ConnectionState(oDao);
        }
    }
}
