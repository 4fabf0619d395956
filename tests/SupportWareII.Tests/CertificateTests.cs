using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brasanor.Zalvinia.Attributes;
using Brasanor.Zalvinia.MultiLanguage;
using Microsoft.Office.Interop.Excel;
using SupportWareII.Common;
using SupportWareII.Common.Data;
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Interface;
using SupportWareII.Report.ExcelReport;
using SupportWareII.Result.Data;
using SupportWareII.Result.Data.DataMember;
using SupportWareII.SysCond.Exceptions;
using Xunit;

namespace SupportWareII.Tests
{
    /// <summary>検査成績書: ExcelController がテンプレート (bin/Template/English/A.xlsx) から作る .xlsx を読み返す</summary>
    public class CertificateTests : IDisposable
    {
        private readonly string msCurrentDir = Directory.GetCurrentDirectory();
        private readonly string msOutDir = Path.Combine(Path.GetTempPath(), "swcert-" + Guid.NewGuid().ToString("N"));
        private readonly ExcelController moController = new ExcelController();
        // 010 のプラグイン: MachineManager がカレントを変えて bin/ から読むので、カレントを bin/ にする前に取る
        private readonly IMachine moMachine = Plugins.Get("S-TOUCH(550)");

        public CertificateTests()
        {
            // 本体と同じく bin/ をカレントにする (テンプレート・設定ファイルの場所)
            ResManagerTests.Init(E_LanguageResource.E_Res_File);
            CoreFolder.Settings();
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Directory.CreateDirectory(msOutDir);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(msCurrentDir);
            Directory.Delete(msOutDir, true);
        }

        /// <summary>出力設定: 連番 Cert00001.xlsx、P・R を出力</summary>
        private ReportSettings MakeSettings()
        {
            var oSettings = new ReportSettings { MlangID = E_LanguageId.E_Lang_English };
            oSettings.CertificateFormat.ReportFormat = "A.xlsx";
            oSettings.SavingFolderInfo = new SavingFolderData
            {
                SavingFolder = msOutDir,
                FileSavingType = E_FileSavingType.Numbering,
                SavingNumberFileData = new SavingNumberingFileData { Number = "00001", SavingFileName = "Cert" },
            };
            oSettings.ExcelVersion = moController.GetExcelVersion();
            oSettings.ExcelExtention = moController.GetExcelExtention(oSettings);
            oSettings.OutputItems.OutputCurveInfo.CurveInfos.Add(new CurveInfo(E_CurveType.ProfileCurve, E_CurveString.Profile, E_DataOrChara.DataCurve, true, true));
            oSettings.OutputItems.OutputCurveInfo.CurveInfos.Add(new CurveInfo(E_CurveType.RoughnessCurve, E_CurveString.Roughness, E_DataOrChara.DataCurve, true, true));
            return oSettings;
        }

        /// <summary>010 の装置設定: 入力 meas00001.txt または装置、連番 Cert00001.xlsx、P・R を出力</summary>
        private IMachineSetting MakeMachineSetting(ICommDao oDao, E_InFileType eInFileType)
        {
            var oSetting = moMachine.LoadSetting(oDao);
            var oCertificate = oSetting.CertificateSetting;
            oCertificate.InFileType = eInFileType;
            oCertificate.InFileDir = oCertificate.OutFileDir = msOutDir;
            oCertificate.InFileFileName = "meas00001.txt";
            oCertificate.ReportName = "A.xlsx";
            oCertificate.OutFileNameType = E_FileNameType.Continuous;
            oCertificate.OutFileNameBaseC = "Cert";
            oCertificate.OutFileNameBaseN = 1;
            oCertificate.OutputMeasCond = oCertificate.OutputMeasResult = true;
            oCertificate.SetOutputCurveInfo(Plugins.ProfileAndRoughness(moMachine));
            return oSetting;
        }

        private static Axis GetAxis(Worksheet wsResult, string sChart, XlAxisType eType)
        {
            return (Axis)((ChartObject)wsResult.ChartObjects(sChart)).Chart.Axes(eType);
        }

