/*
 * Adds the input source and certificate details to the shared output settings and implements
 * ICertificateSetting. All members are DataContract members, so they are stored with the machine
 * setting.
 */
using System.Runtime.Serialization;
using SupportWareII.Common;
using SupportWareII.Common.Interface;

namespace SupportWareII.Machine.STouch550.Setting
{
    /// <summary>
    /// 検査成績書設定
    /// </summary>
    [DataContract]
    public class CertificateSettingData : OutputSettingData, ICertificateSetting
    {
        #region 入力元
        [DataMember] public E_InFileType InFileType { get; set; }
        [DataMember] public string InFileDir { get; set; }
        [DataMember] public string InFileFileName { get; set; }
        #endregion

        #region 検査成績書情報
        /// <summary>
        /// GraphScaleValue is a decimal here, while MakeTextSettingData declares an int property of
        /// the same name.
        /// </summary>
        [DataMember] public decimal GraphScaleValue { get; set; }
        [DataMember] public string SerialNumber { get; set; }
        [DataMember] public string WorkName { get; set; }
        [DataMember] public string MachineName { get; set; }
        [DataMember] public string Comment { get; set; }
        [DataMember] public bool OutputReportInfo { get; set; }
        [DataMember] public string ReportName { get; set; }
        [DataMember] public bool AutoPrint { get; set; }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CertificateSettingData()
        {
            // Only the string members get defaults here. The numbers and flags keep their type
            // defaults.
            InFileDir = string.Empty;
            InFileFileName = string.Empty;
            ReportName = string.Empty;
        }
    }
}
