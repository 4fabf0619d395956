/*
 * Base for language resource lookup from a database file named Language plus a provider extension,
 * in the Lang folder next to the assembly. Each GetString opens a new connection and reads one
 * Message from ResTable by LangId, message type and key. The list of available language IDs is
 * read once and cached for IsUseLanguage. Derived classes supply only the provider-specific
 * connection, command and parameter objects, so everything else is shared by every database back
 * end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using Brasanor.Zalvinia.Log;

namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// 言語リソース管理クラス(DB版)の基底クラス
    /// </summary>
    /// <remarks>
    /// DB ファイルは Lang フォルダの "Language" + 拡張子。
    /// テーブル ResTable (LangId, MessageType, ResKey, Message) から言語 ID とキーで引く。
    /// </remarks>
    public abstract class AbstractResManagerDb : IResource
    {
        #region 定数
        /// <summary>リソースが存在しない場合置き換え文字</summary>
        private const string STRASTER = "**";
        /// <summary>DBファイル名(拡張子なし)</summary>
        private const string DB_FILE_NAME = "Language";
        /// <summary>メッセージ取得 SQL</summary>
        private const string SQL_SELECT = "SELECT Message FROM ResTable WHERE LangId = {0} AND MessageType = '{1}' AND ResKey = @key";
        /// <summary>言語一覧取得 SQL</summary>
        private const string SQL_LANGUAGES = "SELECT DISTINCT LangId FROM ResTable";
        #endregion

        /// <summary>ログ出力Manager</summary>
        static readonly ZalviniaLogger moZalviniaLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>リソースの種類</summary>
        private readonly E_LanguageResource meResource;

        /// <summary>DB に存在する言語 ID (読み込み前は null)</summary>
        private List<E_LanguageId> moLanguages;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="eResource">リソースの種類</param>
        protected AbstractResManagerDb(E_LanguageResource eResource)
        {
            meResource = eResource;
            // Starts with the operating system's language. Callers can change LangId afterwards.
            LangId = ResManagerUtil.OperationSystem_LangId;
        }

        /// <summary>言語ID</summary>
        public E_LanguageId LangId { get; set; }

        #region 派生クラスで実装
        /// <summary>
        /// Derived classes return provider objects. The base class disposes the connection and the
        /// command, and opens the connection itself.
        /// </summary>
        protected abstract IDbConnection CreateConnection(E_LanguageResource eResource);

        protected abstract IDbCommand CreateDbCommand(string sCommandSQL, IDbConnection oConnection);

        protected abstract DbParameter CreateDbParameter();
        #endregion

        /// <summary>
        /// DB接続文字を作成する
        /// </summary>
        /// <param name="sExtension">DBファイルの拡張子</param>
        /// <param name="sConnectInfo">接続文字のDB情報</param>
        /// <returns>接続文字列</returns>
        protected string CreateConnectionString(string sExtension, string sConnectInfo)
        {
            // sConnectInfo is put directly in front of the path, so it must end with whatever the
            // provider expects just before the file name.
            return sConnectInfo + GetDbFilePath(sExtension);
        }

        /// <summary>
        /// DBファイルのパス
        /// </summary>
        protected static string GetDbFilePath(string sExtension)
        {
            // For the extension ".db" this gives <assembly folder>/Lang/Language.db.
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Lang", DB_FILE_NAME + sExtension);
        }

        /// <summary>
        /// 指定したリソースキーのメッセージを取得する。
        /// </summary>
        public string GetString(string sResKey, E_InfoId eDBInfoId)
        {
            try
            {
                using (var oConnection = CreateConnection(meResource))
                {
                    oConnection.Open();
                    // Any E_InfoId other than E_Message reads the Error rows.
                    string sType = eDBInfoId == E_InfoId.E_Message ? "Message" : "Error";
                    // LangId goes into the SQL as its integer value and the type is one of two
                    // fixed words. Only the key is passed as a parameter.
                    using (var oCommand = CreateDbCommand(string.Format(SQL_SELECT, (int)LangId, sType), oConnection))
                    {
                        var oParameter = CreateDbParameter();
                        oParameter.Value = sResKey;
                        oCommand.Parameters.Add(oParameter);
                        object oResult = oCommand.ExecuteScalar();
                        // A missing row or a NULL Message returns null, not the "**" marker.
                        return oResult == null || oResult is DBNull ? null : oResult.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                moZalviniaLog.Debug("GetString", ex);
                // Any failure, such as a missing file, returns a marker: key "Title" becomes
                // "**[E_DBError]Title**".
                return STRASTER + "[" + E_ErrorId.E_DBError + "]" + sResKey + STRASTER;
            }
        }

        /// <summary>
        /// DB に存在する言語のリストを作成する
        /// </summary>
        public List<E_LanguageId> InitAvailableLang()
        {
            var oList = new List<E_LanguageId>();
            try
            {
                using (var oConnection = CreateConnection(meResource))
                {
                    oConnection.Open();
                    using (var oCommand = CreateDbCommand(SQL_LANGUAGES, oConnection))
                    using (var oReader = oCommand.ExecuteReader())
                    {
                        while (oReader.Read())
                        {
                            // The column value is converted to int and then cast, so IDs not
                            // defined in E_LanguageId are still kept.
                            oList.Add((E_LanguageId)Convert.ToInt32(oReader[0]));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                moZalviniaLog.Debug("InitAvailableLang", ex);
                // 読めなかった一覧は覚えず、次の IsUseLanguage で読み直す
                return oList;
            }
            oList.Sort();
            // The list is cached only after a successful read.
            moLanguages = oList;
            // Returns a copy, so callers cannot change the cached list.
            return new List<E_LanguageId>(oList);
        }

        /// <summary>
        /// 言語IDに対応するリソースが存在するか
        /// </summary>
        public bool IsUseLanguage(E_LanguageId eLangId)
        {
            // The list is read on the first call.
            if (moLanguages == null)
            {
                InitAvailableLang();
            }
            return moLanguages.Contains(eLangId);
        }
    }
}