        [Fact]
        public void ResultTextBecomesCertificateWithScaledChartsAndIsPrinted()
        {
            // 装置 (DUMMY_550) の結果テキストの形: 単位, 曲線名, 評価長さ, 点数, データ…
            var oData = new ResultData { Unit = "MM" };
            oData.MeasEtc.MeasType = "Profile measurement";
            oData.MeasEtc.CalcStd = "(ISO1997/2009)";
            oData.lstMeasData.AddRange(new[] { "Date=2016/01/12", "Eval. len.=12.50mm", "Cutoff value=2.5mm", "Filter Type=Gaussian", "Meas. range=400.0um" });
            oData.lstMeasResult.Add("MM");
            oData.lstMeasResult.Add("Ra,3.974");
            // 名前の単位は除かれ、名前ごとの桁数 (Vo は 4 桁) で書かれる
            oData.lstMeasResult.Add("Vo(um3),0.12346");
            // 単位の無い名前 (測定ごとの値) はそのまま
            oData.lstMeasResult.Add("Ra-1,3.973");
            oData.lstDataCurvelist.Add(new List<string> { "MM", "P", "12.50", "10", "-12.400", "-12.274", "-11.883", "-11.658", "-11.089", "-10.712", "-10.332", "-9.834", "-9.417", "-8.860" });
            oData.lstDataCurvelist.Add(new List<string> { "MM", "R", "12.50", "10", "-3.487", "-3.370", "-2.988", "-2.771", "-2.212", "-1.843", "-1.473", "-0.983", "-0.574", "-0.024" });
            oData.OutputCurveType.Add(E_CurveType.ProfileCurve, "P");
            oData.OutputCurveType.Add(E_CurveType.RoughnessCurve, "R");
            // 負荷曲線: 単位, 曲線名, PP, -, 切断レベルの単位 (ABS), 切断レベル[%],負荷長さ率[%]…
            oData.lstCharacterCurvelist.Add(new List<string> { "MM", "BAC1", "4.0", "-", "ABS", "0,0", "20,5", "60,40", "100,100" });
            oData.OutputCurveType.Add(E_CurveType.BAC_P, "BAC1");
            var oSettings = MakeSettings();
            oSettings.AutoPrint = true;

            var oAppender = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(oAppender);
            try
            {
                moController.OutPutExcelFile(oData, oSettings);
                Assert.Contains(oAppender.GetEvents(), e => e.RenderedMessage.Contains("ExcelPrintOut"));
            }
            finally
            {
                log4net.LogManager.GetRepository().ResetConfiguration();
            }

            var oExcel = new Application();
            Workbook wbReport = oExcel.Workbooks.Open(Path.Combine(msOutDir, "Cert00001.xlsx"), ReadOnly: true);
            try
            {
                var wsData = (Worksheet)wbReport.Worksheets["Data"];
                var wsResult = (Worksheet)wbReport.Worksheets["Result"];
                Func<int, int, object> Cell = (r, c) => ((Range)wsData.Cells[r, c]).Value2;

                // 測定条件 (A,B)、結果 (C,D)、測定タイプ・規格 (AX,AY)、単位 (AU)
                Assert.Equal(new object[] { "Eval. len.", "12.50mm" }, new[] { Cell(2, 1), Cell(2, 2) });
                Assert.Equal(new object[] { "Ra", "3.974" }, new[] { Cell(2, 3), Cell(2, 4) });
                Assert.Equal(new object[] { "Vo", "0.1235" }, new[] { Cell(3, 3), Cell(3, 4) });
                Assert.Equal(new object[] { "Ra-1", "3.973" }, new[] { Cell(4, 3), Cell(4, 4) });
                Assert.Equal(new object[] { "Profile measurement", "(ISO1997/2009)", "MM" }, new[] { Cell(1, 50), Cell(1, 51), Cell(1, 47) });
                // P 曲線 (E,F): 3行目 評価長さ、4行目 点数とピッチ 12.5/(10-1)、5行目から データと位置
                Assert.Equal(new object[] { "P", 12.5, 10d, -12.4, 0d, -8.86 }, new[] { Cell(2, 5), Cell(3, 5), Cell(4, 5), Cell(5, 5), Cell(5, 6), Cell(14, 5) });
                Assert.Equal(12.5, (double)Cell(14, 6), 9);
                Assert.Equal(-0.024, Cell(14, 7));
                // 負荷曲線 (AA,AB): 6行目から 切断レベル PP×%/100 と 負荷長さ率
                Assert.Equal(new object[] { "ABS", 0.8, 5d, 4d, 100d }, new[] { Cell(5, 27), Cell(7, 27), Cell(7, 28), Cell(9, 27), Cell(9, 28) });

                // 縦軸: P の 最大 -8.86/1.1→-8.1、最小 -12.4*1.1→-13.6、絶対値の大きい方を 0.3 の倍数に切り上げ ±13.8 (R も同じ)、目盛 6
                // 横軸: 0～評価長さ 12.5、目盛 10
                foreach (var sChart in new[] { "Chart P", "Chart R" })
                {
                    Axis oY = GetAxis(wsResult, sChart, XlAxisType.xlValue), oX = GetAxis(wsResult, sChart, XlAxisType.xlCategory);
                    Assert.Equal(new[] { 13.8, -13.8, 4.6, 12.5, 0, 1.25 },
                        new[] { oY.MaximumScale, oY.MinimumScale, oY.MajorUnit, oX.MaximumScale, oX.MinimumScale, oX.MajorUnit }.Select(d => Math.Round(d, 9)));
                }
                Assert.Equal("Profile curve", ((ChartObject)wsResult.ChartObjects("Chart P")).Chart.ChartTitle.Text);
                Assert.Equal("Roughness curve", ((ChartObject)wsResult.ChartObjects("Chart R")).Chart.ChartTitle.Text);
                // 負荷曲線: 縦軸 0～PP 4.0 (反転)、目盛 10; 横軸 0～100%、目盛 10
                Axis oBacY = GetAxis(wsResult, "Chart BAC1", XlAxisType.xlValue), oBacX = GetAxis(wsResult, "Chart BAC1", XlAxisType.xlCategory);
                Assert.Equal(new[] { 4, 0, 0.4, 100, 0, 10 },
                    new[] { oBacY.MaximumScale, oBacY.MinimumScale, oBacY.MajorUnit, oBacX.MaximumScale, oBacX.MinimumScale, oBacX.MajorUnit }.Select(d => Math.Round(d, 9)));
                Assert.True(oBacY.ReversePlotOrder);
            }
            finally
            {
                wbReport.Close(false);
            }
        }

