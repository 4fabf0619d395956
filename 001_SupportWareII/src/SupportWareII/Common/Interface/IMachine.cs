/*
 * Contract for a device plug-in: on top of IPlugin it gives the machine-type name, vendor and
 * product IDs, and separate objects for information, forms, measurement data and conditions, text
 * creation and report settings. LoadSetting returns null when no setting exists.
 */
using SupportWareII.Common.Interface.Machine;

namespace SupportWareII.Common.Interface
{
    public interface IMachine : IPlugin
    {
        /// <summary>
        /// 機種名
        /// </summary>
        string MachineTypeName { get; }

        string VendorId { get; }
        string ProductId { get; }
        IMachineInfos Infos { get; }
        IMachineForms Forms { get; }
        IMachineMeasData MeasData { get; }
        IMachineMeasCond MeasCond { get; }
        IMachineCreateText CreateText { get; }
        IMachineReportSetting ReportSetting { get; }

        /// <summary>
        /// return null when no setting
        /// </summary>
        /// <returns></returns>
        IMachineSetting LoadSetting(ICommDao dao);

        void SaveSetting(ICommDao dao, IMachineSetting oMachineSetting);

    }
}
