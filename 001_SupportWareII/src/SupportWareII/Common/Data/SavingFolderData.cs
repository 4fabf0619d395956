/*
 * Decides where an output file goes and what it is called. A caller checks the folder with
 * CheckFolder, gets the path from MakeSavingFilePath, writes the file, then calls AfterOutput,
 * which moves numbered naming on to the next number. A name is built as folder plus prefix plus
 * either the current time or a zero-padded number, followed by the extension. An empty prefix
 * falls back to a translated file-type string, and characters not allowed in file names are
 * removed. The date format and minimum number width are read from the application settings through
 * SettingManager on each call, with constants as fallbacks, so a settings change applies to the
 * next file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Brasanor.Zalvinia.MultiLanguage;
using SupportWareII.Common.Manager;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Common.Data
{
    /// <summary>
    /// 出力ファイルの保存先情報
    /// <para>保存フォルダ、ファイル名の付け方(日時/連番)、拡張子から 出力ファイルのパスを作る</para>
    /// </summary>
    [Serializable]
    public class SavingFolderData
    {
        #region 定数
        /// <summary>
        /// 保存日時書式(アプリ設定が無い時)
        /// </summary>
        private const string DEFAULT_SAVEDAYTIME_FORMAT = "yyyyMMddHHmmss";

        /// <summary>
        /// 連番桁数(アプリ設定が無い時)
        /// </summary>
        private const int DEFAULT_NUMBERING_DIGIT = 3;

        /// <summary>
        /// 保存先フォルダが無い・絶対パスでない時のエラーID
        /// </summary>
        private const string ERRID_FOLDER = "E10013";

        /// <summary>
        /// 保存先フォルダがネットワークパスの時のエラーID
        /// </summary>
        private const string ERRID_NETWORK_FOLDER = "E10055";

        /// <summary>
        /// ネットワークパスの先頭
        /// </summary>
        private const string NETWORK_PATH_PREFIX = @"\\";
        #endregion

        #region フィールド
        /// <summary>
        /// 保存フォルダ
        /// </summary>
        private string msSavingFolder;

        /// <summary>
        /// ファイル保存方法
        /// </summary>
        private E_FileSavingType meFileSavingType;

        /// <summary>
        /// 日時で保存する時のファイル名
        /// </summary>
        private string msSavingFileName;

        /// <summary>
        /// 連番で保存する時の情報
        /// </summary>
        private SavingNumberingFileData moSavingNumberFileData;

        /// <summary>
        /// 拡張子
        /// </summary>
        private string msExtension;
        #endregion

        #region プロパティ
        /// <summary>
        /// 保存フォルダを取得・設定する。
        /// </summary>
        public string SavingFolder
        {
            get { return msSavingFolder; }
            set { msSavingFolder = value; }
        }

        /// <summary>
        /// ファイル保存方法(日時/連番)を取得・設定する。
        /// </summary>
        public E_FileSavingType FileSavingType
        {
            get { return meFileSavingType; }
            set { meFileSavingType = value; }
        }

        /// <summary>
        /// 日時で保存する時の ファイル名(日時の前に付ける)を取得・設定する。
        /// </summary>
        public string SavingFileName
        {
            get { return msSavingFileName; }
            set { msSavingFileName = value; }
        }

        /// <summary>
        /// 連番で保存する時の情報(ファイル名と現在の番号)を取得・設定する。
        /// </summary>
        public SavingNumberingFileData SavingNumberFileData
        {
            // Number is kept as a string whose trimmed length sets the minimum padding width when
            // it is formatted again.
            get { return moSavingNumberFileData; }
            set { moSavingNumberFileData = value; }
        }

        /// <summary>
        /// 拡張子を取得・設定する。
        /// <para>".txt" のように。先頭の "." は省略できる。空の時は拡張子を付けない。</para>
        /// </summary>
        public string Extension
        {
            // The value is trimmed and cleaned of invalid characters when the path is built, not
            // when it is set.
            get { return msExtension; }
            set { msExtension = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SavingFolderData()
        {
            // A new instance uses date-time naming with an empty folder, prefix and extension.
            // CheckFolder and MakeSavingFilePath both throw E10013 until SavingFolder is set.
            msSavingFolder = string.Empty;
            meFileSavingType = E_FileSavingType.DateTime;
            msSavingFileName = string.Empty;
            // The numbering data starts non-null. Later code still checks it for null because the
            // setter accepts null.
            moSavingNumberFileData = new SavingNumberingFileData();
            msExtension = string.Empty;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 保存フォルダをチェックする。
        /// <para>出力の前に呼ぶ。フォルダが使えない時は SupportWareErrorException を投げる。</para>
        /// </summary>
        /// <exception cref="SupportWareErrorException">
        /// E10013: フォルダが未指定・存在しない・絶対パスでない。
        /// E10055: フォルダがネットワークパス。
        /// </exception>
        public void CheckFolder()
        {
            // Null and empty both fail with E10013, wrapped around a DirectoryNotFoundException.
            if (string.IsNullOrEmpty(msSavingFolder))
            {
                throw new SupportWareErrorException(ERRID_FOLDER,
                    new DirectoryNotFoundException("The saving folder is not set."));
            }

            // ネットワークパスには保存しない
            if (msSavingFolder.StartsWith(NETWORK_PATH_PREFIX, StringComparison.Ordinal))
            {
                // The network check runs before Directory.Exists, so a path starting with two
                // backslashes is reported as E10055 whether or not the share exists.
                // Directory.Exists is never called for such a path.
                throw new SupportWareErrorException(ERRID_NETWORK_FOLDER, msSavingFolder);
            }

            // Directory.Exists returns false rather than throwing for a malformed or inaccessible
            // path. Such paths also end here as E10013.
            if (!Directory.Exists(msSavingFolder))
            {
                throw new SupportWareErrorException(ERRID_FOLDER,
                    new DirectoryNotFoundException(msSavingFolder));
            }

            // 絶対パス化したパスと文字列として同じでない(相対パス等)場合はエラーとする
            string sFullName;
            try
            {
                // DirectoryInfo normalises the path. These three exception types become E10013,
                // with the original exception kept as the inner exception.
                sFullName = new DirectoryInfo(msSavingFolder).FullName;
            }
            catch (ArgumentException e)
            {
                throw new SupportWareErrorException(ERRID_FOLDER, e);
            }
            catch (PathTooLongException e)
            {
                throw new SupportWareErrorException(ERRID_FOLDER, e);
            }
            catch (NotSupportedException e)
            {
                throw new SupportWareErrorException(ERRID_FOLDER, e);
            }

            // The comparison ignores case, so c:\data matches C:\Data. A relative folder such as
            // Data resolves against the current directory, for example to C:\Work\Data, and fails
            // the comparison. C:\Data\..\Data also fails, because normalising removes the parent
            // step.
            if (!sFullName.Equals(msSavingFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new SupportWareErrorException(ERRID_FOLDER, msSavingFolder);
            }
        }

        /// <summary>
        /// 保存するファイルのパスを作る。
        /// <para>日時: 保存フォルダ\ファイル名 + 現在日時 + 拡張子</para>
        /// <para>連番: 保存フォルダ\連番ファイル名 + 番号 + 拡張子</para>
        /// <para>ファイル名が空の時は ファイルタイプの翻訳文字列をファイル名にする。</para>
        /// </summary>
        /// <param name="sFileTypeResKey">ファイルタイプの翻訳キー(例: "Res_MeasureData")</param>
        /// <returns>保存するファイルのフルパス</returns>
        /// <exception cref="SupportWareErrorException">E10013: 保存フォルダが未指定・不正なパス。</exception>
        public string MakeSavingFilePath(string sFileTypeResKey)
        {
            // MakeSavingFilePath only checks that the folder is set. Whether the folder exists, is
            // local and is absolute is checked only by CheckFolder.
            if (string.IsNullOrEmpty(msSavingFolder))
            {
                throw new SupportWareErrorException(ERRID_FOLDER,
                    new DirectoryNotFoundException("The saving folder is not set."));
            }

            string sFileName;
            switch (meFileSavingType)
            {
                case E_FileSavingType.Numbering:
                    // Null numbering data is tolerated here. The prefix falls back to the
                    // translated type name, and GetNumberText gives zeros at the configured width,
                    // such as 000 for width 3.
                    string sNumberingName = moSavingNumberFileData == null ? null : moSavingNumberFileData.SavingFileName;
                    // With prefix Part and a digit setting of 3, Number 0042 gives Part0042 and
                    // Number 7 gives Part007. The number is not advanced here.
                    sFileName = this.MakeBaseName(sNumberingName, sFileTypeResKey) + this.GetNumberText();
                    break;

                // Any value other than Numbering is treated as date-time naming.
                case E_FileSavingType.DateTime:
                default:
                    // With the default format the stamp is fourteen digits placed directly after
                    // the prefix. Invariant culture keeps the stamp independent of the OS locale.
                    // Two calls within the same second produce the same path.
                    sFileName = this.MakeBaseName(msSavingFileName, sFileTypeResKey)
                              + DateTime.Now.ToString(GetSaveDayTimeFormat(), CultureInfo.InvariantCulture);
                    break;
            }

            try
            {
                // The file name and extension have already had invalid file-name characters
                // removed. An ArgumentException here therefore comes from the folder string and is
                // reported as E10013.
                return Path.Combine(msSavingFolder, sFileName + this.GetExtensionText());
            }
            catch (ArgumentException e)
            {
                throw new SupportWareErrorException(ERRID_FOLDER, e);
            }
        }

        /// <summary>
        /// 出力終了時後始末。
        /// <para>連番で保存する時は 番号を一つ進める(桁数はそのまま)。日時の時は何もしない。</para>
        /// </summary>
        public void AfterOutput()
        {
            // Date-time naming keeps no counter, so there is nothing to advance.
            if (meFileSavingType != E_FileSavingType.Numbering)
            {
                return;
            }

            if (moSavingNumberFileData == null)
            {
                // If the data is missing, it is created so the increment has a target. A null
                // number parses as 0, so the next number becomes 1 at the configured width.
                moSavingNumberFileData = new SavingNumberingFileData();
            }

            // For example, 0042 becomes 43 and is written as 0043, keeping width 4 over a setting
            // of 3. 999 becomes 1000, so the width grows on its own. A non-numeric value such as
            // abc parses as 0, so the result is 001.
            long lNext = ParseNumber(moSavingNumberFileData.Number) + 1;
            moSavingNumberFileData.Number = FormatNumber(lNext, moSavingNumberFileData.Number);
        }
        #endregion

        #region privateメソッド
        /// <summary>
        /// ファイル名の元(日時・番号の前に付く部分)を作る。
        /// </summary>
        /// <param name="sName">設定されたファイル名</param>
        /// <param name="sFileTypeResKey">ファイルタイプの翻訳キー</param>
        /// <returns>ファイル名に使えない文字を除いた ファイル名の元</returns>
        private string MakeBaseName(string sName, string sFileTypeResKey)
        {
            // A prefix of only spaces counts as empty and triggers the fallback.
            string sBaseName = (sName ?? string.Empty).Trim();
            if (sBaseName.Length == 0 && !string.IsNullOrEmpty(sFileTypeResKey))
            {
                // A null translation becomes empty. The file name is then just the stamp or
                // number.
                sBaseName = (ResManager.GetString(sFileTypeResKey) ?? string.Empty).Trim();
            }

            // Cleaning happens after the fallback, so translated text is cleaned as well; for
            // example, A/B:1 becomes AB1.
            return RemoveInvalidFileNameChars(sBaseName);
        }

        /// <summary>
        /// 連番の番号を文字列で取得する。
        /// </summary>
        /// <returns>ゼロ埋めした番号</returns>
        private string GetNumberText()
        {
            // Reading the number does not advance it, so repeated calls before AfterOutput return
            // the same text.
            string sNumber = moSavingNumberFileData == null ? null : moSavingNumberFileData.Number;
            // Parsing and reformatting normalise the text. For example, " 42 " parses to 42 and is
            // padded to max(2, 3) digits, giving 042.
            return FormatNumber(ParseNumber(sNumber), sNumber);
        }

        /// <summary>
        /// 拡張子を "." 付きで取得する。
        /// </summary>
        /// <returns>拡張子(無い時は空文字)</returns>
        private string GetExtensionText()
        {
            // Invalid characters are removed after trimming. For example, " *.txt " becomes .txt.
            string sExtension = RemoveInvalidFileNameChars((msExtension ?? string.Empty).Trim());
            // An empty value stays empty and a value already starting with a dot is kept. txt
            // gains a dot to become .txt, and a lone dot is returned as it is.
            if (sExtension.Length == 0 || sExtension.StartsWith(".", StringComparison.Ordinal))
            {
                return sExtension;
            }

            return "." + sExtension;
        }

        /// <summary>
        /// 番号の文字列を数値にする。数字でない時は 0。
        /// </summary>
        /// <param name="sNumber">番号の文字列</param>
        /// <returns>番号</returns>
        private static long ParseNumber(string sNumber)
        {
            long lNumber;
            // NumberStyles.None accepts digits only, after the trim removes outer spaces. A sign,
            // a thousands separator or a value too large for long makes TryParse fail, so the
            // result is 0.
            if (string.IsNullOrEmpty(sNumber)
                || !long.TryParse(sNumber.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out lNumber))
            {
                return 0L;
            }

            return lNumber;
        }

        /// <summary>
        /// 番号を元の文字列と同じ桁数(最低 連番桁数)でゼロ埋めする。
        /// </summary>
        /// <param name="lNumber">番号</param>
        /// <param name="sOriginal">元の番号の文字列</param>
        /// <returns>ゼロ埋めした番号</returns>
        private static string FormatNumber(long lNumber, string sOriginal)
        {
            // The width is the larger of the original's trimmed length and the digit setting. An
            // original of 00042 with a setting of 3 gives width 5.
            int iDigit = Math.Max(string.IsNullOrEmpty(sOriginal) ? 0 : sOriginal.Trim().Length, GetNumberingDigit());
            return lNumber.ToString(CultureInfo.InvariantCulture).PadLeft(iDigit, '0');
        }

        /// <summary>
        /// ファイル名に使えない文字を除く。
        /// </summary>
        /// <param name="sName">ファイル名</param>
        /// <returns>使えない文字を除いたファイル名</returns>
        private static string RemoveInvalidFileNameChars(string sName)
        {
            // Directory separators are among these characters, so a cleaned name cannot add a
            // subfolder to the path.
            char[] oInvalidChars = Path.GetInvalidFileNameChars();
            return new string(sName.Where(c => !oInvalidChars.Contains(c)).ToArray());
        }

        /// <summary>
        /// 保存日時書式をアプリ設定から取得する。
        /// </summary>
        /// <returns>保存日時書式</returns>
        private static string GetSaveDayTimeFormat()
        {
            string sFormat = SettingManager.GetInstance().AppSettingData.SaveReportDayTime;
            // A null or empty setting falls back to yyyyMMddHHmmss.
            return string.IsNullOrEmpty(sFormat) ? DEFAULT_SAVEDAYTIME_FORMAT : sFormat;
        }

        /// <summary>
        /// 連番桁数をアプリ設定から取得する。
        /// </summary>
        /// <returns>連番桁数</returns>
        private static int GetNumberingDigit()
        {
            int iDigit = SettingManager.GetInstance().AppSettingData.NumberingDigit;
            // A zero or negative setting falls back to 3 digits.
            return iDigit > 0 ? iDigit : DEFAULT_NUMBERING_DIGIT;
        }
        #endregion
    }
}