        [Fact]
        public void CurveWithoutDataIsNotedAndItsChartLeftAsIs()
        {
            // 小数点も桁も変えない「名前,値」の行 (単位) も値が書かれる: 文字列指定 (') は付かず、数値と読める値は数値のセル
            var oData = new ResultData { Unit = "Metric,1000" };
            oData.lstMeasData.AddRange(Enumerable.Repeat("Date=2016/01/12", 5));
            moController.OutPutExcelFile(oData, MakeSettings());

            Workbook wbReport = new Application().Workbooks.Open(Path.Combine(msOutDir, "Cert00001.xlsx"), ReadOnly: true);
            try
            {
                var wsData = (Worksheet)wbReport.Worksheets["Data"];
                // データの無い曲線 (AW列): 逆順に並ぶ
                Assert.Equal("Roughness curve: no data for this curve", ((Range)wsData.Cells[1, 49]).Value2);
                Assert.Equal("Profile curve: no data for this curve", ((Range)wsData.Cells[2, 49]).Value2);
                Assert.Equal(new object[] { "Metric", 1000d }, new[] { ((Range)wsData.Cells[1, 47]).Value2, ((Range)wsData.Cells[1, 48]).Value2 });
                var wsResult = (Worksheet)wbReport.Worksheets["Result"];
                Assert.Equal("P", ((ChartObject)wsResult.ChartObjects("Chart P")).Chart.ChartTitle.Text);
                Assert.True(GetAxis(wsResult, "Chart P", XlAxisType.xlValue).MaximumScaleIsAuto);
            }
            finally
            {
                wbReport.Close(false);
            }
        }

