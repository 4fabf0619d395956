/*
 * Per-device report settings: GetData builds ReportSettings from an IMachineSetting, and
 * ModifyData takes them back. GetMakeReport_RS and GetMakeReport each return an IOperation built
 * from the setting, the machine and its communication object.
 */
using SupportWareII.Common.Data;
using SupportWareII.Common.Data.Report;

namespace SupportWareII.Common.Interface.Machine
{
    /// <summary>
    /// 装置ごとのシステム的特性
    /// </summary>
    public interface IMachineReportSetting
    {
        /// <summary>
        /// 値の取得
        /// </summary>
        /// <returns>帳票設定内容</returns>
        ReportSettings GetData(IMachineSetting oMachineSetting);

        void ModifyData(ReportSettings oReportSettings);
        /// <summary>
        /// 帳票作成演算子を返す
        /// </summary>
        /// <returns></returns>
        IOperation GetMakeReport_RS(IMachineSetting oMachineSetting, IMachine  oMachine, ICommDao oDao);

        IOperation GetMakeReport(IMachineSetting moMachineSetting, IMachine machine, ICommDao commDao);
    }
}
