/*
 * Produces the Excel inspection certificate. It bundles the measurement result and settings into
 * ReportDatas and opens the language-specific template read-only. It then fills the data sheet,
 * the charts and the notes on missing curves, saves the workbook under the settings' path and
 * prints it if AutoPrint is set. The finally block closes the workbook without saving and quits
 * and releases Excel, even when a step throws. The other two methods read the Excel version and
 * the template extension.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using Brasanor.Zalvinia.Log;
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Manager;
using SupportWareII.Report.ExcelReport.Data;
using SupportWareII.Report.ExcelReport.Manager;
using SupportWareII.Report.ExcelReport.Method;
using SupportWareII.Report.ExcelReport.Reporter;
using SupportWareII.Result.Data;

namespace SupportWareII.Report.ExcelReport
{
    /// <summary>
    /// 検査成績書(Excel)出力の窓口クラス
    /// <para>テンプレートを開き、データシートとグラフを作成して保存し、設定により印刷して閉じる</para>
    /// </summary>
    public class ExcelController
    {
        #region フィールド
        /// <summary>Logger</summary>
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region メソッド
        /// <summary>
        /// 検査成績書を出力する
        /// </summary>
        /// <param name="oResultData">読み込んだ測定データ</param>
        /// <param name="oSettings">帳票出力設定</param>
        /// <exception cref="SysCond.Exceptions.SupportWareErrorException">テンプレートが無い、Excel の処理に失敗した</exception>
        public void OutPutExcelFile(ResultData oResultData, ReportSettings oSettings)
        {
            moLog.Debug("OutPutExcelFile");

            ReportDatas oReportDatas = new ReportDatas();
            oReportDatas.ResultData = oResultData;
            oReportDatas.Settings = oSettings;

            // Excel is started before the try, so the finally block can always quit and release
            // it.
            Application oExcel = new Application();
            // It stays null until the open succeeds, so the finally block closes only a workbook
            // that was opened.
            _Workbook wbReport = null;
            // It is null when passed and is handed unchanged to each DataReporter call.
            Range oRange = null;

            try
            {
                // テンプレートを読み取り専用で開く(別名で保存する)
                string sTemplate = Path.Combine(SettingManager.GetInstance().GetTemplateFolder(oSettings.MlangID),
                                                oSettings.CertificateFormat.ReportFormat);
                wbReport = CommonExcel.ExcelOpen_Report(oExcel, sTemplate, true);

                Worksheet wsResult = (Worksheet)CommonExcel.ExcelGetExcelWorksheet(wbReport, oReportDatas.ReportDefaults.ResultSheetName);
                Worksheet wsData = (Worksheet)CommonExcel.ExcelGetExcelWorksheet(wbReport, oReportDatas.ReportDefaults.DataSheetName);
                // The ChartObjects fetch goes through the retry helper with the message key
                // "E10015".
                ChartObjects oCharts = CommonExcel.DoRetryCOM(() => (ChartObjects)wsResult.ChartObjects(Type.Missing), "E10015");

                // データシート → グラフ(タイトルが曲線名になる) → グラフの無い・データの無い曲線の表示
                DataReporter oDataReporter = new DataReporter();
                oDataReporter.SetDataSheet(oReportDatas, wsData, wsResult, oRange, (Workbook)wbReport);
                new GraphReporter().GraphOutput(oCharts, wsResult, oReportDatas);
                oDataReporter.Paste_CannotOutputCurveInfo(oCharts, oReportDatas, wsData, wsResult, oRange);
                oDataReporter.Paste_NoDataOutputCurveInfo(oReportDatas, wsData, wsResult, oRange);

                // 保存先フォルダにExcelの拡張子で保存
                oSettings.SavingFolderInfo.Extension = oSettings.ExcelExtention;
                CommonExcel.ExcelSave(wbReport, oSettings.SavingFolderInfo.MakeSavingFilePath(string.Empty), oSettings.ExcelVersion);

                if (oSettings.AutoPrint)
                {
                    // Printing comes after the save, so a print failure does not stop the file
                    // from being written.
                    CommonExcel.ExcelPrintOut(wsResult);
                }
            }
            finally
            {
                if (wbReport != null)
                {
                    // The false argument closes without saving. The saved output is only the copy
                    // written by ExcelSave.
                    CommonExcel.ExcelClose(wbReport, false);
                }
                oExcel.Quit();
                CommonExcel.ReleaseComObject(oExcel);
            }
        }

        /// <summary>
        /// Excelのバージョンを取得する
        /// </summary>
        /// <returns>Excelのバージョン("16.0" 等)</returns>
        public string GetExcelVersion()
        {
            return new InfoManager().GetExcelVersion();
        }

        /// <summary>
        /// テンプレート・出力ファイルの拡張子を取得する
        /// </summary>
        /// <param name="oData">帳票出力設定</param>
        /// <returns>拡張子(".xlsx")</returns>
        public string GetExcelExtention(ReportSettings oData)
        {
            // The value comes from the application settings, whatever ReportSettings object is
            // passed.
            return SettingManager.GetInstance().AppSettingData.TemplateFileExtention;
        }
        #endregion
    }
}
