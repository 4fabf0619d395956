/*
 * Holds Wi-Fi connection settings for one device as an ICommSetting. The address is stored in four
 * string parts, and IpAddress joins and splits them. Only IpAddress, not the parts, is a data
 * member, so a stored address is restored by running its setter. Fresh instances use port 5001,
 * timeout 60000, the text format and empty parts.
 */
using System;
using System.Runtime.Serialization;
using SupportWareII.Common.Interface;


namespace SupportWareII.Common.Data.Settings
{
    /// <summary>
    /// Wifi設定情報
    /// <para>SupportWareII 共通データ</para>
    /// </summary>
    [DataContract]
    public class WifiSettingData : ICommSetting
    {
        /// <summary>
        /// タイプ
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// タイプ表示用文言
        /// </summary>
        public string TypeText { get { return @"Wifi"; } }

        /// <summary>
        /// データ形式
        /// </summary>
        [DataMember]
        public E_DataFormat DataFormat { get; set; }

        /// <summary>
        /// ポート表示用文言
        /// </summary>
        public string PortText { get { return MachineTypeName + " / " + MachineId + " / " + IpAddress; } }

        /// <summary>
        /// 機種名
        /// </summary>
        [DataMember]
        public string MachineTypeName { get; set; }

        /// <summary>
        /// 機番号
        /// </summary>
        [DataMember]
        public int MachineId { get; set; }

        /// <summary>
        /// IPアドレス
        /// </summary>
        [DataMember]
        public string IpAddress
        {
            // Joins the parts with dots: parts "a", "b", "c", "d" give "a.b.c.d", and four empty
            // parts give "...".
            get { return IpAddress1 + "." + IpAddress2 + "." + IpAddress3 + "." + IpAddress4; }
            set
            {
                try
                {
                    // Makes no format or range check, so any four dot-separated pieces are
                    // accepted and pieces past the fourth are dropped. Fewer than four pieces
                    // throw when indexed, and a null value throws on Split; both cases land in the
                    // catch.
                    var asIp = value.Split('.');

                    IpAddress1 = asIp[0];
                    IpAddress2 = asIp[1];
                    IpAddress3 = asIp[2];
                    IpAddress4 = asIp[3];
                }
                catch
                {
                    // Clears all four parts even when some were assigned before the failure, so a
                    // bad value never leaves a half-updated address.
                    IpAddress1 = IpAddress2 = IpAddress3 = IpAddress4 = string.Empty;
                }
            }
        }

        /// <summary>
        /// ポート
        /// </summary>
        [DataMember]
        public int Port { get; set; }

        /// <summary>
        /// タイムアウト値
        /// </summary>
        [DataMember]
        public int Timeout { get; set; }

        // 2.4.0.0 C クラス内で作成しなおしているので、DataMemberをつける必要がない
        // シリアライズして通信タスクに渡しているのは、シリアライズ前の領域を保持したいからだが、
        // 保存し直さない限り(クラス内では保存しなおしている)、シリアライズの前の領域は復元されない
        /// <summary>
        /// IPアドレス1
        /// </summary>
        public string IpAddress1 { get; set; }

        /// <summary>
        /// IPアドレス2
        /// </summary>
        public string IpAddress2 { get; set; }

        /// <summary>
        /// IPアドレス3
        /// </summary>
        public string IpAddress3 { get; set; }

        /// <summary>
        /// IPアドレス4
        /// </summary>
        public string IpAddress4 { get; set; }

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WifiSettingData()
        {
            // Parts start empty rather than null, so IpAddress reads "..." until an address is
            // assigned.
            IpAddress1 = string.Empty;
            IpAddress2 = string.Empty;
            IpAddress3 = string.Empty;
            IpAddress4 = string.Empty;
            MachineTypeName = string.Empty;
            MachineId = 0;
            Port = 5001;
            DataFormat = E_DataFormat.Text;
            Timeout = 60000;
        }
        #endregion
    }
}
