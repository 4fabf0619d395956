/*
 * Serves messages from per-language XML files in a "Lang" folder next to the executing assembly.
 * On creation it takes the OS language from ResManagerUtil and reads that file into a
 * DataSetErrorMessage table, and setting LangId to a different value reads another. GetString
 * builds a row filter on MessageType and ResKey and runs it against the loaded table. Lookups that
 * fail give a marker string of the form "**[E_Init]key**" or "**[E_DBError]key**"; a key with no
 * match, or more than one, gives null. Availability is found by checking whether each language's
 * fixed file name exists.
 */
using System;
using System.IO;
using System.Reflection;
using Brasanor.Zalvinia.Log;
using System.Collections.Generic;
using System.Data;

namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// 言語リソース管理クラス(ファイル版)
    /// </summary>
    public class ResManagerFile : IResource
    {
        #region 定数
        /// <summary>
        /// リソースファイル存在しない場合置き換え文字
        /// </summary>
        private const string STRASTER = "**";
        /// <summary>
        /// 日本語リソースファイル
        /// </summary>
        private const string FILE_JAPANESE = "Jp.xml";
        /// <summary>
        /// 英語リソースファイル
        /// </summary>
        private const string FILE_ENGLISH = "En.xml";
        /// <summary>
        /// ドイツ語リソースファイル
        /// </summary>
        private const string FILE_GERMAN = "De.xml";
        /// <summary>
        /// フランス語リソースファイル
        /// </summary>
        private const string FILE_FRENCH = "Fr.xml";
        /// <summary>
        /// イタリア語リソースファイル
        /// </summary>
        private const string FILE_ITALY = "It.xml";
        /// <summary>
        /// スペイン語リソースファイル
        /// </summary>
        private const string FILE_SPAIN = "es.xml";
        /// <summary>
        /// 韓国語リソースファイル
        /// </summary>
        private const string FILE_KOREAN = "Kr.xml";
        /// <summary>
        /// 中国語リソースファイル
        /// </summary>
        private const string FILE_CHINESE = "Cn.xml";
        /// <summary>
        /// 繁体字リソースファイル
        /// </summary>
        private const string FILE_TRADITIONAL_CHINESE = "CnTw.xml";
        /// <summary>
        /// タイ語リソースファイル
        /// </summary>
        private const string FILE_THAI = "Th.xml";
        /// <summary>
        /// マレー語リソースファイル
        /// </summary>
        private const string FILE_MALAY = "Ms.xml";
        /// <summary>
        /// ベトナム語リソースファイル
        /// </summary>
        private const string FILE_VIETNAMESE = "Vi.xml";
        /// <summary>
        /// インドネシア語リソースファイル
        /// </summary>
        private const string FILE_INDONESIAN = "Id.xml";
        /// <summary>
        /// チェコ語リソースファイル
        /// </summary>
        private const string FILE_CZECH = "Cs.xml";
        /// <summary>
        /// ポーランド語リソースファイル
        /// </summary>
        private const string FILE_POLISH = "Pl.xml";
        /// <summary>
        /// ハンガリー語リソースファイル
        /// </summary>
        private const string FILE_HUNGARIAN = "Hu.xml";
        /// <summary>
        /// トルコ語リソースファイル
        /// </summary>
        private const string FILE_TURKISH = "Tr.xml";
        /// <summary>
        /// スウェーデン語リソースファイル
        /// </summary>
        private const string FILE_SWEDISH = "Sv.xml";
        /// <summary>
        /// オランダ語リソースファイル
        /// </summary>
        private const string FILE_DUTCH = "Nl.xml";
        /// <summary>
        /// ポルトガル語リソースファイル
        /// </summary>
        private const string FILE_PORTUGUESE = "Pt.xml";

        #endregion

        #region static member/*{{{*/
        /// <summary>ログ出力Manager</summary>
        static readonly ZalviniaLogger moZalviniaLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>言語リソースが置いてあるフォルダのパス</summary>
        private static string msResourceFolderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Lang") + Path.DirectorySeparatorChar;
        #endregion/*}}}*/

        /// <summary>言語ID</summary>
        private E_LanguageId meLangID;

        /// <summary>言語DataTable</summary>
        private DataSetErrorMessage moLangDataTable;

        /// <summary>初期化が完了した場合のみTrue</summary>
        public bool mtInit;

        /// <summary>
        /// Any exception, such as a missing or malformed file, is swallowed here and leaves mtInit
        /// false; every later lookup then returns "**[E_Init]key**" until LangId is set to a
        /// different value and that file loads.
        /// </summary>
        internal ResManagerFile()
        {
            try
            {
                // Each construction queries the OS through WMI once.
                meLangID = ResManagerUtil.OperationSystem_LangId;

                // If this throws, moLangDataTable already holds a new, empty table, so later row
                // counts read zero.
                GetDataTable(meLangID);

                // Reached only when the file loaded without an exception.
                this.mtInit = true;
            }
            catch{}
        }

        /// <summary>
        /// 言語ID
        /// </summary>
        public E_LanguageId LangId { get { return this.meLangID; } 
            set
            {
                // Setting the same ID again does not reload, so a table that failed to load for
                // the current ID stays unloaded.
                if (this.meLangID != value)
                {
                    this.meLangID = value;
                    
                    // meLangID is already updated before this runs; if the read throws, the
                    // exception goes to the caller, and the table left behind is the fresh empty
                    // one.
                    this.GetDataTable(meLangID);

                    // Sets the flag after a successful load, so it can recover from a failed
                    // constructor.
                    this.mtInit = true;
                }
            }
        }

        /// <summary>
        /// 指定したリソースキーのメッセージを取得する。
        /// </summary>
        public string GetString(string sResKey, E_InfoId eDBInfoId)
        {
            // Any value other than E_Message, not only E_ErrMessage, searches the rows marked
            // 'Error'.
            if (eDBInfoId == E_InfoId.E_Message)
            {
                // Example: key "Res_English" gives the filter MessageType='Message' AND
                // ResKey='Res_English'.
                return GetStringFile(sResKey, "MessageType='Message' AND ResKey='" + EscapeFilterValue(sResKey) + "'"); 
            }
            else
            {
                return GetStringFile(sResKey, "MessageType='Error' AND ResKey='" + EscapeFilterValue(sResKey) + "'"); 
            }
        }

        /// <summary>
        /// 抽出条件の文字列リテラル用に単一引用符をエスケープする
        /// </summary>
        /// <param name="sValue">値</param>
        /// <returns>エスケープ済みの値</returns>
        private static string EscapeFilterValue(string sValue)
        {
            // Doubling quotes keeps the literal closed in DataTable filter syntax, e.g. it's
            // becomes it''s; a null key is left null and adds nothing to the filter.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 指定したリソースキーのメッセージを取得する。
        /// </summary>
        /// <param name="sResKey">リソースキー</param>
        /// <param name="sDataTableCommand">取得用コマンド</param>
        /// <returns>対象のメッセージ文字列</returns>
        private string GetStringFile(string sResKey, string sDataTableCommand)
        {
            DataRow[] oWorkDataRows = null;

            try
            {
                // Not loaded: answer with the init marker rather than query a table that may be
                // empty.
                if (this.mtInit == false)
                {
                    return FileErrorString(sResKey, E_ErrorId.E_Init);
                }

                // An empty table, for example after a failed read left the fresh table in place,
                // is treated the same as not initialised.
                if (this.moLangDataTable.ResTable.Rows.Count == 0)
                {
                    return FileErrorString(sResKey, E_ErrorId.E_Init);
                }
                              
         
                
                // DataTable.Select evaluates the filter in memory; a bad expression or a missing
                // column throws and ends in the E_DBError marker.
                oWorkDataRows = this.moLangDataTable.ResTable.Select(sDataTableCommand);

               
                // Both a missing key and a key found more than once take this branch.
                if (oWorkDataRows.Length != 1) 
                {   
                    // Null rather than a marker, so callers must handle null for unknown keys.
                    return null;
                }

                // A DBNull Message value turns into an empty string through ToString.
                return oWorkDataRows[0]["Message"].ToString();

            }
            catch
            {
                // Catches every exception from the steps above, including a null table, and turns
                // it into a marker string instead of throwing.
                return FileErrorString(sResKey, E_ErrorId.E_DBError);
            }

        }

        /// <summary>
        /// エラーメッセージの文字列を返す
        /// </summary>
        /// <returns>返信メッセージ</returns>
        private string FileErrorString(string sResKey, E_ErrorId eErrorId)
        {
            // The enum is concatenated by name, e.g. ("Res_Spain", E_DBError) gives
            // "**[E_DBError]Res_Spain**".
            return STRASTER + "[" + eErrorId + "]" + sResKey + STRASTER;
        }

        /// <summary>
        /// 言語ごとのファイルをDataTableで取得
        /// </summary>
        private void GetDataTable(E_LanguageId LangID)
        {
            // A new table each time, so rows from the previous language never mix with the new
            // one.
            moLangDataTable = new DataSetErrorMessage();
            // ReadXml reads the file's rows into ResTable and throws if the file is missing or
            // unreadable.
            moLangDataTable.ResTable.ReadXml(GetFilePass(this.meLangID));
        }

        /// <summary>
        /// Xmlファイルのパスを取得
        /// </summary>
        private static string GetFilePass(E_LanguageId LangID)
        {
            var sLangFileNme = "";

            // Each language has one fixed file name; the code does not scan the folder.
            switch (LangID)
            {
                case E_LanguageId.E_Lang_Japanese:
                    sLangFileNme = FILE_JAPANESE;
                    break;
                case E_LanguageId.E_Lang_English:
                    sLangFileNme = FILE_ENGLISH;
                    break;
                case E_LanguageId.E_Lang_German:
                    sLangFileNme = FILE_GERMAN;
                    break;
                case E_LanguageId.E_Lang_French:
                    sLangFileNme = FILE_FRENCH;
                    break;
                case E_LanguageId.E_Lang_Italy:
                    sLangFileNme = FILE_ITALY;
                    break;
                case E_LanguageId.E_Lang_Spain:
                    sLangFileNme = FILE_SPAIN;
                    break;
                case E_LanguageId.E_Lang_Chinese:
                    sLangFileNme = FILE_CHINESE;
                    break;
                case E_LanguageId.E_Lang_Korean:
                    sLangFileNme = FILE_KOREAN;
                    break;
                case E_LanguageId.E_Lang_Traditional_Chinese:
                    sLangFileNme = FILE_TRADITIONAL_CHINESE;
                    break;
                case E_LanguageId.E_Lang_Thai:
                    sLangFileNme = FILE_THAI;
                    break;
                case E_LanguageId.E_Lang_Malay:
                    sLangFileNme = FILE_MALAY;
                    break;
                case E_LanguageId.E_Lang_Vietnamese:
                    sLangFileNme = FILE_VIETNAMESE;
                    break;
                case E_LanguageId.E_Lang_Indonesian:
                    sLangFileNme = FILE_INDONESIAN;
                    break;
                case E_LanguageId.E_Lang_Czech:
                    sLangFileNme = FILE_CZECH;
                    break;
                case E_LanguageId.E_Lang_Polish:
                    sLangFileNme = FILE_POLISH;
                    break;
                case E_LanguageId.E_Lang_Hungarian:
                    sLangFileNme = FILE_HUNGARIAN;
                    break;
                case E_LanguageId.E_Lang_Turkish:
                    sLangFileNme = FILE_TURKISH;
                    break;
                case E_LanguageId.E_Lang_Swedish:
                    sLangFileNme = FILE_SWEDISH;
                    break;
                case E_LanguageId.E_Lang_Dutch:
                    sLangFileNme = FILE_DUTCH;
                    break;
                case E_LanguageId.E_Lang_Portuguese:
                    sLangFileNme = FILE_PORTUGUESE;
                    break;
            }

            // msResourceFolderPath already ends in a separator, so plain concatenation gives e.g.
            // "<assembly dir>\Lang\En.xml" for English.
            return msResourceFolderPath + sLangFileNme;
        }

        /// <summary>
        /// 言語IDに対応するリソースファイルが存在するか
        /// </summary>
        /// <param name="eLangId">言語ID</param>
        /// <returns>存在する場合 true</returns>
        public bool IsUseLanguage(E_LanguageId eLangId)
        {
            // Checks only that the file exists; its contents are not read or validated here.
            return File.Exists(GetFilePass(eLangId));
        }

        /// <summary>
        /// フォルダにある拡張子が "xml" のファイル名から有効な言語リソースを判断してリストを作成する
        /// </summary>
        /// <returns>利用可能な言語IDのリスト</returns>
        public List<E_LanguageId> InitAvailableLang()
        {
            // The languages are checked in enum declaration order, so the list keeps that order
            // and holds each language at most once.
            List<E_LanguageId> eLanguageList = new List<E_LanguageId>();

            if (IsUseLanguage(E_LanguageId.E_Lang_Japanese))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Japanese);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_English))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_English);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_German))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_German);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_French))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_French);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Italy))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Italy);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Spain))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Spain);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Chinese))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Chinese);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Korean))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Korean);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Traditional_Chinese))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Traditional_Chinese);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Thai))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Thai);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Malay))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Malay);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Vietnamese))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Vietnamese);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Indonesian))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Indonesian);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Czech))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Czech);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Polish))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Polish);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Hungarian))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Hungarian);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Turkish))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Turkish);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Swedish))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Swedish);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Dutch))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Dutch);
            }
            if (IsUseLanguage(E_LanguageId.E_Lang_Portuguese))
            {
                eLanguageList.Add(E_LanguageId.E_Lang_Portuguese);
            }

            // If no file is found, the list is empty rather than null.
            return eLanguageList;
        }

    }
}
