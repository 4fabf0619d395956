namespace Brasanor.Zalvinia.Forms.Component.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.ComponentModel;
    using System.IO;
    using System.Text;
    using System.Runtime.Serialization;

    /// <summary>
    /// A DataTable that reads and writes delimited text. Both directions default to a comma and
    /// Shift_JIS, and every column LoadCsv creates holds strings.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(System.Data.DataTable))]
    public class DataTableExZalvinia : System.Data.DataTable
    {
        private IContainer components;

        private Encoding mDefaultEncoding = Encoding.GetEncoding("Shift_JIS");
        private char mcDelimiter = ',';

        #region コンストラクタ

        /// <summary>
        /// # DataTableExZalvinia( void )
        /// </summary>
        /// <remarks>
        /// #### 機能
        /// DataTableExZalvinia クラスの新しいインスタンスを初期化します。
        /// </remarks>
        public DataTableExZalvinia()
            : base()
        {
            this.InitializeComponent();
        }

        #endregion //コンストラクタ

        /// <summary>
        /// # DataTableExZalvinia( tableName )
        /// </summary>
        /// <param name="tableName">The <see cref="T:System.String"></see> value of the <see cref="P:System.Data.DataTable.TableName"></see> property for the new <see cref="T:System.Data.DataTable"></see>. May be null.</param>
        /// <remarks>
        /// #### 機能
        /// 指定したテーブル名を使用して、<see cref="T:System.Data.DataTable"></see> クラスの新しいインスタンスを初期化します。
        /// </remarks>
        public DataTableExZalvinia(string tableName)
            : base(tableName)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// # DataTableExZalvinia( info, context )
        /// </summary>
        /// <param name="info">A <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">A <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains the contextual information about the source or destination.</param>
        /// <remarks>
        /// #### 機能
        /// この DataTableExZalvinia クラスの新しいインスタンスをシリアル化します。
        /// </remarks>
        protected DataTableExZalvinia(SerializationInfo info,
                                 StreamingContext context)
            : base(info,
                   context)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// # DataTableExZalvinia( tableName, tableNamespace )
        /// </summary>
        /// <param name="tableName">The <see cref="T:System.String"></see> value of the <see cref="P:System.Data.DataTable.TableName"></see> property for the new <see cref="T:System.Data.DataTable"></see>. May be null.</param>
        /// <param name="tableNamespace">The <see cref="T:System.String"></see> value of the <see cref="P:System.Data.DataTable.Namespace"></see> property for the new <see cref="T:System.Data.DataTable"></see>.</param>
        /// <remarks>
        /// #### 機能
        /// 指定したテーブル名およびテーブルの名前空間を使用して、<see cref="T:System.Data.DataTable"></see> クラスの新しいインスタンスを初期化します。
        /// </remarks>
        public DataTableExZalvinia(string tableName,
                              string tableNamespace)
            : base(tableName,
                   tableNamespace)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// # DataTableExZalvinia( container )
        /// </summary>
        /// <param name="container">The <see cref="T:System.ComponentModel.IContainer"></see> to which this <see cref="T:System.Data.DataTable"></see> will be added.</param>
        /// <remarks>
        /// #### 機能
        /// 指定したコンテナの IContainer インターフェイスを使用して、<see cref="T:System.Data.DataTable"></see> クラスの新しいインスタンスを初期化します。
        /// </remarks>
        public DataTableExZalvinia(IContainer container)
        {
            // The container must not be null. This table is added to it before its own components
            // container is built.
            container.Add(this);
            this.InitializeComponent();
        }

        #region Methods

        #region LoadCsv

        /// <summary>
        /// # LoadCsv( sFilePath )
        /// </summary>
        /// <param name="sFilePath">読み込むファイル名を指定します。</param>
        /// <remarks>
        /// #### 機能
        /// CSV形式の外部ファイルを読み取って、データベースを構築します。
        /// </remarks>
        public void LoadCsv(string sFilePath)
        {
            this.LoadCsv(sFilePath,
                         mcDelimiter);
        }

        /// <summary>
        /// # LoadCsv( sFilePath, cDelimiter )
        /// </summary>
        /// <param name="sFilePath">読み込むファイル名を指定します。</param>
        /// <param name="cDelimiter">区切り文字</param>
        /// <remarks>
        /// #### 機能
        /// CSV形式の外部ファイルを読み取って、データベースを構築します。
        /// </remarks>
        public void LoadCsv(string sFilePath,
                            char cDelimiter)
        {
            bool blnHeaderRead = false;

            // This StreamReader overload still honours a byte order mark, so a UTF-8 or UTF-16
            // file with a BOM is read in that encoding instead of Shift_JIS.
            using (var rdr = new StreamReader(sFilePath, mDefaultEncoding))
            {
                while (rdr.Peek() > -1)
                {
                    string sDataLine = rdr.ReadLine();

                    // The first record is the header, and each of its values becomes a column
                    // name. A repeated name, or one matching a column this table already has,
                    // makes Columns.Add throw.
                    if (!blnHeaderRead)
                    {
                        // SplitCsvRecord may read further lines from rdr when a quoted value holds
                        // a line break, so the next ReadLine starts after the whole record.
                        foreach (string sColumnValue in SplitCsvRecord(rdr, sDataLine, cDelimiter))
                        {
                            this.Columns.Add(sColumnValue);
                        }

                        blnHeaderRead = true;
                    }
                    else
                    {
                        // Values fill columns by position. A record with more values than columns
                        // throws, and one with fewer leaves the rest DBNull. An empty line gives
                        // one empty value, so it becomes a row rather than being skipped.
                        DataRow clsDataRow = this.NewRow();
                        int iColIndex = 0;
                        foreach (string sColumnValue in SplitCsvRecord(rdr, sDataLine, cDelimiter))
                        {
                            clsDataRow[iColIndex] = sColumnValue;

                            ++iColIndex;
                        }

                        this.Rows.Add(clsDataRow);
                    }
                }
            }

            // This marks the loaded rows Unchanged, so they do not count as added rows.
            this.AcceptChanges();
        }

        #endregion

        #region SaveCsv

        /// <summary>
        /// # SaveCsv( sFilePath )
        /// </summary>
        /// <param name="sFilePath">保存するファイル名を指定します。</param>
        /// <remarks>
        /// #### 機能
        /// CSV形式の外部ファイルに保存します。
        /// </remarks>
        public void SaveCsv(string sFilePath)
        {
            this.SaveCsv(sFilePath,
                         false,
                         mDefaultEncoding,
                         string.Empty,
                         mcDelimiter);
        }

        /// <summary>
        /// # SaveCsv( sFilePath, append )
        /// </summary>
        /// <param name="sFilePath">保存するファイル名を指定します。</param>
        /// <param name="append">True: 追加 False: 上書き </param>
        /// <remarks>
        /// #### 機能
        /// CSV形式の外部ファイルに保存します。
        /// </remarks>
        public void SaveCsv(string sFilePath,
                            bool append)
        {
            this.SaveCsv(sFilePath,
                         append,
                         mDefaultEncoding,
                         string.Empty,
                         mcDelimiter);
        }

        /// <summary>
        /// # SaveCsv( sFilePath, oEncode )
        /// </summary>
        /// <param name="sFilePath">保存するファイル名を指定します。</param>
        /// <param name="oEncode">Encode指定</param>
        /// <remarks>
        /// #### 機能
        /// CSV形式の外部ファイルに保存します。
        /// </remarks>
        public void SaveCsv(string sFilePath,
                            Encoding oEncode)
        {
            this.SaveCsv(sFilePath,
                         false,
                         oEncode,
                         string.Empty,
                         mcDelimiter);
        }

        /// <summary>
        /// # SaveCsv( sFilePath, sEndComment )
        /// </summary>
        /// <param name="sFilePath">保存するファイル名を指定します。</param>
        /// <param name="sEndComment">末尾コメント </param>
        /// <remarks>
        /// #### 機能
        /// CSV形式の外部ファイルに保存します。
        /// </remarks>
        public void SaveCsv(string sFilePath,
                            string sEndComment)
        {
            this.SaveCsv(sFilePath,
                         false,
                         mDefaultEncoding,
                         sEndComment,
                         mcDelimiter);
        }

        /// <summary>
        /// # SaveCsv( sFilePath, cDelimiter )
        /// </summary>
        /// <param name="sFilePath">保存するファイル名を指定します。</param>
        /// <param name="cDelimiter">区切り文字</param>
        /// <remarks>
        /// #### 機能
        /// CSV形式の外部ファイルに保存します。
        /// </remarks>
        public void SaveCsv(string sFilePath,
                            char cDelimiter)
        {
            this.SaveCsv(sFilePath,
                         false,
                         mDefaultEncoding,
                         string.Empty,
                         cDelimiter);
        }

        /// <summary>
        /// # SaveCsv( sFilePath, sEndComment, cDelimiter )
        /// </summary>
        /// <param name="sFilePath">保存するファイル名を指定します。</param>
        /// <param name="sEndComment">末尾コメント </param>
        /// <param name="cDelimiter">区切り文字</param>
        /// <remarks>
        /// #### 機能
        /// CSV形式の外部ファイルに保存します。
        /// </remarks>
        public void SaveCsv(string sFilePath,
                            string sEndComment,
                            char cDelimiter)
        {
            this.SaveCsv(sFilePath,
                         false,
                         mDefaultEncoding,
                         sEndComment,
                         cDelimiter);
        }

        /// <summary>
        /// # SaveCsv( sFilePath, tAppend, oEncode, sEndComment, cDelimiter )
        /// </summary>
        /// <param name="sFilePath">保存するファイル名を指定します。</param>
        /// <param name="tAppend">True: 追加 False: 上書き </param>
        /// <param name="oEncode">Encode指定</param>
        /// <param name="sEndComment">末尾コメント </param>
        /// <param name="cDelimiter">区切り文字</param>
        /// <remarks>
        /// #### 機能
        /// CSV形式の外部ファイルに保存します。
        /// </remarks>
        public void SaveCsv(string sFilePath,
                            bool tAppend,
                            Encoding oEncode,
                            string sEndComment,
                            char cDelimiter)
        {
            // With tAppend true, the header line is written again after the existing content.
            using (var wtr = new StreamWriter(sFilePath, tAppend, oEncode))
            {
                int iColCnt = this.Columns.Count;
                int iLastCol = iColCnt - 1;

                for (int i = 0; i < iColCnt; i++)
                {
                    // Caption equals ColumnName unless it was set, so a table filled by LoadCsv
                    // writes its header back unchanged.
                    wtr.Write(QuoteCsvValue(this.Columns[i].Caption, cDelimiter));

                    if (iLastCol > i)
                    {
                        wtr.Write(cDelimiter);
                    }
                }

                // Lines always end in CRLF, whatever the platform's newline.
                wtr.Write("\r\n");

                foreach (DataRow clsRow in this.Rows)
                {
                    for (int i = 0; i < iColCnt; i++)
                    {
                        // DBNull prints as an empty string, so a null value comes back from
                        // LoadCsv as an empty string rather than DBNull.
                        wtr.Write(QuoteCsvValue(clsRow[i].ToString(), cDelimiter));

                        if (iLastCol > i)
                        {
                            wtr.Write(cDelimiter);
                        }
                    }

                    wtr.Write("\r\n");
                }

                // The end comment is written unquoted and with no line ending, after the last
                // CRLF. LoadCsv reads it back as one more data row.
                if (!string.IsNullOrEmpty(sEndComment))
                {
                    wtr.Write(sEndComment);
                }
            }
        }

        /// <summary>
        /// 区切り文字・引用符・改行を含む値を引用符で囲みます。(値の中の引用符は二重にします)
        /// </summary>
        private static string QuoteCsvValue(string sData, char cDelimiter)
        {
            // Only values holding the delimiter, a quote, CR or LF are quoted. All others, empty
            // ones included, are written unchanged.
            if (sData.IndexOfAny(new[] { cDelimiter, '"', '\r', '\n' }) < 0)
            {
                return sData;
            }
            // For example, a"b,c is written as "a""b,c".
            return "\"" + sData.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// CSVの1レコードを値に分けます。引用符で囲まれた値の区切り文字・改行・二重の引用符は値として読みます。
        /// </summary>
        private static List<string> SplitCsvRecord(TextReader rdr, string sDataLine, char cDelimiter)
        {
            var lstValues = new List<string>();
            var sbValue = new StringBuilder();
            bool tQuoted = false;

            // The loop ends only through the return at the end of the record.
            for (int i = 0; ; i++)
            {
                if (i == sDataLine.Length)
                {
                    // An end of line outside quotes ends the record. A quote still open at end of
                    // file also ends it, with what was read so far as the last value.
                    if (!tQuoted || rdr.Peek() < 0)
                    {
                        lstValues.Add(sbValue.ToString());
                        return lstValues;
                    }
                    // 引用符の中の改行: 次の行も同じ値
                    sbValue.Append("\r\n");
                    // ReadLine drops the line ending, so any break inside a quoted value comes
                    // back as CRLF. Setting i to -1 lets the increment restart at the first
                    // character of the new line.
                    sDataLine = rdr.ReadLine();
                    i = -1;
                }
                else if (tQuoted)
                {
                    if (sDataLine[i] != '"')
                    {
                        sbValue.Append(sDataLine[i]);
                    }
                    else if (i + 1 < sDataLine.Length && sDataLine[i + 1] == '"')
                    {
                        // Two quotes in a row inside a quoted value stand for one quote, and the
                        // second is skipped.
                        sbValue.Append('"');
                        i++;
                    }
                    else
                    {
                        // A lone quote closes the value. Characters after it, up to the next
                        // delimiter, are kept as they are, so "ab"c reads as abc.
                        tQuoted = false;
                    }
                }
                else if (sDataLine[i] == '"' && sbValue.Length == 0)
                {
                    // A quote opens a quoted value only as the first character, so a"b stays a"b.
                    tQuoted = true;
                }
                else if (sDataLine[i] == cDelimiter)
                {
                    // A trailing delimiter adds a final empty value, so the line a, gives the
                    // values a and an empty string.
                    lstValues.Add(sbValue.ToString());
                    sbValue.Clear();
                }
                else
                {
                    sbValue.Append(sDataLine[i]);
                }
            }
        }

        #endregion

        #endregion // Methods

        /// <summary>
        /// アンマネージ リソースを解放し、マネージ リソースを解放します。
        /// </summary>
        /// <param name="disposing">マネージ リソースおよびアンマネージ リソースを解放する場合は true。 
        /// アンマネージ リソースだけを解放する場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
