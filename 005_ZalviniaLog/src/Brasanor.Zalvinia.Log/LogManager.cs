using System;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Brasanor.Zalvinia.Log
{
    /// <summary>
    /// ログ出力クラス
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// Passed by the one-argument overloads so that the frame of that overload is skipped and
        /// the code that called it gets logged.
        /// </summary>
        private const int CALLER_FRAME_INDEX        = 1;    // 呼出元のフレーム
        /// <summary>
        /// Number of frames between GetCallerMethod and the two-argument overload: GetCallerMethod,
        /// then GetLogger or Default_*, then the two-argument overload itself. Any wrapper added in
        /// between must raise this value.
        /// </summary>
        private const int CALLER_FRAME_INDEX_OFFSET = 3;    // 呼出元BaseMsg関数のフレームまでの深さ

        #region ログ引数省略形式

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="sMessage">出力メッセージ</param>
        public static void Debug(string sMessage)
        {
            // With 1 the index becomes 4, which is the frame of whoever called Debug(string).
            Debug(sMessage, CALLER_FRAME_INDEX);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="sMessage">出力メッセージ</param>
        /// <param name="iSkip">レイヤーアップする場合 iSkip > 0 を指定する</param>
        public static void Debug(string sMessage, int iSkip)
        {
            // int.MaxValue is a sentinel meaning no output; adding the offset to it would also
            // wrap around to a negative index.
            if (iSkip == int.MaxValue)
            {
                return; // 出力なし
            }

            // Called directly with iSkip 0, the index is 3, which names the caller of this
            // overload. Each +1 moves one frame further up, e.g. 1 gives 4, the caller's caller.
            int iCalleFrameIndex = iSkip + CALLER_FRAME_INDEX_OFFSET;

            // BaseMsgの郊外からは、CALLER_FRAME_INDEX + 3(BaseLog.Msg からGetCallerMethod() まで3層)
            GetLogger(iCalleFrameIndex).Default_Debug(sMessage, iCalleFrameIndex);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="sMessage">出力メッセージ</param>
        public static void Info(string sMessage)
        {
            Info(sMessage, CALLER_FRAME_INDEX);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="sMessage">出力メッセージ</param>
        /// <param name="iSkip">レイヤーアップする場合 iSkip > 0 を指定する</param>
        public static void Info(string sMessage, int iSkip)
        {
            if (iSkip == int.MaxValue)
            {
                return; // 出力なし
            }

            int iCalleFrameIndex = iSkip + CALLER_FRAME_INDEX_OFFSET;

            // BaseMsgの郊外からは、CALLER_FRAME_INDEX + 3(BaseLog.Msg からGetCallerMethod() まで3層)
            GetLogger(iCalleFrameIndex).Default_Info(sMessage, iCalleFrameIndex);
        }

        /// <summary>
        /// ログ出力(例外を指定するバージョン)
        /// </summary>
        /// <param name="sMessage">出力メッセージ</param>
        /// <param name="oException">ロギングする例外</param>
        public static void Error(string sMessage, Exception oException)
        {
            Error(sMessage, oException, CALLER_FRAME_INDEX);
        }

        /// <summary>
        /// ログ出力(例外を指定するバージョン)
        /// </summary>
        /// <param name="sMessage">出力メッセージ</param>
        /// <param name="oException">ロギングする例外</param>
        /// <param name="iSkip">レイヤーアップする場合 iSkip > 0 を指定する</param>
        public static void Error(string sMessage, Exception oException, int iSkip)
        {
            if (iSkip == int.MaxValue)
            {
                return; // 出力なし
            }

            int iCalleFrameIndex = iSkip + CALLER_FRAME_INDEX_OFFSET;

            // BaseMsgの郊外からは、CALLER_FRAME_INDEX + 3(BaseLog.Msg からGetCallerMethod() まで3層)
            GetLogger(iCalleFrameIndex).Default_Error(sMessage, oException, iCalleFrameIndex);
        }

        /// <summary>
        /// 呼び出し元のメソッドのインスタンスを取得する
        /// </summary>
        /// <param name="iSkip"></param>
        /// <returns></returns>
        private static ZalviniaLogger GetLogger(int iSkip)
        {
            // The logger is named after the caller's declaring type, so the log4net category and
            // level filtering follow the calling class, not LogManager.
            return ZalviniaLogger.GetLogger(ZalviniaLogger.GetCallerMethod(iSkip).DeclaringType);
        }
        #endregion
    }

    /// <summary>
    /// ストップウォッチ計測ログ出力クラス
    /// </summary>
    /// <remarks>
    /// 一箇所のメソッド内で複数の計測を行いたい場合は、
    /// 適宜、Stop()メソッドとStart()メソッドを呼んでください。
    /// </remarks>
    [Obsolete("デバッグ用 出荷時には、このワーニングが出ないように使用箇所を削除すること", false)]
    public class StopwatchLog
    {
        /// <summary>
        /// One stopwatch per instance; for overlapping measurements use separate instances.
        /// </summary>
        private readonly Stopwatch moStopWatch = new Stopwatch();
        /// <summary>
        /// All timings log under the StopwatchLog category, whatever class measured them.
        /// </summary>
        private static readonly ZalviniaLogger moTimsLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private string msTitle;
        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="sTitle">出力メッセージ</param>
        public void Start(string sTitle)
        {
            msTitle = sTitle;
            moStopWatch.Start();
        }
        /// <summary>
        /// ログ出力
        /// </summary>
        public void Stop()
        {
            moStopWatch.Stop();
            long lTotalMiliseconds = moStopWatch.ElapsedMilliseconds;           // ミリ秒で返る
            // PadLeft(6) right-aligns values up to 999999 ms; longer values are printed unpadded.
            moTimsLog.Debug("Stopwatch Result:" + lTotalMiliseconds.ToString().PadLeft(6) + "ms(" + msTitle + ")");
            // Reset after logging so the next Start counts from zero; without it, elapsed time
            // would accumulate over every Start/Stop pair.
            moStopWatch.Reset();
        }
        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="sTitle">出力メッセージ</param>
        public void StopStart(string sTitle)
        {
            // Stop must come first so the finished interval is logged under the old title before
            // Start replaces it.
            Stop();
            Start(sTitle);
        }
    }
}
