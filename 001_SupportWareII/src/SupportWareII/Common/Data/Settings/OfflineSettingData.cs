/*
 * Implements ICommSetting with TypeText fixed to "Offline" and every other property freely
 * settable. Unlike the dummy setting, it carries no data-contract attributes.
 */
using SupportWareII.Common.Interface;

namespace SupportWareII.Common.Data.Settings
{
    public class OfflineSettingData : ICommSetting
    {
        public string Name { get; set; }

        public string TypeText => "Offline";

        public E_DataFormat DataFormat { get; set; }

        public string PortText { get; set; }

        public string MachineTypeName { get; set; }

        public int MachineId { get; set; }

    }
}
