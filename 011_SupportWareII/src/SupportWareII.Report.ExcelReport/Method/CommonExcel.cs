/*
 * Wraps Excel COM automation for report output: opening, finding, copying, printing, saving and
 * closing workbooks and worksheets, writing and reading cell values, converting between zero-based
 * row and column indexes and A1 addresses, and placing pictures. Nearly every Excel call runs
 * inside DoRetryCOM. It reruns the delegate after each COMException with a one-second pause and,
 * once the retry budget is spent, throws SupportWareErrorException under the caller's resource
 * key. Most helpers let SupportWareErrorException pass unchanged and wrap any other exception
 * under the same key. Many operations first pass their target through ActivateCOM, which activates
 * the book or sheet. Several methods keep range, font and picture references in locals and release
 * them through ReleaseComObject in finally blocks. Beyond the logger and constants the class holds
 * no state, so its methods can be called in any order on whatever workbook the caller opened.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Reflection;

using Excel = Microsoft.Office.Interop.Excel;
using Core = Microsoft.Office.Core;

using Brasanor.Zalvinia.Log;
using Brasanor.Zalvinia.ValueChanger;
using SupportWareII.SysCond;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Report.ExcelReport.Method
{
    /// <summary>
    /// Excel処理全般
    /// </summary>
    /// <para>作成情報:2008/9/19</para>
    internal sealed class CommonExcel
    {
        #region Fields
        /// <summary>Logger</summary>
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>リトライ回数</summary>
        private const int RETRY_COUNT = 15;
        /// <summary>リトライ待ち時間(ms)</summary>
        private const int RETRY_INTERVAL = 1000;
        /// <summary>アルファベットの数</summary>
        private const int ALPHABET_COUNT = 26;
        /// <summary>アルファベット文字列Table</summary>
        private const string ALPHABET_TABLE = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします
        /// </summary>
        /// <param name="doThis">Excelの処理</param>
        /// <param name="sErrorResKey">最終的にExceptionをthrowする際に使用するリソースのKey(Excel COMエラー)</param>
        /// <exception cref="SupportWareErrorException">Excelの処理に失敗した場合に発生</exception>
        /// <exception cref="COMException">thrown by doThis</exception>
        /// <remarks>
        /// Excelは相手がBusy(リトライ可能なェラー状態)のとき、リトライしないと処理に失敗する。そのECOM処理を実行し、
        /// 且つ、指定処理回数リトライすることができます。
        /// </remarks>
        /// <history>
        /// Summary                 : 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします
        /// Created                 : 2010/11/17
        /// </history>
        internal static void DoRetryCOM(Action doThis, string sErrorResKey)
        {
            // Uses an empty additional message, so a final failure raises
            // SupportWareErrorException with the key alone, and falls through to the overload that
            // applies the default retry budget.
            DoRetryCOM(doThis, sErrorResKey, string.Empty);
        }

        /// <summary>
        /// 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします。最後にExceptionがThrowされるのは[リトライ回数 + 1]回目です。
        /// </summary>
        /// <param name="doThis">Excelの処理</param>
        /// <param name="sErrorResKey">最終的にExceptionをthrowする際に使用するリソースのKey(Excel COMエラー)</param>
        /// <param name="iRETRY_COUNT">リトライを行う回数を指定します。（リトライ回数に0を指定すると、リトライ処理を実行しません）</param>
        /// <exception cref="SupportWareErrorException">Excelの処理に失敗した場合に発生</exception>
        /// <exception cref="COMException">thrown by doThis</exception>
        /// <remarks>
        /// Excelは相手がBusy(リトライ可能なェラー状態)のとき、リトライしないと処理に失敗する。そのECOM処理を実行し、
        /// 且つ、指定処理回数リトライすることができます。
        /// </remarks>
        /// <history>
        /// Summary                 : 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします
        /// Created                 : 2011/02/03
        /// </history>
        internal static void DoRetryCOM(Action doThis, string sErrorResKey, int iRETRY_COUNT)
        {
            // Passes an empty additional message with a caller-chosen budget; with iRETRY_COUNT 0
            // the first COMException is already final, though it is still preceded by the
            // one-second wait.
            DoRetryCOM(doThis, sErrorResKey, string.Empty, iRETRY_COUNT);
        }

        /// <summary>
        /// 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします
        /// </summary>
        /// <param name="doThis">Excelの処理</param>
        /// <param name="sErrorResKey">最終的にExceptionをthrowする際に使用するリソースのKey(Excel COMエラー)</param>
        /// <param name="sAdditonalMessage">最終的にExceptionをthrowする際に使用する追加メッセージ</param>
        /// <exception cref="SupportWareErrorException">Excelの処理に失敗した場合に発生</exception>
        /// <exception cref="COMException">thrown by doThis</exception>
        /// <remarks>
        /// Excelは相手がBusy(リトライ可能なェラー状態)のとき、リトライしないと処理に失敗する。そのECOM処理を実行し、
        /// 且つ、指定処理回数リトライすることができます。
        /// </remarks>
        /// <history>
        /// Summary                 : 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします
        /// Created                 : 2010/11/17
        /// </history>
        internal static void DoRetryCOM(Action doThis, string sErrorResKey, string sAdditonalMessage)
        {
            // Applies RETRY_COUNT, 15, so doThis runs at most 16 times, and a call that never
            // succeeds waits about 16 seconds in total before the last exception.
            DoRetryCOM(doThis, sErrorResKey, sAdditonalMessage, RETRY_COUNT);
        }

        /// <summary>
        /// 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします。最後にExceptionがThrowされるのは[リトライ回数 + 1]回目です。
        /// </summary>
        /// <param name="doThis">Excelの処理</param>
        /// <param name="sErrorResKey">最終的にExceptionをthrowする際に使用するリソースのKey(Excel COMエラー)</param>
        /// <param name="sAdditonalMessage">最終的にExceptionをthrowする際に使用する追加メッセージ</param>
        /// <param name="iRETRY_COUNT">リトライを行う回数を指定します。（リトライ回数に0を指定すると、リトライ処理を実行しません）</param>
        /// <exception cref="SupportWareErrorException">Excelの処理に失敗した場合に発生</exception>
        /// <exception cref="COMException">thrown by doThis</exception>
        /// <remarks>
        /// Excelは相手がBusy(リトライ可能なェラー状態)のとき、リトライしないと処理に失敗する。そのECOM処理を実行し、
        /// 且つ、指定処理回数リトライすることができます。
        /// </remarks>
        /// <history>
        /// Summary                 : 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします
        /// Created                 : 2011/02/03
        /// </history>
        internal static void DoRetryCOM(Action doThis, string sErrorResKey, string sAdditonalMessage, int iRETRY_COUNT)
        {
            // Retry stays true until doThis completes. DoCOMError never returns false, because it
            // throws instead, so this loop ends only by success or by an exception.
            bool Retry = true;
            // i is the zero-based number of the attempt that has just failed when DoCOMError
            // receives it; the finally block advances it after every pass.
            int i = 0;

            while (Retry)
            {
                try
                {
                    // Only COMException is retried; any other exception type thrown by doThis
                    // leaves this method at once, unwrapped and without a pause.
                    doThis();
                    Retry = false;
                }
                catch (COMException ex)
                {
                    // Example with iRETRY_COUNT 15: failures at i = 0 through 14 return true and
                    // loop again; a failure at i = 15 gives 16 > 15, so DoCOMError throws
                    // SupportWareErrorException built with the key and ex.
                    Retry = DoCOMError(sErrorResKey, sAdditonalMessage, Retry, i, ex, iRETRY_COUNT);
                }
                finally { i++; }
            }
        }

        /// <summary>
        /// 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします
        /// </summary>
        /// <param name="doThis">Excelの処理</param>
        /// <param name="sErrorResKey">最終的にExceptionをthrowする際に使用するリソースのKey(Excel COMエラー)</param>
        /// <exception cref="SupportWareErrorException">Excelの処理に失敗した場合に発生</exception>
        /// <exception cref="COMException">thrown by doThis</exception>
        /// <remarks>
        /// Excelは相手がBusy(リトライ可能なェラー状態)のとき、リトライしないと処理に失敗する。そのECOM処理を実行し、
        /// 且つ、指定処理回数リトライすることができます。
        /// </remarks>
        /// <history>
        /// Summary                 : 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします
        /// Created                 : 2010/11/17
        /// </history>
        internal static T DoRetryCOM<T>(Func<T> doThis, string sErrorResKey)
        {
            // Value-returning form for Excel reads; same defaults as the Action form, with no
            // additional message and the default retry budget.
            return DoRetryCOM(doThis, sErrorResKey, string.Empty);
        }

        /// <summary>
        /// 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします。最後にExceptionがThrowされるのは[リトライ回数 + 1]回目です。
        /// </summary>
        /// <param name="doThis">Excelの処理</param>
        /// <param name="sErrorResKey">最終的にExceptionをthrowする際に使用するリソースのKey(Excel COMエラー)</param>
        /// <param name="iRETRY_COUNT">リトライを行う回数を指定します。（リトライ回数に0を指定すると、リトライ処理を実行しません）</param>
        /// <exception cref="SupportWareErrorException">Excelの処理に失敗した場合に発生</exception>
        /// <exception cref="COMException">thrown by doThis</exception>
        /// <remarks>
        /// Excelは相手がBusy(リトライ可能なェラー状態)のとき、リトライしないと処理に失敗する。そのECOM処理を実行し、
        /// 且つ、指定処理回数リトライすることができます。
        /// </remarks>
        /// <history>
        /// Summary                 : 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします
        /// Created                 : 2011/02/03
        /// </history>
        internal static T DoRetryCOM<T>(Func<T> doThis, string sErrorResKey, int iRETRY_COUNT)
        {
            // Empty additional message with a caller-chosen retry budget; 0 disables retrying.
            return DoRetryCOM(doThis, sErrorResKey, string.Empty, iRETRY_COUNT);
        }

        /// <summary>
        /// 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします
        /// </summary>
        /// <param name="doThis">Excelの処理</param>
        /// <param name="sErrorResKey">最終的にExceptionをthrowする際に使用するリソースのKey(Excel COMエラー)</param>
        /// <param name="sAdditonalMessage">最終的にExceptionをthrowする際に使用する追加メッセージ</param>
        /// <exception cref="SupportWareErrorException">Excelの処理に失敗した場合に発生</exception>
        /// <exception cref="COMException">thrown by doThis</exception>
        /// <remarks>
        /// Excelは相手がBusy(リトライ可能なェラー状態)のとき、リトライしないと処理に失敗する。そのECOM処理を実行し、
        /// 且つ、指定処理回数リトライすることができます。
        /// </remarks>
        /// <history>
        /// Summary                 : 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします
        /// Created                 : 2010/11/17
        /// </history>
        internal static T DoRetryCOM<T>(Func<T> doThis, string sErrorResKey, string sAdditonalMessage)
        {
            // Default budget of 15 retries, 16 attempts in all, each failure followed by a
            // one-second pause.
            return DoRetryCOM(doThis, sErrorResKey, sAdditonalMessage, RETRY_COUNT);
        }

        /// <summary>
        /// 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします。最後にExceptionがThrowされるのは[リトライ回数 + 1]回目です。
        /// </summary>
        /// <param name="doThis">Excelの処理</param>
        /// <param name="sErrorResKey">最終的にExceptionをthrowする際に使用するリソースのKey(Excel COMエラー)</param>
        /// <param name="sAdditonalMessage">最終的にExceptionをthrowする際に使用する追加メッセージ</param>
        /// <param name="iRETRY_COUNT">リトライを行う回数を指定します。（リトライ回数に0を指定すると、リトライ処理を実行しません）</param>
        /// <exception cref="SupportWareErrorException">Excelの処理に失敗した場合に発生</exception>
        /// <exception cref="COMException">thrown by doThis</exception>
        /// <remarks>
        /// Excelは相手がBusy(リトライ可能なェラー状態)のとき、リトライしないと処理に失敗する。そのECOM処理を実行し、
        /// 且つ、指定処理回数リトライすることができます。
        /// </remarks>
        /// <history>
        /// Summary                 : 指定されたアクションの実行をExcelのエラーを認識しながら、リトライします
        /// Created                 : 2011/02/03
        /// </history>
        internal static T DoRetryCOM<T>(Func<T> doThis, string sErrorResKey, string sAdditonalMessage, int iRETRY_COUNT)
        {
            bool Retry = true;
            int i = 0;

            while (Retry)
            {
                try
                {
                    // Returning from inside try still runs the finally block, so i is incremented
                    // on success as well; this has no effect because the method is left.
                    return doThis();
                }
                catch (COMException ex)
                {
                    // Same rule as the Action form: a false result never comes back here, since
                    // DoCOMError throws when the budget is spent.
                    Retry = DoCOMError(sErrorResKey, sAdditonalMessage, Retry, i, ex, iRETRY_COUNT);
                }
                finally { i++; }
            }

            if (string.IsNullOrEmpty(sAdditonalMessage))
            {
                throw new SupportWareErrorException(sErrorResKey);
            }
            else
            {
                throw new SupportWareErrorException(sErrorResKey, sAdditonalMessage);
            }
        }

        /// <summary>
        /// COMErrorが発生した場合の処理
        /// </summary>
        /// <param name="sErrorResKey">最終的にExceptionをthrowする際に使用するリソースのKey</param>
        /// <param name="sAdditonalMessage">最終的にExceptionをthrowする際に使用する追加メッセージ</param>
        /// <param name="tRetry">リトライ判定フラグ</param>
        /// <param name="iCount">リトライ回数のカウンタ</param>
        /// <param name="ex">COMErrorを起こしてしまったExceptionインスタンス</param>
        /// <param name="iRETRY_COUNT">publicメソッドから指定された最大リトライ回数</param>
        /// <returns>リトライ判定フラグ</returns>
        /// <history>
        /// Summary                 : COMErrorが発生した場合の処理
        /// Created                 : 2011/02/03
        /// </history>
        private static bool DoCOMError(string sErrorResKey, string sAdditonalMessage, bool tRetry, int iCount, COMException ex, int iRETRY_COUNT)
        {
            // Each failed attempt is logged at Info level with the HRESULT from ErrorCode, the
            // message, the local time and the zero-based attempt number, so the log shows how many
            // retries a call needed.
            moLog.Info("DoCOMError:" + ex.ErrorCode + ":" + ex.Message + ":" + DateTime.Now.ToLongTimeString() + ":" + iCount.ToString());
            // The pause comes before the budget check, so even the final failure, and a call with
            // budget 0, blocks the calling thread for one second before the exception is thrown.
            Thread.Sleep(RETRY_INTERVAL);
            // Retrying is allowed while iCount + 1 does not exceed iRETRY_COUNT. With 2, attempts
            // 0 and 1 retry and attempt 2 throws, three attempts in all. A negative count acts
            // like 0, and the incoming tRetry value is ignored.
            tRetry = ((iCount + 1 > iRETRY_COUNT) ? false : true);

            if (tRetry == false)
            {
                // A null or empty additional message selects the constructor without it, which is
                // what the overloads that pass string.Empty rely on.
                if (string.IsNullOrEmpty(sAdditonalMessage))
                {
                    throw new SupportWareErrorException(sErrorResKey, ex);
                }
                else
                {
                    throw new SupportWareErrorException(sErrorResKey, ex, sAdditonalMessage);
                }
            }
            return tRetry;
        }

        /// <summary>
        /// Returns its argument after activating it, so a call such as
        /// ActivateCOM(oWorkbook).Save() activates and acts in one expression.
        /// </summary>
        internal static T ActivateCOM<T>(T oCom)
        {
            ActivateOnlyCOM<T>(oCom);
            return oCom;
        }
        internal static void ActivateOnlyCOM<T>(T oCom)
        {
            // Only worksheets and workbooks are handled. An object of any other type, and null, is
            // left untouched without error.
            if (oCom is Excel._Worksheet)
            {
                Excel._Worksheet oWorkSheet = (oCom as Excel._Worksheet);
                DoRetryCOM(delegate()
                {
                    // Parent is reached late bound. The parent book is activated before the sheet,
                    // and both calls share one delegate, so a retry repeats the pair.
                    oWorkSheet.Parent.Activate();
                    oWorkSheet.Activate();
                },
                    "E3000010");
            }
            else if (oCom is Excel._Workbook)
            {
                Excel._Workbook oWorkBook = (oCom as Excel._Workbook);
                DoRetryCOM(delegate()
                {
                    // A workbook activation that runs out of retries reports a different resource
                    // key than a worksheet activation.
                    oWorkBook.Activate();
                },
                    "E3000009"
                );
            }
        }
        /// <summary>
        /// Comオブジェクトの開放
        /// </summary>
        /// <typeparam name="T">型</typeparam>
        /// <param name="oCom">COM</param>
        /// <para>作成情報:2010/12/12</para>
        internal static void ReleaseComObject<T>(T oCom)
        {
            // Null and non-COM values return at once, so finally blocks may pass locals that were
            // never assigned.
            if (oCom == null) return;

            try
            {
                if (Marshal.IsComObject(oCom) == false) return;

                // FinalReleaseComObject drops the runtime wrapper's reference count to zero; after
                // that, no .NET reference to the same wrapper, held anywhere, may be used again.
                if (Marshal.FinalReleaseComObject(oCom) == 0)
                    Marshal.ReleaseComObject(oCom);
            }
            finally
            {
                oCom = default(T);
            }
        }

        /// <summary>
        /// Excelのバージョンに合ったファイルフォーマットを取得する
        /// </summary>
        /// <param name="sFileName">保存ファイル</param>
        /// <returns>ファイルフォーマット</returns>
        /// <history>
        /// Summary                 : Excelのバージョンに合ったファイルフォーマットを取得する
        /// Created                 : 2011/07/16
        /// </history>
        internal static Excel.XlFileFormat GetExcelFileFormat(string sFileName)
        {
            Excel.XlFileFormat XlformatId;

            moLog.Debug("GetExcelFileFormat" + sFileName);

            // Path.GetExtension keeps the leading dot and gives an empty string when there is
            // none; for example "C:\out\report.xlsx" yields ".xlsx".
            string sFileExt = Path.GetExtension(sFileName);

            // Comparisons are exact and case-sensitive: ".XLS", ".xlsm", ".xltm" and a name
            // without extension all fall through to the macro-enabled format.
            if (sFileExt == ".xls" || sFileExt == ".xlt")
            {
                // xlExcel8 is the binary 97–2003 workbook format, used here for both .xls and
                // .xlt.
                XlformatId = Excel.XlFileFormat.xlExcel8;
            }
            else if (sFileExt == ".xltx" || sFileExt == ".xlsx")
            {
                // Open XML workbook without macros, chosen for .xlsx and .xltx alike.
                XlformatId = Excel.XlFileFormat.xlOpenXMLWorkbook;
            }
            else
            {
                XlformatId = Excel.XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
            }

            return XlformatId;
        }

        /// <summary>
        /// インデックスからセル文字列へ変換
        /// </summary>
        /// <param name="iRow">行</param>
        /// <param name="iCol">列</param>
        /// <returns>セル文字列</returns>
        /// <history>
        /// Summary                 : インデックスからセル文字列へ変換
        /// Created                 : 2010/11/18
        /// </history>
        internal static string IndexToString(int iRow, int iCol)
        {
            // Letters are prepended, so the column name is built from its last letter towards its
            // first.
            string sCell = string.Empty;

            moLog.Debug("IndexToString");

            do
            {
                // The column index is zero-based: 65 is the character code of 'A', so a remainder
                // of 0 gives 'A' and 25 gives 'Z'.
                sCell = Convert.ToChar(iCol % ALPHABET_COUNT + 65).ToString() + sCell;
                // Subtracting 1 after the division makes the letters bijective base 26. Example,
                // iCol 27: remainder 1 gives 'B'; iCol becomes 27 / 26 − 1 = 0, which gives 'A';
                // then 0 / 26 − 1 = −1 stops the loop, giving "AB". iCol 25 gives "Z" and iCol 26
                // gives "AA".
                iCol = iCol / ALPHABET_COUNT - 1;
            } while (iCol != -1); // 1づつ小さくなり、-1になったらLoopをやめる

            // The row is zero-based as well, so row 0 becomes "1"; IndexToString(0, 27) returns
            // "AB1", which StringToIndex turns back into (0, 27).
            iRow = iRow + 1;
            sCell += iRow;

            return sCell;
        }

        /// <summary>
        /// セル文字列からインデックスへ変換
        /// </summary>
        /// <param name="sCell">セルアドレス(A1)形式</param>
        /// <param name="iRow">行</param>
        /// <param name="iCol">列</param>
        /// <history>
        /// Summary                 : セル文字列からインデックスへ変換
        /// Created                 : 2010/11/18
        /// </history>
        internal static void StringToIndex(string sCell, out int iRow, out int iCol)
        {
            moLog.Debug("StringToIndex");

            // Null or empty input leaves both outputs at 0, the same result that "A1" produces.
            iRow = iCol = 0;

            if (!string.IsNullOrEmpty(sCell))
            {
                /*-----------------------------
                ２グループに分割			
                -----------------------------*/
                int iCount = 0;
                StringChanger sc = new StringChanger();
                // Counts the leading characters that come before the first character
                // StringChanger.IsNumeric accepts; the rest of the string is read as the row and
                // this prefix as the column letters.
                foreach (char c in sCell)
                {
                    if (sc.IsNumeric(c.ToString()))
                        break;

                    iCount++;
                }

                //行を取得
                iRow = sCell.Substring(iCount).ToInt() - 1;

                //列を取得
                string sMoji = sCell.Substring(0, iCount);
                int ialpha;
                for (ialpha = 0; ialpha < sMoji.Length; ialpha++)
                {
                    // Reads the letters as bijective base 26 with A = 1: for "AB", iCol is 1 after
                    // 'A' and (1 + 1) + 1 × 26 = 28 after 'B'. A character missing from
                    // ALPHABET_TABLE, such as a lowercase letter, has IndexOf −1 and so adds 0.
                    iCol = ((ALPHABET_TABLE.IndexOf(sMoji[ialpha]) + 1) + (iCol * ALPHABET_COUNT));
                }

                // Shifts to zero-based: "AB" ends as 27. With the row part "12" giving 11, "AB12"
                // yields row 11 and column 27, the inverse of IndexToString.
                iCol = iCol - 1;
            }
        }

        /// <summary>
        /// アドレスの文字列を取得する
        /// </summary>
        /// <param name="oRange">エクセルのRangeコントロール</param>
        /// <returns>アドレスの文字列</returns>
        /// <history>
        /// Summary                 : アドレスの文字列を取得する
        /// Created                 : 2010/11/17
        /// </history>
        internal static string GetRangeAddress(Excel.Range oRange)
        {
            moLog.Debug("GetRangeAddress");
            try
            {
                // get_Address with xlA1 style and the other arguments missing returns Excel's
                // default absolute form, such as "$B$3".
                return DoRetryCOM(
                        () => oRange.get_Address(Type.Missing, Type.Missing,
                        Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing),
                        "E3000010");

            }
            catch (SupportWareErrorException)
            {
                // SupportWareErrorException from the retry is rethrown unchanged so it is not
                // wrapped twice; only other exception types are wrapped under E3000010.
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000010", ex);
            }
        }

        /// <summary>
        /// オフセットしたRANGEを取得する
        /// </summary>
        /// <param name="oRange">オリジナルのRANGE</param>
        /// <param name="oRowOffset">RowからのOffset</param>
        /// <param name="oColOffset">ColからのOffset</param>
        /// <returns>オフセトしたRANGE</returns>
        /// <history>
        /// Summary                 : オフセットしたRANGEを取得する
        /// Created                 : 2010/11/17
        /// </history>
        internal static Excel.Range GetRangeOffset(Excel.Range oRange, object oRowOffset, object oColOffset)
        {
            moLog.Debug("GetRangeOffset");
            try
            {
                // Offsets are passed on as object exactly as given; negative values move up or to
                // the left of oRange.
                return DoRetryCOM(
                    () => oRange.get_Offset(oRowOffset, oColOffset),
                        "E3000010");
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000010", ex);
            }
        }

        /// <summary>
        /// 不要なSheetを削除する
        /// </summary>
        /// <param name="oWorkbook">Wookbook</param>
        /// <history>
        /// Created                 : 2011/01/28
        /// </history>
        internal static void DeleteUnnecessaryWorksheets(Excel._Workbook oWorkbook)
        {
            moLog.Debug("DeleteUnnecessaryWorksheets");
            try
            {
                // The activation and the whole sheet loop form one retried unit. A COMException
                // part way through reruns the loop over the sheets that remain, so sheets already
                // deleted are not visited again.
                DoRetryCOM(delegate()
                {
                    // 少なくとも先頭シートまでは無いことはない
                    oWorkbook.Activate();

                    foreach (Excel._Worksheet oWorkSheet in oWorkbook.Sheets)
                    {
                        // 削除対象は「Sheet」+番号のシート
                        if (oWorkSheet.Name.IndexOf("Sheet") == 0)
                        {
                            int iSheetNo;
                            // Only names made of "Sheet" followed by text int.TryParse accepts are
                            // deleted: "Sheet1" and "Sheet12" go, while "Sheet", "SheetA" and
                            // "sheet1" stay, since the prefix test is case-sensitive.
                            if (int.TryParse(oWorkSheet.Name.Substring("Sheet".Length), out iSheetNo))
                            {
                                // Each sheet is activated, together with its book, through
                                // ActivateCOM right before Delete.
                                CommonExcel.ActivateCOM(oWorkSheet).Delete();
                            }
                        }
                    }
                },
                "E3000003");
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000003", ex);
            }
        }
        /// <summary>
        /// 指定させて、Excelを印刷する
        /// </summary>
        /// <param name="oWorkbook">印刷するBook</param>
        /// <history>
        /// Summary                 : 指定させて、Excelを印刷する
        /// Created                 : 2011/01/28
        /// </history>
        internal static void ExcelPrintOut(Excel._Workbook oWorkbook)
        {
            moLog.Debug("ExcelPrintOut");
            try
            {
                DoRetryCOM(delegate()
                {
                    // The fourth PrintOut argument is Preview, set to false so no preview is
                    // shown; range, copies, printer and collation are left to Excel.
                    CommonExcel.ActivateCOM(oWorkbook).PrintOut(Type.Missing, Type.Missing, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                },
                    "E3000005");
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000005", ex);
            }
        }

        /// <summary>
        /// ファイルを保存する
        /// </summary>
        /// <param name="oWorkbook">Workbook</param>
        /// <param name="sFilename">セーブファイル名</param>
        /// <history>
        /// Summary                 : ファイルを保存する
        /// Created                 : 2010/11/17
        /// </history>
        internal static void ExcelSave(Excel._Workbook oWorkbook, string sFilename,string sVersion)
        {
            moLog.Debug("ExcelSave" + sFilename);
            try
            {
                // The current DisplayAlerts value is read first so the finally block can put it
                // back whatever happens. The additional message combines the workbook name, read
                // directly outside any retry, with the target file name.
                bool tAlerts = DoRetryCOM(() => oWorkbook.Application.DisplayAlerts,
                                      "E3000006", oWorkbook.Name + " " + sFilename);

                try
                {
                    // Version "11.0" saves with alerts as they are; any other version string,
                    // including empty, switches alerts off first so that Excel's prompts, such as
                    // the overwrite confirmation, are not shown.
                    if (sVersion == "11.0")
                    {//2003
                        ExcelSave_Common(oWorkbook, sFilename, sVersion);
                    }
                    else
                    {//11.0以外のバージョン
                        DoRetryCOM(delegate()
                        {
                            oWorkbook.Application.DisplayAlerts = false;
                        },"E3000006", oWorkbook.Name + " " + sFilename);
                        ExcelSave_Common(oWorkbook, sFilename, sVersion);
                    }
                }
                catch (SupportWareErrorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new SupportWareErrorException("E3000006", ex, sFilename);
                }
                finally
                {
                    // Restores the value read at the start, also after a failed save; for "11.0"
                    // this writes back an unchanged value.
                    DoRetryCOM(delegate()
                    {
                        oWorkbook.Application.DisplayAlerts = tAlerts;
                    },
                       "E3000006", oWorkbook.Name + " " + sFilename);
                }
            }
            catch (SupportWareErrorException)
            {
                // Only SupportWareErrorException is caught at this level; another exception type
                // raised while reading DisplayAlerts or the workbook name passes out unwrapped.
                throw;
            }
        }

        /// <summary>
        /// ファイルを保存する
        /// </summary>
        /// <param name="oWorkbook">Workbook</param>
        /// <history>
        /// Summary                 : ファイルを保存する
        /// Created                 : 2010/11/17
        /// </history>
        internal static void ExcelSave(Excel._Workbook oWorkbook,  string sVersion)
        {
            moLog.Debug("ExcelSave");
            try
            {
                // An empty file name makes ExcelSave_Common save the workbook in place with Save
                // rather than SaveAs.
                ExcelSave(oWorkbook, string.Empty, sVersion);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
        }

        /// <summary>
        /// ファイルを保存する
        /// </summary>
        /// <param name="oWorkbook">Workbook</param>
        /// <param name="sFilename">セーブファイル名</param>
        /// <history>
        /// Summary                 : ファイルを保存する
        /// Created                 : 2010/11/17
        /// </history>
        private static void ExcelSave_Common(Excel._Workbook oWorkbook, string sFilename,string sVersion)
        {
            moLog.Debug("ExcelSave_Common" + sFilename);
            try
            {
                // Null or empty sFilename saves to the workbook's current file; the additional
                // message is then empty too, so a final failure carries the key alone.
                if (string.IsNullOrEmpty(sFilename))
                {
                    DoRetryCOM(delegate()
                    {
                        CommonExcel.ActivateCOM(oWorkbook).Save();
                    },
                        "E3000006"
                        , sFilename);

                }
                else
                {
                    // Both SaveAs paths request exclusive access mode, and the workbook is
                    // activated again on every attempt.
                    DoRetryCOM(delegate()
                    {
                        // For "11.0" the FileFormat argument is left missing so Excel picks its
                        // default; otherwise the extension decides through GetExcelFileFormat,
                        // e.g. "out.xls" is written as xlExcel8 and "out.xlsx" as
                        // xlOpenXMLWorkbook.
                        if (sVersion == "11.0")
                        {
                            CommonExcel.ActivateCOM(oWorkbook).SaveAs(sFilename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
                                Type.Missing,Excel.XlSaveAsAccessMode.xlExclusive,Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        }
                        else
                        {
                            CommonExcel.ActivateCOM(oWorkbook).SaveAs(sFilename, GetExcelFileFormat(sFilename), Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Excel.XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        }
                    }, 
                        "E3000006"
                        , sFilename);
                }
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Failures that are not COMException, such as a null workbook, are wrapped with
                // the file name as additional message.
                throw new SupportWareErrorException("E3000006", ex, sFilename);
            }
        }

        /// <summary>
        /// ファイルをコピーして保存する
        /// </summary>
        /// <param name="oWorkbook">Workbook</param>
        /// <param name="sFilename">セーブファイル名</param>
        /// <history>
        /// Summary                 : ファイルをコピーして保存する
        /// Created                 : 2011/01/28
        /// </history>
        internal static void ExcelSave_CopyAs(Excel._Workbook oWorkbook, string sFilename)
        {
            moLog.Debug("ExcelSave_CopyAs" + sFilename);
            try
            {
                DoRetryCOM(delegate()
                {
                    // SaveCopyAs writes a copy to sFilename while the open workbook stays bound to
                    // its current file; DisplayAlerts is not changed here.
                    CommonExcel.ActivateCOM(oWorkbook).SaveCopyAs(sFilename);
                },
                   "E3000006", oWorkbook.Name + " " + sFilename);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000006", ex, sFilename);
            }
        }

        /// <summary>
        /// ファイルをコピーして保存する
        /// </summary>
        /// <param name="oWorkbook">Workbook</param>
        /// <param name="sFilename">セーブファイル名</param>
        /// <history>
        /// Summary                 : ファイルをコピーして保存する
        /// Created                 : 2011/01/28
        /// </history>
        internal static void ExcelSave_Copy(Excel._Workbook oWorkbook, string sFilename,string sVersion)
        {
            moLog.Debug("ExcelSave_Copy" + sFilename);
            try
            {
                // In contrast to ExcelSave, alerts are switched off for every version before
                // saving, and the earlier setting is restored in the finally block.
                bool tAlerts = DoRetryCOM(() => oWorkbook.Application.DisplayAlerts,
                                      "E3000006", oWorkbook.Name + " " + sFilename);
                try
                {
                    DoRetryCOM(delegate()
                    {
                        oWorkbook.Application.DisplayAlerts = false;
                    },
                       "E3000006", oWorkbook.Name + " " + sFilename);

                    // Saving goes through ExcelSave_Common, so a non-empty sFilename uses SaveAs
                    // and the open workbook then refers to that new file; an empty name saves in
                    // place.
                    ExcelSave_Common(oWorkbook, sFilename, sVersion);
                }
                catch (SupportWareErrorException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new SupportWareErrorException("E3000006", ex, oWorkbook.Name + " " + sFilename);
                }
                finally
                {
                    DoRetryCOM(delegate()
                    {
                        oWorkbook.Application.DisplayAlerts = tAlerts;
                    },
                       "E3000006", oWorkbook.Name + " " + sFilename);
                }
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
        }

        /// <summary>
        /// Excelファイルを閉じる
        /// </summary>
        /// <param name="oWorkbook">Workbook</param>
        /// <param name="tSaveChanges">保存フラグ</param>
        /// <history>
        /// Summary                 : Excelファイルを閉じる
        /// Created                 : 2010/11/17
        /// </history>
        internal static void ExcelClose(Excel._Workbook oWorkbook, bool tSaveChanges)
        {
            moLog.Debug("ExcelClose");
            try
            {
                DoRetryCOM(delegate()
                {
                    // tSaveChanges is passed as SaveChanges: true saves before closing, false
                    // discards changes. The workbook is activated first in the same delegate, and
                    // after a successful close the workbook reference must not be used.
                    CommonExcel.ActivateCOM(oWorkbook).Close(tSaveChanges, Type.Missing, Type.Missing);
                },
                    "E3000007"
                    , oWorkbook.Name);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000007", ex, oWorkbook.Name);
            }
        }

        /// <summary>
        /// 指定したExcelWorksheetを取得する
        /// </summary>
        /// <param name="oWorkbook">ワークブック</param>
        /// <param name="sSheetname">ワークシートの名前</param>
        /// <returns>Worksheet</returns>
        /// <history>
        /// Summary                 : 指定したExcelWorksheetを取得する
        /// Created                 : 2010/11/17
        /// </history>
        internal static Excel._Worksheet ExcelGetExcelWorksheet(Excel._Workbook oWorkbook, string sSheetname)
        {
            moLog.Debug("ExcelGetExcelWorksheet");
            try
            {
                // The whole search is retried as one unit, and the sheet name becomes the
                // additional message of a final failure.
                return DoRetryCOM(() =>
                                   {
                                       // Linear search by exact, case-sensitive name; the first
                                       // match is returned, and null means no sheet has that name,
                                       // so callers must check for null.
                                       foreach (Excel._Worksheet oWorksheet in oWorkbook.Sheets)
                                       {
                                           if (oWorksheet.Name == sSheetname)
                                           {
                                               return oWorksheet;
                                           }
                                       }
                                       return null;
                                   },
                                   "E3000010"
                                   , sSheetname);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000010", ex, sSheetname);
            }
        }

        /// <summary>
        ///  ワークシートを指定したBookに挿入コピーする
        /// </summary>
        /// <param name="oWorksheet">ワークシート</param>
        /// <param name="oTargetWorkbook">転送先のワークブック</param>
        /// <history>
        /// Summary                 : ワークシートを指定したBookに挿入コピーする
        /// Created                 : 2010/11/17
        /// </history>
        internal static void ExcelCopyWorksheet(Excel._Worksheet oWorksheet, Excel._Workbook oTargetWorkbook)
        {
            moLog.Debug("ExcelCopyWorksheet");
            try
            {
                DoRetryCOM(delegate()
                {
                    // Before is missing and After is the target's last worksheet, so the copy
                    // becomes the new last worksheet; Worksheets is indexed from 1, so Count
                    // addresses the last one.
                    CommonExcel.ActivateCOM(oWorksheet).Copy(Type.Missing, oTargetWorkbook.Worksheets[oTargetWorkbook.Worksheets.Count]);
                },
                    "E3000011");
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000011", ex);
            }
        }

        /// <summary>
        /// ワークシートを指定したBookに挿入コピーする
        /// </summary>
        /// <param name="oWorksheet">ワークシート</param>
        /// <param name="oTargetWorkbook">転送先のワークブック</param>
        /// <param name="Before">最終シートの前に挿入する(値は使用しない)</param> 
        /// <history>
        /// Summary                 : ワークシートを指定したBookに挿入コピーする
        /// Created                 : 2010/11/17
        /// </history>
        internal static void ExcelCopyWorksheet(Excel._Worksheet oWorksheet, Excel._Workbook oTargetWorkbook, bool Before)
        {
            moLog.Debug("ExcelCopyWorksheet");
            try
            {
                DoRetryCOM(delegate()
                {
                    // The last worksheet is the Before argument here, so with target sheets A, B
                    // and C the copy lands between B and C.
                    CommonExcel.ActivateCOM(oWorksheet).Copy(oTargetWorkbook.Worksheets[oTargetWorkbook.Worksheets.Count], Type.Missing);
                },
                    "E3000011");


            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000011", ex);
            }
        }

        /// <summary>
        /// Worksheetの印刷を実行する
        /// </summary>
        /// <param name="oWorksheet">WorkSheet</param>
        /// <history>
        /// Summary                 : Worksheetの印刷を実行する
        /// Created                 : 2010/11/17
        /// </history>
        internal static void ExcelPrintOut(Excel._Worksheet oWorksheet)
        {
            moLog.Debug("ExcelPrintOut");
            try
            {
                DoRetryCOM(delegate()
                {
                    // Unlike the workbook overload, Preview is left missing, so every PrintOut
                    // setting comes from Excel.
                    CommonExcel.ActivateCOM(oWorksheet).PrintOut(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                },
                    "E3000005");
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000005", ex);
            }
        }

        /// <summary>
        /// 指定したWorksheetにValueを設定する
        /// </summary>
        /// <param name="oValue">値</param>
        /// <param name="oWorksheet">oWorksheet</param>
        /// <param name="sRangeOrShapeName">Range名かShape名</param>
        /// <param name="tSelectCell">Cellのセレクト</param>
        /// <history>
        /// Summary                 : 指定したWorksheetにValueを設定する
        /// Created                 : 2010/11/17
        /// </history>
        internal static void ExcelSetValueToRange(object oValue, Excel._Worksheet oWorksheet, string sRangeOrShapeName, bool tSelectCell)
        {
            moLog.Debug("ExcelSetValueToRange");
            // No blanking of repeated values and no number format change; only the selection flag
            // is passed on.
            ExcelSetValueToRange(oValue, oWorksheet, sRangeOrShapeName, false, string.Empty, tSelectCell);
        }

        /// <summary>
        /// 指定したWorksheetにValueを設定する
        /// </summary>
        /// <param name="oValue">値</param>
        /// <param name="oWorksheet">oWorksheet</param>
        /// <param name="sRangeOrShapeName">Range名かShape名</param>
        /// <param name="tBeforeToBlank">∀を空白にする</param>
        /// <param name="sFormat">Defaultはtext</param>
        /// <param name="tSelectCell">Cellのセレクト</param>
        /// <history>
        /// Summary                 : 指定したWorksheetにValueを設定する
        /// Created                 : 2010/11/17
        /// </history>
        internal static void ExcelSetValueToRange(object oValue, Excel._Worksheet oWorksheet, string sRangeOrShapeName, bool tBeforeToBlank, string sFormat, bool tSelectCell)
        {
            moLog.Debug("ExcelSetValueToRange");

            // Declared outside try so the finally block can release whichever COM objects were
            // obtained before a failure.
            Excel.Range oRange = null;
            Excel.Range oOffsetRange = null;
            Excel.Font oFont = null;
            Excel.Interior oInterior = null;

            try
            {
                // The value is turned into text first; a null oValue throws here and is wrapped as
                // E3000013. The string, not the original type, is what gets written.
                string sValue = oValue.ToString();

                // get_Range accepts an A1 address such as "B3" or a defined range name.
                oRange = DoRetryCOM(() => oWorksheet.get_Range(sRangeOrShapeName, Type.Missing), "E3000013");

                if (tBeforeToBlank)
                {
                    // Reads the cell directly above through Text, the displayed string, so the
                    // comparison uses what the user sees there rather than the stored value.
                    oOffsetRange = DoRetryCOM(() => oRange.get_Offset(-1, 0), "E3000013");

                    string sOffsetText = DoRetryCOM(() => oOffsetRange.Text.ToString(), "E3000013");

                    ReleaseComObject(oOffsetRange);

                    // When the value repeats the displayed text above, the font colour is set to
                    // the fill colour, hiding the repeat while the cell still receives the value;
                    // e.g. "Tokyo" above and "Tokyo" here leaves the lower cell looking empty.
                    if (sOffsetText == sValue)
                    {
                        DoRetryCOM(delegate()
                        {
                            oFont = oRange.Font;
                            oInterior = oRange.Interior;
                            oFont.Color = oInterior.Color;

                        },
                          "E3000013");
                        // Font and Interior are released as soon as the colour is copied; the
                        // finally block still checks them for the case where the delegate failed
                        // part way.
                        ReleaseComObject(oInterior);
                        ReleaseComObject(oFont);
                    }
                }

                // An empty sFormat leaves the number format unchanged. The format is applied
                // before the value, so a text format such as "@" is already in place when the
                // string arrives.
                if (!string.IsNullOrEmpty(sFormat))
                {
                    DoRetryCOM(delegate()
                    {
                        oRange.NumberFormat = sFormat;
                    },
                        "E3000013");
                }

                // Range.Select needs its sheet to be active, so the book and then the sheet are
                // activated first inside the same retried delegate.
                if (tSelectCell == true)
                {
                    DoRetryCOM(delegate()
                    {
                        oWorksheet.Parent.Activate();
                        oWorksheet.Activate();
                        oRange.Select();
                    },
                        "E3000013");
                }

                // An empty string writes nothing, so the cell keeps its previous content instead
                // of being cleared.
                if (!string.IsNullOrEmpty(sValue))
                {
                    DoRetryCOM(delegate()
                    {
                        oRange.Value2 = sValue;
                    },
                        "E3000013");
                }

                ReleaseComObject(oRange);
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000013", ex);
            }
            finally
            {
                // Each local is released only if it was obtained, on every exit path including the
                // rethrows above.
                if (oRange != null)
                {
                    ReleaseComObject(oRange);
                    oRange = null;
                }
                if (oOffsetRange != null)
                {
                    ReleaseComObject(oOffsetRange);
                    oOffsetRange = null;
                }
                if (oFont != null)
                {
                    ReleaseComObject(oFont);
                    oFont = null;
                }
                if (oInterior != null)
                {
                    ReleaseComObject(oInterior);
                    oInterior = null;
                }
            }
        }

        /// <summary>
        /// 指定したRANGEの値を取得する
        /// </summary>
        /// <param name="oWorksheet">WorkSheet</param>
        /// <param name="sRange">得たいValueのRANGE</param>
        /// <returns>Value</returns>
        /// <history>
        /// Summary                 : 指定したRANGEの値を取得する
        /// Created                 : 2010/11/17
        /// </history>
        internal static object ExcelGetValueToRange(Excel._Worksheet oWorksheet, string sRange)
        {
            moLog.Debug("ExcelGetValueToRange");

            Excel.Range oRange = null;

            try
            {
                // Value2 returns raw content without currency or date conversion: null for an
                // empty cell, a double for numbers and dates, a string for text, and a
                // two-dimensional object array when sRange covers several cells.
                return DoRetryCOM(() =>
                {
                    // The range is kept in the outer local so the finally block can release it
                    // after the value has been returned.
                    oRange = oWorksheet.get_Range(sRange, Type.Missing);
                    return oRange.Value2;
                }, "E3000013");
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000013", ex, sRange);
            }
            finally
            {
                ReleaseComObject(oRange);
            }
        }

        /// <summary>
        /// 入力のあるRowのそうりをとる
        /// </summary>
        /// <param name="oWorksheet">Worksheet</param>
        /// <returns>RowのIndex</returns>
        /// <history>
        /// Summary                 : 入力のあるRowのそうりをとる
        /// Created                 : 2010/11/17
        /// </history>
        internal static int GetInputRow(Excel._Worksheet oWorksheet)
        {
            moLog.Debug("GetInputRow");
            Excel.Range oAllCellsRange = null;
            Excel.Range oUsedRange = null;
            try
            {
                return DoRetryCOM(() =>
                {
                    oAllCellsRange = oWorksheet.Cells;
                    // xlCellTypeLastCell gives the bottom-right cell of the used area, so Row is
                    // the 1-based number of the last used row, unlike the zero-based indexes of
                    // IndexToString; an empty sheet yields 1, and cells carrying only formatting
                    // can count as used.
                    oUsedRange = oAllCellsRange.SpecialCells(Excel.XlCellType.xlCellTypeLastCell, Type.Missing);
                    return oUsedRange.Row;
                },
                 "E3000010");
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000010", ex);
            }
            finally
            {
                // Both ranges are released even when the retry failed; ReleaseComObject ignores
                // the null left by an early failure.
                ReleaseComObject(oUsedRange);
                ReleaseComObject(oAllCellsRange);
            }
        }

        /// <summary>
        /// 入力のある列の総理をとる
        /// </summary>
        /// <param name="oWorksheet">Worksheet</param>
        /// <returns>列のIndex</returns>
        /// <history>
        /// Summary                 : 入力のある列の総理をとる
        /// Created                 : 2010/11/17
        /// </history>
        internal static int GetInputCol(Excel._Worksheet oWorksheet)
        {
            moLog.Debug("GetInputCol");
            Excel.Range oAllCellsRange = null;
            Excel.Range oUsedRange = null;
            try
            {
                return DoRetryCOM(() =>
                {
                    oAllCellsRange = oWorksheet.Cells;
                    oUsedRange = oAllCellsRange.SpecialCells(Excel.XlCellType.xlCellTypeLastCell, Type.Missing);
                    // Same lookup as GetInputRow; Column is 1-based, so a last used column C
                    // returns 3.
                    return oUsedRange.Column;
                },
                    "E3000010");
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000010", ex);
            }
            finally
            {
                ReleaseComObject(oUsedRange);
                ReleaseComObject(oAllCellsRange);
            }
        }

        /// <summary>
        /// 指定した場所に画像貼る
        /// </summary>
        /// <param name="oWorksheet">WorkSheet</param>
        /// <param name="sPictureFileName">画像ファイル名</param>
        /// <param name="sRange">RANGE</param>
        /// <param name="dWidth">横幅</param>
        /// <param name="dHeight">高さ</param>
        /// <returns>Shape</returns>
        /// <history>
        /// Summary                 : 指定した場所に画像貼る
        /// Created                 : 2010/11/17
        /// </history>
        internal static Excel.Shape AddPicture(Excel._Worksheet oWorksheet, string sPictureFileName, string sRange, double dWidth, double dHeight)
        {
            moLog.Debug("AddPicture");
            try
            {
                // AddPicture receives LinkToFile msoFalse and SaveWithDocument msoTrue, so the
                // image is embedded in the workbook. Left and Top of sRange's top-left corner come
                // from nested retries evaluated as arguments inside the outer delegate, so every
                // outer retry fetches them again. Width and height are narrowed from double to
                // float.
                return DoRetryCOM<Excel.Shape>(
                    () => oWorksheet.Shapes.AddPicture(sPictureFileName, Core.MsoTriState.msoFalse, Core.MsoTriState.msoTrue,
                    DoRetryCOM(() => (float)oWorksheet.get_Range(sRange, Type.Missing).Left,
                        "E3000010"),
                     DoRetryCOM(() => (float)oWorksheet.get_Range(sRange, Type.Missing).Top,
                       "E3000010"),
                    (float)dWidth, (float)dHeight),
                        "E3000010");
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000010", ex);
            }
        }

        /// <summary>
        /// Worksheetから親Bookを得る
        /// </summary>
        /// <param name="oWorksheet">Worksheet</param>
        /// <returns>親のBook</returns>
        /// <history>
        /// Summary                 : Worksheetから親Bookを得る
        /// Created                 : 2010/11/17
        /// </history>
        internal static Excel._Workbook GetSheetParent(Excel._Worksheet oWorksheet)
        {
            moLog.Debug("GetSheetParent");
            try
            {
                Excel._Workbook oWorkbook = null;

                DoRetryCOM(delegate()
                {
                    // Parent is late bound and cast to _Workbook; a failed cast is not a
                    // COMException, so it is not retried and is wrapped as E3000010 below.
                    oWorkbook = (Excel._Workbook)oWorksheet.Parent;
                },
                    "E3000010");
                return oWorkbook;
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000010", ex);
            }
        }

        /// <summary>
        /// 指定した位置に画像を設定する
        /// </summary>
        /// <param name="sPictureFilename">画像のファイル</param>
        /// <param name="sPictureName">画像につける名前</param>
        /// <param name="oWorksheet">Worksheet</param>
        /// <param name="sRange">RANGE</param>
        /// <param name="ImageSize">サイズ</param>
        /// <history>
        /// Summary                 : 指定した位置に画像を設定する
        /// Created                 : 2010/11/17
        /// </history>
        internal static void SetPictureToSheet(string sPictureFilename, string sPictureName, Excel._Worksheet oWorksheet, string sRange, int ImageSize)
        {
            moLog.Debug("SetPictureToSheet");
            /*-----------------------------
            ImageSize				
            -----------------------------*/
            Excel.Pictures oPictures = null;
            // Kept outside try so the finally block can release any of the three that were
            // obtained.
            Excel.Picture oPicture = null;
            Excel.Shape spImage = null;

            try
            {
                //指定した画像が存在するかどうか
                if (!tExistImage(sPictureName, oWorksheet))
                {
                    // Reached only when no shape named sPictureName exists yet, so repeating a
                    // call with the same name places the picture once.
                    ActivateOnlyCOM(oWorksheet);

                    //比率を取得
                    float dZoom = ImageSize / 100f;

                    // ImageSize is a percentage: 100 keeps the natural size and 50 gives a factor
                    // of 0.5. An empty sRange or a missing picture file returns silently, after
                    // the sheet has already been activated.
                    if (string.IsNullOrEmpty(sRange) == true)
                    {
                        return;
                    }

                    //ファイルが宇無ければ、処理終了
                    if (!File.Exists(sPictureFilename))
                    {
                        return;
                    }

                    // A temporary picture is inserted through the Pictures collection only to
                    // learn the image's natural height and width in points; it is deleted right
                    // after the measurement.
                    DoRetryCOM(() => oPictures = oWorksheet.Pictures(Type.Missing)
                            , "E3000014");

                    DoRetryCOM(delegate()
                    {
                        oPicture = oPictures.Insert(sPictureFilename, Type.Missing);
                    }, "E3000014");

                    double dHeight = 0;
                    double dWidth = 0;

                    DoRetryCOM(delegate()
                    {
                        dHeight = oPicture.Height;
                    }, "E3000014");
                    DoRetryCOM(delegate()
                    {
                        dWidth = oPicture.Width;
                    }, "E3000014");
                    DoRetryCOM(delegate()
                    {
                        oPicture.Delete();
                    }, "E3000014");

                    //画像をセット
                    spImage = AddPicture(oWorksheet, sPictureFilename, sRange, dWidth, dHeight);

                    //画像に名前を設定
                    DoRetryCOM(delegate()
                    {
                        // The shape receives sPictureName, which is the name tExistImage looks up
                        // on later calls.
                        spImage.Name = sPictureName;
                    }, "E3000014");

                    //比率を設定
                    DoRetryCOM(delegate()
                    {
                        // Scaling is relative to the original size (msoTrue); e.g. a 200 by 100
                        // point image with ImageSize 50 ends as 100 by 50.
                        spImage.ScaleHeight(dZoom, Core.MsoTriState.msoTrue, Type.Missing);
                    }, "E3000014");

                    DoRetryCOM(delegate()
                    {
                        spImage.ScaleWidth(dZoom, Core.MsoTriState.msoTrue, Type.Missing);
                    }, "E3000014");
                }
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000014", ex);
            }
            finally
            {
                if (oPictures != null)
                {
                    ReleaseComObject(oPictures);
                    oPictures = null;
                }
                if (oPicture != null)
                {
                    ReleaseComObject(oPicture);
                    oPicture = null;
                }
                if (spImage != null)
                {
                    ReleaseComObject(spImage);
                    spImage = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// 指定した画像が存在するかどうか
        /// </summary>
        /// <param name="sPictureName">画像の名前</param>
        /// <param name="oWorksheet">Worksheet</param>
        /// <returns>true = 存在する</returns>
        /// <history>
        /// Summary                 : 指定した画像が存在するかどうか
        /// Created                 : 2010/11/17
        /// </history>
        private static bool tExistImage(string sPictureName, Excel._Worksheet oWorksheet)
        {
            moLog.Debug("tExistImage");
            try
            {
                // Existence is tested by selecting the shape by name, which also activates its
                // book and sheet and leaves the shape selected.
                DoRetryCOM(delegate()
                {
                    oWorksheet.Parent.Activate();
                    oWorksheet.Activate();
                    oWorksheet.Shapes.Item(sPictureName).Select(Type.Missing);
                },
                "E3000010");
            }
            catch (ArgumentException)
            {
                // An ArgumentException from the lookup is not a COMException, so DoRetryCOM passes
                // it straight out without retrying, and it is read as the name being absent. Any
                // other exception, including SupportWareErrorException after spent retries,
                // reaches the caller.
                return false;
            }

            return true;
        }


        /// <summary>
        /// 指定したExcelを開く(レポート)
        /// </summary>
        /// <param name="oExcel">Excel</param>
        /// <param name="sFileFullPath">開くファイル名</param>
        /// <param name="tReadOnly">ReadOnlyフラグ</param>
        /// <returns>開いたExcelのWorkbook</returns>
        /// <history>
        /// Summary                 : 指定したExcelを開く
        /// Created                 : 2010/12/12
        /// </history>
        internal static Excel._Workbook ExcelOpen_Report(Excel._Application oExcel, string sFileFullPath, bool tReadOnly)
        {

            moLog.Debug("ExcelOpen_Report");
            try
            {
                // The file is checked before Excel is involved, so a missing file fails at once
                // with the path as additional message rather than through retries.
                if (!File.Exists(sFileFullPath))
                {
                    throw new SupportWareErrorException("E3000004", sFileFullPath);
                }

                // Open arguments: UpdateLinks 0 leaves external links un-updated, ReadOnly follows
                // tReadOnly, and the seventh argument, IgnoreReadOnlyRecommended, is true so the
                // read-only recommendation prompt is skipped.
                Excel._Workbook oWorkbook = DoRetryCOM(() => oExcel.Workbooks.Open(sFileFullPath, 0, tReadOnly, Type.Missing,
                                                                      Type.Missing, Type.Missing, true, Type.Missing,
                                                                      Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                                                      Type.Missing, Type.Missing, Type.Missing),
                                                                      "E3000004", sFileFullPath);
                // 処理名を書き込むと落ちるのでExcelを見えるようにする
                DoRetryCOM(delegate()
                {
                    oExcel.Visible = true;
                },
                "E3000004", sFileFullPath);

                // When write access was requested but Excel still opened the book read-only, for
                // instance because the file is in use elsewhere, the method throws E3000004
                // without the path and returns no workbook.
                if (tReadOnly != true)//「メディア上書き防止」確認ダイアログを回避して上書きされて落ちる。
                {
                    if (DoRetryCOM(() => oWorkbook.ReadOnly,
                                    "E3000004"))
                    {
                        throw new SupportWareErrorException("E3000004");
                    }
                }

                return oWorkbook;
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000004", ex, sFileFullPath);
            }
        }

        /// <summary>
        /// 指定したExcelのWorkbookを取得する
        /// </summary>
        /// <param name="oExcel">Excel</param>
        /// <param name="sBookname">Workbook名</param>
        /// <returns>取得したWorkbook</returns>
        /// <history>
        /// Summary                 : 指定したExcelのWorkbookを取得する
        /// Created                 : 2010/12/12
        /// </history>
        internal static Excel._Workbook ExcelGetExcelWorkbook(Excel._Application oExcel, string sBookname)
        {

            moLog.Debug("ExcelGetExcelWorkbook");

            try
            {
                return DoRetryCOM(() =>
                   {
                       // Matches Workbook.Name exactly, which for a saved book includes the
                       // extension, such as "Report.xlsx"; the first match is returned, and null
                       // when the application has no book of that name.
                       foreach (Excel._Workbook oBook in oExcel.Workbooks)
                       {
                           if (oBook.Name == sBookname)
                           {
                               return oBook;
                           }
                       }

                       return null;
                   },
                   "E3000009");
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000009", ex, sBookname);
            }
        }

        /// <summary>
        /// 指定したExcelを開く(アンレポート)
        /// </summary>
        /// <param name="oExcel">Excel</param>
        /// <param name="sFilename">ファイル名</param>
        /// <param name="tReadOnly">ReadOnlyフラグ</param>
        /// <returns>開いたExcelのWorkbook</returns>
        /// <history>
        /// Summary                 : 指定したExcelを開く(アンレポート)
        /// Created                 : 2010/12/12
        /// </history>
        internal static Excel._Workbook ExcelOpen_UnReport(Excel._Application oExcel, string sFilename, bool tReadOnly)
        {
            moLog.Debug("ExcelOpen_UnReport");
            try
            {
                // Unlike ExcelOpen_Report there is no existence check, no retry, no Visible change
                // and no read-only check; the Open arguments are the same, and any failure becomes
                // E3000004 with the file name.
                return oExcel.Workbooks.Open(sFilename, 0, tReadOnly, Type.Missing,
                                              Type.Missing, Type.Missing, true, Type.Missing,
                                              Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                              Type.Missing, Type.Missing, Type.Missing);
            }
            catch (COMException ex)
            {
                throw new SupportWareErrorException("E3000004", ex, sFilename);
            }
            catch (Exception ex)
            {
                throw new SupportWareErrorException("E3000004", ex, sFilename);
            }
        }
    }
}
