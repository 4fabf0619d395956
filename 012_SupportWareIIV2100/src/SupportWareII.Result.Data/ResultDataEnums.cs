/*
 * Defines the enumerations the result data uses for measurement conditions, calculation standards,
 * curve kinds, cut-offs, tilt and units. Most members carry an EnumLabel text, and the curve and
 * measurement types also carry an EnumResKey with a Japanese name and a resource key. ResultData
 * turns E_MeasType and E_CalcStd into lists via ToStringEnum, TX1Data compares input against
 * E_Unit.INCH, and CurveInfo stores E_CurveType, E_CurveString and E_DataOrChara values.
 */
using Brasanor.Zalvinia.Attributes;
using System;

namespace SupportWareII.Result.Data
{
    /// <summary>
    /// Labels for the left and right del-length condition items, matching MeasEtc's LeftDelLength
    /// and RightDelLength.
    /// </summary>
    public enum E_CalcCondMember
    {
        /// <summary>左カットオフ長</summary>
        [EnumLabel("L-del.length")]
        LeftDelLength,
        /// <summary>右カットオフ長</summary>
        [EnumLabel("R-del.length")]
        RightDelLength
    }
    /// <summary>
    /// Every label is wrapped in parentheses; members have implicit values 0 to 6 in declaration
    /// order, so inserting one renumbers every member after it and shifts AllCalcStd.
    /// </summary>
    public enum E_CalcStd
    {
        [EnumLabel("(JIS1982)")]
        JIS82,
        [EnumLabel("(JIS1994)")]
        JIS94,
        [EnumLabel("(DIN1990)")]
        DIN_90,
        [EnumLabel("(ASME1995)")]
        ASME_95,
        [EnumLabel("(ASME2002/2009)")]
        ASME_02_09,
        [EnumLabel("(ISO1997/2009)")]
        ISO_97_09,
        [EnumLabel("(JIS2001/2013)")]
        JIS01_13
    }
    /// <summary>
    /// Label text of each condition item; values are implicit, running from 0 for SerialNum to 13
    /// for RdsValue.
    /// </summary>
    public enum E_ConditionMember
    {
        [EnumLabel("No.")]
        SerialNum,
        [EnumLabel("Work")]
        WorkName,
        [EnumLabel("Inspector")]
        Inspector,
        [EnumLabel("Comment")]
        Comment,
        [EnumLabel("Date")]
        Date,
        [EnumLabel("Time")]
        Time,
        [EnumLabel("Eval.Length")]
        EvalLength,
        [EnumLabel("M.Speed")]
        MSpeed,
        [EnumLabel("Cutoff value")]
        CutoffValue,
        [EnumLabel("Cutoff")]
        Cutoff,
        [EnumLabel("Meas. range")]
        MeasRange,
        [EnumLabel("Tilt")]
        Tilt,
        [EnumLabel("C.F.R.")]
        CFR,
        [EnumLabel("Rds Value")]
        RdsValue
    }
    /// <summary>
    /// Short curve codes that CurveInfo.CurveString keeps per curve; Waviness is labelled "WC"
    /// while FilteredWaviness is "W".
    /// </summary>
    public enum E_CurveString
    {
        [EnumLabel("P")]
        Profile,
        [EnumLabel("R")]
        Roughness,
        [EnumLabel("WC")]
        Waviness,
        [EnumLabel("W")]
        FilteredWaviness,
        [EnumLabel("BAC1")]
        BAC1,
        [EnumLabel("BAC2")]
        BAC2,
        [EnumLabel("ADF1")]
        ADF1,
        [EnumLabel("ADF2")]
        ADF2,
        [EnumLabel("WE")]
        WE,
        [EnumLabel("WEC")]
        WEC,
        [EnumLabel("PS")]
        PS,
        [EnumLabel("PT")]
        PT,
        [EnumLabel("BAC3")]
        BAC3,
        [EnumLabel("ADF3")]
        ADF3,
        [EnumLabel("ADC1")]
        ADC1,
        [EnumLabel("ADC2")]
        ADC2
    }
    /// <summary>
    /// Carries only EnumResKey, with a Japanese name and a resource key, and no EnumLabel;
    /// ProfileCurve, at implicit value 0, is what a parameterless CurveInfo holds.
    /// </summary>
    public enum E_CurveType
    {
        /// <summary>断面曲線</summary>
        [EnumResKey("断面曲線", "Res_CurveNameProfile")]
        ProfileCurve,
        /// <summary>粗さ曲線</summary>
        [EnumResKey("粗さ曲線", "Res_CurveNameRoughness")]
        RoughnessCurve,
        /// <summary>負荷曲線P</summary>
        [EnumResKey("負荷曲線P", "Res_LoadCurve_P")]
        BAC_P,
        /// <summary>負荷曲線Ｒ</summary>
        [EnumResKey("負荷曲線R", "Res_LoadCurve_R")]
        BAC_R,
        /// <summary>負荷曲線WC</summary>
        [EnumResKey("負荷曲線WC", "Res_LoadCurve_WC")]
        BAC_WC,
        /// <summary>振幅分布曲線P</summary>
        [EnumResKey("振幅分布曲線P", "Res_AmplitudeDistributionCurve_P")]
        ADF_P,
        /// <summary>振幅分布曲線Ｒ</summary>
        [EnumResKey("振幅分布曲線R", "Res_AmplitudeDistributionCurve_R")]
        ADF_R,
        /// <summary>振幅分布曲線WC</summary>
        [EnumResKey("振幅分布曲線WC", "Res_AmplitudeDistributionCurve_WC")]
        ADF_WC,
        /// <summary>うねり曲線</summary>
        [EnumResKey("うねり曲線", "Res_CurveNameWaviness")]
        Waviness,
        /// <summary>ろ波うねり曲線</summary>
        [EnumResKey("ろ波うねり曲線", "Res_CurveNameFilteredWaviness")]
        FilteredWaviness,
        /// <summary>転がり円うねり断面曲線</summary>
        [EnumResKey("転がり円うねり断面曲線", "Res_CurveNameWE")]
        WE,
        /// <summary>転がり円うねり曲線</summary>
        [EnumResKey("転がり円うねり曲線", "Res_CurveNameWEC")]
        WEC,
        /// <summary>P-曲線</summary>
        [EnumResKey("P-曲線", "Res_CurveNameP")]
        P_Curve,
        /// <summary>R-曲線</summary>
        [EnumResKey("R-曲線", "Res_CurveNameR")]
        R_Curve
    }