        [Fact]
        public void ThePluginMakesTheCertificateOfAResultTextFileAndPrintsIt()
        {
            var oDao = Plugins.Dao("DUMMY_550");
            var oSetting = MakeMachineSetting(oDao, E_InFileType.TextFile);
            oSetting.CertificateSetting.SerialNumber = "SN-7";
            oSetting.CertificateSetting.OutputReportInfo = oSetting.CertificateSetting.AutoPrint = true;
            // プラグインのテキスト出力 (CR 区切り) の形: 測定条件、単位とパラメータ、単位・曲線名・評価長さ・点数・データ
            File.WriteAllText(Path.Combine(msOutDir, "meas00001.txt"), string.Join("\r", "Date=2016/01/12", E_MeasType.RCurve.ToStringEnum(), E_CalcStd.ISO_97_09.ToStringEnum(),
                "Eval. len.=4.00mm", "", "MM", "Ra,0.512", "", "MM", "P", "4.00", "5", "0.8", "1.6", "-2.7", "0.2", "1.0", "", "MM", "R", "4.00", "5", "0.1", "0.5", "-0.9", "0.3", "0.0"));

            var oAppender = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(oAppender);
            try
            {
                moMachine.ReportSetting.GetMakeReport(oSetting, moMachine, oDao).Execute();
                Assert.Contains(oAppender.GetEvents(), e => e.RenderedMessage.Contains("ExcelPrintOut"));
            }
            finally
            {
                log4net.LogManager.GetRepository().ResetConfiguration();
            }

            Workbook wbReport = new Application().Workbooks.Open(Path.Combine(msOutDir, "Cert00001.xlsx"), ReadOnly: true);
            try
            {
                var wsData = (Worksheet)wbReport.Worksheets["Data"];
                Func<int, int, object> Cell = (r, c) => ((Range)wsData.Cells[r, c]).Value2;
                // 証明書情報 (No. から 4 行) に続く測定条件、結果、P 曲線の最小値、測定タイプ
                Assert.Equal(new object[] { "No.", "SN-7", "Eval. len.", "4.00mm", "Ra", "0.512", "P", -2.7, E_MeasType.RCurve.ToStringEnum() },
                    new[] { Cell(1, 1), Cell(1, 2), Cell(8, 1), Cell(8, 2), Cell(2, 3), Cell(2, 4), Cell(2, 5), Cell(7, 5), Cell(1, 50) });

                // 縦軸: P の 最大 1.6*1.1→1.8、最小 -2.7*1.1→-2.9、絶対値の大きい方を 0.3 の倍数に切り上げ ±3.0、目盛 6; 横軸: 0～評価長さ 4、目盛 10
                var wsResult = (Worksheet)wbReport.Worksheets["Result"];
                Axis oY = GetAxis(wsResult, "Chart P", XlAxisType.xlValue), oX = GetAxis(wsResult, "Chart P", XlAxisType.xlCategory);
                Assert.Equal(new[] { 3, -3, 1, 4, 0, 0.4 },
                    new[] { oY.MaximumScale, oY.MinimumScale, oY.MajorUnit, oX.MaximumScale, oX.MinimumScale, oX.MajorUnit }.Select(d => Math.Round(d, 9)));
            }
            finally
            {
                wbReport.Close(false);
            }
        }

        [Fact]
        public void ThePluginMakesTheCertificateOfTheMachinesMeasurement()
        {
            var oDao = Plugins.Dao("DUMMY_550");
            moMachine.ReportSetting.GetMakeReport_RS(MakeMachineSetting(oDao, E_InFileType.Machine), moMachine, oDao).Execute();

            Workbook wbReport = new Application().Workbooks.Open(Path.Combine(msOutDir, "Cert00001.xlsx"), ReadOnly: true);
            try
            {
                var wsData = (Worksheet)wbReport.Worksheets["Data"];
                Func<int, int, object> Cell = (r, c) => ((Range)wsData.Cells[r, c]).Value2;
                // DUMMY_550 の測定 (RMDTX): 断面測定、Ra 3.974、P 曲線 10 点の 1 点目 -12.4
                Assert.Equal(new object[] { E_MeasType.PCurve.ToStringEnum(), "Ra", "3.974", "P", 10d, -12.4 },
                    new[] { Cell(1, 50), Cell(2, 3), Cell(2, 4), Cell(2, 5), Cell(4, 5), Cell(5, 5) });
            }
            finally
            {
                wbReport.Close(false);
            }
        }

        [Theory]
        // 帳票フォーマットが選ばれていない
        [InlineData("", "Eval. len.=4.00mm", "E10011")]
        // 結果テキストファイルが無い
        [InlineData("A.xlsx", null, "E10012")]
        // 単位の行で切れた結果テキストファイル
        [InlineData("A.xlsx", "Eval. len.=4.00mm\rMM", "E10014")]
        public void ThePluginMakesNoCertificateWithoutFormatOrOfAMissingOrCutResultFile(string sReportName, string sText, string sErrorId)
        {
            var oDao = Plugins.Dao("DUMMY_550");
            var oSetting = MakeMachineSetting(oDao, E_InFileType.TextFile);
            oSetting.CertificateSetting.ReportName = sReportName;
            if (sText != null)
            {
                File.WriteAllText(Path.Combine(msOutDir, "meas00001.txt"), sText);
            }

            var oEx = Assert.Throws<SupportWareErrorException>(() => moMachine.ReportSetting.GetMakeReport(oSetting, moMachine, oDao).Execute());
            Assert.Equal(sErrorId, oEx.ErrorId);
            Assert.Empty(Directory.GetFiles(msOutDir, "*.xlsx"));
        }

        [Fact]
        public void MissingTemplateIsReported()
        {
            var oSettings = MakeSettings();
            oSettings.CertificateFormat.ReportFormat = "NoSuch.xlsx";
            var oEx = Assert.Throws<SupportWareErrorException>(() => moController.OutPutExcelFile(new ResultData(), oSettings));
            Assert.Equal("E3000004", oEx.ErrorId);
            Assert.Empty(Directory.GetFiles(msOutDir));
        }
    }
}
