/*
 * Supplies the OLE DB pieces for the Access (.mdb, .accdb) and SQL Server Compact (.sdf) resource
 * kinds to the AbstractResManagerDb base class. The constructor passes the resource kind to the
 * base class, and the overrides create the connection, command and parameter objects. The provider
 * prefix and file extension are chosen from that kind.
 */
using System.Data;
using System.Data.Common;

namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// 言語リソース管理クラス(MDB版)
    /// </summary>
    public class ResManagerMDB : AbstractResManagerDb
    {
        #region 定数
        /// <summary>
        /// DB接続文字のDB情報(Mdb用)
        /// </summary>
        private const string DB_CONNECT_INFO_MDB = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";

        #region Accdb(MS Access 2007以降)用の定数
        /// <summary>
        /// DB接続文字のDB情報(Accdb用)
        /// </summary>
        private const string DB_CONNECT_INFO_ACCDB = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=";
        #endregion

        #region SDF(SQL Server Compact)用の定数
        /// <summary>
        /// DB接続文字のDB情報(SDF用)
        /// </summary>
        private const string DB_CONNECT_INFO_SDF = "Provider=Microsoft.SQLSERVER.CE.OLEDB.3.5;Data Source=";

        /// <summary>
        /// DB接続文字のDB情報(SDF CE4用)
        /// </summary>
        private const string DB_CONNECT_INFO_SDF_CE4 = "Provider=Microsoft.SQLSERVER.CE.OLEDB.4.0;Data Source=";
        #endregion
        #endregion

        /// <summary>
        /// Connectionオブジェクトを生成する
        /// </summary>
        /// <param name="eResource">リソースの種類</param>
        /// <returns>OleDbコネクションクラス</returns>
        protected override IDbConnection CreateConnection(E_LanguageResource eResource)
        {
            // Each call creates a new, unopened connection with the provider chosen from
            // eResource.
            return new System.Data.OleDb.OleDbConnection(CreateConnectionString(eResource));
        }

        /// <summary>
        /// コマンドオブジェクトを生成する
        /// </summary>
        /// <param name="sCommandSQL">SQL文</param>
        /// <param name="oConnection">コネクションクラス</param>
        /// <returns>コマンドクラス</returns>
        protected override IDbCommand CreateDbCommand(string sCommandSQL, IDbConnection oConnection)
        {
            // The as cast yields null when given a connection that is not an OleDbConnection, and
            // the command is then built without one.
            return new System.Data.OleDb.OleDbCommand(sCommandSQL, oConnection as System.Data.OleDb.OleDbConnection);
        }

        /// <summary>
        /// パラメータオブジェクトを生成する
        /// </summary>
        /// <returns>パラメータクラス</returns>
        protected override DbParameter CreateDbParameter()
        {
            // Each call returns a new parameter named "key" of OLE DB type VarChar, with no value
            // set.
            return new System.Data.OleDb.OleDbParameter("key", System.Data.OleDb.OleDbType.VarChar);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal ResManagerMDB(E_LanguageResource eResource) : base(eResource) { }

        /// <summary>
        /// DB接続文字を作成する
        /// </summary>
        /// <param name="eResource">リソースの種類</param>
        /// <returns>接続文字列</returns>
        private string CreateConnectionString(E_LanguageResource eResource)
        {
            // These defaults are overwritten by every listed case; the unlisted case throws before
            // they are used.
            string sExtension = ".mdb";
            string sConnectionString = DB_CONNECT_INFO_MDB;

            // The two SQL Server Compact kinds share the .sdf extension and differ only in the
            // provider version in the prefix.
            switch (eResource)
            {
                case E_LanguageResource.E_Res_Mdb:
                    sExtension = ".mdb";
                    sConnectionString = DB_CONNECT_INFO_MDB;
                    break;
                case E_LanguageResource.E_Res_ACCDB:
                    sExtension = ".accdb";
                    sConnectionString = DB_CONNECT_INFO_ACCDB;
                    break;
                case E_LanguageResource.E_Res_SDF:
                    sExtension = ".sdf";
                    sConnectionString = DB_CONNECT_INFO_SDF;
                    break;
                case E_LanguageResource.E_Res_SDF_CE4:
                    sExtension = ".sdf";
                    sConnectionString = DB_CONNECT_INFO_SDF_CE4;
                    break;
                default:
                    // ResManager.InitManager creates this class only for the four kinds above, so
                    // this is reached only through other callers.
                    throw new System.NotSupportedException();
            }
            // For example, E_Res_ACCDB passes ".accdb" and the ACE 12.0 provider prefix to the
            // base class's two-argument overload.
            return CreateConnectionString(sExtension, sConnectionString);
        }
    }

}
