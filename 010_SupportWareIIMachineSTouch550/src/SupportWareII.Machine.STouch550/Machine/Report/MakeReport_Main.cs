/*
 * Carries out certificate creation in two variants. One validates a chosen result file and has
 * ReadFileController turn it into ResultData. The other builds an output text list from the
 * machine and connection and converts that. Both then hand the ResultData and settings to
 * ExcelController to write the workbook. moSettings and moReportData hold state for a single run;
 * they are set at the start and reset in a finally block, so one instance can run again.
 */
using System.Collections.Generic;
using SupportWareII.SysCond.Exceptions;
using System.Reflection;
using Brasanor.Zalvinia.Log;
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Interface;
using SupportWareII.Report.ExcelReport;
using SupportWareII.Result.Data;
using Brasanor.Zalvinia.MultiLanguage;
using System.IO;

namespace SupportWareII.Machine.STouch550.Machine.Report
{
    internal class MakeReport_Main
    {
        private ReadFileController moReadFileController;
        private ExcelController moExcelController;
        private IMachine moMachine;
        private ICommDao moDao;

        private ReportSettings moSettings;
        /// <summary>
        /// Holds the working result of the current run; SetDefault replaces it with an empty
        /// ResultData after every run, whether it succeeds or fails.
        /// </summary>
        private ResultData moReportData;

        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MakeReport_Main(IMachine oMachine, ICommDao oDao)
        {
            this.moReadFileController = new ReadFileController();
            this.moExcelController = new ExcelController();
            this.moMachine = oMachine;
            this.moDao = oDao;
            SetDefault();
        }

        private void SetDefault()
        {
            moReportData = new ResultData();
        }

        public void MakeCertificate(ReportSettings oData)
        {
            // Settings must be stored before SearchFile runs, because it reads them for logging
            // and validation.
            moSettings = oData;
            try
            {
                SearchFile();

                // Replaces the working ResultData with the one read from the selected file.
                moReportData = moReadFileController.SetReadFileData(moSettings);

                moExcelController.OutPutExcelFile(moReportData, moSettings);
            }

            catch (SupportWareErrorException)
            {
                throw;
            }

            finally
            {
                SetDefault();
            }
        }

        public void MakeCertificate_WithRS(ReportSettings oData)
        {
            moSettings = oData;
            try
            {

                List<string> oList = new List<string>();
                MakeText.MakeOutputTextList oMakeOutputTextList = new MakeText.MakeOutputTextList(moMachine, moDao);  

                //計算基準
                oList = oMakeOutputTextList.GetOutputList(oData.OutputItems ,0); 
                string iniSource = MeasInfoConverter.GetCalcstd(oList);

                // The output list must hold a calculation-standard line among its first 50
                // entries. Without one, the run stops with E10035 before any folder check or Excel
                // work.
                if (string.Empty == iniSource)
                {
                    throw new SupportWareErrorException("E10035");
                }
                

                // Only the report format and the save folder are checked here, since this path
                // reads no input file.
                SearchFile_RS();

                // Converts the settings together with the same output list that passed the check
                // above.
                moReportData = moReadFileController.SetReadRSData(oData, oList);

                moExcelController.OutPutExcelFile(moReportData, moSettings);

            }

            catch (SupportWareErrorException)
            {
                throw;
            }

            catch (ConnectSerialAccessException ex)
            {
                // Serial access failures are reported as E10036, with the original exception kept
                // as the inner exception.
                throw new SupportWareErrorException("E10036", ex);
            }


            finally
            {
                SetDefault();
            }
        }

        /// <summary>
        /// ファイル検索
        /// </summary>
        private void SearchFile()
        {
            moLog.Info("I0000015", ResManager.GetErrString("I00015"));
            moLog.Info("I0000015", moSettings.CertificateFormat.ReportFormat);
            moLog.Info("I0000015", moSettings.SelectReadFileInfo.RefFolder + 
                                   moSettings.SelectReadFileInfo.ReadFile);
            moLog.Info("I0000015", moSettings.SavingFolderInfo.SavingFolder);

            try
            {
                // The E10011 thrown here is not among the catches below, so it propagates as is;
                // only file and directory errors are translated.
                if (moSettings.CertificateFormat.ReportFormat == string.Empty)
                {
                    throw new SupportWareErrorException("E10011");
                }

                // Checks ReadFile, the full path built in ReportSetting, and the catch below turns
                // a missing file into E10012.
                if (File.Exists(moSettings.SelectReadFileInfo.ReadFile) == false)
                {
                    throw new FileNotFoundException();
                }

                moSettings.SavingFolderInfo.CheckFolder();
            }

            catch (FileNotFoundException ex)
            {
                throw new SupportWareErrorException("E10012", ex);
            }

            catch (DirectoryNotFoundException ex)
            {
                throw new SupportWareErrorException("E10013", ex);
            }

        }

        /// <summary>
        /// ファイル検索　SERIALの場合
        /// EXCELファイルの名前指定と保存先指定だけ
        /// </summary>
        private void SearchFile_RS()
        {
            moLog.Info("I0000015", ResManager.GetErrString("I00015"));
            moLog.Info("I0000015", moSettings.CertificateFormat.ReportFormat);
            moLog.Info("I0000015", moSettings.SavingFolderInfo.SavingFolder);

            if (moSettings.CertificateFormat.ReportFormat == string.Empty)
            {
                throw new SupportWareErrorException("E10011");
            }

            // Unlike in SearchFile, failures from CheckFolder here are not translated into a
            // SupportWareErrorException.
            moSettings.SavingFolderInfo.CheckFolder();
        }
    }
}
