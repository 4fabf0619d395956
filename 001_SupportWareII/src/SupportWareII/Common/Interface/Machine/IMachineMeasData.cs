using System.Collections.Generic;
using SupportWareII.Common.Data;
using SupportWareII.Result.Data.DataMember;


namespace SupportWareII.Common.Interface.Machine
{
    /// <summary>
    /// Measurement data read either from the device through a connection or from a file; both Get
    /// overloads take the curve selection as OutputCurveInfo.
    /// </summary>
    public interface IMachineMeasData
    {
        /// <summary>
        /// 測定条件リストを取得する
        /// </summary>
        /// <returns>測定条件リスト</returns>
        MachinesDataList GetList();

        /// <summary>
        /// 測定条件を取得する
        /// </summary>
        /// <param name="dao"></param>
        /// <param name="iId">測定条件ID</param>
        /// <param name="oOutputCurveInfo"></param>
        /// <returns>測定条件</returns>
        MeasDataInfo Get(ICommDao dao, int iId, OutputCurveInfo oOutputCurveInfo);

        /// <summary>
        /// 指定したファイルから測定データを読む
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="oOutputCurveInfo"></param>
        /// <returns>測定条件</returns>
        MeasDataInfo Get(string sFileName, OutputCurveInfo oOutputCurveInfo);

        /// <summary>
        /// Queried from the device through dao; each int key maps to one boolean status.
        /// </summary>
        Dictionary<int,bool> GetMemorySaveStatus(ICommDao dao);

        /// <summary>
        /// 装置で対応している曲線情報を取得する
        /// </summary>
        /// <param name="oOutputCurveInfo"></param>
        /// <returns></returns>
        OutputCurveInfo GetDefaultMachineCurve(OutputCurveInfo oOutputCurveInfo = null);
    }
}
