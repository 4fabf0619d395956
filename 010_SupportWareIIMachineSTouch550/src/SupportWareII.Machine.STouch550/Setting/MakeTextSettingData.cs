/*
 * The text-output settings add three stored members to OutputSettingData, for IMakeTextSetting.
 */
using System.Runtime.Serialization;
using SupportWareII.Common;
using SupportWareII.Common.Interface;

namespace SupportWareII.Machine.STouch550.Setting
{
    /// <summary>
    /// テキスト作成設定
    /// </summary>
    [DataContract]
    public class MakeTextSettingData : OutputSettingData, IMakeTextSetting
    {
        [DataMember] public int GraphScaleValue { get; set; }
        [DataMember] public bool OutputMeasDate { get; set; }
        [DataMember] public E_FileType FileType { get; set; }
    }
}
