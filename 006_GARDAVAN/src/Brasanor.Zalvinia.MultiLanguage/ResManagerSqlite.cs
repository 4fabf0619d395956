/*
 * Supplies SQLite connection, command and parameter objects to the AbstractResManagerDb base
 * class, for files with the ".sqlite" extension. The constructor hands the resource kind to the
 * base class; the overrides here do not look at it.
 */
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// 言語リソース管理クラス(SQLite版)
    /// </summary>
    public class ResManagerSqlite : AbstractResManagerDb
    {
        #region 定数
        /// <summary>
        /// DBファイルの拡張子
        /// </summary>
        private const string DB_FILE_EXTENTION = ".sqlite";

        /// <summary>
        /// DB接続文字のDB情報
        /// </summary>
        private const string DB_CONNECT_INFO_SQLITE = "Provider=System.Data.Sqlite; Version=3; Data Source=";
        #endregion

        /// <summary>
        /// Connectionオブジェクトを生成する
        /// </summary>
        /// <param name="eResource">リソースの種類</param>
        /// <returns>sqliteコネクションクラス</returns>
        protected override IDbConnection CreateConnection(E_LanguageResource eResource)
        {
            // eResource is not consulted; the extension and connection prefix are always the fixed
            // SQLite ones, handed to the base class's two-argument overload.
            return new System.Data.SQLite.SQLiteConnection(CreateConnectionString(DB_FILE_EXTENTION, DB_CONNECT_INFO_SQLITE));
        }

        /// <summary>
        /// コマンドオブジェクトを生成する
        /// </summary>
        /// <param name="sCommandSQL">SQL文</param>
        /// <param name="oConnection">コネクションクラス</param>
        /// <returns>コマンドクラス</returns>
        protected override IDbCommand CreateDbCommand(string sCommandSQL, IDbConnection oConnection)
        {
            // The as cast yields null for a connection that is not a SQLiteConnection.
            return new System.Data.SQLite.SQLiteCommand(sCommandSQL, oConnection as System.Data.SQLite.SQLiteConnection);
        }

        /// <summary>
        /// パラメータオブジェクトを生成する
        /// </summary>
        /// <returns>パラメータクラス</returns>
        protected override DbParameter CreateDbParameter()
        {
            // Each call returns a new parameter named "key" of DbType.String, with no value set.
            return new System.Data.SQLite.SQLiteParameter("key", System.Data.DbType.String);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal ResManagerSqlite(E_LanguageResource eResource) : base(eResource) { }
    }
}
