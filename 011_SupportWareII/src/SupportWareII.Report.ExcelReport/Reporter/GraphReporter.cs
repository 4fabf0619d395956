/*
 * Draws the Excel charts of a report, taking them in the order given by the application's
 * CurvePriority setting rather than their order in the chart collection. GraphOutput and
 * GraphOutputVertical find the chart whose title matches each priority entry and pass it to
 * MakeGraph or MakeGraphVertical. Those methods turn the title into a curve type through
 * ResultData.OutputCurveType, fetch that curve's string list, compute its pitch and data extents
 * with a helper for the curve's kind, and hand everything to GraphMaker. A flag and an axis
 * maximum are passed by ref through every call, so the first data curve drawn fixes one symmetric
 * value range that every later data curve reuses. The vertical variant passes the same values in
 * swapped order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using SupportWareII.Common.Manager;
using SupportWareII.Common.Data.Report;
using SupportWareII.Result.Data;
using SupportWareII.Report.ExcelReport.Data;
using SupportWareII.Report.ExcelReport.Manager;
using SupportWareII.Report.ExcelReport.Method;
using SupportWareII.Report.ExcelReport.MakeCurve;
using SupportWareII.Report.ExcelReport.MakeCurve.CharaCurve;
using Brasanor.Zalvinia.MultiLanguage;
using Brasanor.Zalvinia.Attributes;
using SupportWareII.SysCond.Exceptions;
using Brasanor.Zalvinia.Log;

namespace SupportWareII.Report.ExcelReport.Reporter
{
    /// <summary>
    /// グラフのExcelへのデータ出力処理クラス
    /// </summary>
    internal class GraphReporter
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal GraphReporter() { }

        #endregion

        #region メソッド

        /// <summary>
        /// グラフ出力
        /// </summary>
        /// <param name="oCharts">Excelチャートコレクション</param>
        /// <param name="wsResult">結果ファイルシート</param>
        /// <param name="oReportDatas">出力データ</param>
        internal void GraphOutput(ChartObjects oCharts, Worksheet wsResult, ReportDatas oReportDatas)
        {
            // 縦軸最大値設定
            Boolean tDataGraphMaxSet = false;     // 縦軸最大値比較用フラグ
            // These two values are shared across every chart drawn in this call. Characteristic
            // curves never touch them. The first data curve sets them, and all later data curves
            // are scaled to the same plus or minus range.
            Double dDataGraphMaxValue = 0;        // 縦軸最大値比較用データ

            // 出力設定（曲線種類パターン）で出力曲線表示順を制御し出力
            Dictionary<String, E_CurveString> diCsConvert = new Dictionary<String, E_CurveString>();
            // Maps the string form of each E_CurveString member back to the member, so that the
            // priority entries and the chart titles can be tested as curve strings. Dictionary.Add
            // throws if two members share one string form.
            foreach (E_CurveString eCurveStr in Enum.GetValues(typeof(E_CurveString)))
            {
                diCsConvert.Add(eCurveStr.ToStringEnum(), eCurveStr);
            }
            // Priority order decides which chart is drawn first, and therefore which data curve
            // sets the shared vertical maximum.
            foreach (String sCurveString in SettingManager.GetInstance().AppSettingData.CurvePriority)
            {
                // The break in each branch means at most one chart is drawn per priority entry. A
                // chart can still be reached again from another entry through the second branch.
                foreach (ChartObject oChart in oCharts)
                {
                    // The title is read through CommonExcel.DoRetryCOM, which also receives the
                    // code E10015, and is then compared as plain text.
                    String sTitle = CommonExcel.DoRetryCOM<String>(() => oChart.Chart.ChartTitle.Text, "E10015");
                    if (sTitle == sCurveString)
                    {
                        // This is the direct case, where the chart title is exactly the priority
                        // entry.
                        MakeGraph(oChart, oReportDatas, ref tDataGraphMaxSet, ref dDataGraphMaxValue);
                        break;
                    }
                    else if (diCsConvert.ContainsKey(sCurveString)
                        && diCsConvert.ContainsKey(sTitle)
                        && oReportDatas.Settings.OutputItems.OutputCurveInfo.CurveInfos.Any(o => o.CurveString.Contains(diCsConvert[sCurveString]) && o.CurveString.Contains(diCsConvert[sTitle]))
                        )
                    {
                        // This is the indirect case. The title differs from the entry, but both
                        // map to E_CurveString values, and some configured CurveInfo has a
                        // CurveString containing both. The chart is drawn when this entry comes
                        // up. For example, if one CurveInfo lists both the entry's curve and the
                        // chart's curve, that chart is drawn in the entry's slot.
                        MakeGraph(oChart, oReportDatas, ref tDataGraphMaxSet, ref dDataGraphMaxValue);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// グラフ出力（曲線縦配置）
        /// </summary>
        /// <param name="oCharts">Excelチャートコレクション</param>
        /// <param name="wsResult">結果ファイルシート</param>
        /// <param name="oReportDatas">出力データ</param>
        internal void GraphOutputVertical(ChartObjects oCharts, Worksheet wsResult, ReportDatas oReportDatas)
        {
            // 縦軸最大値設定
            Boolean tDataGraphMaxSet = false;     // 縦軸最大値比較用フラグ
            // These play the same role as in GraphOutput: one shared flag and maximum for all data
            // curves in this vertical layout.
            Double dDataGraphMaxValue = 0;        // 縦軸最大値比較用データ

            // 出力設定で出力曲線表示順を制御し出力
            foreach (String sCurveString in SettingManager.GetInstance().AppSettingData.CurvePriority)
            {
                // Unlike GraphOutput, there is no lookup through curve strings here. Only charts
                // whose title equals the priority entry exactly are drawn.
                foreach (ChartObject oChart in oCharts)
                {
                    if (CommonExcel.DoRetryCOM<String>(() => oChart.Chart.ChartTitle.Text, "E10015") == sCurveString)
                    {
                        MakeGraphVertical(oChart, oReportDatas, ref tDataGraphMaxSet, ref dDataGraphMaxValue);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// グラフ作成
        /// </summary>
        /// <param name="oChart">Excelグラフ</param>
        /// <param name="oReportDatas">出力データ</param>
        /// <param name="tDataGraphMaxSet">縦軸最大値比較用フラグ</param>
        /// <param name="dDataGraphMaxValue">縦軸最大値比較用データ</param>
        private void MakeGraph(ChartObject oChart, ReportDatas oReportDatas, ref Boolean tDataGraphMaxSet, ref Double dDataGraphMaxValue)
        {
            // The curve type starts as the enum default and is replaced by JudgeCurveType once the
            // title is known to be an output curve.
            E_CurveType eCurveType = default(E_CurveType);     // 下地曲線種類
            // oPmm is empty here and is filled by the kind-specific GetMaxMin below before any of
            // its extents are read.
            PointMaxMin oPmm = new PointMaxMin();              // Pitch／データ最大最小
            // Data curves and characteristic curves use separate vertical tick counts. One
            // horizontal tick count is shared by all kinds.
            int iVertScaleNumData = oReportDatas.GraphDefaults.VerticalScaleNum_DataCurve;        // 目盛数(縦方向)データ曲線
            int iVertScaleNumChara = oReportDatas.GraphDefaults.VerticalScaleNum_CharacterCurve;  // 目盛数(縦方向)特性曲線
            int iHorizScaleNumData = oReportDatas.GraphDefaults.HorizontalScaleNum;               // 目盛数(横方向)全曲線共通
            // The title is read again here because the callers do not pass it in. It is the key
            // for every lookup below.
            string sChartTitle = CommonExcel.DoRetryCOM<String>(() => oChart.Chart.ChartTitle.Text, "E10015");

            try
            {
                // A chart whose title is not one of the output curve names is left untouched. This
                // check also makes sure JudgeCurveType finds a real key, so the OutputCurveType
                // indexer in GetDataCurvelst has an entry to read.
                if (oReportDatas.ResultData.OutputCurveType.ContainsValue(sChartTitle))
                {
                    #region グラフ作成

                    // 下地曲線種類判定
                    eCurveType = JudgeCurveType(sChartTitle, oReportDatas);

                    // CurveType判定
                    switch (eCurveType)
                    {
                        // リアルタイム特性曲線の場合
                        case E_CurveType.ADF_P:
                        case E_CurveType.ADF_R:
                        case E_CurveType.ADF_WC:
                            // For the ADF types, the axis range comes only from this curve's own
                            // extents in oPmm, never from the shared data maximum. GetMaxMin also
                            // sets IsGraphReverse, which is passed on as the reverse flag. The
                            // same ResultData.Unit is given as both the absolute and the relative
                            // unit.
                            MakeCharaCurve_ADF charaADF = new MakeCharaCurve_ADF();
                            //特性曲線
                            // 特性曲線の反転判定内包処理
                            charaADF.GetMaxMin(GetDataCurvelst(eCurveType, oReportDatas), oPmm, oReportDatas.GraphDefaults, oReportDatas.ResultData.MeasEtc);

                            // 特性曲線相対値グラフ作成
                            oReportDatas.GraphMaker.SetGraph_detail_Relative(
                                 oChart,                                         // グラフ
                                 ResManager.GetString(eCurveType.ToResKeyEnum()),
                                 eCurveType.ToResKeyEnum(),                      // グラフタイトル
                                 oReportDatas.ResultData.Unit,                   // 絶対値単位
                                 oReportDatas.ResultData.Unit,                   // 相対値単位
                                 oPmm.DataMax,                                   // グラフデータ最大値[μm]
                                 oPmm.DataMin,                                   // グラフデータ最小値[μm]
                                 oPmm.PitchMax,                                  // 測定範囲最大値[mm]
                                 oPmm.PitchMin,                                  // 測定範囲最小値[mm]
                                 iVertScaleNumChara,                             // グラフ(縦)の目盛数
					             iHorizScaleNumData,                             // グラフ(横)の目盛数
                                 charaADF.IsGraphReverse                         // グラフ反転フラグ
                                 );
                            break;

                        // 特性曲線の場合
                        case E_CurveType.BAC_P:
                        case E_CurveType.BAC_R:
                        case E_CurveType.BAC_WC:
                            // For the BAC types, the handling matches the ADF branch. The only
                            // difference is the helper class that computes the extents and the
                            // reverse flag.
                            MakeCharaCurve_BAC charaBAC = new MakeCharaCurve_BAC();
                            //特性曲線
                            // 特性曲線の反転判定内包処理
                            charaBAC.GetMaxMin(GetDataCurvelst(eCurveType, oReportDatas), oPmm, oReportDatas.GraphDefaults, oReportDatas.ResultData.MeasEtc);

                            // 特性曲線相対値グラフ作成
                            oReportDatas.GraphMaker.SetGraph_detail_Relative(
                                 oChart,                                         // グラフ
                                 ResManager.GetString(eCurveType.ToResKeyEnum()),
                                 eCurveType.ToResKeyEnum(),                      // グラフタイトル
                                 oReportDatas.ResultData.Unit,                   // 絶対値単位
                                 oReportDatas.ResultData.Unit,                   // 相対値単位
                                 oPmm.DataMax,                                   // グラフデータ最大値[μm]
                                 oPmm.DataMin,                                   // グラフデータ最小値[μm]
                                 oPmm.PitchMax,                                  // 測定範囲最大値[mm]
                                 oPmm.PitchMin,                                  // 測定範囲最小値[mm]
                                 iVertScaleNumChara,                             // グラフ(縦)の目盛数
					             iHorizScaleNumData,                             // グラフ(横)の目盛数
                                 charaBAC.IsGraphReverse                         // グラフ反転フラグ
                                 );
                            break;

                        // データ曲線
                        default:
                            // Every type other than the six ADF and BAC members takes this branch
                            // and is drawn as a data curve with an absolute range.
                            MakeDataCurve dataCurve = new MakeDataCurve();
                            //データ曲線
                            // グラフの最大・最小値取得
                            dataCurve.GetMaxMin(GetDataCurvelst(eCurveType, oReportDatas), oPmm, oReportDatas.GraphDefaults, oReportDatas.ResultData.MeasEtc);

                            // 縦軸最大値設定
                            if (!tDataGraphMaxSet)
                            {
                                // Only the first data curve in the whole output computes the
                                // maximum. Later data curves still call GetMaxMin, but only their
                                // pitch range is used. For example, if the first data curve yields
                                // 1.2, every data chart gets a value axis from 1.2 to -1.2.
                                dDataGraphMaxValue = SetGraphVerticalMaxValue(dDataGraphMaxValue, oPmm, oReportDatas);
                                tDataGraphMaxSet = true;
                            }

                            // データ曲線絶対値グラフ作成
                            oReportDatas.GraphMaker.SetGraph_detail(
                                 oChart,                             // グラフ
                                 ResManager.GetString(eCurveType.ToResKeyEnum()),
                                 eCurveType.ToResKeyEnum(),                       // グラフタイトル
                                 oReportDatas.ResultData.Unit,       // 絶対値単位
                                 oReportDatas.ResultData.Unit,       // 相対値単位
                                 dDataGraphMaxValue,                 // グラフデータ最大値[μm]  
                                 -1 * dDataGraphMaxValue,            // グラフデータ最小値[μm]
                                 oPmm.PitchMax,                      // 測定範囲最大値[mm]
                                 oPmm.PitchMin,                      // 測定範囲最小値[mm]
					             iVertScaleNumData,                  // グラフ(縦)の目盛数
                                 iHorizScaleNumData                  // グラフ(横)の目盛数
                                 );
                            break;
                    }
                    #endregion
                }
            }
            catch (SupportWareException)
            {
                // A SupportWareException is rethrown unchanged with its original stack. Other
                // exceptions are not caught here and also reach the caller.
                throw;
            }
        }

        /// <summary>
        /// グラフ作成（曲線縦配置用）
        /// </summary>
        /// <param name="oChart">Excelグラフ</param>
        /// <param name="oReportDatas">出力データ</param>
        /// <param name="tDataGraphMaxSet">縦軸最大値比較用フラグ</param>
        /// <param name="dDataGraphMaxValue">縦軸最大値比較用データ</param>
        private void MakeGraphVertical(ChartObject oChart, ReportDatas oReportDatas, ref Boolean tDataGraphMaxSet, ref Double dDataGraphMaxValue)
        {
            // The locals mirror MakeGraph. The method differs only in the order of arguments given
            // to GraphMaker.
            E_CurveType eCurveType = default(E_CurveType);     // 下地曲線種類
            PointMaxMin oPmm = new PointMaxMin();              // Pitch／データ最大最小
            int iVertScaleNumData = oReportDatas.GraphDefaults.VerticalScaleNum_DataCurve;        // 目盛数(縦方向)データ曲線
            int iVertScaleNumChara = oReportDatas.GraphDefaults.VerticalScaleNum_CharacterCurve;  // 目盛数(縦方向)特性曲線
            int iHorizScaleNumData = oReportDatas.GraphDefaults.HorizontalScaleNum;               // 目盛数(横方向)全曲線共通
            string sChartTitle = CommonExcel.DoRetryCOM<String>(() => oChart.Chart.ChartTitle.Text, "E10015");


            try
            {
                // As in MakeGraph, charts whose title is not an output curve name are skipped,
                // which keeps the later dictionary lookups valid.
                if (oReportDatas.ResultData.OutputCurveType.ContainsValue(sChartTitle))
                {
                    #region グラフ作成
                    // 下地曲線種類判定
                    eCurveType = JudgeCurveType(sChartTitle, oReportDatas);

                    // CurveType判定
                    switch (eCurveType)
                    {
                        // リアルタイム特性曲線の場合
                        case E_CurveType.ADF_P:
                        case E_CurveType.ADF_R:
                        case E_CurveType.ADF_WC:
                            // Here the pitch range is passed before the data range, and the
                            // horizontal tick count before the vertical one, which is the reverse
                            // of MakeGraph. The comments on those arguments mark the data range as
                            // the horizontal axis of the chart.
                            MakeCharaCurve_ADF charaADF = new MakeCharaCurve_ADF();
                            //特性曲線
                            // 特性曲線の反転判定内包処理
                            charaADF.GetMaxMin(GetDataCurvelst(eCurveType, oReportDatas), oPmm, oReportDatas.GraphDefaults, oReportDatas.ResultData.MeasEtc);

                            // 特性曲線相対値グラフ作成
                            oReportDatas.GraphMaker.SetGraph_detail_Relative(
                                 oChart,                             // グラフ
                                 ResManager.GetString(eCurveType.ToResKeyEnum()),
                                 eCurveType.ToResKeyEnum(),                       // グラフタイトル
                                 oReportDatas.ResultData.Unit,       // 絶対値単位
                                 oReportDatas.ResultData.Unit,       // 相対値単位
                                 oPmm.PitchMax,                      // 測定範囲最大値[mm]
                                 oPmm.PitchMin,                      // 測定範囲最小値[mm]
                                 oPmm.DataMax,                       // グラフ(横)最大値[μm]
                                 oPmm.DataMin,                       // グラフ(横)最小値[μm]
                                 iHorizScaleNumData,                 // グラフ(横)の目盛数
                                 iVertScaleNumChara,                 // グラフ(縦)の目盛数
                                 charaADF.IsGraphReverse             // グラフ反転フラグ
                                 );
                            break;

                        // 特性曲線の場合
                        case E_CurveType.BAC_P:
                        case E_CurveType.BAC_R:
                        case E_CurveType.BAC_WC:
                            // The BAC handling matches the ADF branch above, with the same swapped
                            // argument order.
                            MakeCharaCurve_BAC charaBAC = new MakeCharaCurve_BAC();
                            //特性曲線
                            // 特性曲線の反転判定内包処理
                            charaBAC.GetMaxMin(GetDataCurvelst(eCurveType, oReportDatas), oPmm, oReportDatas.GraphDefaults, oReportDatas.ResultData.MeasEtc);

                            // 特性曲線相対値グラフ作成
                            oReportDatas.GraphMaker.SetGraph_detail_Relative(
                                 oChart,                             // グラフ
                                 ResManager.GetString(eCurveType.ToResKeyEnum()),
                                 eCurveType.ToResKeyEnum(),                       // グラフタイトル
                                 oReportDatas.ResultData.Unit,       // 絶対値単位
                                 oReportDatas.ResultData.Unit,       // 相対値単位
                                 oPmm.PitchMax,                      // 測定範囲最大値[mm]
                                 oPmm.PitchMin,                      // 測定範囲最小値[mm]
                                 oPmm.DataMax,                       // グラフ(横)最大値[μm]
                                 oPmm.DataMin,                       // グラフ(横)最小値[μm]
                                 iHorizScaleNumData,                 // グラフ(横)の目盛数
                                 iVertScaleNumChara,                 // グラフ(縦)の目盛数
                                 charaBAC.IsGraphReverse             // グラフ反転フラグ
                                 );
                            break;

                        // データ曲線
                        default:
                            // The data-curve branch works as in MakeGraph. The shared maximum and
                            // its negation go in the data slots after the pitch range.
                            MakeDataCurve dataCurve = new MakeDataCurve();
                            //データ曲線
                            // グラフの最大・最小値取得
                            dataCurve.GetMaxMin(GetDataCurvelst(eCurveType, oReportDatas), oPmm, oReportDatas.GraphDefaults, oReportDatas.ResultData.MeasEtc);

                            // 縦軸最大値設定
                            if (!tDataGraphMaxSet)
                            {
                                // The first data curve of the vertical layout fixes the range used
                                // by all later data charts in it.
                                dDataGraphMaxValue = SetGraphVerticalMaxValue(dDataGraphMaxValue, oPmm, oReportDatas);
                                tDataGraphMaxSet = true;
                            }

                            // データ曲線絶対値グラフ作成
                            oReportDatas.GraphMaker.SetGraph_detail(
                                 oChart,                             // グラフ
                                 ResManager.GetString(eCurveType.ToResKeyEnum()),
                                 eCurveType.ToResKeyEnum(),                       // グラフタイトル
                                 oReportDatas.ResultData.Unit,       // 絶対値単位
                                 oReportDatas.ResultData.Unit,       // 相対値単位
                                 oPmm.PitchMax,                      // 測定範囲最大値[mm]
                                 oPmm.PitchMin,                      // 測定範囲最小値[mm]
                                 dDataGraphMaxValue,                 // グラフ(横)最大値[μm]
                                 -1 * dDataGraphMaxValue,            // グラフ(横)最小値[μm]
                                 iHorizScaleNumData,                 // グラフ(横)の目盛数
                                 iVertScaleNumData                   // グラフ(縦)の目盛数
                                 );
                            break;
                    }
                    #endregion
                }
            }
            catch (SupportWareException)
            {
                throw;
            }
        }

        /// <summary>
        /// 下地曲線種類判定
        /// </summary>
        /// <param name="sJudgeString">判定文字列</param>
        /// <param name="oReportDatas">出力データ</param>
        /// <returns>曲線タイプ</returns>
        private E_CurveType JudgeCurveType(String sJudgeString, ReportDatas oReportDatas)
        {
            // Returns the enum default if no value matches. The callers only invoke this method
            // after ContainsValue has succeeded.
            E_CurveType eReturn = default(E_CurveType);

            // The loop does not break, so if several curve types share the title, the last one in
            // dictionary enumeration order is returned.
            foreach (KeyValuePair<E_CurveType, String> item in oReportDatas.ResultData.OutputCurveType)
            {
                if (item.Value == sJudgeString)
                {
                    eReturn = item.Key;
                }
            }

            return eReturn;
        }

        /// <summary>
        /// データ曲線リストの取得
        /// </summary>
        /// <param name="eCurveType">曲線タイプ</param>
        /// <param name="oReportDatas">出力データ</param>
        /// <returns>データ曲線リスト</returns>
        private List<string> GetDataCurvelst(E_CurveType eCurveType, ReportDatas oReportDatas)
        {
            // Returns the first stored list whose element at index 1 equals the output name of
            // eCurveType. Data curve lists are searched before characteristic curve lists, and a
            // new empty list is returned when neither has a match.
            List<string> lstDataCurvelst = new List<string>();

            // Each candidate list must hold at least two elements for index 1 to be read. The
            // OutputCurveType indexer throws KeyNotFoundException if eCurveType is not a key.
            foreach (var lstDataCurvelist in oReportDatas.ResultData.lstDataCurvelist)
            {
                if (oReportDatas.ResultData.OutputCurveType[eCurveType] == lstDataCurvelist[1])
                {
                    // The stored list itself is returned, not a copy, so anything done to it by
                    // the GetMaxMin helpers affects ResultData.
                    return lstDataCurvelist;
                }
            }

            // Characteristic curve lists are searched only when no data curve list carries the
            // name.
            foreach (var lstCharacterCurvelist in oReportDatas.ResultData.lstCharacterCurvelist)
            {
                if (oReportDatas.ResultData.OutputCurveType[eCurveType] == lstCharacterCurvelist[1])
                {
                    return lstCharacterCurvelist;
                }
            }

            return lstDataCurvelst;
        }

        /// <summary>
        /// グラフ縦軸最大値設定
        /// </summary>
        /// <param name="dDataGraphMaxValue">データセット</param>
        /// <param name="oPointMaxMin">ポイントの最大最小を持つ、クラス</param>
        /// <param name="oReportDatas">レポートデータ</param>
        /// <returns>縦軸最大値</returns>
        private double SetGraphVerticalMaxValue(double dDataGraphMaxValue, PointMaxMin oPointMaxMin, ReportDatas oReportDatas)
        {
            // The incoming dDataGraphMaxValue is never read. Both branches overwrite it, so the
            // result depends only on the scale setting and the data extents.
            switch (oReportDatas.Settings.GraphScaleSettings.GraphScale)
            {
                case E_GraphScale.SettingValue:
                    // グラフスケールを常時同じ値とする
                    dDataGraphMaxValue = (double)(3m * oReportDatas.GraphScaleDecimalValue());
                    break;
                case E_GraphScale.Default:
                default:
                    {
                        // The default mode takes the larger absolute extent of the data, so the
                        // symmetric range covers both sides. For example, DataMax 0.42 and DataMin
                        // -0.95 give 0.95.
                        Double dDataAbsMax = Math.Abs(oPointMaxMin.DataMax);  // データ絶対値最大
                        Double dDataAbsMin = Math.Abs(oPointMaxMin.DataMin);  // データ絶対値最小

                        // 処理による測定データを参照し、「縦軸最大値」を決定する。
                        // （絶対値最大値、絶対値最小値を比較し、大きい方＝最大値の値）
                        if (dDataAbsMax > dDataAbsMin)
                        {
                            dDataGraphMaxValue = dDataAbsMax;
                        }
                        else
                        {
                            dDataGraphMaxValue = dDataAbsMin;
                        }

                        // 0.3の倍数に切り上げた数を「縦軸最大値」とする
                        Double ddGraphScaleAdjValue = Math.Floor((dDataGraphMaxValue * 10) / 3 + 0.5) * 3 / 10;
                        if (ddGraphScaleAdjValue < dDataGraphMaxValue)
                        {
                            ddGraphScaleAdjValue = ddGraphScaleAdjValue + 0.3d;
                        }
                        dDataGraphMaxValue = ddGraphScaleAdjValue;
                    }
                    break;
            }
            // The caller stores this value and negates it for the lower bound of every data chart.
            return dDataGraphMaxValue;
        }

        #endregion
    }
}
