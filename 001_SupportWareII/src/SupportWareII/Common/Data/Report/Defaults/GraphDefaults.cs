/*
 * Holds default graph settings for reports as a serializable data contract. Each public property
 * reads and writes one private field, and that field's initializer supplies the default. The Data,
 * ADF and BAC groups each carry a max and a min multiple plus ceiling and floor numbers; ADF and
 * BAC split ceiling and floor into vertical and horizontal pairs. Three integer scale counts and
 * an ungrouped CeilingNum and FloorNum follow. No member checks or depends on another, so
 * properties can be set in any order.
 */
using System.Runtime.Serialization;

namespace SupportWareII.Common.Data.Report.Defaults
{
    /// <summary>
    /// Only members marked DataMember are serialized, and none gives a Name, so the property names
    /// are the serialized keys. Renaming a property stops data saved under the old name from being
    /// read back into it.
    /// </summary>
    [DataContract]
    public class GraphDefaults
    {
        #region Members

        /// <summary>
        /// Numeric-looking values such as "1.1" are stored as text, so parsing and any
        /// culture-dependent decimal handling fall to whoever reads them. Nothing here checks that
        /// a value is numeric.
        /// </summary>
        [DataMember]
        public string DataGraphMaxMultiple
        {
            get => msDataGraphMaxMultiple;
            set => msDataGraphMaxMultiple = value;
        }

        [DataMember]
        public string DataGraphMinMultiple
        {
            get => msDataGraphMinMultiple;
            set => msDataGraphMinMultiple = value;
        }

        [DataMember]
        public string DataGraphCeilingNum
        {
            get => msDataGraphCeilingNum;
            set => msDataGraphCeilingNum = value;
        }

        [DataMember]
        public string DataGraphFloorNum
        {
            get => msDataGraphFloorNum;
            set => msDataGraphFloorNum = value;
        }

        [DataMember]
        public string ADFGraphMaxMultiple
        {
            get => msADFGraphMaxMultiple;
            set => msADFGraphMaxMultiple = value;
        }

        [DataMember]
        public string ADFGraphMinMultiple
        {
            get => msADFGraphMinMultiple;
            set => msADFGraphMinMultiple = value;
        }

        [DataMember]
        public string ADFGraphCeilingNum_Vertical
        {
            get => msADFGraphCeilingNum_Vertical;
            set => msADFGraphCeilingNum_Vertical = value;
        }

        [DataMember]
        public string ADFGraphFloorNum_Vertical
        {
            get => msADFGraphFloorNum_Vertical;
            set => msADFGraphFloorNum_Vertical = value;
        }

        [DataMember]
        public string ADFGraphCeilingNum_Horizontal
        {
            get => msADFGraphCeilingNum_Horizontal;
            set => msADFGraphCeilingNum_Horizontal = value;
        }

        [DataMember]
        public string ADFGraphFloorNum_Horizontal
        {
            get => msADFGraphFloorNum_Horizontal;
            set => msADFGraphFloorNum_Horizontal = value;
        }

        [DataMember]
        public string BACGraphMaxMultiple
        {
            get => msBACGraphMaxMultiple;
            set => msBACGraphMaxMultiple = value;
        }

        [DataMember]
        public string BACGraphMinMultiple
        {
            get => msBACGraphMinMultiple;
            set => msBACGraphMinMultiple = value;
        }

        [DataMember]
        public string BACGraphCeilingNum_Vertical
        {
            get => msBACGraphCeilingNum_Vertical;
            set => msBACGraphCeilingNum_Vertical = value;
        }

        [DataMember]
        public string BACGraphFloorNum_Vertical
        {
            get => msBACGraphFloorNum_Vertical;
            set => msBACGraphFloorNum_Vertical = value;
        }

        [DataMember]
        public string BACGraphCeilingNum_Horizontal
        {
            get => msBACGraphCeilingNum_Horizontal;
            set => msBACGraphCeilingNum_Horizontal = value;
        }

        [DataMember]
        public string BACGraphFloorNum_Horizontal
        {
            get => msBACGraphFloorNum_Horizontal;
            set => msBACGraphFloorNum_Horizontal = value;
        }

        [DataMember]
        public string CeilingNum
        {
            get => msCeilingNum;
            set => msCeilingNum = value;
        }

        [DataMember]
        public string FloorNum
        {
            get => msFloorNum;
            set => msFloorNum = value;
        }

        /// <summary>
        /// Unlike the string settings above, the three scale counts are ints. A zero or negative
        /// value is accepted as is.
        /// </summary>
        [DataMember]
        public int VerticalScaleNum_DataCurve
        {
            get => miVerticalScaleNum_DataCurve;
            set => miVerticalScaleNum_DataCurve = value;
        }

        [DataMember]
        public int VerticalScaleNum_CharacterCurve
        {
            get => miVerticalScaleNum_CharacterCurve;
            set => miVerticalScaleNum_CharacterCurve = value;
        }

        [DataMember]
        public int HorizontalScaleNum
        {
            get => miHorizontalScaleNum;
            set => miHorizontalScaleNum = value;
        }

        #endregion

        #region Field

        /// <summary>
        /// Field initializers supply every default. DataContractSerializer creates objects without
        /// running constructors or initializers, so when it reads an instance, a member missing
        /// from the data stays null (or 0 for the ints) instead of taking these values.
        /// </summary>
        private string msDataGraphMaxMultiple = "1.1";
        private string msDataGraphMinMultiple = "1.1";
        private string msDataGraphCeilingNum = "10";
        private string msDataGraphFloorNum = "10";

        private string msADFGraphMaxMultiple = "1.1";
        private string msADFGraphMinMultiple = "1.1";
        /// <summary>
        /// For ADF and BAC the vertical ceiling defaults to "100". Every other ceiling and floor in
        /// these groups defaults to "10".
        /// </summary>
        private string msADFGraphCeilingNum_Vertical = "100";
        private string msADFGraphFloorNum_Vertical = "10";
        private string msADFGraphCeilingNum_Horizontal = "10";
        private string msADFGraphFloorNum_Horizontal = "10";

        private string msBACGraphMaxMultiple = "1.1";
        private string msBACGraphMinMultiple = "1.1";
        private string msBACGraphCeilingNum_Vertical = "100";
        private string msBACGraphFloorNum_Vertical = "10";
        private string msBACGraphCeilingNum_Horizontal = "10";
        private string msBACGraphFloorNum_Horizontal = "10";

        /// <summary>
        /// The ungrouped ceiling and floor default to "1", not the "10" used in the grouped
        /// settings.
        /// </summary>
        private string msCeilingNum = "1";
        private string msFloorNum = "1";

        /// <summary>
        /// The data-curve vertical count defaults to 6. The character-curve vertical count and the
        /// horizontal count both default to 10.
        /// </summary>
        private int miVerticalScaleNum_DataCurve = 6;
        private int miVerticalScaleNum_CharacterCurve = 10;
        private int miHorizontalScaleNum = 10;

        #endregion
    }
}
