using System.IO.Ports;
using System.Runtime.Serialization;
using SupportWareII.Common.Interface;


namespace SupportWareII.Common.Data.Settings
{
    /// <summary>
    /// シリアルポート設定情報
    /// <para>SupportWareII 共通データ</para>
    /// </summary>
    [DataContract]
    public class SerialSettingData : ICommSetting
    {
        /// <summary>
        /// タイプ
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// タイプ表示用文言
        /// </summary>
        public string TypeText { get { return @"COM"; } }

        /// <summary>
        /// データ形式
        /// </summary>
        [DataMember]
        public E_DataFormat DataFormat { get; set; }

        /// <summary>
        /// ポート表示用文言
        /// </summary>
        public string PortText { get { return MachineTypeName + " / " + MachineId; } }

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
        /// 接続ポート
        /// </summary>
        [DataMember]
        public string Port { get; set; }

        /// <summary>
        /// ビット長
        /// </summary>
        [DataMember]
        public int DataBits { get; set; }

        /// <summary>
        /// ストップビット
        /// </summary>
        [DataMember]
        public StopBits StopBits { get; set; }

        /// <summary>
        /// ボーレート
        /// </summary>
        [DataMember]
        public int BaudRate { get; set; }

        /// <summary>
        /// パリティビット
        /// </summary>
        [DataMember]
        public Parity Parity { get; set; }

        /// <summary>
        /// ハンドシェイク
        /// </summary>
        [DataMember]
        public Handshake Handshake { get; set; }

        /// <summary>
        /// タイムアウト値
        /// </summary>
        [DataMember]
        public int Timeout { get; set; }

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SerialSettingData()
        {
            // Defaults for a newly created setting: COM1, 9600 baud, 8 data bits, no parity, one
            // stop bit, no handshake. DataContractSerializer does not run this constructor, so a
            // member missing from stored data stays null or zero instead of taking these values.
            Port = "COM1";
            DataFormat = E_DataFormat.Text;
            // With an empty name and id 0, PortText shows " / 0" for a fresh setting.
            MachineTypeName = string.Empty;
            MachineId = 0;
            DataBits = 8;
            StopBits = StopBits.One;
            BaudRate = 9600;
            Parity = Parity.None;
            Handshake = Handshake.None;
            Timeout = 60000;
        }
        #endregion
    }
}
