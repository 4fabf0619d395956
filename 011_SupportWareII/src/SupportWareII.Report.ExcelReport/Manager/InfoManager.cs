using System;
using Brasanor.Zalvinia.Log;
using Microsoft.Office.Interop.Excel;
using SupportWareII.Report.ExcelReport.Method;
using SupportWareII.SysCond.Exceptions;


namespace SupportWareII.Report.ExcelReport.Manager
{
    /// <summary>
    /// Excel\知\牟理\戚\、\
    /// </summary>
    internal class InfoManager
    {
        /// <summary>
        /// 粛井</summary>
        internal InfoManager() { }

        /// <summary>
        /// Excel\背闘業\聖叔梢\たす\
        /// </summary>
        /// <returns>Excel\背闘業\ｽ業離離\</returns>
        /// <exception cref="SupportWareErrorException">
        /// Excel\背闘業\聖叔梢\ていない菰砺</exception>
        public string GetExcelVersion()
        {
            string sVersion = string.Empty;

            // Excel\准効

            Microsoft.Office.Interop.Excel.Application oExcel = null;

            try
            {
                // Excel\選胆
                oExcel = new Microsoft.Office.Interop.Excel.Application();

                // Excel\存在妊
                if (oExcel != null)
                {
                    // Excel\聖叔梢

                    sVersion = CommonExcel.DoRetryCOM<String>(
                        // Excel\背闘業\聖叔梢
                        () => oExcel.Version,

                        // Excel\選胆
                        "E10015");
                }

                  // Excel\知

                else
                {
                    // Excel\選胆

                    throw new SupportWareErrorException("E10015");
                }
            }
            catch (SupportWareErrorException)
            {
                throw;
            }

            finally
            {
                // Excel\背闘業\背鯵

                if (oExcel != null)
                    CommonExcel.ReleaseComObject(oExcel);
            }

            return sVersion;
        }

    }
}
