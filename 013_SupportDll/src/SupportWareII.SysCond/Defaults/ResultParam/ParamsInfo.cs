/*
 * Holds the result-parameter display settings that are serialized as a data contract: parameter
 * names with the unit category each belongs to, unit names with the text shown for them, a default
 * number format and per-parameter format overrides. The bool constructor and SetDefault fill
 * defaults. Both run the same three private SetDefault helpers in the same order, and each helper
 * rebuilds its list from scratch. GetDecimalCount is the read path: it looks a parameter up among
 * the overrides and falls back to DecimalCount. ParamUnit, Parameter and ParamDecimal are plain
 * name/value holders used as list items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SupportWareII.SysCond.Defaults.ResultParam
{
    /// <summary>
    /// Only members marked DataMember belong to the contract, so the four list and format
    /// properties are written and read while the private ms fields below are not.
    /// </summary>
    [DataContract]
    public class ParamsInfo
    {
        /// <summary>
        /// Unit category names given to each Parameter by the default list. The length and area
        /// categories appear in ParamUnitList with an _MM or _INCH suffix added, while Angle,
        /// Percent and Nothing appear there unchanged.
        /// </summary>
        private string msLength = "Length";
        private string msMicroLength = "MicroLength";
        private string msArea = "Area";
        private string msMicroArea = "MicroArea";
        private string msAngle = "Angle";
        private string msPercent = "Percent";
        private string msNothing = "Nothing";
        /// <summary>
        /// Default standard numeric format: F means fixed-point and 3 is the count of decimals, so
        /// 1.23456 formats as 1.235.
        /// </summary>
        private string msDecimalCount = "F3";

        /// <summary>
        /// Leaves all four data members null. GetDecimalCount needs SpecialDecimalParams to be set,
        /// so call SetDefault or fill the members before using it.
        /// </summary>
        public ParamsInfo()
        { }

        /// <summary>
        /// The flag is not read: any value, true or false, fills every list with the defaults.
        /// </summary>
        public ParamsInfo(bool tDefault)
        {
            ParamList_SetDefault();
            ParamUnitList_SetDefault();

            DecimalCount_SetDefault();
        }

        /// <summary>
        /// Each entry pairs a parameter name with its unit category name, in the order the default
        /// helper adds them.
        /// </summary>
        [DataMember]
        public List<Parameter> ParameterList { get; set; }

        /// <summary>
        /// Each entry maps a unit name to the text displayed for it, such as MicroArea_MM to um2.
        /// </summary>
        [DataMember]
        public List<ParamUnit> ParamUnitList { get; set; }

        /// <summary>
        /// Format string applied to every parameter that has no entry in SpecialDecimalParams.
        /// </summary>
        [DataMember]
        public string DecimalCount { get; set; }

        /// <summary>
        /// Per-parameter format overrides consulted before DecimalCount; the defaults hold only Vo
        /// with F4.
        /// </summary>
        [DataMember]
        public List<ParamDecimal> SpecialDecimalParams { get; set; }

        /// <summary>
        /// Matches ParamName case-insensitively by upper-casing both sides and takes the first
        /// match. With the defaults, "vo" returns F4 and "Ra" returns F3. A null sParamName, or an
        /// entry whose ParamName is null, throws during the comparison.
        /// </summary>
        public string GetDecimalCount(string sParamName)
        {
            ParamDecimal foundParam = SpecialDecimalParams.Where(x => x.ParamName.ToUpper() == sParamName.ToUpper()).FirstOrDefault();

            if (foundParam != null)
            {
                return foundParam.ParamDecimalView;
            }

            // No override matched, so the shared format is returned; it is null if DecimalCount
            // was never set.
            return DecimalCount;            
        }

        /// <summary>
        /// Replaces the current lists with fresh default instances, so any entries added or loaded
        /// earlier are dropped. Returning this lets a caller write new ParamsInfo().SetDefault() in
        /// one expression.
        /// </summary>
        public ParamsInfo SetDefault()
        {
            ParamList_SetDefault();
            ParamUnitList_SetDefault();
            DecimalCount_SetDefault();

            return this;
        }

        /// <summary>
        /// Builds a new list on each call in a fixed group order: MicroLength names, then Length
        /// names, then Nothing names, then Angle, Percent and finally the single MicroArea entry.
        /// Names are stored exactly as written, including Greek letters, symbols and spaces.
        /// </summary>
        private void ParamList_SetDefault()
        {
            ParameterList = new List<Parameter>();

            // Every name from here through WEC-v uses the MicroLength category, which
            // ParamUnitList displays through MicroLength_MM or MicroLength_INCH.
            ParameterList.Add(new Parameter("Pa", msMicroLength));
            ParameterList.Add(new Parameter("Ra", msMicroLength));
            ParameterList.Add(new Parameter("Pq", msMicroLength));
            ParameterList.Add(new Parameter("Rq", msMicroLength));

            ParameterList.Add(new Parameter("Ry", msMicroLength));
            ParameterList.Add(new Parameter("Rz", msMicroLength));
            ParameterList.Add(new Parameter("Rzmax", msMicroLength));
            ParameterList.Add(new Parameter("Rp", msMicroLength));
            ParameterList.Add(new Parameter("Pp", msMicroLength));
            ParameterList.Add(new Parameter("Rpm", msMicroLength));
            ParameterList.Add(new Parameter("Rv", msMicroLength));
            ParameterList.Add(new Parameter("Pv", msMicroLength));
            ParameterList.Add(new Parameter("Rc", msMicroLength));
            ParameterList.Add(new Parameter("Pc.I", msMicroLength));
            ParameterList.Add(new Parameter("Rz94", msMicroLength));
            ParameterList.Add(new Parameter("Rz.I", msMicroLength));
            ParameterList.Add(new Parameter("Rmax", msMicroLength));
            ParameterList.Add(new Parameter("Pt", msMicroLength));
            ParameterList.Add(new Parameter("Rt", msMicroLength));
            ParameterList.Add(new Parameter("Rz", msMicroLength));
            ParameterList.Add(new Parameter("Rz.J", msMicroLength));
            ParameterList.Add(new Parameter("R3z", msMicroLength));
            ParameterList.Add(new Parameter("Rk", msMicroLength));
            ParameterList.Add(new Parameter("Rke", msMicroLength));
            ParameterList.Add(new Parameter("Rpk", msMicroLength));
            ParameterList.Add(new Parameter("Rpke", msMicroLength));
            ParameterList.Add(new Parameter("Rvk", msMicroLength));
            ParameterList.Add(new Parameter("Rvke", msMicroLength));
            ParameterList.Add(new Parameter("Hp", msMicroLength));
            ParameterList.Add(new Parameter("Rz82", msMicroLength));
            ParameterList.Add(new Parameter("Htp", msMicroLength));
            ParameterList.Add(new Parameter("Rδc", msMicroLength));
            ParameterList.Add(new Parameter("Rdc", msMicroLength));
            ParameterList.Add(new Parameter("Pδc", msMicroLength));
            ParameterList.Add(new Parameter("Pdc", msMicroLength));
            ParameterList.Add(new Parameter("AVH", msMicroLength));
            ParameterList.Add(new Parameter("Hmax", msMicroLength));
            ParameterList.Add(new Parameter("Hmin", msMicroLength));

            ParameterList.Add(new Parameter("R", msMicroLength));
            ParameterList.Add(new Parameter("Rx", msMicroLength));
            ParameterList.Add(new Parameter("AR", msMicroLength));
            ParameterList.Add(new Parameter("SR", msMicroLength));
            ParameterList.Add(new Parameter("SAR", msMicroLength));

            ParameterList.Add(new Parameter("W", msMicroLength));
            ParameterList.Add(new Parameter("Wx", msMicroLength));
            ParameterList.Add(new Parameter("AW", msMicroLength));
            ParameterList.Add(new Parameter("Wte", msMicroLength));
            ParameterList.Add(new Parameter("SW", msMicroLength));
            ParameterList.Add(new Parameter("SAW", msMicroLength));

            ParameterList.Add(new Parameter("Rke", msMicroLength));
            ParameterList.Add(new Parameter("Rpke", msMicroLength));
            ParameterList.Add(new Parameter("Rvke", msMicroLength));

            ParameterList.Add(new Parameter("WC-a", msMicroLength));
            ParameterList.Add(new Parameter("Wa", msMicroLength));
            ParameterList.Add(new Parameter("W-a", msMicroLength));
            ParameterList.Add(new Parameter("WCA", msMicroLength));
            ParameterList.Add(new Parameter("Wa", msMicroLength));
            ParameterList.Add(new Parameter("WC-q", msMicroLength));
            ParameterList.Add(new Parameter("Wq", msMicroLength));
            ParameterList.Add(new Parameter("W-q", msMicroLength));
            ParameterList.Add(new Parameter("WCC-q", msMicroLength));
            ParameterList.Add(new Parameter("WCM", msMicroLength));
            ParameterList.Add(new Parameter("Wt", msMicroLength));
            ParameterList.Add(new Parameter("W-t", msMicroLength));
            ParameterList.Add(new Parameter("WCC-m", msMicroLength));
            ParameterList.Add(new Parameter("WC-t", msMicroLength));
            ParameterList.Add(new Parameter("Wt", msMicroLength));
            ParameterList.Add(new Parameter("WC-p", msMicroLength));
            ParameterList.Add(new Parameter("Wp", msMicroLength));
            ParameterList.Add(new Parameter("W-p", msMicroLength));
            ParameterList.Add(new Parameter("WCC-p", msMicroLength));
            ParameterList.Add(new Parameter("WC-v", msMicroLength));
            ParameterList.Add(new Parameter("Wv", msMicroLength));
            ParameterList.Add(new Parameter("W-v", msMicroLength));
            ParameterList.Add(new Parameter("WCC-v", msMicroLength));
            ParameterList.Add(new Parameter("Wz", msMicroLength));
            ParameterList.Add(new Parameter("Wc", msMicroLength));
            ParameterList.Add(new Parameter("WΔq", msMicroLength));
            ParameterList.Add(new Parameter("WDq", msMicroLength));
            ParameterList.Add(new Parameter("Wδc", msMicroLength));
            ParameterList.Add(new Parameter("Wdc", msMicroLength));

            ParameterList.Add(new Parameter("WE-a", msMicroLength));
            ParameterList.Add(new Parameter("WEA", msMicroLength));
            ParameterList.Add(new Parameter("WE-q", msMicroLength));
            ParameterList.Add(new Parameter("WEC-q", msMicroLength));
            ParameterList.Add(new Parameter("WEM", msMicroLength));
            ParameterList.Add(new Parameter("WEC-m", msMicroLength));
            ParameterList.Add(new Parameter("WEC-t", msMicroLength));
            ParameterList.Add(new Parameter("WE-p", msMicroLength));
            ParameterList.Add(new Parameter("WEC-p", msMicroLength));
            ParameterList.Add(new Parameter("WE-v", msMicroLength));
            ParameterList.Add(new Parameter("WEC-v", msMicroLength));

            // Names from here through WEC-Sm use the Length category; in ParamUnitList, Length_MM
            // also displays um, the same text as MicroLength_MM.
            ParameterList.Add(new Parameter("Sm", msLength));
            ParameterList.Add(new Parameter("RSm", msLength));
            ParameterList.Add(new Parameter("PSm", msLength));
            ParameterList.Add(new Parameter("S", msLength));
            ParameterList.Add(new Parameter("RS", msLength));
            ParameterList.Add(new Parameter("λa", msLength));
            ParameterList.Add(new Parameter("Rλa", msLength));
            ParameterList.Add(new Parameter("λq", msLength));
            ParameterList.Add(new Parameter("Rλq", msLength));
            ParameterList.Add(new Parameter("Rda", msLength));
            ParameterList.Add(new Parameter("RRda", msLength));
            ParameterList.Add(new Parameter("Rdq", msLength));
            ParameterList.Add(new Parameter("RRdq", msLength));

            ParameterList.Add(new Parameter("WC-Sm", msLength));
            ParameterList.Add(new Parameter("W-Sm", msLength));
            ParameterList.Add(new Parameter("WCC-Sm", msLength));
            ParameterList.Add(new Parameter("WC-Sm", msLength));
            ParameterList.Add(new Parameter("WSm", msLength));
            ParameterList.Add(new Parameter("WE-Sm", msLength));
            ParameterList.Add(new Parameter("WEC-Sm", msLength));

            // Names from here through Wku use the Nothing category, which has a single
            // ParamUnitList entry with no MM and INCH pair.
            ParameterList.Add(new Parameter("△a", msNothing));
            ParameterList.Add(new Parameter("R△a", msNothing));
            ParameterList.Add(new Parameter("△q", msNothing));
            ParameterList.Add(new Parameter("R△q", msNothing));
            ParameterList.Add(new Parameter("P△q", msNothing));
            ParameterList.Add(new Parameter("Da", msNothing));
            ParameterList.Add(new Parameter("RDa", msNothing));
            ParameterList.Add(new Parameter("Dq", msNothing));
            ParameterList.Add(new Parameter("RDq", msNothing));
            ParameterList.Add(new Parameter("PDq", msNothing));
            ParameterList.Add(new Parameter("Pc", msNothing));

            // 単位が変わる可能性のあるパラメータ
            ParameterList.Add(new Parameter("Rsk", msNothing));
            ParameterList.Add(new Parameter("Psk", msNothing));
            ParameterList.Add(new Parameter("Rku", msNothing));
            ParameterList.Add(new Parameter("Pku", msNothing));
            ParameterList.Add(new Parameter("Vo", msNothing));
            ParameterList.Add(new Parameter("K", msNothing));

            ParameterList.Add(new Parameter("NCRX", msNothing));
            ParameterList.Add(new Parameter("NR", msNothing));
            ParameterList.Add(new Parameter("CPM", msNothing));
            ParameterList.Add(new Parameter("NW", msNothing));
            ParameterList.Add(new Parameter("Wsk", msNothing));
            ParameterList.Add(new Parameter("Wku", msNothing));

            // The two spellings are separate entries, and both use the Angle category shown as
            // deg.
            ParameterList.Add(new Parameter("TiltA", msAngle));
            ParameterList.Add(new Parameter("TILT A", msAngle));

            // Names from here through Initial Wear use the Percent category, shown as %.
            ParameterList.Add(new Parameter("lr", msPercent));
            ParameterList.Add(new Parameter("Mr1", msPercent));
            ParameterList.Add(new Parameter("Mr2", msPercent));
            ParameterList.Add(new Parameter("tp", msPercent));
            ParameterList.Add(new Parameter("tp2", msPercent));
            ParameterList.Add(new Parameter("Pmr", msPercent));
            ParameterList.Add(new Parameter("Rmr", msPercent));
            ParameterList.Add(new Parameter("Pmr2", msPercent));
            ParameterList.Add(new Parameter("Rmr2", msPercent));
            ParameterList.Add(new Parameter("mr", msPercent));
            ParameterList.Add(new Parameter("Wmr", msPercent));
            ParameterList.Add(new Parameter("Wmr2", msPercent));
            ParameterList.Add(new Parameter("Initial Wear", msPercent));

            // The only default entry in the MicroArea category, shown as um2 or u"2 depending on
            // whether MicroArea_MM or MicroArea_INCH is used.
            ParameterList.Add(new Parameter("AREA", msMicroArea));
        }

        /// <summary>
        /// Rebuilds the unit table on each call. The Length and MicroLength categories share their
        /// display text: um for the MM names and u" for the INCH names.
        /// </summary>
        private void ParamUnitList_SetDefault()
        {
            ParamUnitList = new List<ParamUnit>();

            ParamUnitList.Add(new ParamUnit("Length_MM", "um"));
            ParamUnitList.Add(new ParamUnit("Length_INCH", "u\""));

            ParamUnitList.Add(new ParamUnit("MicroLength_MM", "um"));
            ParamUnitList.Add(new ParamUnit("MicroLength_INCH", "u\""));

            ParamUnitList.Add(new ParamUnit("Area_MM", "mm2"));
            ParamUnitList.Add(new ParamUnit("Area_INCH", "\"2"));

            ParamUnitList.Add(new ParamUnit("MicroArea_MM", "um2"));
            ParamUnitList.Add(new ParamUnit("MicroArea_INCH", "u\"2"));

            // These three unit names have no MM and INCH pair, so each is a single entry.
            ParamUnitList.Add(new ParamUnit("Angle", "deg"));
            ParamUnitList.Add(new ParamUnit("Percent", "%"));
            ParamUnitList.Add(new ParamUnit("Nothing", ""));
        }

        /// <summary>
        /// Sets DecimalCount to F3 and replaces SpecialDecimalParams with a list holding only the
        /// Vo override. Vo therefore formats with four decimals, 1.23456 as 1.2346, and every other
        /// parameter formats with three.
        /// </summary>
        private void DecimalCount_SetDefault()
        {
            DecimalCount = msDecimalCount;

            SpecialDecimalParams = new List<ParamDecimal>();
            SpecialDecimalParams.Add(new ParamDecimal("Vo", "F4"));
        }
    }

    /// <summary>
    /// Pairs a unit name with its display text; the parameterless constructor leaves both
    /// properties null.
    /// </summary>
    public class ParamUnit
    {
        public ParamUnit()
        { }

        public ParamUnit(string sUnitName, string sUnitView)
        {
            UnitName = sUnitName;
            UnitView = sUnitView;
        }

        public string UnitName { get; set; }

        public string UnitView { get; set; }
    }

    /// <summary>
    /// Pairs a parameter name with the name of its unit category, such as Ra with MicroLength.
    /// </summary>
    [Serializable]
    public class Parameter
    {
        public Parameter()
        { }

        public Parameter(string sParamName, string sParamUnit)
        {
            ParamName = sParamName;
            ParamUnit = sParamUnit;
        }

        public string ParamName { get; set; }

        public string ParamUnit { get; set; }
    }

    /// <summary>
    /// Pairs a parameter name with a standard numeric format string that overrides DecimalCount in
    /// GetDecimalCount.
    /// </summary>
    [Serializable]
    public class ParamDecimal
    {
        public ParamDecimal()
        { }

        public ParamDecimal(string sParamName, string sParamDecimal)
        {
            ParamName = sParamName;
            ParamDecimalView = sParamDecimal;
        }

        public string ParamName { get; set; }

        public string ParamDecimalView { get; set; }
    }
}
