/*
 * Reports fixed details of this device type and passes device queries through. The image and the
 * name are constants. Battery info is always the same zero-level, low-charging value. Machine id,
 * system type and JP/USA mode are read through Controller using the given communication object.
 * Nothing is cached between calls.
 */
using System.Drawing;

using SupportWareII.Common.Data;
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Interface.Machine;
using static SupportWareII.Common.PluginDefine;
using SupportWareII.Machine.STouch550.Properties;

namespace SupportWareII.Machine.STouch550.Machine
{
    public class Infos : IMachineInfos
    {
        #region IMachineInfos メンバ

        public virtual Bitmap GetImage()
        {
            return Resources.MachineImage;
        }

        public virtual string GetMachineName()
        {
            return "Surfcom Touch (550)";
        }

        /// <summary>
        /// SWIIの場合：機会と通信した上でバッテリー情報を取る
        /// </summary>
        /// <param name="oDao"></param>
        /// <returns></returns>
        public virtual BatteryInfo GetBatteryInfo(ICommDao oDao)
        {
            // The connection call runs first for its effect, and nothing it produces feeds into
            // the battery result.
            Controller.ConnectionState(oDao);

            return GetBatteryInfo();
        }

        /// <summary>
        /// SWIIの場合：機器と切断時のバッテリー情報取得
        /// </summary>
        /// <returns></returns>
        public BatteryInfo GetBatteryInfoDisconnect()
        {
            return GetBatteryInfo();
        }

        /// <summary>
        /// 内部処理用バッテリー情報取得
        /// </summary>
        /// <returns></returns>
        private BatteryInfo GetBatteryInfo()
        {
            // Built new on each call with fixed values and no device read, so connected and
            // disconnected queries return identical content.
            return new BatteryInfo
                {
                    BatteryLevel = BatteryInfo.EBatteryLevel.ZERO,
                    ChargeState = BatteryInfo.EChargeState.LOWCHARGING,
                };
        }

        /// <summary>
        /// 機械IDの取得
        /// </summary>
        /// <param name="oDao"></param>
        public int GetMachineId(ICommDao oDao)
        {
            // The id comes straight from Controller, with no check or conversion here.
            return Controller.GetMachineId(oDao);
        }

        /// <summary>
        /// 機械タイプの取得
        /// </summary>
        /// <param name="oDao"></param>
        public string GetSystemTypeName(ICommDao oDao)
        {
            return Controller.GetSystemTypeName(oDao);
        }

        /// <summary>
        /// JP,USA区分の取得
        /// </summary>
        /// <param name="oDao"></param>
        /// <returns></returns>
        public E_JPMode? GetJPMode(ICommDao oDao)
        {
            // The result is nullable, and a null from Controller is returned as is.
            return Controller.GetJPMode(oDao);
        }
  
        #endregion

    }
}
