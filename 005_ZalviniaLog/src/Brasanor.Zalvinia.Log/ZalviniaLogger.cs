/*
 * Wraps a log4net logger for one type and offers each level in up to three forms: plain text for
 * Debug, an ID with optional text for Info through Fatal, and an ILogMsg object handed straight to
 * log4net. The ID form looks up display text through a static delegate that every instance shares,
 * and builds the string only when the level is enabled. The internal Default_ methods serve
 * LogManager. They read the calling method from the stack at a given depth and put the current
 * Membership user name in front of the message, looking the user up only when configuration shows
 * Membership is in use. Whether the default Membership provider has a connectionUsername parameter
 * is checked once and kept in static fields.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Text;

using log4net;
using System.Configuration;
using System.Web.Configuration;
using System.Web.Security;

namespace Brasanor.Zalvinia.Log
{
    /// <summary>
    /// log4netのラッパー用クラス
    /// </summary>
    public class ZalviniaLogger
    {
        /// <summary>
        /// Maps an ID to the text written after it in ID-based messages.
        /// </summary>
        public delegate string MakeLogMessageFunction(string sResKey);
        /// <summary>
        /// This is static, so replacing it through ChangeLogIdToMessage affects every logger
        /// instance. NoChange returns an empty string, so until it is replaced only the bracketed
        /// ID appears.
        /// </summary>
        private static MakeLogMessageFunction moLogIdToMessage = NoChange;
        /// <summary>
        /// IdからメッセージID表示用メソッドの変更
        /// </summary>
        /// <param name="oFunc"></param>
        public static void ChangeLogIdToMessage(MakeLogMessageFunction oFunc)
        {
            moLogIdToMessage = oFunc;
        }
        private static string NoChange(string sResKey) { return ""; }


        // ログ出力インスタンス
        private readonly ILog moLogger;

        /// <summary>
        /// Internal, so code outside this assembly gets instances through GetLogger.
        /// </summary>
        internal ZalviniaLogger(Type oType)
        {
            // The log4net logger is named after the type, so the levels and appenders configured
            // for that name decide what is written.
            this.moLogger = log4net.LogManager.GetLogger(oType);
        }

        /// <summary>
        /// ログ出力インスタンスを取得する
        /// </summary>
        public static ZalviniaLogger GetLogger(Type oType)
        {
            // Each call builds a new wrapper and no instance is cached here.
            return new ZalviniaLogger(oType);
        }

        // メッセージ変換
        private static string MakeMessage(string sId, string sMessage)
        {
            // The delegate is called even when sMessage is empty, so its text always follows the
            // ID.
            string sCalc = moLogIdToMessage(sId);
            if (string.IsNullOrEmpty(sMessage))
            {
                // With ID "A1" and the default delegate, the result is "[A1] " with a trailing
                // space.
                return "[" + sId + "] " + sCalc;
            }
            else
            {
                // The message goes on its own line, so ID "A1", delegate text "T" and message "m"
                // give "[A1] T\nm".
                return "[" + sId + "] " + sCalc + "\n" + sMessage;
            }
        }

        /// <summary>
        /// Debugレベルのログを出力します。（直接使用禁止）
        /// </summary>
        /// <param name="sMessage">ログ出力メッセージ</param>
        /// <param name="oException">例外オブジェクト</param>
        [Obsolete("デバッグ用 出荷時には、このワーニングが出ないように使用箇所を削除すること", false)]
        public void DebugObsolete(string sMessage, Exception oException = null)
        {
            // No level check is made here before the call, unlike the ID-based forms.
            moLogger.Debug(sMessage, oException);
        }
        /// <summary>
        /// Debugレベルのログを出力します。（直接使用禁止）
        /// </summary>
        /// <param name="oLogMsg">ログ出力メッセージ</param>
        /// <param name="oException">例外オブジェクト</param>
        [Obsolete("デバッグ用 出荷時には、このワーニングが出ないように使用箇所を削除すること", false)]
        public void DebugObsolete(ILogMsg oLogMsg, Exception oException = null)
        {
            moLogger.Debug(oLogMsg, oException);
        }
        /// <summary>
        /// Debugレベルのログを出力します。
        /// </summary>
        /// <param name="sMessage">ログ出力メッセージ</param>
        public void Debug(string sMessage)
        {
            // The text goes out unchanged, with no ID formatting or delegate lookup.
            moLogger.Debug(sMessage, null);
        }
        /// <summary>
        /// Debugレベルのログを出力します。
        /// </summary>
        /// <param name="oException">例外オブジェクト</param>
        public void Debug(Exception oException)
        {
            // The message is null, so the exception alone carries the content.
            moLogger.Debug(null, oException);
        }
        /// <summary>
        /// Debugレベルのログを出力します。
        /// </summary>
        /// <param name="sMessage">ログ出力メッセージ</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Debug(string sMessage, Exception oException)
        {
            moLogger.Debug(sMessage, oException);
        }
        /// <summary>
        /// Debugレベルのログを出力します。
        /// </summary>
        /// <param name="oLogMsg">ログ出力メッセージ</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Debug(ILogMsg oLogMsg, Exception oException = null)
        {
            // The object goes to log4net as it is. ILogMsg declares ToString to give the combined
            // text.
            moLogger.Debug(oLogMsg, oException);
        }

        /// <summary>
        /// Infoレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        public void Info(string sId)
        {
            // Every shorter overload leads into the three-argument form, with null for each
            // missing part.
            Info(sId, null, null);
        }
        /// <summary>
        /// Infoレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        /// <param name="sMessage">メッセージ</param>
        public void Info(string sId, string sMessage)
        {
            Info(sId, sMessage, null);
        }
        /// <summary>
        /// Infoレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Info(string sId, Exception oException)
        {
            Info(sId, null, oException);
        }
        /// <summary>
        /// Infoレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        /// <param name="sMessage">メッセージ</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Info(string sId, string sMessage, Exception oException)
        {
            // Checking the level first means the delegate is not called and no string is built
            // when Info is off.
            if (moLogger.IsInfoEnabled)
            {
                moLogger.Info(MakeMessage(sId, sMessage), oException);
            }
        }
        /// <summary>
        /// Infoレベルのログを出力します。
        /// </summary>
        /// <param name="oLogMsg">ログ出力メッセージ</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Info(ILogMsg oLogMsg, Exception oException = null)
        {
            // No ID formatting here, so the object's own text is used.
            moLogger.Info(oLogMsg, oException);
        }
        /// <summary>
        /// Warnレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        public void Warn(string sId)
        {
            Warn(sId, null, null);
        }
        /// <summary>
        /// Warnレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        /// <param name="sMessage">メッセージ</param>
        public void Warn(string sId, string sMessage)
        {
            Warn(sId, sMessage, null);
        }
        /// <summary>
        /// Warnレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Warn(string sId, Exception oException)
        {
            Warn(sId, null, oException);
        }
        /// <summary>
        /// Warnレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        /// <param name="sMessage">メッセージ</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Warn(string sId, string sMessage, Exception oException)
        {
            // Follows the same pattern as Info: the message is built only when Warn is enabled.
            if (moLogger.IsWarnEnabled)
            {
                moLogger.Warn(MakeMessage(sId, sMessage), oException);
            }
        }
        /// <summary>
        /// Warnレベルのログを出力します。
        /// </summary>
        /// <param name="oLogMsg">ログ出力メッセージ</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Warn(ILogMsg oLogMsg, Exception oException = null)
        {
            moLogger.Warn(oLogMsg, oException);
        }

        /// <summary>
        /// Errorレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        public void Error(string sId)
        {
            Error(sId, null, null);
        }
        /// <summary>
        /// Errorレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        /// <param name="sMessage">メッセージ</param>
        public void Error(string sId, string sMessage)
        {
            Error(sId, sMessage, null);
        }
        /// <summary>
        /// Errorレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Error(string sId, Exception oException)
        {
            Error(sId, null, oException);
        }
        /// <summary>
        /// Errorレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        /// <param name="sMessage">メッセージ</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Error(string sId, string sMessage, Exception oException)
        {
            // The message is built only when Error is enabled.
            if (moLogger.IsErrorEnabled)
            {
                moLogger.Error(MakeMessage(sId, sMessage), oException);
            }
        }
        /// <summary>
        /// Errorレベルのログを出力します。
        /// </summary>
        /// <param name="oLogMsg">ログ出力メッセージ</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Error(ILogMsg oLogMsg, Exception oException = null)
        {
            moLogger.Error(oLogMsg, oException);
        }

        /// <summary>
        /// Fatalレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        public void Fatal(string sId)
        {
            Fatal(sId, null, null);
        }
        /// <summary>
        /// Fatalレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        /// <param name="sMessage">メッセージ</param>
        public void Fatal(string sId, string sMessage)
        {
            Fatal(sId, sMessage, null);
        }
        /// <summary>
        /// Fatalレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Fatal(string sId, Exception oException)
        {
            Fatal(sId, null, oException);
        }
        /// <summary>
        /// Fatalレベルのログを出力します。
        /// </summary>
        /// <param name="sId">ID</param>
        /// <param name="sMessage">メッセージ</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Fatal(string sId, string sMessage, Exception oException)
        {
            // The message is built only when Fatal is enabled.
            if (moLogger.IsFatalEnabled)
            {
                moLogger.Fatal(MakeMessage(sId, sMessage), oException);
            }
        }
        /// <summary>
        /// Fatalレベルのログを出力します。
        /// </summary>
        /// <param name="oLogMsg">ログ出力メッセージ</param>
        /// <param name="oException">例外オブジェクト</param>
        public void Fatal(ILogMsg oLogMsg, Exception oException = null)
        {
            moLogger.Fatal(oLogMsg, oException);
        }

        /// <summary>
        /// スタックトレースを検索し、呼出元のメソッド名をログに出力する(デバッグ用)
        /// </summary>
        [Obsolete("デバッグ用 出荷時には、このワーニングが出ないように呼出元を削除すること(多量のログが出るため)", false)]
        public void StackTrace(string sMessage)
        {
            // The stack is walked only when Debug is enabled.
            if (moLogger.IsDebugEnabled)
            {
                StringBuilder oBuf = new StringBuilder();
                oBuf.AppendLine(sMessage);
                oBuf.AppendLine("StackTrace");

                StackTrace oStack = new StackTrace();
                // Frame 0 is this method, so the listing starts at 1 with the direct caller.
                for (int iCurFrame = 1; iCurFrame < oStack.FrameCount; iCurFrame++)
                {
                    MethodBase oTarget = oStack.GetFrame(iCurFrame).GetMethod();
                    // The index is padded to three digits, so frame 7 shows as "[007]".
                    oBuf.AppendLine("[" + iCurFrame.ToString("000") + "]" + oTarget.DeclaringType.FullName + "." + oTarget.Name);
                }

                // Written through Debug(string) on this instance's log4net logger.
                Debug(oBuf.ToString());
            }
        }

        /// <summary>
        /// LogBaseから呼び出し可能なメソッド
        /// </summary>
        internal void Default_Debug(string sMessage, int iSkip)
        {
            // This goes through Debug(string), while Default_Info and Default_Error call log4net
            // directly. None of the three uses MakeMessage or the ID delegate.
            this.Debug(CreateLogMessage(GetCallerMethod(iSkip).Name, sMessage));
        }

        /// <summary>
        /// LogBaseから呼び出し可能なメソッド
        /// </summary>
        internal void Default_Info(string sMessage, int iSkip)
        {
            // There is no IsInfoEnabled check, so the caller and user name are looked up even when
            // Info output is off.
            this.moLogger.Info(CreateLogMessage(GetCallerMethod(iSkip).Name, sMessage), null);
        }

        /// <summary>
        /// LogBaseから呼び出し可能なメソッド
        /// </summary>
        internal void Default_Error(string sMessage, Exception oException, int iSkip)
        {
            this.moLogger.Error(CreateLogMessage(GetCallerMethod(iSkip).Name, sMessage), oException);
        }

        /// <summary>
        /// 呼出元のメソッドのMethodBaseオブジェクトを返す
        /// </summary>
        /// <param name="iSkip">スタックを跳ね上げる場合、iSkip > 0 で指定する。</param>
        /// <remarks>
        /// メソッド名からはSkpを考慮しない。スタックを跳ね上げるだけ
        /// よって、Skipで実行した結果と異なるメソッド名を表示させたい場合は、呼ぶ箇所で工夫する必要がある。
        /// また、メソッド名からは ::_グループ番号が削られてしまう。
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MethodBase GetCallerMethod(int iSkip)
        {
            // Depth is counted from this method's own frame, where 0 is GetCallerMethod and 1 is
            // its caller. From LogManager.Debug(string) the depth is 1 + 3 = 4, passing
            // Default_Debug, Debug(string, int) and Debug(string) to reach the user's method.
            // NoInlining keeps this method as a frame of its own so the count holds.
            return new StackFrame(iSkip).GetMethod();
        }

        /// <summary>
        /// ログ出力メッセージを生成します。
        /// </summary>
        /// <param name="sFunctionName">メソッド名</param>
        /// <param name="sMessage">メッセージ</param>
        /// <returns>ログ出力用メッセージ</returns>
        private string CreateLogMessage(string sFunctionName, string sMessage)
        {
            string sUserName = string.Empty;

            // webアプリの場合とWinFormsの場合の両方に対応
            try
            {
                // Any exception raised while reading configuration or the Membership user is
                // caught here and leaves the name empty. This covers processes that have no web
                // configuration.
                sUserName = this.GetUserName();
            }
            catch (Exception)
            {
                // この場合はwebアプリではないのでユーザ名なし
            }
            // With no user, caller Save and the message "done", the result is "[] (::Save())
            // done".
            return string.Format("[{0}] (::{1}()) {2}", sUserName, sFunctionName, sMessage);
        }

        /// <summary>
        /// ユーザ名を取得します。
        /// </summary>
        /// <returns></returns>
        private string GetUserName()
        {
            // ログ出力でHttpContext.Current.User.Forms.Auth.UserNameを使わない理由
            // 
            // ・ログ出力のインスタンスを共有クラスに閉じ込めているので、毎回HttpContextを生成しくる。
            // ・ログ出力は動作確認時に活用するが、krb5でログインすると最初の数回はUserで取れない。
            // したがって、 MembershipからUserNameを取得できるのであれば、ログを内部で出力するのが
            // どうかと思われる。この辺の理由(私見)はProviderUsernameMembershipProvider.cs にも書いた。
            string sUserName = string.Empty;
            if (this.UseMembership())
            {
                // Reached only when UseMembership returns true.
                sUserName = System.Web.Security.Membership.GetUser().UserName;
            }

            return sUserName;
        }

        /// <summary>
        /// adfs,ldap,dbの場合はtrue,krb5の場合はfalseを返却
        /// appconfigに USE_MEMBERSHIP が定義されているか確認し、bool型へのキャストに失敗した場合は、
        /// デフォルトでtrueを返却する。 おそらく、設定の誤りか、appconfigで定義し忘れた場合。"1"や"0"で定義した場合なども
        /// キャストに失敗するものとする。
        /// </summary>
        private bool UseMembership()
        {
            // appconfig.*
            string sUseMembership = string.Empty;
            // sUseMembership was just set to empty, so this branch always runs and the web
            // configuration is read first.
            if (string.IsNullOrEmpty(sUseMembership))
            {
                sUseMembership = WebConfigurationManager.AppSettings["USE_MEMBERSHIP"];
            }
            if (string.IsNullOrEmpty(sUseMembership))
            {
                // Falls back to the application settings when the web setting is missing or empty.
                sUseMembership = ConfigurationManager.AppSettings["USE_MEMBERSHIP"];
            }

            // appconfigに定義されている場合は、defaultで定義されたものに、ConnectionUserNameがある場合、それを使って内部的にProviderを判別している
            // (「defaultで定義されたProvider名」と「ZalviniaProvider.csで定義されたConnectionUserNameの値」の一致で判別しているという意)
            if (! this.ExistMembershipConnectionUsername() )
            {
                // If the default provider has no connectionUsername, Membership is not used,
                // whatever USE_MEMBERSHIP says.
                return false;   // appconfigを使用することは想定されていない場合
            }

            // ConnectionUserNameがdefaultで定義されているかいないか
            bool bUseMembership;
            // bool.TryParse accepts only "true" or "false" in any letter case. A missing value,
            // "1" or "0" fails the parse and gives true.
            if (!bool.TryParse(sUseMembership, out bUseMembership))
            {
                bUseMembership = true;
            }
            return bUseMembership;
        }

        /// <summary>
        /// Shared by all instances. It is set once the provider check has completed.
        /// </summary>
        private static bool mtCheckedMembershipConnectionUser = false;
        /// <summary>
        /// Starts as true, and only the check ever turns it to false.
        /// </summary>
        private static bool mtExistMembershipConnectionUser = true;

        /// <summary>
        /// appconfigで定義されたdefaultのProvider内に、"connectionUsername"という定義があるか調べる。
        /// (appconfigで定義されたdefaultProviderにかかわらず、TSSの最新のTAppウェブと一緒に結合した場合、
        /// ZalviniaProvider.csで定義されているのでtrueを返す。)
        /// </summary>
        private bool ExistMembershipConnectionUsername()
        {
            // Once a check has completed, its stored result is returned without reading
            // configuration again.
            if (mtCheckedMembershipConnectionUser)
            {
                return mtExistMembershipConnectionUser;
            }

            //appconfig内の"defaultProvider"で定義されたProvider名(デフォルトProvider)
            MembershipSection oSection = (MembershipSection)WebConfigurationManager.GetSection("system.web/membership");
            // The provider name under defaultProvider selects which entry of the providers list is
            // inspected.
            string sWebSectionDefaultProvider = oSection.DefaultProvider;
            // "defaultProvider"で定義されたProviderの設定を取得
            ProviderSettings oProv = oSection.Providers[sWebSectionDefaultProvider];
            // ※appconfigでConnectionUserNameが定義されていない場合は、null
            string sConnectionUserName =  oProv.Parameters["connectionUsername"];

            // A missing connectionUsername and an empty one are treated the same way, marking
            // Membership as not in use.
            if (string.IsNullOrEmpty(sConnectionUserName))
            {
                // appconfigでdefaultProviderが未定義の場合は、System.Configuration.ConnectionUserNameは定義されていないもとする。
                // (TAppウェブで使われることを想定した時、何も考慮していない自社以外のプロジェクトのappconfigに定義された
                //  defaultProviderのProviderの定義内に、たまたま、ConnectionUserNameが定義されているとは考えにくい。)
                mtExistMembershipConnectionUser = false;
            }            

            // Set only after the lookup succeeds. If reading the section or the provider throws,
            // nothing is stored and the next call tries again.
            mtCheckedMembershipConnectionUser = true;
            return mtExistMembershipConnectionUser;
        }
    }

    /// <summary>
    /// エラーログ出力用インターフェース
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Log")]
    public interface ILogMsg
    {
        /// <summary>
        /// ID
        /// </summary>
        string Id { get; set; }
        /// <summary>
        /// メッセージ
        /// </summary>
        string Message { get; set; }
        /// <summary>
        /// 結合したメッセージ
        /// </summary>
        string ToString();
    }
}
