/*
 * Defines a DataSet holding a single string table, ResTable, whose rows pair a message type and
 * resource key with the message text. The constructor builds the schema, so a new instance is
 * ready for rows or a read.
 */
using System.Data;

namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// 言語リソースのデータセット (ResTable: MessageType, ResKey, Message)
    /// </summary>
    public class DataSetErrorMessage : DataSet
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataSetErrorMessage()
        {
            DataSetName = "DataSetErrorMessage";
            ResTable = new DataTable("ResTable");
            ResTable.Columns.Add("MessageType", typeof(string));
            ResTable.Columns.Add("ResKey", typeof(string));
            ResTable.Columns.Add("Message", typeof(string));
            // ResTable must be in Tables for DataSet reads and writes to reach it.
            Tables.Add(ResTable);
        }

        /// <summary>
        /// リソーステーブル
        /// </summary>
        public DataTable ResTable { get; private set; }
    }
}
