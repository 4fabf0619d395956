/*
 * Holds print-area defaults as a data contract: two text properties wrapping private fields
 * initialized to "1" and "Print_Area".
 */
using System.Runtime.Serialization;

namespace SupportWareII.Common.Data.Report.Defaults
{
    [DataContract]
    public class PrintDefaults
    {
        #region Members

        [DataMember]
        public string PrintAreaSettingBool
        {
            get => msPrintAreaSettingBool;
            set => msPrintAreaSettingBool = value;
        }

        [DataMember]
        public string PrintAreaName
        {
            get => msPrintAreaName;
            set => msPrintAreaName = value;
        }

        #endregion

        #region Field

        /// <summary>
        /// The setting is kept as the string "1" rather than a bool, so readers have to compare or
        /// parse text.
        /// </summary>
        private string msPrintAreaSettingBool = "1";
        private string msPrintAreaName = "Print_Area";

        #endregion
    }
}
