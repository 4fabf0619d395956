/*
 * Checks the shared helper library: enum label and resource-key attributes, the DisposableType
 * disposal helper, logging through log4net, and the ValueChanger string, number, rounding, SQL
 * escaping and HTML conversions. Logging tests attach a MemoryAppender to the log4net root and
 * reset the repository in finally, so captured events never leak into other tests. The
 * culture-sensitive checks switch the thread culture to fi-FI and restore it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brasanor.Zalvinia.Attributes;
using Brasanor.Zalvinia.DisposeTool;
using Brasanor.Zalvinia.Log;
using Brasanor.Zalvinia.MultiLanguage;
using Brasanor.Zalvinia.MultiLanguage.Component;
using Brasanor.Zalvinia.ValueChanger;
using SupportWareII.SysCond.Exceptions;
using Xunit;

namespace SupportWareII.Tests
{
    /// <summary>
    /// A carries both attributes and B carries none, covering both the found and not-found paths.
    /// </summary>
    public enum SampleKind
    {
        [EnumLabel("Label A"), EnumResKey("design A", "KEY_A")]
        A,
        B,
    }

    public class AttributesTests
    {
        [Fact]
        public void EnumValuesGiveTheirLabelAndResourceKey()
        {
            Assert.Equal("Label A", SampleKind.A.ToStringEnum());
            Assert.Equal("KEY_A", SampleKind.A.ToResKeyEnum());
            Assert.Equal("design A", EnumResKeyAttribute.GetResKeyAttribute(SampleKind.A).Design);
            // 属性の無い値、列挙でない値
            Assert.Null(SampleKind.B.ToStringEnum());
            Assert.Null(SampleKind.B.ToResKeyEnum());
            // An int that is not an enum value gives null rather than throwing.
            Assert.Null(EnumResKeyAttribute.GetResKeyAttribute(5));
        }
    }

    public class DisposeToolTests
    {
        /// <summary>
        /// Counts Dispose calls so the test can see how many times each object was disposed.
        /// </summary>
        class Counter : IDisposable
        {
            public int Count;
            public void Dispose() { Count++; }
        }

        /// <summary>
        /// Only fields marked [Using] are disposed by the base class. For a list each element is
        /// disposed, and NotMarked shows that unmarked fields are left alone.
        /// </summary>
        class Holder : DisposableType
        {
            [Using] public Counter One = new Counter();
            [Using] public List<Counter> Many = new List<Counter> { new Counter(), new Counter() };
            public Counter NotMarked = new Counter();
        }

        [Fact]
        public void MarkedFieldsAndListsAreDisposedOnce()
        {
            var oHolder = new Holder();
            oHolder.Dispose();
            // The second Dispose must be a no-op, so each count stays at 1.
            oHolder.Dispose();
            Assert.Equal(1, oHolder.One.Count);
            Assert.All(oHolder.Many, c => Assert.Equal(1, c.Count));
            Assert.Equal(0, oHolder.NotMarked.Count);
        }
    }

    public class LogTests
    {
        [Fact]
        public void LoggerWritesThroughLog4net()
        {
            var oAppender = new log4net.Appender.MemoryAppender();
            // BasicConfigurator adds the memory appender to the root logger, so every logger's
            // events are captured.
            log4net.Config.BasicConfigurator.Configure(oAppender);
            try
            {
                // The mapper turns a log id into message text, and Error writes "[id] text"
                // followed by a newline and the detail.
                ZalviniaLogger.ChangeLogIdToMessage(id => "text of " + id);
                ZalviniaLogger.GetLogger(typeof(LogTests)).Error("E001", "detail");
                // LogManager.Info includes the calling method, shown as
                // "(::LoggerWritesThroughLog4net())", in the message.
                LogManager.Info("from manager");
#pragma warning disable 618
                var oWatch = new StopwatchLog();
                oWatch.Start("measure");
                oWatch.Stop();
#pragma warning restore 618
                var oMessages = new List<string>();
                foreach (var e in oAppender.GetEvents())
                {
                    oMessages.Add(e.Level + ":" + e.LoggerName + ":" + e.RenderedMessage);
                }
                Assert.Contains("ERROR:" + typeof(LogTests).FullName + ":[E001] text of E001\ndetail", oMessages);
                Assert.Contains(oMessages, m => m.StartsWith("INFO:" + typeof(LogTests).FullName) && m.EndsWith("(::LoggerWritesThroughLog4net()) from manager"));
                Assert.Contains(oMessages, m => m.StartsWith("DEBUG:") && m.Contains("ms(measure)"));
            }
            finally
            {
                // Resetting removes the appender so later tests run with an unconfigured log4net.
                log4net.LogManager.GetRepository().ResetConfiguration();
            }
        }

        [Fact]
        public void ErrorShownTwiceLogsTheSameMessageTwice()
        {
            ResManagerTests.Init(E_LanguageResource.E_Res_File);
            // The error id, the inner exception and the file name are all fixed, so showing the
            // error twice must render the same text both times.
            var oEx = new SupportWareErrorException("E10014", new FormatException("bad number"), "meas00001.txt");
            // スプラッシュ用のイベントで表示を受ける (メッセージボックスは出さない)
            EventHandler<SplashMessageBoxEventArgs> oShow = (o, e) => { };
            var oAppender = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(oAppender);
            MLangMessageBox.OnSplashMessageBoxShow += oShow;
            try
            {
                oEx.ShowMessage();
                oEx.ShowMessage();
                // Only Error-level events are counted, so other levels logged along the way do not
                // change the count of two.
                var oMessages = oAppender.GetEvents().Where(e => e.Level == log4net.Core.Level.Error).Select(e => e.RenderedMessage).ToList();
                Assert.Equal(2, oMessages.Count);
                Assert.Equal(oMessages[0], oMessages[1]);
            }
            finally
            {
                MLangMessageBox.OnSplashMessageBoxShow -= oShow;
                log4net.LogManager.GetRepository().ResetConfiguration();
            }
        }
    }

    public class ValueChangerTests
    {
        /// <summary>
        /// Seven's label "7" is the number ToInt reads, and NoLabel has no label to read.
        /// </summary>
        enum Sample { [EnumLabel("7")] Seven, NoLabel }

        [Fact]
        public void ConvertsStringsNumbersAndEnums()
        {
            Assert.Equal(12, "12".ToInt());
            Assert.Equal(0, "x".ToIntOrZero());
            Assert.Null("x".ToIntOrNull());
            Assert.Equal(new DateTime(2026, 12, 10), "20261210".ToDateTime("yyyyMMdd"));
            Assert.True("TRUE".ToBool());
            Assert.Null("maybe".ToBoolOrNull());
            Assert.False("0".ToBoolOrNull());
            // 失敗・値なしは null、空の数値は範囲の判定を通る
            Assert.Null(((string)null).ToBoolOrNull());
            Assert.Null("x".ToIntOrNullExceptZero());
            // A null string counts as no value and passes the range and digit checks.
            Assert.Equal(eCheckDecimalStringResult.Valid, ((string)null).CheckDecimalString(0m, 10m, 2, 2));
            // 負の値の符号は整数部の桁数に数えない
            Assert.Equal(eCheckDecimalStringResult.Valid, "-12.5".CheckDecimalString(-99m, 99m, 2, 2));
            // 列挙の数値はラベルから読む
            Assert.Equal(7, Sample.Seven.ToInt());
            Assert.Equal(0, Sample.NoLabel.ToIntOrZero());
            Assert.Throws<ValueChangerException>(() => "x".ToInt());
        }

        [Fact]
        public void RoundsHalfAwayFromZeroAndCutsTowardZero()
        {
            // Rounding is half away from zero, so 2.345 becomes 2.35 and -2.345 becomes "-2.35".
            // Cutting goes toward zero, so -2.345 becomes -2.34.
            Assert.Equal(2.35m, 2.345m.ToRound(2));
            Assert.Equal("-2.35", (-2.345m).ToRoundString(2));
            Assert.Equal(-2.34m, (-2.345m).ToRoundDown(2));
            // 小数点以下0桁で切り捨てて0になれば、その桁の最小値1を返す
            Assert.Equal(new[] { 1.0, 1.0 }, new[] { (double)0.5m.ToRoundDownMin(0), 0.5.ToRoundDownMin(0) });
            // The third argument compares the doubles to 10 decimal places. 2.5 rounded to 0
            // places gives "3", not the even-rounded "2".
            Assert.Equal(2.5, 2.45.ToRound(1), 10);
            Assert.Equal("3", 2.5.ToRoundString(0));
            // その桁ちょうどの値は切り捨て・切り上げても変わらない (0.29*100 は 28.999…、1.1*100 は 110.000…1)
            Assert.Equal(new[] { 0.29, -0.29, 1.1, -1.1 }, new[] { 0.29.ToRoundDown(2), (-0.29).ToRoundDown(2), 1.1.ToRoundUp(2), (-1.1).ToRoundUp(2) });
            // These calls go by full name so the same cases are checked against the SysCond
            // DoubleExtensions copy, not the ValueChanger extension picked up by the using.
            Assert.Equal(new[] { 0.29, 1.1 }, new[] { SupportWareII.SysCond.Extentions.DoubleExtensions.ToRoundDown(0.29, 2), SupportWareII.SysCond.Extentions.DoubleExtensions.ToRoundUp(1.1, 2) });
        }

        [Fact]
        public void EscapesSqlAndTurnsHtmlIntoText()
        {
            // Each single quote is doubled and the whole value is quoted, and null becomes an
            // empty quoted string.
            Assert.Equal("'O''Neil'", "O'Neil".EscapeForSingleN());
            Assert.Equal("''", ((string)null).EscapeForSingleN());
            Assert.Equal(new[] { "'ab%'", "'%ab'" }, new[] { "ab".EscapeForPrefMatch(), "ab".EscapeForBackMatch() });
            // エスケープ文字 | 自体もエスケープし、後ろの % をワイルドカードに戻さない
            Assert.Equal("'a|||%%' ESCAPE '|' ", "a|%".EscapeForPrefMatch());
            // SQL の日付・数値はスレッドのカルチャの区切り文字によらない
            var oCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // fi-FI uses a comma as its decimal separator, so any culture-dependent formatting
                // would show up here.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fi-FI");
                Assert.Equal("'2026/12/10 08:05:00'", ((DateTime?)new DateTime(2026, 12, 10, 8, 5, 0)).ChangeDateToString());
                Assert.Equal("1.5", 1.5m.CheckNullNum());
                // 数値の桁数の判定は、値を読んだカルチャの小数点で整数部と小数部を分ける
                Assert.Equal(eCheckDecimalStringResult.Valid, "12,5".CheckDecimalString(0m, 99m, 2, 2));
            }
            finally
            {
                // The original culture is restored even when an assertion fails, because the
                // thread culture would otherwise leak into later tests.
                System.Threading.Thread.CurrentThread.CurrentCulture = oCulture;
            }
            // Tags are removed and &nbsp; leaves nothing between "a" and "b". Unbalanced markup
            // such as an unclosed <p> throws ValueChangerException.
            Assert.Equal("ab", "<p>a&nbsp;<b>b</b></p>".HtmlToText());
            Assert.Throws<ValueChangerException>(() => "<p>a".HtmlToText());
        }
    }
}
