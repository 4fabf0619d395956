/*
 * Reads and writes whole files, as raw bytes or as lists of text lines, and wraps the I/O failures
 * it catches in SupportWareErrorException with a message code. Overloads taking SavingFolderData
 * build the path through MakeFileName and then call the string-path overload. Text goes through
 * GetEncodingReader and GetEncodingWriter. These choose Shift_JIS when ResManager reports Japanese
 * and the stream default otherwise, so a text file should be read under the same language setting
 * it was written with.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Brasanor.Zalvinia.MultiLanguage;
using SupportWareII.Common.Data;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Common.Controller
{
    /// <summary>
    /// ファイルコントローラー
    /// </summary>
    public class FileController
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileController()
        {
        }

        /// <summary>
        /// バイナリファイルを読み込む
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public byte[] ReadBinaryFile(string sFileName)
        {
            // Starts with a 4096-byte buffer; files up to that size reuse it, and larger files get
            // a buffer of exactly their length.
            byte[] pbyBuffer = new byte[0x1000];
            int iFileLength;
            try
            {
                using (FileStream oFileStream = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    using (BinaryReader oBinReader = new BinaryReader(oFileStream))
                    {
                        // The stream length is cast to int and sets how many bytes are read and
                        // copied; e.g. a 10,000-byte file replaces the 4096-byte buffer with a
                        // 10,000-byte one, while a 100-byte file keeps it.
                        iFileLength = (int)oFileStream.Length;
                        if (iFileLength > pbyBuffer.Length)
                        {
                            pbyBuffer = new byte[iFileLength];
                        }
                        oBinReader.Read(pbyBuffer, 0, iFileLength);
                    }
                }
            }
            catch (IOException e)
            {
                // A missing file surfaces here as FileNotFoundException, a kind of IOException, so
                // it is reported as E10013 like other read errors.
                throw new SupportWareErrorException("E10013", e);
            }

            // Copies only the first iFileLength bytes, so the caller gets an array sized to the
            // file rather than the 4096-byte buffer; an empty file yields an empty array.
            byte[] bytArray = new byte[iFileLength];
            for (int i = 0; i < iFileLength; i++)
            {
                bytArray[i] = pbyBuffer[i];
            }

            return bytArray;
        }

        /// <summary>
        /// テキストファイルを読み込む
        /// </summary>
        /// <param name="oData"></param>
        /// <param name="sFileTypeResKey"></param>
        /// <returns></returns>
        public List<string> ReadFile(SavingFolderData oData, string sFileTypeResKey)
        {
            //保存するファイルのパス名を作成
            var sFileName = this.MakeFileName(oData, sFileTypeResKey);
            return this.ReadFile(sFileName);
        }

        /// <summary>
        /// テキストファイルを読み込む
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public List<string> ReadFile(string sFileName)
        {
            var oReadList = new List<string>();
            try
            {
                string sLine;
                // The reader's encoding depends on the current language; opening errors for a bad
                // path, a missing directory or a missing file are already converted to E10012
                // inside GetEncodingReader.
                using (StreamReader oStream = this.GetEncodingReader(sFileName))
                {
                    // ReadLine drops line terminators, so each list item holds one line's text; an
                    // empty file gives an empty list.
                    while ((sLine = oStream.ReadLine()) != null)
                    {
                        oReadList.Add(sLine);
                    }
                }
            }
            catch (IOException e)
            {
                throw new SupportWareErrorException("E10013", e);
            }
            return oReadList;
        }

        /// <summary>
        /// バイナリファイルの書き込み
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="oData"></param>
        /// <param name="iOffset"></param>
        /// <param name="sFileTypeResKey"></param>
        public void WriteBinaryFile(byte[] byteArray, SavingFolderData oData, int iOffset, string sFileTypeResKey)
        {
            //保存するファイルのパス名を作成
            string sFileName = this.MakeFileName(oData, sFileTypeResKey);
            this.WriteBinaryFile(byteArray, sFileName, iOffset);
        }

        /// <summary>
        /// バイナリファイルの書き込み
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="sFileName"></param>
        /// <param name="iOffset"></param>
        public void WriteBinaryFile(byte[] byteArray, string sFileName, int iOffset)
        {
            try
            {
                // FileMode.Create creates the file or truncates an existing one, so earlier
                // content is replaced, never appended to.
                using (FileStream oFileStream = new FileStream(sFileName, FileMode.Create))
                {
                    using (BinaryWriter oBinWriter = new BinaryWriter(oFileStream))
                    {
                        // Writes from iOffset to the end of the array; e.g. a 10-byte array with
                        // iOffset 4 writes bytes 4 to 9, six bytes, and iOffset 0 writes
                        // everything.
                        oBinWriter.Write(byteArray, iOffset, byteArray.Length - iOffset);
                    }
                }
            }
            catch (UnauthorizedAccessException e)
            {
                throw new SupportWareErrorException("E10040", e);
            }
            catch (IOException e)
            {
                throw new SupportWareErrorException("E10040", e);
            }
        }




        /// <summary>
        /// HDケースのテキストファイルを書く
        /// </summary>
        /// <param name="oWriteList">書き込む文字列</param>
        /// <param name="oData">フォルダ関係情報</param>
        /// <param name="sFileTypeResKey">ファイルタイプの翻訳キー</param>
        public void WriteFile(List<string> oWriteList, SavingFolderData oData, string sFileTypeResKey)
        {
            //保存するファイルのパス名を作成
            string sFileName = this.MakeFileName(oData, sFileTypeResKey);
            this.WriteFile(oWriteList, Environment.NewLine, sFileName);
        }

        /// <summary>
        /// HDケースのテキストファイルを書く
        /// </summary>
        /// <param name="oWriteList">書き込む文字列</param>
        /// <param name="sSparator">区切り文字</param>
        /// <param name="oData">フォルダ関係情報</param>
        /// <param name="sFileTypeResKey">ファイルタイプの翻訳キー</param>
        public void WriteFile(List<string> oWriteList, string sSparator, SavingFolderData oData, string sFileTypeResKey)
        {
            //保存するファイルのパス名を作成
            var sFileName = this.MakeFileName(oData, sFileTypeResKey);
            this.WriteFile(oWriteList, sSparator, sFileName);
        }

        /// <summary>
        /// テキストファイルを書く
        /// </summary>
        /// <param name="oWriteList"></param>
        /// <param name="sSparator"></param>
        /// <param name="sFileName"></param>
        public void WriteFile(List<string> oWriteList, string sSparator, string sFileName)
        {
            try
            {
                //ファイルを書く
                using (StreamWriter oStream = this.GetEncodingWriter(sFileName))
                {
                    foreach (string str in oWriteList)
                    {
                        // The separator follows every entry, including the last; e.g. ["a", "b"]
                        // with "," writes "a,b,", and an empty list leaves an empty file.
                        oStream.Write(str + sSparator);
                    }
                }
            }
            catch (IOException e)
            {
                // Errors raised while writing map to E10013; errors raised while opening are
                // mapped separately in GetEncodingWriter.
                throw new SupportWareErrorException("E10013", e);
            }
        }

        #region privateメソッド

        /// <summary>
        /// 保存するファイルのパス名を作成
        /// </summary>
        /// <param name="oData"></param>
        /// <param name="sFileTypeResKey"></param>
        /// <returns></returns>
        private string MakeFileName(SavingFolderData oData, string sFileTypeResKey)
        {
            return oData.MakeSavingFilePath(sFileTypeResKey);
        }

        /// <summary>
        /// 文字列から目的の文字コードのバイト配列に変換
        /// </summary>
        /// <param name="sData"></param>
        /// <returns></returns>
        private byte[] GetByte(string sData)
        {
            // ASCII encoding turns each character outside 0-127 into '?', so non-ASCII text does
            // not round-trip.
            return ASCIIEncoding.ASCII.GetBytes(sData);
        }

        /// <summary>
        /// バイト配列から目的の文字コードに変換
        /// </summary>
        /// <param name="buf"></param>
        /// <returns></returns>
        private string GetString(byte[] buf)
        {
            return ASCIIEncoding.ASCII.GetString(buf);
        }

        /// <summary>
        /// 対応した方法でStreamReaderを取得する。
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        private StreamReader GetEncodingReader(string sFileName)
        {
            StreamReader oReader = null;

            //言語判定
            try
            {
                // Japanese selects Shift_JIS; any other language uses StreamReader's default,
                // which follows a byte order mark and otherwise reads UTF-8.
                if (ResManager.LangId == E_LanguageId.E_Lang_Japanese)
                {
                    oReader = new StreamReader(sFileName, Encoding.GetEncoding("Shift_JIS"));
                }
                else
                {
                    oReader = new StreamReader(sFileName);
                }
            }
            catch (ArgumentException e)
            {
                // An invalid path argument, a missing directory and a missing file all report
                // E10012; other exceptions pass through unchanged.
                throw new SupportWareErrorException("E10012", e);
            }
            catch (DirectoryNotFoundException e)
            {
                throw new SupportWareErrorException("E10012", e);
            }
            catch (FileNotFoundException e)
            {
                throw new SupportWareErrorException("E10012", e);
            }

            return oReader;
        }

        /// <summary>
        /// 対応した方法でStreamWriterを取得する
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        private StreamWriter GetEncodingWriter(string sFileName)
        {
            StreamWriter oWriter = null;

            //言語判定
            try
            {
                // Writes Shift_JIS under Japanese, and otherwise StreamWriter's default UTF-8
                // without a byte order mark; both constructors overwrite an existing file.
                if (ResManager.LangId == E_LanguageId.E_Lang_Japanese)
                {
                    oWriter = new StreamWriter(sFileName, false, Encoding.GetEncoding("Shift_JIS"));
                }
                else
                {
                    oWriter = new StreamWriter(sFileName);
                }

            }
            catch (ArgumentException e)
            {
                throw new SupportWareErrorException("E10013", e);
            }
            catch (DirectoryNotFoundException e)
            {
                throw new SupportWareErrorException("E10013", e);
            }
            catch (PathTooLongException e)
            {
                throw new SupportWareErrorException("E10013", e);
            }
            catch (UnauthorizedAccessException e)
            {
                // Permission errors get E10040, the same code WriteBinaryFile uses for its
                // failures.
                throw new SupportWareErrorException("E10040", e);
            }
            catch (IOException e)
            {
                // DirectoryNotFoundException and PathTooLongException derive from IOException and
                // are caught above it, so they keep E10013; only the remaining I/O errors, such as
                // a file held open by another process, reach E10044.
                throw new SupportWareErrorException("E10044", e);
            }

            // The caller owns and disposes the returned writer; WriteFile does so with using,
            // which also flushes the text.
            return oWriter;
        }
        
	    #endregion

    }
}