    /// <summary>
    /// Filter types; TwoRC and TwoRC_PC differ only by the "(P.C.)" suffix in their labels.
    /// </summary>
    public enum E_Cutoff
    {
        [EnumLabel("2RC")]
        TwoRC,
        [EnumLabel("2RC(P.C.)")]
        TwoRC_PC,
        [EnumLabel("Gaussian")]
        Gaussian
    }
    /// <summary>データ曲線かパラメータ曲線か</summary>
    public enum E_DataOrChara
    {
        /// <summary>曲線データ</summary>
        DataCurve,
        /// <summary>特徴曲線</summary>
        CharaCurve
    }
    /// <summary>波長カットオフ値</summary>
    public enum E_Lamdaf
    {
        /// <summary>
        /// Values are explicit and grouped: 1 to 4 are ratio members, 5 to 16 MM members and 17 to
        /// 28 INCH members, so each number, not the place in the list, fixes the order
        /// Enum.GetValues returns. Within the ratio group Ratio_30 is 4, after Ration_1000, so
        /// numeric order is not size order.
        /// </summary>
        [EnumLabel("None")]
        None = 0,
        [EnumLabel("100")]
        Ratio_100 = 1,
        [EnumLabel("300")]
        Ratio_300 = 2,
        [EnumLabel("1000")]
        Ration_1000 = 3,
        [EnumLabel("30")]
        Ratio_30 = 4,
        /// <summary>
        /// Each name encodes its label with the decimal point dropped, e.g. MM_025 is 0.25 and
        /// MM_2500 is 250.0.
        /// </summary>
        [EnumLabel("0.01")]
        MM_001 = 5,
        [EnumLabel("0.03")]
        MM_003 = 6,
        [EnumLabel("0.08")]
        MM_008 = 7,
        [EnumLabel("0.25")]
        MM_025 = 8,
        [EnumLabel("0.8")]
        MM_08 = 9,
        [EnumLabel("2.5")]
        MM_25 = 10,
        [EnumLabel("8.0")]
        MM_80 = 11,
        [EnumLabel("25.0")]
        MM_250 = 12,
        [EnumLabel("80.0")]
        MM_800 = 13,
        [EnumLabel("250.0")]
        MM_2500 = 14,
        [EnumLabel("800.0")]
        MM_8000 = 15,
        [EnumLabel("2500.0")]
        MM_25000 = 16,
        [EnumLabel("0.3")]
        INCH_03 = 17,
        [EnumLabel("1.0")]
        INCH_1 = 18,
        [EnumLabel("3.0")]
        INCH_3 = 19,
        [EnumLabel("10.0")]
        INCH_10 = 20,
        [EnumLabel("30.0")]
        INCH_30 = 21,
        [EnumLabel("100.0")]
        INCH_100 = 22,
        [EnumLabel("300.0")]
        INCH_300 = 23,
        [EnumLabel("1000.0")]
        INCH_1000 = 24,
        [EnumLabel("3000.0")]
        INCH_3000 = 25,
        [EnumLabel("10000.0")]
        INCH_10000 = 26,
        [EnumLabel("30000.0")]
        INCH_30000 = 27,
        [EnumLabel("100000.0")]
        INCH_100000 = 28
    }
    /// <summary>測定種別</summary>
    public enum E_MeasType
    {
        /// <summary>断面測定</summary>
        [EnumLabel("Profile measurement")]
        [EnumResKey("断面測定", "Res_MeasType_Profile")]
        PCurve = 0,
        /// <summary>粗さ測定</summary>
        [EnumLabel("Roughness measurement")]
        [EnumResKey("粗さ測定", "Res_MeasType_Roughness")]
        RCurve = 1,
        /// <summary>うねりの測定</summary>
        [EnumLabel("Waviness measurement")]
        [EnumResKey("うねり測定", "Res_MeasType_Waviness")]
        WCurve = 2,
        /// <summary>ろ波うねりの測定</summary>
        [EnumLabel("Filtered waviness measurement")]
        [EnumResKey("ろ波うねり測定", "Res_MeasType_FW")]
        FilteredWaviness = 3,
        /// <summary>ろ波中心線うねりの測定</summary>
        [EnumLabel("Filt. C.L. Waviness")]
        [EnumResKey("ろ波中心線うねり測定", "Res_MeasType_FCLW")]
        FilteredCLWaviness = 4,
        /// <summary>転がり円うねりの測定</summary>
        [EnumLabel("RC-waviness measurement")]
        [EnumResKey("転がり円うねり測定", "Res_MeasType_RCW")]
        RollCircleWaviness = 5,
        /// <summary>
        /// RollCircleWaviness_old shares RollCircleWaviness's resource key, so both resolve to the
        /// same localized name, while its label differs in spelling, so matching by label text
        /// tells the two apart.
        /// </summary>
        [EnumLabel("RC-waiviness measurement")]
        [EnumResKey("転がり円うねり測定", "Res_MeasType_RCW")]
        RollCircleWaviness_old = 6
    }
    /// <summary>チルト除去</summary>
    public enum E_Tilt
    {
        /// <summary>
        /// Tilt-correction choices with implicit values from 0 (None) to 6 (Spline).
        /// </summary>
        [EnumLabel("None")]
        None,
        [EnumLabel("Straight")]
        Straight,
        [EnumLabel("R-Curve")]
        RCurve,
        [EnumLabel("Begin.Half")]
        BeginHalf,
        [EnumLabel("End.Half")]
        EndHalf,
        [EnumLabel("Begin-End")]
        BeginEnd,
        [EnumLabel("Spline")]
        Spline
    }
    //単位(WAVE-SCに送信時に使用する数値)
    public enum E_Unit
    {
        /// <summary>
        /// Values are explicit, so reordering keeps MM at 0 and INCH at 1; TX1Data picks INCH only
        /// when the first data line equals E_Unit.INCH.ToStringEnum() and treats any other text as
        /// MM.
        /// </summary>
        [EnumLabel("MM")]
        MM = 0,
        [EnumLabel("INCH")]
        INCH = 1
    }
}
