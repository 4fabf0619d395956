/*
 * Turns the user's certificate settings into a ReportSettings object and hands out the two report
 * operations built from it. GetData fills each section through a small private helper, mostly
 * copying fields from the certificate setting and mapping its enums onto report enums. The Excel
 * version and extension come from an ExcelController, and the language comes from ResManager. Each
 * GetMakeReport call runs GetData again, so an operation gets the settings as they were when it
 * was created.
 */
using System.IO;
using Brasanor.Zalvinia.MultiLanguage;
using SupportWareII.Common;
using SupportWareII.Common.Data;
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Interface.Machine;
using SupportWareII.Machine.STouch550.Machine.Report;
using SupportWareII.Report.ExcelReport;

namespace SupportWareII.Machine.STouch550.Machine
{
    public class ReportSetting : IMachineReportSetting
    {
        #region IMachineReportSetting メンバ

        public ReportSettings GetData(IMachineSetting oMachineSetting)
        {
            ReportSettings data = new ReportSettings();
            ExcelController excelController = new ExcelController();

            data.CertificateInfo = GetReportInfo(oMachineSetting.CertificateSetting);
            data.SelectReadFileInfo = GetResultFileSelection(oMachineSetting.CertificateSetting);
            data.OutputItems = GetOutputItems(oMachineSetting.CertificateSetting);
            data.CertificateFormat = GetCertificateFormat(oMachineSetting.CertificateSetting);
            data.SavingFolderInfo = GetSavingFolderInfo(oMachineSetting.CertificateSetting);
            // The extension is computed after the version and receives data itself. At this point
            // CertificateInfo through ExcelVersion are filled, while MlangID, AutoPrint and
            // GraphScaleSettings are still unset, so moving these lines changes what
            // GetExcelExtention sees.
            data.ExcelVersion = GetExcelVersion(excelController);
            data.ExcelExtention = GetExcelExtention(data, excelController);
            data.MlangID = GetMlangId(oMachineSetting);
            data.AutoPrint = GetAutoPrint(oMachineSetting.CertificateSetting);
            data.GraphScaleSettings = GetGraphScaleSettings(oMachineSetting.CertificateSetting);
            return data;
        }

        private ReportInfo GetReportInfo(ICertificateSetting oCertificateSetting)
        {
            // Only the user-entered text fields are copied; measurement type, calculation standard
            // and date/time start empty.
            return new ReportInfo
            {
                SerialNumber = oCertificateSetting.SerialNumber,
                WorkName = oCertificateSetting.WorkName,
                Machine = oCertificateSetting.MachineName,
                Comment = oCertificateSetting.Comment,
                MeasType = string.Empty,
                CalcStd = string.Empty,
                MeasDayTime = string.Empty,
            };
        }

        private ResultFileSelection GetResultFileSelection(ICertificateSetting oCertificateSetting)
        {
            ResultFileSelection fileInfo = new ResultFileSelection();

            // Each input type maps to one data-selection mode. Any other value throws
            // ArgumentException, which aborts GetData and so the creation of either operation.
            switch (oCertificateSetting.InFileType)
            {
                case E_InFileType.Machine:
                    fileInfo.DataSelectRadioButton = E_DataSelect.SFLEX;
                    break;

                case E_InFileType.TextFile:
                    fileInfo.DataSelectRadioButton = E_DataSelect.TextFile;
                    break;

                case E_InFileType.Config:
                    fileInfo.DataSelectRadioButton = E_DataSelect.OnlySet;
                    break;

                default:
                    throw new System.ArgumentException();
            }

            fileInfo.RefFolder = oCertificateSetting.InFileDir;
            // Path.Combine joins directory and file name: a directory C:\in and a name a.txt give
            // C:\in\a.txt, while a rooted file name replaces the directory entirely.
            fileInfo.ReadFile = Path.Combine(oCertificateSetting.InFileDir, oCertificateSetting.InFileFileName);
            // The machine data list starts empty.
            fileInfo.SurfcomFlexData = new MachinesDataList();

            return fileInfo;
        }

