using SupportWareII.Common.Data;

namespace SupportWareII.Common.Interface.Machine
{
    /// <summary>
    /// 装置ごとのシステム的特性
    /// </summary>
    public interface IMachineCreateText
    {

        /// <summary>
        /// 値の取得
        /// </summary>
        /// <returns>帳票設定内容</returns>
        MakeTextSetting GetData(IMachineSetting oMachineSetting);

        /// <summary>
        /// Counterpart of GetData, taking a MakeTextSetting rather than the whole machine setting.
        /// </summary>
        void ModifyData(MakeTextSetting oReportSettings);
        /// <summary>
        /// テキスト作成演算子を返す
        /// </summary>
        /// <param name="oMachineSetting"></param>
        /// <param name="oMachine"></param>
        /// <param name="oDao"></param>
        /// <returns></returns>
        IOperation GetMakeDataText(IMachineSetting oMachineSetting, IMachine oMachine, ICommDao oDao);
    }
}
