/*
 * Holds the default worksheet layout for reports: the names of the data and result sheets, and the
 * column and row numbers for units, data, results and curve data. Each property wraps a private
 * field whose initializer gives the default. Only the sheet names are computed, by looking them up
 * through ResManager. The class is a data contract, so property names are the serialized keys.
 */
using System.Runtime.Serialization;
using Brasanor.Zalvinia.MultiLanguage;

namespace SupportWareII.Common.Data.Report.Defaults
{
    [DataContract]
    public class ReportDefaults
    {
        #region Members

        [DataMember]
        public string DataSheetName
        {
            get => msDataSheetName;
            set => msDataSheetName = value;
        }

        [DataMember]
        public string ResultSheetName
        {
            get => msResultSheetName;
            set => msResultSheetName = value;
        }

        [DataMember]
        public int UnitColNum
        {
            get => miUnitColNum;
            set => miUnitColNum = value;
        }

        [DataMember]
        public int DataColNum
        {
            get => miDataColNum;
            set => miDataColNum = value;
        }

        [DataMember]
        public int ResultColNum
        {
            get => miResultColNum;
            set => miResultColNum = value;
        }

        [DataMember]
        public int CurveDataColNum
        {
            get => miCurveDataColNum;
            set => miCurveDataColNum = value;
        }

        [DataMember]
        public int CharacterCurveColNum
        {
            get => miCharacterCurveColNum;
            set => miCharacterCurveColNum = value;
        }

        [DataMember]
        public int RowNum
        {
            get => miRowNum;
            set => miRowNum = value;
        }

        [DataMember]
        public int DataCurveRowNum
        {
            get => miDataCurveRowNum;
            set => miDataCurveRowNum = value;
        }

        [DataMember]
        public int CharaCurveRowNum
        {
            get => miCharaCurveRowNum;
            set => miCharaCurveRowNum = value;
        }

        [DataMember]
        public int CurveMaxPitchRowNum
        {
            get => miCurveMaxPitchRowNum;
            set => miCurveMaxPitchRowNum = value;
        }

        [DataMember]
        public int CurveMinPitchRowNum
        {
            get => miCurveMinPitchRowNum;
            set => miCurveMinPitchRowNum = value;
        }

        [DataMember]
        public int NoGraphCurveColNum
        {
            get => miNoGraphCurveColNum;
            set => miNoGraphCurveColNum = value;
        }

        [DataMember]
        public int NoDataCurveColNum
        {
            get => miNoDataCurveColNum;
            set => miNoDataCurveColNum = value;
        }

        [DataMember]
        public int MeasTypeCol
        {
            get => miMeasTypeCol;
            set => miMeasTypeCol = value;
        }

        [DataMember]
        public int CalcStdCol
        {
            get => miCalcStdCol;
            set => miCalcStdCol = value;
        }

        [DataMember]
        public int ChartDirectCol
        {
            get => miChartDirectCol;
            set => miChartDirectCol = value;
        }

        #endregion

        #region Field

        /// <summary>
        /// UnitColNum at 47 and NoGraphCurveColNum, NoDataCurveColNum, MeasTypeCol, CalcStdCol and
        /// ChartDirectCol at 48 through 52 form one consecutive run of columns. Before shifting any
        /// of these defaults, check that it does not land on a neighbour.
        /// </summary>
        private int miUnitColNum = 47;
        private int miDataColNum = 1;
        private int miResultColNum = 3;

        private int miCurveDataColNum = 5;
        private int miCharacterCurveColNum = 27;

        private int miRowNum = 1;
        private int miDataCurveRowNum = 3;
        private int miCharaCurveRowNum = 6;

        /// <summary>
        /// The pitch rows default to 3 and 5; the max-pitch row shares the value 3 with
        /// DataCurveRowNum.
        /// </summary>
        private int miCurveMaxPitchRowNum = 3;
        private int miCurveMinPitchRowNum = 5;

        private int miNoGraphCurveColNum = 48;
        private int miNoDataCurveColNum = 49;

        private int miMeasTypeCol = 50;
        private int miCalcStdCol = 51;
        private int miChartDirectCol = 52;

        /// <summary>
        /// Unlike the integer defaults, the sheet names come from ResManager.GetString each time an
        /// instance is built with new, so their text depends on that lookup rather than on a
        /// literal here. DataContractSerializer skips initializers, so an instance it deserializes
        /// holds only the names in the data, or null if they are absent.
        /// </summary>
        private string msDataSheetName = ResManager.GetString("Res_SheetName_Data");
        private string msResultSheetName = ResManager.GetString("Res_SheetName_Result");

        #endregion
    }
}