        private OutputItems GetOutputItems(ICertificateSetting oCertificateSetting)
        {
            // Judgement is always off and MeasDate always on, whatever the certificate setting
            // holds; the other flags and the curve selection come from the setting.
            return new OutputItems
                {
                    CertificateInfo = oCertificateSetting.OutputReportInfo,
                    MeasCondition = oCertificateSetting.OutputMeasCond,
                    Judgement = false,
                    MeasResult = oCertificateSetting.OutputMeasResult,
                    MeasDate = true,
                    OutputCurveInfo = oCertificateSetting.GetOutputCurveInfo(),
                };
        }

        private ReportFormatSetting GetCertificateFormat(ICertificateSetting oCertificateSetting)
        {
            return new ReportFormatSetting
                {
                    ReportFormat = oCertificateSetting.ReportName,
                };
        }

        private SavingFolderData GetSavingFolderInfo(ICertificateSetting oCertificateSetting)
        {
            SavingFolderData folder = new SavingFolderData();

            folder.SavingFolder = oCertificateSetting.OutFileDir;

            // Only Continuous and DateTime are mapped, so any other value leaves FileSavingType at
            // its default.
            switch (oCertificateSetting.OutFileNameType)
            {
                case E_FileNameType.Continuous:
                    folder.FileSavingType = E_FileSavingType.Numbering;
                    break;

                case E_FileNameType.DateTime:
                    folder.FileSavingType = E_FileSavingType.DateTime;
                    break;
            }

            folder.SavingFileName = oCertificateSetting.OutFileNameBaseD;
            // The running number is padded to at least five digits: 7 becomes 00007, while 123456
            // stays as is because PadLeft never truncates.
            folder.SavingNumberFileData = new SavingNumberingFileData()
            {
                Number = oCertificateSetting.OutFileNameBaseN.ToString().PadLeft(5, '0'),
                SavingFileName = oCertificateSetting.OutFileNameBaseC
            };

            // The extension is left empty here; the Excel extension is held separately in
            // ReportSettings.ExcelExtention.
            folder.Extension = string.Empty;

            return folder;
        }

        private string GetExcelVersion(ExcelController oExcelController)
        {
            return oExcelController.GetExcelVersion();
        }

        private string GetExcelExtention(ReportSettings oData, ExcelController oExcelController)
        {
            return oExcelController.GetExcelExtention(oData);
        }

        private E_LanguageId GetMlangId(IMachineSetting oMachineSetting)
        {
            // The argument is not consulted, and the current ResManager language is used instead.
            return ResManager.LangId;
        }

        private bool GetAutoPrint(ICertificateSetting oCertificateSetting)
        {
            return oCertificateSetting.AutoPrint;
        }

        private GraphScaleSettings GetGraphScaleSettings(ICertificateSetting oCertificateSetting)
        {
            // Max maps to the default scale and every other type to the user's value, and
            // ScaleValue is filled in either case.
            return new GraphScaleSettings {
                GraphScale = oCertificateSetting.GraphScaleType == E_GraphScaleType.Max ? E_GraphScale.Default : E_GraphScale.SettingValue,
                ScaleValue = oCertificateSetting.GraphScaleValue.ToString()
            };
        }

        /// <summary>
        /// 帳票設定の装置固有の修正 (修正する項目はない)
        /// </summary>
        /// <param name="oReportSettings">帳票設定</param>
        public void ModifyData(ReportSettings oReportSettings)
        {
        }

        public IOperation GetMakeReport_RS(IMachineSetting oMachineSetting, IMachine oMachine, ICommDao oDao)
        {
            return new MakeReport_RS(GetData(oMachineSetting), oMachine, oDao);
        }

        public IOperation GetMakeReport(IMachineSetting oMachineSetting, IMachine oMachine, ICommDao oDao)
        {
            return new MakeReport(GetData(oMachineSetting), oMachine, oDao);
        }

        #endregion
    }
}
