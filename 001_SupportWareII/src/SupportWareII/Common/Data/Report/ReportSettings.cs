/*
 * Gathers everything needed to produce an inspection certificate into one serializable object:
 * header text, source data, output items, template, output location, Excel details, language,
 * auto-print and graph scale. Apply fills most of it from the device's ICertificateSetting by
 * running one private method per section and then copying AutoPrint. Each section method writes
 * into the object already held in its field, except the curve info, which is replaced. Excel
 * version, extension, language ID and the Judgement and MeasDate flags are left as they were. The
 * enum conversions throw ArgumentException on an unmapped value, which stops Apply part way with
 * earlier sections already updated.
 */
using System;
using System.IO;
using Brasanor.Zalvinia.MultiLanguage;
using SupportWareII.Common.Interface;

namespace SupportWareII.Common.Data.Report
{
    /// <summary>
    /// 帳票(検査証明書)出力設定
    /// <para>装置の証明書設定(ICertificateSetting)から作り、帳票作成の演算子と Excel 出力に渡す</para>
    /// </summary>
    [Serializable]
    public class ReportSettings
    {
        #region 定数
        /// <summary>
        /// 連番の桁数(証明書設定の番号をこの桁数でゼロ埋めする)
        /// </summary>
        private const int NUMBERING_DIGIT = 5;
        #endregion

        #region フィールド
        /// <summary>
        /// 検査成績書情報
        /// </summary>
        private ReportInfo moCertificateInfo;

        /// <summary>
        /// 読み込むデータの選択
        /// </summary>
        private ResultFileSelection moSelectReadFileInfo;

        /// <summary>
        /// 出力項目
        /// </summary>
        private OutputItems moOutputItems;

        /// <summary>
        /// 帳票フォーマット
        /// </summary>
        private ReportFormatSetting moCertificateFormat;

        /// <summary>
        /// 保存先情報
        /// </summary>
        private SavingFolderData moSavingFolderInfo;

        /// <summary>
        /// Excel のバージョン
        /// </summary>
        private string msExcelVersion;

        /// <summary>
        /// Excel ファイルの拡張子
        /// </summary>
        private string msExcelExtention;

        /// <summary>
        /// 言語ID
        /// </summary>
        private E_LanguageId meMlangID;

        /// <summary>
        /// 自動印刷するか
        /// </summary>
        private bool mtAutoPrint;

        /// <summary>
        /// グラフ縮尺設定
        /// </summary>
        private GraphScaleSettings moGraphScaleSettings;
        #endregion

        #region プロパティ
        /// <summary>
        /// 検査成績書情報を取得・設定する。
        /// </summary>
        public ReportInfo CertificateInfo
        {
            get { return moCertificateInfo; }
            set { moCertificateInfo = value; }
        }

        /// <summary>
        /// 読み込むデータの選択(ファイル/装置内データ)を取得・設定する。
        /// </summary>
        public ResultFileSelection SelectReadFileInfo
        {
            get { return moSelectReadFileInfo; }
            set { moSelectReadFileInfo = value; }
        }

        /// <summary>
        /// 出力項目を取得・設定する。
        /// </summary>
        public OutputItems OutputItems
        {
            get { return moOutputItems; }
            set { moOutputItems = value; }
        }

        /// <summary>
        /// 帳票フォーマットを取得・設定する。
        /// </summary>
        public ReportFormatSetting CertificateFormat
        {
            get { return moCertificateFormat; }
            set { moCertificateFormat = value; }
        }

        /// <summary>
        /// 保存先情報を取得・設定する。
        /// </summary>
        public SavingFolderData SavingFolderInfo
        {
            get { return moSavingFolderInfo; }
            set { moSavingFolderInfo = value; }
        }

        /// <summary>
        /// Excel のバージョンを取得・設定する。
        /// </summary>
        public string ExcelVersion
        {
            // Apply leaves ExcelVersion, ExcelExtention and MlangID unchanged, so they change only
            // through their setters.
            get { return msExcelVersion; }
            set { msExcelVersion = value; }
        }

        /// <summary>
        /// Excel ファイル(テンプレート・出力)の拡張子を取得・設定する。
        /// </summary>
        public string ExcelExtention
        {
            get { return msExcelExtention; }
            set { msExcelExtention = value; }
        }

        /// <summary>
        /// 帳票の言語IDを取得・設定する。
        /// </summary>
        public E_LanguageId MlangID
        {
            get { return meMlangID; }
            set { meMlangID = value; }
        }

        /// <summary>
        /// 出力後に自動印刷するかを取得・設定する。
        /// </summary>
        public bool AutoPrint
        {
            get { return mtAutoPrint; }
            set { mtAutoPrint = value; }
        }

