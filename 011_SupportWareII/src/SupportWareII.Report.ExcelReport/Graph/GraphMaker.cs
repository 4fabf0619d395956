/*
 * Sets the scale range and tick spacing of an Excel chart's primary category (X) and value (Y)
 * axes through Office interop, and in some methods also the chart title and the axis orientation.
 * Each method fetches the axes and axis titles it needs and applies every change through
 * CommonExcel.DoRetryCOM. The fetched axis and title COM objects are released in a finally block
 * whether or not a step failed. Tick spacing is the axis range divided by the requested tick
 * count, falling back to Excel's automatic units when the range is zero or negative. The class has
 * no fields, so its methods can be called in any order on any chart.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;

using SupportWareII.Report.ExcelReport.Data;
using SupportWareII.Report.ExcelReport.Method;
using SupportWareII.Common.Data.Report.Defaults;
using SupportWareII.Common.Manager;
using SupportWareII.SysCond.Multilingual;


namespace SupportWareII.Report.ExcelReport.Graph
{
    /// <summary>
    /// グラフを作成するクラスです。
    /// </summary>
    public class GraphMaker
    {
        /// <summary>
        /// Applies one min/max pair to a single axis, chosen by the X axis title. If that title's
        /// text equals sUnitUM or sUnitUINCH, the pair goes to the value (Y) axis; otherwise it
        /// goes to the category (X) axis. The other axis is left unchanged.
        /// </summary>
        public void SetGraphMaxMin_HorizontalANDVertical(ChartObject oChart, string sUnitUM, string sUnitUINCH,
            double dPitchMax, double dPitchMin, int iGraphUnitSpace)
        {
            Microsoft.Office.Interop.Excel.Axis GraphX = null;
            Microsoft.Office.Interop.Excel.Axis GraphY = null;
            Microsoft.Office.Interop.Excel.AxisTitle oTitleX = null;
            
            try
            {
                // Every interop access uses DoRetryCOM with the same code, "E10015". The axis and
                // title objects fetched into these locals are exactly the ones released in the
                // finally block, so a COM object added here needs a matching release there.
                GraphX = CommonExcel.DoRetryCOM<Microsoft.Office.Interop.Excel.Axis>(
                    () => (Microsoft.Office.Interop.Excel.Axis)oChart.Chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary), "E10015");
                GraphY = CommonExcel.DoRetryCOM<Microsoft.Office.Interop.Excel.Axis>(
                    () => (Microsoft.Office.Interop.Excel.Axis)oChart.Chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary), "E10015");
                // The X title is read only to compare its Text below; the title itself is never
                // modified by this method.
                oTitleX = CommonExcel.DoRetryCOM<Microsoft.Office.Interop.Excel.AxisTitle>(() => GraphX.AxisTitle, "E10015");

                if (oTitleX.Text == sUnitUM || oTitleX.Text == sUnitUINCH)
                {
                    CommonExcel.DoRetryCOM(() => { GraphY.MaximumScale = dPitchMax; }, "E10015");
                    CommonExcel.DoRetryCOM(() => { GraphY.MinimumScale = dPitchMin; }, "E10015"); 

                    // Example: dPitchMax 10, dPitchMin -5 and iGraphUnitSpace 5 give a range of
                    // 15, and minor and major units of 15 / 5 = 3, so the axis is split into five
                    // equal steps.
                    double dPitch = (double)iGraphUnitSpace;
                    double dDataPitch = dPitchMax - dPitchMin;
                    // ピッチ間隔が0より大きい
                    if (dDataPitch > 0)
                    {
                        CommonExcel.DoRetryCOM(() => { GraphY.MinorUnit = dDataPitch / dPitch; }, "E10015");     //目盛間隔設定
                        CommonExcel.DoRetryCOM(() => { GraphY.MajorUnit = dDataPitch / dPitch; }, "E10015");     //目盛間隔設定
                    }
                    // ピッチ間隔が0以下
                    else
                    {
                        // A range of zero or less means equal or swapped limits, which cannot be
                        // divided into positive steps, so tick spacing is handed back to Excel's
                        // automatic setting instead.
                        CommonExcel.DoRetryCOM(() => { GraphY.MinorUnitIsAuto = true; }, "E10015");     //目盛間隔設定
                        CommonExcel.DoRetryCOM(() => { GraphY.MajorUnitIsAuto = true; }, "E10015");     //目盛間隔設定
                    }
                
                }
                else
                {
                    // Same steps as the Y branch, with the range and tick units applied to the
                    // category axis instead.
                    CommonExcel.DoRetryCOM(() => { GraphX.MaximumScale = dPitchMax; }, "E10015");
                    CommonExcel.DoRetryCOM(() => { GraphX.MinimumScale = dPitchMin; }, "E10015"); 

                    // 目盛間隔の指定
                    double dPitch = (double)iGraphUnitSpace;
                    double dDataPitch = dPitchMax - dPitchMin;
                    // ピッチ間隔が0より大きい
                    if (dDataPitch > 0)
                    {
                        CommonExcel.DoRetryCOM(() => { GraphX.MinorUnit = dDataPitch / dPitch; }, "E10015");     //目盛間隔設定
                        CommonExcel.DoRetryCOM(() => { GraphX.MajorUnit = dDataPitch / dPitch; }, "E10015");     //目盛間隔設定
                    }
                    // ピッチ間隔が0以下
                    else
                    {
                        CommonExcel.DoRetryCOM(() => { GraphX.MinorUnitIsAuto = true; }, "E10015");     //目盛間隔設定
                        CommonExcel.DoRetryCOM(() => { GraphX.MajorUnitIsAuto = true; }, "E10015");     //目盛間隔設定
                    }
                }
            }
            catch
            {
                // Rethrows the original exception with its stack trace intact; the only cleanup is
                // in the finally block.
                throw;
            }
            finally
            {
                // Each reference is released only if it was obtained, because a failure part way
                // through the try block leaves the later locals null.
                if (GraphX != null)
                    CommonExcel.ReleaseComObject(GraphX);
                if (GraphY != null)
                    CommonExcel.ReleaseComObject(GraphY);
                if (oTitleX != null)
                    CommonExcel.ReleaseComObject(oTitleX);
            }
        }

        /// <summary>
        /// グラフ情報設定する
        /// </summary>
        /// <param name="oChart">グラフオブジェクト</param>
        /// <param name="sChartTitle">グラフタイトル</param>
        /// <param name="sChartName">グラフ名(未使用)</param>
        /// <param name="sUnit_Vertical">縦軸単位</param>
        /// <param name="sUnit_Horizontal">横軸単位</param>
        /// <param name="dVerticalMax">縦軸MAX値</param>
        /// <param name="dVerticalMin">縦軸MIN値</param>
        /// <param name="dHorizontalMax">横軸MAX値</param>
        /// <param name="dHorizontalMin">横軸MIN値</param>
        /// <param name="iVerticalScaleNum">縦軸目盛表示数</param>
        /// <param name="iHorizontalScaleNum">横軸目盛表示数</param>
        public void SetGraph_detail(ChartObject oChart, string sChartTitle, string sChartName, string sUnit_Vertical, string sUnit_Horizontal,
            double dVerticalMax, double dVerticalMin, double dHorizontalMax, double dHorizontalMin, int iVerticalScaleNum, int iHorizontalScaleNum)
        {

            Microsoft.Office.Interop.Excel.Axis GraphX = null;
            Microsoft.Office.Interop.Excel.Axis GraphY = null;
            Microsoft.Office.Interop.Excel.AxisTitle oTitleX = null;
            Microsoft.Office.Interop.Excel.AxisTitle oTitleY = null;

            try
            {
                GraphX = CommonExcel.DoRetryCOM<Microsoft.Office.Interop.Excel.Axis>(
                    () => (Microsoft.Office.Interop.Excel.Axis)oChart.Chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary), "E10015");
                GraphY = CommonExcel.DoRetryCOM<Microsoft.Office.Interop.Excel.Axis>(
                    () => (Microsoft.Office.Interop.Excel.Axis)oChart.Chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary), "E10015");
                oTitleX = CommonExcel.DoRetryCOM<Microsoft.Office.Interop.Excel.AxisTitle>(() => GraphX.AxisTitle, "E10015");
                oTitleY = CommonExcel.DoRetryCOM<Microsoft.Office.Interop.Excel.AxisTitle>(() => GraphY.AxisTitle, "E10015");

                // The chart title text is set before any axis scale is changed.
                CommonExcel.DoRetryCOM(() => { oChart.Chart.ChartTitle.Text = sChartTitle; }, "E10015");

                // Unlike SetGraphMaxMin_HorizontalANDVertical, this method sets both axes with no
                // check of the axis title: the horizontal pair goes to X and the vertical pair
                // goes to Y.
                CommonExcel.DoRetryCOM(() => { GraphX.MaximumScale = dHorizontalMax; }, "E10015");
                CommonExcel.DoRetryCOM(() => { GraphX.MinimumScale = dHorizontalMin; }, "E10015"); 

                CommonExcel.DoRetryCOM(() => { GraphY.MaximumScale = dVerticalMax; }, "E10015");
                CommonExcel.DoRetryCOM(() => { GraphY.MinimumScale = dVerticalMin; }, "E10015"); 

                // 目盛間隔の指定
                double dVerticalPitchNum = (double)iVerticalScaleNum;
                // Example: vertical 100 to 0 with iVerticalScaleNum 4 gives Y units of 25.
                // Horizontal 360 to 0 with iHorizontalScaleNum 6 gives X units of 60.
                double dVerticalDataPitch = dVerticalMax - dVerticalMin;
                double dHorizontalPitch = (double)iHorizontalScaleNum;
                double dHorizontalDataPitch = dHorizontalMax - dHorizontalMin;
                // ピッチ間隔が0より大きい

                if (dVerticalDataPitch > 0)
                {
                    CommonExcel.DoRetryCOM(() => { GraphY.MinorUnit = dVerticalDataPitch / dVerticalPitchNum; }, "E10015");     //目盛間隔設定
                    CommonExcel.DoRetryCOM(() => { GraphY.MajorUnit = dVerticalDataPitch / dVerticalPitchNum; }, "E10015");     //目盛間隔設定
                }
                // ピッチ間隔が0以下
                else
                {
                    // A zero or negative range switches only that axis to automatic units; the
                    // horizontal axis below is decided on its own range.
                    CommonExcel.DoRetryCOM(() => { GraphY.MinorUnitIsAuto = true; }, "E10015");     //目盛間隔設定
                    CommonExcel.DoRetryCOM(() => { GraphY.MajorUnitIsAuto = true; }, "E10015");     //目盛間隔設定
                }

                // ピッチ間隔が0より大きい
                if (dHorizontalDataPitch > 0)
                {
                    CommonExcel.DoRetryCOM(() => { GraphX.MinorUnit = dHorizontalDataPitch / dHorizontalPitch; }, "E10015");     //目盛間隔設定
                    CommonExcel.DoRetryCOM(() => { GraphX.MajorUnit = dHorizontalDataPitch / dHorizontalPitch; }, "E10015");     //目盛間隔設定
                }
                // ピッチ間隔が0以下
                else
                {
                    CommonExcel.DoRetryCOM(() => { GraphX.MinorUnitIsAuto = true; }, "E10015");     //目盛間隔設定
                    CommonExcel.DoRetryCOM(() => { GraphX.MajorUnitIsAuto = true; }, "E10015");     //目盛間隔設定
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Both axis titles were fetched in this method, so four references are released
                // here instead of three.
                if (GraphX != null)
                    CommonExcel.ReleaseComObject(GraphX);
                if (GraphY != null)
                    CommonExcel.ReleaseComObject(GraphY);
                if (oTitleX != null)
                    CommonExcel.ReleaseComObject(oTitleX);
                if (oTitleY != null)
                    CommonExcel.ReleaseComObject(oTitleY);
            }
        }


        /// <summary>
        /// グラフ情報設定する(相対基準、Y軸反転あり)
        /// </summary>
        /// <param name="oChart">グラフオブジェクト</param>
        /// <param name="sChartTitle">グラフタイトル</param>
        /// <param name="sChartName">グラフ名(未使用)</param>
        /// <param name="sUnit_Vertical">縦軸単位</param>
        /// <param name="sUnit_Horizontal">横軸単位</param>
        /// <param name="dVerticalMax">縦軸MAX値</param>
        /// <param name="dVerticalMin">縦軸MIN値</param>
        /// <param name="dHorizontalMax">横軸MAX値</param>
        /// <param name="dHorizontalMin">横軸MIN値</param>
        /// <param name="iVerticalScaleNum">縦軸目盛表示数</param>
        /// <param name="iHorizontalScaleNum">横軸目盛表示数</param>
        public void SetGraph_detail_Relative(ChartObject oChart, string sChartTitle, string sChartName, string sUnit_Vertical, string sUnit_Horizontal,
            double dVerticalMax, double dVerticalMin, double dHorizontalMax, double dHorizontalMin, int iVerticalScaleNum, int iHorizontalScaleNum)
        {
            // Forwards every argument to the overload below with tYReverse set to true. Callers of
            // this form therefore always get a reversed Y axis with the X tick labels on the high
            // side.
            SetGraph_detail_Relative(oChart, sChartTitle, sChartName, sUnit_Vertical, sUnit_Horizontal, 
                dVerticalMax, dVerticalMin, dHorizontalMax, dHorizontalMin, iVerticalScaleNum, iHorizontalScaleNum, true);
        }

        /// <summary>
        /// グラフ情報設定する(相対基準)
        /// </summary>
        /// <param name="oChart">グラフオブジェクト</param>
        /// <param name="sChartTitle">グラフタイトル</param>
        /// <param name="sChartName">グラフ名(未使用)</param>
        /// <param name="sUnit_Vertical">縦軸単位</param>
        /// <param name="sUnit_Horizontal">横軸単位</param>
        /// <param name="dVerticalMax">縦軸MAX値</param>
        /// <param name="dVerticalMin">縦軸MIN値</param>
        /// <param name="dHorizontalMax">横軸MAX値</param>
        /// <param name="dHorizontalMin">横軸MIN値</param>
        /// <param name="iVerticalScaleNum">縦軸目盛表示数</param>
        /// <param name="iHorizontalScaleNum">横軸目盛表示数</param>
        /// <param name="tYReverse">Y軸反転</param>
        public void SetGraph_detail_Relative(ChartObject oChart, string sChartTitle, string sChartName, string sUnit_Vertical, string sUnit_Horizontal,
            double dVerticalMax, double dVerticalMin, double dHorizontalMax, double dHorizontalMin, int iVerticalScaleNum, int iHorizontalScaleNum, bool tYReverse)
        {

            Microsoft.Office.Interop.Excel.Axis GraphX = null;
            Microsoft.Office.Interop.Excel.Axis GraphY = null;
            Microsoft.Office.Interop.Excel.AxisTitle oTitleX = null;
            Microsoft.Office.Interop.Excel.AxisTitle oTitleY = null;

            try
            {
                // 軸の取得
                GraphX = CommonExcel.DoRetryCOM<Microsoft.Office.Interop.Excel.Axis>(
                    () => (Microsoft.Office.Interop.Excel.Axis)oChart.Chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary), "E10015");
                GraphY = CommonExcel.DoRetryCOM<Microsoft.Office.Interop.Excel.Axis>(
                    () => (Microsoft.Office.Interop.Excel.Axis)oChart.Chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary), "E10015");
                oTitleX = CommonExcel.DoRetryCOM<Microsoft.Office.Interop.Excel.AxisTitle>(() => GraphX.AxisTitle, "E10015");
                oTitleY = CommonExcel.DoRetryCOM<Microsoft.Office.Interop.Excel.AxisTitle>(() => GraphY.AxisTitle, "E10015");

                // Y軸反転
                CommonExcel.DoRetryCOM(() => { GraphY.ReversePlotOrder = true; }, "E10015");

                // 横軸位置反転
                CommonExcel.DoRetryCOM(() => { GraphX.TickLabelPosition = XlTickLabelPosition.xlTickLabelPositionHigh; }, "E10015");


                // The X title position is read after the reversal and the label move, so dLeft and
                // dTop hold its place in the reversed layout.
                double dLeft = CommonExcel.DoRetryCOM<double>(() => oTitleX.Left, "E10015");
                double dTop = CommonExcel.DoRetryCOM<double>(() => oTitleX.Top, "E10015");

                // When tYReverse is false, the reversal and the label move are undone. The saved
                // Left and Top are then written back, so the X axis title keeps the place it had
                // in the reversed layout rather than any place it takes after the change. When
                // tYReverse is true, the chart stays reversed with its labels on the high side.
                if (!tYReverse)
                {
                    CommonExcel.DoRetryCOM(() => { GraphY.ReversePlotOrder = false; }, "E10015");
                    // 横軸位置反転
                    CommonExcel.DoRetryCOM(() => { GraphX.TickLabelPosition = XlTickLabelPosition.xlTickLabelPositionLow; }, "E10015");
                    CommonExcel.DoRetryCOM(() => { oTitleX.Left = dLeft; }, "E10015");
                    CommonExcel.DoRetryCOM(() => { oTitleX.Top = dTop; }, "E10015");
                }


                // From here on the steps match SetGraph_detail: chart title, both axis ranges,
                // then tick units for each axis.
                CommonExcel.DoRetryCOM(() => { oChart.Chart.ChartTitle.Text = sChartTitle; }, "E10015");

                CommonExcel.DoRetryCOM(() => { GraphX.MaximumScale = dHorizontalMax; }, "E10015");
                CommonExcel.DoRetryCOM(() => { GraphX.MinimumScale = dHorizontalMin; }, "E10015"); 

                CommonExcel.DoRetryCOM(() => { GraphY.MaximumScale = dVerticalMax; }, "E10015");
                CommonExcel.DoRetryCOM(() => { GraphY.MinimumScale = dVerticalMin; }, "E10015");

                // 目盛間隔の指定
                double dVerticalPitchNum = (double)iVerticalScaleNum;
                // Example: a reversed Y axis with dVerticalMax 0.5, dVerticalMin -0.5 and 5 ticks
                // gives units of 0.2. Reversal changes only which end is drawn at the top, not
                // this arithmetic.
                double dVerticalDataPitch = dVerticalMax - dVerticalMin;
                double dHorizontalPitch = (double)iHorizontalScaleNum;
                double dHorizontalDataPitch = dHorizontalMax - dHorizontalMin;
                // ピッチ間隔が0より大きい

                if (dVerticalDataPitch > 0)
                {
                    CommonExcel.DoRetryCOM(() => { GraphY.MinorUnit = dVerticalDataPitch / dVerticalPitchNum; }, "E10015");     //目盛間隔設定
                    CommonExcel.DoRetryCOM(() => { GraphY.MajorUnit = dVerticalDataPitch / dVerticalPitchNum; }, "E10015");     //目盛間隔設定
                }
                // ピッチ間隔が0以下
                else
                {
                    CommonExcel.DoRetryCOM(() => { GraphY.MinorUnitIsAuto = true; }, "E10015");     //目盛間隔設定
                    CommonExcel.DoRetryCOM(() => { GraphY.MajorUnitIsAuto = true; }, "E10015");     //目盛間隔設定
                }

                // ピッチ間隔が0より大きい
                if (dHorizontalDataPitch > 0)
                {
                    CommonExcel.DoRetryCOM(() => { GraphX.MinorUnit = dHorizontalDataPitch / dHorizontalPitch; }, "E10015");     //目盛間隔設定
                    CommonExcel.DoRetryCOM(() => { GraphX.MajorUnit = dHorizontalDataPitch / dHorizontalPitch; }, "E10015");     //目盛間隔設定
                }
                // ピッチ間隔が0以下
                else
                {
                    // Like the vertical case, a horizontal range of zero or less leaves X tick
                    // spacing to Excel's automatic units.
                    CommonExcel.DoRetryCOM(() => { GraphX.MinorUnitIsAuto = true; }, "E10015");     //目盛間隔設定
                    CommonExcel.DoRetryCOM(() => { GraphX.MajorUnitIsAuto = true; }, "E10015");     //目盛間隔設定
                }

            }
            catch
            {
                // Rethrows unchanged so the caller sees the original failure; the finally block
                // still releases whatever was fetched.
                throw;
            }
            finally
            {
                // A failure while reading the title position or while reversing the axis still
                // reaches this cleanup, so the null checks guard against locals that were never
                // assigned.
                if (GraphX != null)
                    CommonExcel.ReleaseComObject(GraphX);
                if (GraphY != null)
                    CommonExcel.ReleaseComObject(GraphY);
                if (oTitleX != null)
                    CommonExcel.ReleaseComObject(oTitleX);
                if (oTitleY != null)
                    CommonExcel.ReleaseComObject(oTitleY);
            }
        }

    }
}
