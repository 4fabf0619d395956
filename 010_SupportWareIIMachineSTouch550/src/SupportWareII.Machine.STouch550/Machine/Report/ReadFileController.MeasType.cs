/*
 * These three private methods enable the curves that belong to one measurement type on the given
 * MeasDataInfo. Each passes true and a list of E_CurveType values to SetEnabledAndValue.
 */
using SupportWareII.Result.Data;
using SupportWareII.Result.Data.DataMember;

namespace SupportWareII.Machine.STouch550.Machine.Report
{
    /// <summary>
    /// ファイル抽出クラス (測定タイプごとの曲線)
    /// </summary>
    public partial class ReadFileController
    {
        #region ICurveInfoEdit メンバ

        /// <summary>
        /// RType (粗さ測定)：断面系と粗さ系の曲線
        /// </summary>
        /// <param name="oMeasDataInfo">測定条件等</param>
        private void FLEX_RType(MeasDataInfo oMeasDataInfo)
        {
            // The profile, BAC_P and ADF_P triple opens every list here; this one adds the
            // roughness curve with BAC_R and ADF_R.
            oMeasDataInfo.SetEnabledAndValue(true, E_CurveType.ProfileCurve, E_CurveType.BAC_P, E_CurveType.ADF_P,
                                                   E_CurveType.RoughnessCurve, E_CurveType.BAC_R, E_CurveType.ADF_R);
        }

        /// <summary>
        /// WType (うねり測定)：断面系とうねり系の曲線
        /// </summary>
        /// <param name="oMeasDataInfo">測定条件等</param>
        private void FLEX_WType(MeasDataInfo oMeasDataInfo)
        {
            // This adds the waviness curve with its WC pair after the shared profile triple.
            oMeasDataInfo.SetEnabledAndValue(true, E_CurveType.ProfileCurve, E_CurveType.BAC_P, E_CurveType.ADF_P,
                                                   E_CurveType.Waviness, E_CurveType.BAC_WC, E_CurveType.ADF_WC);
        }

        /// <summary>
        /// FWType (ろ波うねり測定)：断面系の曲線とろ波うねり曲線
        /// </summary>
        /// <param name="oMeasDataInfo">測定条件等</param>
        private void FLEX_FWType(MeasDataInfo oMeasDataInfo)
        {
            // This adds only one curve after the profile triple: FilteredWaviness, with no BAC or
            // ADF partner.
            oMeasDataInfo.SetEnabledAndValue(true, E_CurveType.ProfileCurve, E_CurveType.BAC_P, E_CurveType.ADF_P,
                                                   E_CurveType.FilteredWaviness);
        }

        #endregion
    }
}
