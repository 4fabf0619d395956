/*
 * This base class holds the settings that text output and certificate output share: items to
 * output, curve flags, save destination and curve list. Every auto-property and the private curve
 * field carry DataMember, so the derived STouch550 settings store all of them. AfterOutput is
 * meant to run after each output because it moves the serial number on.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using SupportWareII.Common;
using SupportWareII.Result.Data.DataMember;

namespace SupportWareII.Machine.STouch550.Setting
{
    /// <summary>
    /// テキスト作成設定と検査成績書設定に共通の出力設定 (出力項目・出力曲線・保存先)
    /// </summary>
    [DataContract]
    public abstract class OutputSettingData
    {
        #region 入力・出力項目
        [DataMember] public int InFileDataNum { get; set; }
        [DataMember] public E_GraphScaleType GraphScaleType { get; set; }
        [DataMember] public bool OutputMeasCond { get; set; }
        [DataMember] public bool OutputMeasResult { get; set; }
        #endregion

        #region 曲線に対応しているか
        /// <summary>
        /// Each Support flag here has an Output flag of the same curve name below it.
        /// </summary>
        [DataMember] public bool SupportCrossSecCurve { get; set; }
        [DataMember] public bool SupportRoughnessCurve { get; set; }
        [DataMember] public bool SupportFilteredWavCurve { get; set; }
        [DataMember] public bool SupportWavCurve { get; set; }
        [DataMember] public bool SupportRollingCircleWavCrossSecCurve { get; set; }
        [DataMember] public bool SupportRollingCircleWavCurve { get; set; }
        [DataMember] public bool SupportLoadCurveP { get; set; }
        [DataMember] public bool SupportLoadCurveR { get; set; }
        [DataMember] public bool SupportLoadCurveWC { get; set; }
        [DataMember] public bool SupportAmpDistCurveP { get; set; }
        [DataMember] public bool SupportAmpDistCurveR { get; set; }
        [DataMember] public bool SupportAmpDistCurveWC { get; set; }
        [DataMember] public bool SupportPCurve { get; set; }
        [DataMember] public bool SupportRCurve { get; set; }
        #endregion

        #region 曲線を出力するか
        [DataMember] public bool OutputCrossSecCurve { get; set; }
        [DataMember] public bool OutputRoughnessCurve { get; set; }
        [DataMember] public bool OutputFilteredWavCurve { get; set; }
        [DataMember] public bool OutputWavCurve { get; set; }
        [DataMember] public bool OutputRollingCircleWavCrossSecCurve { get; set; }
        [DataMember] public bool OutputRollingCircleWavCurve { get; set; }
        [DataMember] public bool OutputLoadCurveP { get; set; }
        [DataMember] public bool OutputLoadCurveR { get; set; }
        [DataMember] public bool OutputLoadCurveWC { get; set; }
        [DataMember] public bool OutputAmpDistCurveP { get; set; }
        [DataMember] public bool OutputAmpDistCurveR { get; set; }
        [DataMember] public bool OutputAmpDistCurveWC { get; set; }
        [DataMember] public bool OutputPCurve { get; set; }
        [DataMember] public bool OutputRCurve { get; set; }
        #endregion

        #region 保存先
        /// <summary>
        /// OutFileNameType selects the naming mode, and AfterOutput checks it against Continuous.
        /// OutFileNameBaseN is the counter that the Continuous mode advances.
        /// </summary>
        [DataMember] public string OutFileDir { get; set; }
        [DataMember] public E_FileNameType OutFileNameType { get; set; }
        [DataMember] public string OutFileNameBaseD { get; set; }
        [DataMember] public string OutFileNameBaseC { get; set; }
        [DataMember] public int OutFileNameBaseN { get; set; }
        #endregion

        /// <summary>
        /// 出力曲線情報
        /// </summary>
        [DataMember]
        private OutputCurveInfo moOutputCurveInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected OutputSettingData()
        {
            OutFileDir = string.Empty;
            OutFileNameBaseD = string.Empty;
            OutFileNameBaseC = string.Empty;
            // Starting with an empty OutputCurveInfo means GetOutputCurveInfo returns an object,
            // not null, on a new instance.
            moOutputCurveInfo = new OutputCurveInfo();
        }

        /// <summary>
        /// 出力曲線情報
        /// </summary>
        public OutputCurveInfo GetOutputCurveInfo()
        {
            return moOutputCurveInfo;
        }

        /// <summary>
        /// 出力曲線情報
        /// </summary>
        public void SetOutputCurveInfo(OutputCurveInfo oOutputCurveInfo)
        {
            // The argument is stored as given, and null is not checked.
            moOutputCurveInfo = oOutputCurveInfo;
        }

        /// <summary>
        /// 出力曲線情報
        /// </summary>
        public void SetOutputCurveInfo(List<CurveInfo> oCurveInfo)
        {
            // This overload wraps the list in a new OutputCurveInfo. Its other members keep their
            // defaults.
            moOutputCurveInfo = new OutputCurveInfo { CurveInfos = oCurveInfo };
        }

        /// <summary>
        /// 出力終了時後始末。連番で保存したときは番号を一つ進める。
        /// </summary>
        public void AfterOutput()
        {
            // In Continuous mode the next output gets the next number, for example 7 becomes 8.
            // Other modes leave OutFileNameBaseN unchanged.
            if (OutFileNameType == E_FileNameType.Continuous)
            {
                OutFileNameBaseN++;
            }
        }
    }
}
