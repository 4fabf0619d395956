/*
 * Starts an Excel application instance just long enough to read its version string, and releases
 * it in a finally block whether or not the read succeeds.
 */
using System;
using Brasanor.Zalvinia.Log;
using Microsoft.Office.Interop.Excel;
using SupportWareII.Report.ExcelReport.Method;
using SupportWareII.SysCond.Exceptions;


namespace SupportWareII.Report.ExcelReport.Manager
{
    /// <summary>
    /// Excelの情報を取得するクラス
    /// </summary>
    internal class InfoManager
    {
        /// <summary>
        /// コンストラクタ</summary>
        internal InfoManager() { }

        /// <summary>
        /// Excelのバージョンを取得する
        /// </summary>
        /// <returns>Excelのバージョン("16.0" 等)</returns>
        /// <exception cref="SupportWareErrorException">
        /// Excelを起動できない、またはバージョンを取得できない場合</exception>
        public string GetExcelVersion()
        {
            // Replaced by the Version value; a failure throws instead of returning this empty
            // default.
            string sVersion = string.Empty;

            // Excelアプリケーション

            Microsoft.Office.Interop.Excel.Application oExcel = null;

            try
            {
                // Excelを起動
                oExcel = new Microsoft.Office.Interop.Excel.Application();

                // Excelが起動できた場合
                if (oExcel != null)
                {
                    // バージョンを取得

                    sVersion = CommonExcel.DoRetryCOM<String>(
                        // Excelの処理
                        () => oExcel.Version,

                        // 失敗時のリソースKey
                        "E10015");
                }

                  // Excelが起動できなかった場合

                else
                {
                    // Excelの起動に失敗

                    throw new SupportWareErrorException("E10015");
                }
            }
            catch (SupportWareErrorException)
            {
                // SupportWareErrorException is rethrown unchanged; the finally block still runs
                // first and releases Excel.
                throw;
            }

            finally
            {
                // Excelを開放

                if (oExcel != null)
                    CommonExcel.ReleaseComObject(oExcel);
            }

            // Typically a value such as "16.0", as described in the method's own documentation.
            return sVersion;
        }

    }
}
