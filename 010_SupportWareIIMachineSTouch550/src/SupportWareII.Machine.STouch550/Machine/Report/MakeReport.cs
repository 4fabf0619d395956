/*
 * Wraps certificate creation from a result file as a report operation. The constructor stores the
 * settings, machine and connection, and Execute later runs MakeReport_Main's file-based path. The
 * operation cannot be stopped.
 */
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Interface;

namespace SupportWareII.Machine.STouch550.Machine.Report
{
    public class MakeReport : IOperation
    {
        #region プロパティ

        private ReportSettings moSettingData;
        private IMachine moMachine;
        private ICommDao moDao;

        #endregion

        #region IOperation メンバ

        public void Stop()
        {
            // 中止処理はないので何も定義しない
        }

        public bool StopButtonVisible
        {
            get { return false; }

        }

        public string MessageResKey
        {
            get { return "Res_CertificateMaking"; }
        }

        public void Execute()
        {
            // The save folder is checked before any report work, and SearchFile checks it a second
            // time.
            moSettingData.SavingFolderInfo.CheckFolder();
            MakeReport_Main oMakeReport_Main = new MakeReport_Main(moMachine, moDao);
            oMakeReport_Main.MakeCertificate(moSettingData);
        }

        #endregion

        public MakeReport(ReportSettings oSettingData, IMachine oMachine, ICommDao oDao)
        {
            moSettingData = oSettingData;
            moMachine = oMachine;
            moDao = oDao;
        }

    }
}
