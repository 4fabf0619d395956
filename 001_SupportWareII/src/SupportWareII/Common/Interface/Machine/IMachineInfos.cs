/*
 * Device information: an image and a name, plus battery state, machine ID, system type and a
 * nullable E_JPMode read through an ICommDao, with a separate battery query for when disconnected.
 */
using System.Drawing;
using SupportWareII.Common.Data.Report;

namespace SupportWareII.Common.Interface.Machine
{
    public interface IMachineInfos
    {
        Bitmap GetImage();

        string GetMachineName();

        BatteryInfo GetBatteryInfo(ICommDao oDao);
        BatteryInfo GetBatteryInfoDisconnect();

        int GetMachineId(ICommDao oDao);

        string GetSystemTypeName(ICommDao oDao);

        PluginDefine.E_JPMode? GetJPMode(ICommDao oDao);
    }
}
