/*
 * Holds this machine's text and certificate settings and saves them to, or loads them from,
 * MachineSetting.xml in a given folder through SettingManager. The KnownType attributes list the
 * concrete classes behind the two interface-typed members, so the serializer can write and read
 * them. Load replaces both members in place, and Clone returns a deep copy.
 */
using System.IO;
using System.Runtime.Serialization;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Manager;
using SupportWareII.Common.Util;

namespace SupportWareII.Machine.STouch550.Setting
{
    /// <summary>
    /// 装置設定 (テキスト作成設定と検査成績書設定)
    /// <para>装置ごとの設定フォルダに XML で保存する</para>
    /// </summary>
    [DataContract]
    [KnownType(typeof(MakeTextSettingData))]
    [KnownType(typeof(CertificateSettingData))]
    public class STouch550Setting : IMachineSetting
    {
        #region 定数
        /// <summary>
        /// 設定ファイル名
        /// </summary>
        private const string SETTING_FILENAME = "MachineSetting.xml";
        #endregion

        #region IMachineSetting メンバ
        /// <summary>
        /// テキスト作成設定
        /// </summary>
        [DataMember]
        public IMakeTextSetting MakeTextSetting { get; set; }

        /// <summary>
        /// 検査成績書設定
        /// </summary>
        [DataMember]
        public ICertificateSetting CertificateSetting { get; set; }

        /// <summary>
        /// 設定フォルダに保存する (フォルダが無ければ作る)
        /// </summary>
        /// <param name="sSaveFolder">設定フォルダ</param>
        public void Save(string sSaveFolder)
        {
            // CreateDirectory creates any missing parent folders and does nothing if the folder
            // exists, so Save runs on a first save too.
            Directory.CreateDirectory(sSaveFolder);
            SettingManager.SaveSetting(Path.Combine(sSaveFolder, SETTING_FILENAME), this);
        }

        /// <summary>
        /// 設定フォルダから読み込む (ファイルが無ければ既定値)
        /// </summary>
        /// <param name="sSaveFolder">設定フォルダ</param>
        public void Load(string sSaveFolder)
        {
            // The whole object is read into a new instance. Only its two members are copied into
            // this one, so callers holding this reference see the loaded values.
            var oSetting = SettingManager.LoadSetting<STouch550Setting>(Path.Combine(sSaveFolder, SETTING_FILENAME));
            MakeTextSetting = oSetting.MakeTextSetting;
            CertificateSetting = oSetting.CertificateSetting;
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製した設定</returns>
        public IMachineSetting Clone()
        {
            // This is a deep copy, so a caller can edit the clone without changing the live
            // setting.
            return DeepCopyUtil.DeepCopy(this);
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public STouch550Setting()
        {
            // Defaults give a new instance non-null members before any Load.
            MakeTextSetting = new MakeTextSettingData();
            CertificateSetting = new CertificateSettingData();
        }
        #endregion
    }
}
