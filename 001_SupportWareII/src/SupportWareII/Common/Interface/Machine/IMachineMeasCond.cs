using SupportWareII.Common.Data;

namespace SupportWareII.Common.Interface.Machine
{
    /// <summary>
    /// Get returns nothing and takes a measurement condition id.
    /// </summary>
    public interface IMachineMeasCond
    {
        /// <summary>
        /// 測定条件リストを取得する
        /// </summary>
        /// <returns>測定条件リスト</returns>
        MachinesDataList GetList();

        /// <summary>
        /// 測定条件を取得する
        /// </summary>
        /// <param name="iId">測定条件ID</param>
        void Get(int iId);
    }
}
