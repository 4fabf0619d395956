/*
 * Access to measurement conditions is not supported for this device: both members throw
 * NotSupportedException, so callers cannot list or load conditions through this class.
 */
using System;
using SupportWareII.Common.Data;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Interface.Machine;

namespace SupportWareII.Machine.STouch550.Machine
{
    public class MeasCond : IMachineMeasCond
    {
        #region IMachineMeasCond メンバ

        /// <summary>
        /// 測定条件リストの取得 (通信インスタンスを受け取らないため装置からは取得しない)
        /// </summary>
        public MachinesDataList GetList()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 測定条件の取得 (通信インスタンスを受け取らないため装置からは取得しない)
        /// </summary>
        /// <param name="iId">測定条件ID</param>
        public void Get(int iId)
        {
            // Throws for every iId, before any lookup.
            throw new NotSupportedException();
        }

        #endregion
    }
}
