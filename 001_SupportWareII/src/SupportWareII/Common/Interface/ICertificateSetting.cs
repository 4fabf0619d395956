using SupportWareII.Result.Data.DataMember;
using System.Collections.Generic;

namespace SupportWareII.Common.Interface
{
    /// <summary>
    /// Settings for producing an inspection certificate: input source, graph scale, header text,
    /// sections and curves to output, and output file naming. Support* flags record which curves
    /// the device offers, Output* flags which of them are chosen.
    /// </summary>
    public interface ICertificateSetting
    {
        E_InFileType InFileType { get; set; }
        /// <summary>
        /// Folder and file name of the input file.
        /// </summary>
        string InFileDir { get; set; }
        string InFileFileName { get; set; }
        int InFileDataNum { get; set; }
        E_GraphScaleType GraphScaleType { get; set; }
        /// <summary>
        /// Held as decimal here, while IMakeTextSetting holds GraphScaleValue as int, so copying
        /// between the two needs a conversion.
        /// </summary>
        decimal GraphScaleValue { get; set; }
        /// <summary>
        /// Free-text header fields of the certificate.
        /// </summary>
        string SerialNumber { get; set; }
        string WorkName { get; set; }
        string MachineName { get; set; }
        string Comment { get; set; }
        /// <summary>
        /// Each flag selects one E_OutputItems section: certificate information, measurement
        /// conditions and measurement result.
        /// </summary>
        bool OutputReportInfo { get; set; }
        bool OutputMeasCond { get; set; }
        bool OutputMeasResult { get; set; }



        /// <summary> 断面曲線に対応しているか(PCU2000) </summary>
        bool SupportCrossSecCurve { get; set; }
        /// <summary> 粗さ曲線に対応しているか(PCU2000) </summary>
        bool SupportRoughnessCurve { get; set; }
        /// <summary> フィルタ波曲線に対応しているか(PCU2000) </summary>
        bool SupportFilteredWavCurve { get; set; }
        /// <summary> うねり曲線に対応しているか(PCU2000) </summary>
        bool SupportWavCurve { get; set; }
        /// <summary> ローリングサークルうねり断面曲線に対応しているか(PCU2000) </summary>
        bool SupportRollingCircleWavCrossSecCurve { get; set; }
        /// <summary> ローリングサークルうねり曲線に対応しているか(PCU2000) </summary>
        bool SupportRollingCircleWavCurve { get; set; }
        /// <summary> 負荷曲線P曲線に対応しているか(PCU2000) </summary>
        bool SupportLoadCurveP { get; set; }
        /// <summary> 負荷曲線R曲線に対応しているか(PCU2000) </summary>
        bool SupportLoadCurveR { get; set; }
        /// <summary> 負荷曲線WC曲線に対応しているか(PCU2000) </summary>
        bool SupportLoadCurveWC { get; set; }
        /// <summary> 振幅分布曲線（P曲線）に対応しているか(PCU2000) </summary>
        bool SupportAmpDistCurveP { get; set; }
        /// <summary> 振幅分布曲線（R曲線）に対応しているか(PCU2000) </summary>
        bool SupportAmpDistCurveR { get; set; }
        /// <summary> 振幅分布曲線（WC曲線）に対応しているか(PCU2000) </summary>
        bool SupportAmpDistCurveWC { get; set; }
        /// <summary> P曲線に対応しているか(PCU2000) </summary>
        bool SupportPCurve { get; set; }
        /// <summary> R曲線に対応しているか(PCU2000) </summary>
        bool SupportRCurve { get; set; }

        /// <summary> 断面曲線を出力するか </summary>
        bool OutputCrossSecCurve { get; set; }
        /// <summary> 粗さ曲線を出力するか </summary>
        bool OutputRoughnessCurve { get; set; }
        /// <summary> フィルタ波曲線を出力するか </summary>
        bool OutputFilteredWavCurve { get; set; }
        /// <summary> うねり曲線を出力するか </summary>
        bool OutputWavCurve { get; set; }
        /// <summary> ローリングサークルうねり断面曲線を出力するか </summary>
        bool OutputRollingCircleWavCrossSecCurve { get; set; }
        /// <summary> ローリングサークルうねり曲線を出力するか </summary>
        bool OutputRollingCircleWavCurve { get; set; }
        /// <summary> 負荷曲線P曲線を出力するか </summary>
        bool OutputLoadCurveP { get; set; }
        /// <summary> 負荷曲線R曲線を出力するか </summary>
        bool OutputLoadCurveR { get; set; }
        /// <summary> 負荷曲線WC曲線を出力するか </summary>
        bool OutputLoadCurveWC { get; set; }
        /// <summary> 振幅分布曲線（P曲線）を出力するか </summary>
        bool OutputAmpDistCurveP { get; set; }
        /// <summary> 振幅分布曲線（R曲線）を出力するか </summary>
        bool OutputAmpDistCurveR { get; set; }
        /// <summary> 振幅分布曲線（WC曲線）を出力するか </summary>
        bool OutputAmpDistCurveWC { get; set; }
        /// <summary> P曲線を出力するか </summary>
        bool OutputPCurve { get; set; }
        /// <summary> R曲線を出力するか </summary>
        bool OutputRCurve { get; set; }




        /// <summary>
        /// Output folder and file naming; OutFileNameType chooses between date-time and continuous
        /// naming.
        /// </summary>
        string OutFileDir { get; set; }
        E_FileNameType OutFileNameType { get; set; }
        string OutFileNameBaseD { get; set; }
        string OutFileNameBaseC { get; set; }
        int OutFileNameBaseN { get; set; }

        string ReportName { get; set; }
        bool AutoPrint { get; set; }

        /// <summary>
        /// 出力曲線情報
        /// </summary>
        /// <returns></returns>
        OutputCurveInfo GetOutputCurveInfo();

        /// <summary>
        /// 出力曲線情報
        /// </summary>
        void SetOutputCurveInfo(OutputCurveInfo oOutputCurveInfo);

        /// <summary>
        /// 出力曲線情報
        /// </summary>
        void SetOutputCurveInfo(List<CurveInfo> oCurveInfo);


        /// <summary>
        /// 出力終了時後始末。
        /// </summary>
        void AfterOutput();
        
    }
}
