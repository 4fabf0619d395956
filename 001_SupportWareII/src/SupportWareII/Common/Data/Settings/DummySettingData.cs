/*
 * Implements ICommSetting with port text fixed at "DUMMY" and machine id fixed at 9999. Only the
 * other four properties are serialized.
 */
using System.Runtime.Serialization;
using SupportWareII.Common.Interface;

namespace SupportWareII.Common.Data.Settings
{
    [DataContract]
    public class DummySettingData : ICommSetting
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string TypeText { get; set; }

        [DataMember]
        public E_DataFormat DataFormat { get; set; }

        public string PortText => "DUMMY";

        [DataMember]
        public string MachineTypeName { get; set; }

        /// <summary>
        /// The empty setter discards any assignment, so the id stays 9999.
        /// </summary>
        public int MachineId { get => 9999;  set { } }
    }
}
