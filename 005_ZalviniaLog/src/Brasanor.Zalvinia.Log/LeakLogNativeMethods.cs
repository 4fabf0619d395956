/*
 * Builds a debug log line for tracking leaks, with current process resource figures ahead of the
 * caller's message: working set, virtual memory, the GUI resource count and the GC heap size.
 * LeakLog gets a logger on first use and writes the line that MakeLeakLog builds at Debug level.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security.Permissions;
using System.Text;
using System.Security;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Brasanor.Zalvinia.Log
{
    /// <summary>
    /// リーク調査ログ用Native関数群
    /// </summary>
    public static class LeakLogNativeMethods
    {
        /// <summary>
        /// Created by the first LeakLog call and reused by every later call.
        /// </summary>
        private static ZalviniaLogger moTimsLog;

        /// <summary>
        /// Flag 0 asks for the process's GDI object count, which is written as the GDI column.
        /// </summary>
        [DllImport("user32.dll")]
        static extern uint GetGuiResources(IntPtr hProcess, uint uiFlags);

        /// <summary>
        /// リーク調査用のログ出力
        /// </summary>
        /// <remarks>
        /// リーク調査ソース作成時には、これのLogレベルを動的に変更できる必要がある。
        /// </remarks>
        /// <param name="sMessage"></param>
        [Obsolete("デバッグ用 出荷時には、このワーニングが出ないように使用箇所を削除すること", false)]
        public static void LeakLog(string sMessage)
        {
            if (moTimsLog == null)
            {
                moTimsLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            }
            moTimsLog.Debug( MakeLeakLog(sMessage) );
        }


        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private static string MakeLeakLog(string sMessage)
        {
            StringBuilder strLeak = new StringBuilder();

            // The Process object is disposed once the figures are read, so its handle is released
            // on each call.
            using (var p = Process.GetCurrentProcess())
            {
                // Get GDI.
                var guiResources = GetGuiResources(p.Handle, 0);

                // Format Result
                strLeak.Append("\tMem\t" + ConvK(p.WorkingSet64));    // アプリケーションのメモリサイズ
                strLeak.Append("\tSwap\t" + ConvK(p.VirtualMemorySize64));     // リソース領域サイズ?(Window Meter->Page File Bytes)
                strLeak.Append("\tGDI\t" + guiResources.ToString());
                // Passing false reads the GC figure without forcing a collection first.
                strLeak.Append("\tGCMem\t" + ConvK(GC.GetTotalMemory(false)));   // GC.Collect実行前のGCで管理するメモリ確保量
            }

            // A tab comes before every column and before the message, so each line starts with a
            // tab.
            strLeak.Append("\t" + sMessage);
            return strLeak.ToString();
        }

        /// <summary>
        /// 単位の変更(バイト→キロ)
        /// </summary>
        /// <param name="lValue"></param>
        /// <returns></returns>
        private static string ConvK(long lValue)
        {
            // Integer division truncates, so 1536 bytes gives "1" and 1023 gives "0".
            return (lValue / 1024).ToString();
        }
    }
}