        /// <summary>
        /// グラフ縮尺設定を取得・設定する。
        /// </summary>
        public GraphScaleSettings GraphScaleSettings
        {
            get { return moGraphScaleSettings; }
            set { moGraphScaleSettings = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReportSettings()
        {
            // Every sub-object is created here because the Apply methods write into these
            // instances rather than replacing them. MlangID is not assigned in the constructor.
            moCertificateInfo = new ReportInfo();
            moSelectReadFileInfo = new ResultFileSelection();
            moOutputItems = new OutputItems();
            moCertificateFormat = new ReportFormatSetting();
            moSavingFolderInfo = new SavingFolderData();
            msExcelVersion = string.Empty;
            msExcelExtention = string.Empty;
            mtAutoPrint = false;
            moGraphScaleSettings = new GraphScaleSettings();
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 装置設定の証明書設定の内容を この帳票設定に反映する。
        /// <para>
        /// 検査成績書情報・読み込むデータ・出力項目・帳票フォーマット・保存先・自動印刷・グラフ縮尺 を写す。
        /// 証明書設定に無い項目(判定・測定日時の出力、Excel のバージョン・拡張子、言語ID)はそのまま。
        /// </para>
        /// </summary>
        /// <param name="oMachineSetting">装置設定</param>
        /// <exception cref="ArgumentNullException">装置設定、またはその証明書設定が null</exception>
        /// <exception cref="ArgumentException">証明書設定の値が範囲外</exception>
        public void Apply(IMachineSetting oMachineSetting)
        {
            // The certificate setting is read once, and the same instance is passed to every
            // section method.
            ICertificateSetting oCertificateSetting = oMachineSetting.CertificateSetting;

            // Sections run in this order: header, source data, output items, template, saving
            // folder, graph scale. If a conversion throws in one section, the earlier sections are
            // already copied and the later ones keep their old values.
            this.ApplyCertificateInfo(oCertificateSetting);
            this.ApplySelectReadFileInfo(oCertificateSetting);
            this.ApplyOutputItems(oCertificateSetting);
            this.ApplyCertificateFormat(oCertificateSetting);
            this.ApplySavingFolderInfo(oCertificateSetting);
            this.ApplyGraphScaleSettings(oCertificateSetting);

            // AutoPrint is copied last, so it changes only when none of the section conversions
            // threw.
            mtAutoPrint = oCertificateSetting.AutoPrint;
        }
        #endregion

        #region privateメソッド
        /// <summary>
        /// 検査成績書情報を反映する。
        /// </summary>
        /// <param name="oCertificateSetting">証明書設定</param>
        private void ApplyCertificateInfo(ICertificateSetting oCertificateSetting)
        {
            // The four header strings are copied as they are, null included. Measurement type,
            // standard and date-time are not touched here.
            moCertificateInfo.SerialNumber = oCertificateSetting.SerialNumber;
            moCertificateInfo.WorkName = oCertificateSetting.WorkName;
            moCertificateInfo.Machine = oCertificateSetting.MachineName;
            moCertificateInfo.Comment = oCertificateSetting.Comment;
        }

        /// <summary>
        /// 読み込むデータの選択を反映する。
        /// </summary>
        /// <param name="oCertificateSetting">証明書設定</param>
        private void ApplySelectReadFileInfo(ICertificateSetting oCertificateSetting)
        {
            // A null directory or file name becomes empty so Path.Combine never gets a null
            // argument. For example, directory C:\Data with file a.txt gives C:\Data\a.txt, an
            // empty directory gives just a.txt, and both empty give an empty path.
            string sInFileDir = oCertificateSetting.InFileDir ?? string.Empty;
            string sInFileName = oCertificateSetting.InFileFileName ?? string.Empty;

            // The source type is converted before anything is written. An unknown InFileType
            // therefore throws while every field of this section is still unchanged.
            moSelectReadFileInfo.DataSelectRadioButton = GetDataSelect(oCertificateSetting.InFileType);
            moSelectReadFileInfo.RefFolder = sInFileDir;
            moSelectReadFileInfo.ReadFile = Path.Combine(sInFileDir, sInFileName);

            // This writes into the existing MachinesDataList, so SurfcomFlexData must be non-null.
            // The constructor ensures that unless a caller later assigned null.
            moSelectReadFileInfo.SurfcomFlexData.SelectedDataNo = oCertificateSetting.InFileDataNum;
        }

        /// <summary>
        /// 出力項目を反映する。
        /// </summary>
        /// <param name="oCertificateSetting">証明書設定</param>
        private void ApplyOutputItems(ICertificateSetting oCertificateSetting)
        {
            // Only these three flags and the curve info come from the certificate setting.
            // Judgement and MeasDate stay as they were.
            moOutputItems.CertificateInfo = oCertificateSetting.OutputReportInfo;
            moOutputItems.MeasCondition = oCertificateSetting.OutputMeasCond;
            moOutputItems.MeasResult = oCertificateSetting.OutputMeasResult;
            moOutputItems.OutputCurveInfo = oCertificateSetting.GetOutputCurveInfo();
        }

        /// <summary>
        /// 帳票フォーマットを反映する。
        /// </summary>
        /// <param name="oCertificateSetting">証明書設定</param>
        private void ApplyCertificateFormat(ICertificateSetting oCertificateSetting)
        {
            // A null ReportName becomes the empty string that ReportFormatSetting treats as no
            // template chosen.
            moCertificateFormat.ReportFormat = oCertificateSetting.ReportName ?? string.Empty;
        }

        /// <summary>
        /// 保存先情報を反映する。
        /// </summary>
        /// <param name="oCertificateSetting">証明書設定</param>
        private void ApplySavingFolderInfo(ICertificateSetting oCertificateSetting)
        {
            // The folder is copied without a null check. SavingFolderData.CheckFolder and
            // MakeSavingFilePath treat null like empty and throw E10013.
            moSavingFolderInfo.SavingFolder = oCertificateSetting.OutFileDir;
            // The folder is already written when this conversion runs. An unknown OutFileNameType
            // therefore throws with the new folder in place and the file names still unchanged.
            moSavingFolderInfo.FileSavingType = GetFileSavingType(oCertificateSetting.OutFileNameType);
            // SavingFileName, the prefix used for date-time naming, comes from OutFileNameBaseD.
            // The numbering prefix comes separately from OutFileNameBaseC below, so both prefixes
            // are kept whichever naming type is chosen.
            moSavingFolderInfo.SavingFileName = oCertificateSetting.OutFileNameBaseD;

            // The number is stored as a string padded to five digits, so 42 becomes 00042. A
            // longer value such as 123456 stays whole because PadLeft never truncates.
            // SavingFolderData.FormatNumber later keeps at least this string's length, so the
            // five-digit width survives each increment.
            moSavingFolderInfo.SavingNumberFileData.Number =
                oCertificateSetting.OutFileNameBaseN.ToString().PadLeft(NUMBERING_DIGIT, '0');
            moSavingFolderInfo.SavingNumberFileData.SavingFileName = oCertificateSetting.OutFileNameBaseC;
        }

        /// <summary>
        /// グラフ縮尺設定を反映する。
        /// </summary>
        /// <param name="oCertificateSetting">証明書設定</param>
        private void ApplyGraphScaleSettings(ICertificateSetting oCertificateSetting)
        {
            // The scale type is converted before either field is written. An unknown type
            // therefore throws with both GraphScale and ScaleValue unchanged.
            moGraphScaleSettings.GraphScale = GetGraphScale(oCertificateSetting.GraphScaleType);
            // The parameterless ToString writes a numeric value in the current culture's format.
            // That matches GraphScaleSettings.ScaleValue, which is read back with the OS number
            // format.
            moGraphScaleSettings.ScaleValue = oCertificateSetting.GraphScaleValue.ToString();
        }

        /// <summary>
        /// 入力元の種類から データの選択 を取得する。
        /// </summary>
        /// <param name="eInFileType">入力元の種類</param>
        /// <returns>データの選択</returns>
        private static E_DataSelect GetDataSelect(E_InFileType eInFileType)
        {
            // Config maps to OnlySet, TextFile to TextFile, and Machine to SFLEX. Any other value,
            // such as an undefined integer cast to the enum, throws ArgumentException naming the
            // parameter.
            switch (eInFileType)
            {
                case E_InFileType.Config:
                    return E_DataSelect.OnlySet;

                case E_InFileType.TextFile:
                    return E_DataSelect.TextFile;

                case E_InFileType.Machine:
                    return E_DataSelect.SFLEX;

                default:
                    throw new ArgumentException("Unknown InFileType: " + eInFileType, "eInFileType");
            }
        }

        /// <summary>
        /// 出力ファイル名の種類から ファイル保存方法 を取得する。
        /// </summary>
        /// <param name="eFileNameType">出力ファイル名の種類</param>
        /// <returns>ファイル保存方法</returns>
        private static E_FileSavingType GetFileSavingType(E_FileNameType eFileNameType)
        {
            // DateTime maps to DateTime naming and Continuous maps to Numbering. Any other value
            // throws ArgumentException.
            switch (eFileNameType)
            {
                case E_FileNameType.DateTime:
                    return E_FileSavingType.DateTime;

                case E_FileNameType.Continuous:
                    return E_FileSavingType.Numbering;

                default:
                    throw new ArgumentException("Unknown FileNameType: " + eFileNameType, "eFileNameType");
            }
        }

        /// <summary>
        /// グラフ縮尺の種類から グラフの縮尺 を取得する。
        /// </summary>
        /// <param name="eGraphScaleType">グラフ縮尺の種類</param>
        /// <returns>グラフの縮尺</returns>
        private static E_GraphScale GetGraphScale(E_GraphScaleType eGraphScaleType)
        {
            // Max maps to the device default scale (Default), and Value maps to the user-entered
            // scale (SettingValue). Any other value throws ArgumentException.
            switch (eGraphScaleType)
            {
                case E_GraphScaleType.Max:
                    return E_GraphScale.Default;

                case E_GraphScaleType.Value:
                    return E_GraphScale.SettingValue;

                default:
                    throw new ArgumentException("Unknown GraphScaleType: " + eGraphScaleType, "eGraphScaleType");
            }
        }
        #endregion
    }
}
