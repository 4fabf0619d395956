using System.IO.Ports;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brasanor.Zalvinia.MultiLanguage;
using SupportWareII.Common.Interface;


namespace SupportWareII.Common.Data.Settings
{
    /// <summary>
    /// Data Contract type for App Setting Data
    /// </summary>
    [DataContract]
    [KnownType(typeof(SerialSettingData))]
    [KnownType(typeof(WifiSettingData))]
    [KnownType(typeof(DummySettingData))] // 2.0.0.4 通信可否の判定にIntefaceを使っていたのをシリアライズするためのチェック処理入れる
    [KnownType(typeof(OfflineSettingData))]
    public class SettingData
    {
        /// <summary>
        /// App設定情報
        /// </summary>
        [DataMember]
        public AppSettingData AppSettings = new AppSettingData();

        /// <summary>
        /// 通信収集情報
        /// </summary>
        [DataMember]
        public List<ICommSetting> CommSettings = new List<ICommSetting>();
    }
}
