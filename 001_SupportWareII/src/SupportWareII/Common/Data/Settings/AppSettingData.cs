/*
 * Builds the application's default settings as a DataContract object. The constructor calls
 * SetDefault, which fills every property from the private constants, fixed literals, the private
 * helper methods and newly constructed nested settings objects. The helpers build per-language
 * folder and font dictionaries by walking every E_LanguageId value. They also return new lists for
 * the curve priority and the decimal-place item labels, so no two instances share a collection.
 * Most setters are private, so from outside only LanguageId and IsShowUnconnectedPanel can be
 * reassigned; the rest keep their defaults unless filled in by deserialization.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Brasanor.Zalvinia.MultiLanguage;
using SupportWareII.Common.Data.Report.Defaults;
using SupportWareII.SysCond.Defaults.ResultParam;

namespace SupportWareII.Common.Data.Settings
{
    /// <summary>
    /// App設定情報
    /// <para>SupportWareII 共通データ</para>
    /// </summary>
    [DataContract]
    public class AppSettingData
    {
        #region// 定数
        /// <summary>
        /// 保存日時書式
        /// </summary>
        private const string DEFAULT_SAVEREPORTDAYTIME = "yyyyMMddHHmmss";
        /// <summary>
        /// 連番桁数
        /// </summary>
        private const int DEFAULT_NUMBERINGDIGIT = 3;
        /// <summary>
        /// テンプレートディレクトリ
        /// </summary>
        private const string DEFAULT_TEMPLATEDIRECTORY = "Template";
        /// <summary>
        /// テンプレート拡張子
        /// </summary>
        private const string DEFAULT_TEMPLATEFILEEXTENTION = ".xlsx";
        /// <summary>
        /// 証明書用画像ファイルの拡張子
        /// </summary>
        private const string DEFAULT_CERTIFICATEIMAGEEXTENSION = ".png";
        /// <summary>
        /// リストボックスの選択位置(単位)
        /// </summary>
        private const int DEFAULT_LISTINDEX_UNIT = 4;
        /// <summary>
        /// リストボックスの選択位置(Ra,Rq)
        /// </summary>
        private const int DEFAULT_LISTINDEX_PP = 2;
        /// <summary>
        /// リストボックスの選択位置(Rz)
        /// </summary>
        private const int DEFAULT_LISTINDEX_Z = 5;
        /// <summary>
        /// 相対指標(場所,日時用)
        /// </summary>
        private const string DEFAULT_UNIT_RELATIVE = "REL";
        /// <summary>
        /// 絶対指標(場所,日時用)
        /// </summary>
        private const string DEFAULT_UNIT_ABSOLUTE = "ABS";
        /// <summary>
        /// 相対指標(測定条件補足値用)
        /// </summary>
        private const string DEFAULT_UNIT_RELATIVE_S130 = "Relative";
        /// <summary>
        /// 絶対指標(測定条件補足値用)
        /// </summary>
        private const string DEFAULT_UNIT_ABSOLUTE_S130 = "Absolute";        
        /// <summary>
        /// 平均線指標(測定条件補足値用)
        /// </summary>
        private const string DEFAULT_UNIT_MEANLINE_S130 = "Mean Line"; // 1.1.0.2変更

        /// <summary>
        /// ファイル名に使用できる文字
        /// </summary>
        private const string DEFAULT_FILEBASE_ALLOWED_CHARA_CURVE = "A,C";

        /// <summary>
        /// 出力データの拡張子
        /// </summary>
        private const string DEFAULT_FILE_EXTENTION_XLS = ".xlsx";

        /// <summary>
        /// 証明書用画像出力ファイルの拡張子
        /// </summary>
        private const string DEFAULT_FILE_EXTENTION_CERTIFICATE_IMAGE = ".JPG";

        /// <summary>
        /// ファイルの最小保存空き容量MB
        /// </summary>
        private const long DEFAULT_MINIMUM_DISK_SPACE_FOR_FILE_STORAGE = 5242880L; //5Mbyte
        #endregion// 定数

        #region プロパティ
        /// <summary>
        /// 表示言語
        /// </summary>
        [DataMember]
        public E_LanguageId LanguageId { get; set; }

        /// <summary>
        /// 表示言語で使用するフォルダ名のリスト
        /// </summary>
        [DataMember]
        public Dictionary<E_LanguageId, string> LanguageFolder { get; private set; }

        /// <summary>
        /// 表示言語で使用するフォント名のリスト
        /// </summary>
        [DataMember]
        public Dictionary<E_LanguageId, string> LanguageFont { get; private set; }

        /// <summary>
        /// 保存日時書式
        /// </summary>
        [DataMember]
        public string SaveReportDayTime { get; private set; }

        /// <summary>
        /// 連番桁数
        /// </summary>
        [DataMember]
        public int NumberingDigit { get; private set; }

        /// <summary>
        /// テンプレートディレクトリ
        /// </summary>
        [DataMember]
        public string TemplateDirectory { get; private set; }

        /// <summary>
        /// テンプレート拡張子
        /// </summary>
        [DataMember]
        public string TemplateFileExtention { get; private set; }

        /// <summary>
        /// 証明書用画像ファイルの拡張子
        /// </summary>
        [DataMember]
        public string CertificateImageExtension { get; private set; }

        /// <summary>
        /// リストボックスの選択位置(単位)
        /// </summary>
        [DataMember]
        public int ListIndex_Unit { get; private set; }

        /// <summary>
        /// リストボックスの選択位置(Ra,Rq)
        /// </summary>
        [DataMember]
        public int ListIndex_PP { get; private set; }

        /// <summary>
        /// リストボックスの選択位置(Rz)
        /// </summary>
        [DataMember]
        public int ListIndex_Z { get; private set; }

        /// <summary>
        /// 相対指標(場所,日時用)
        /// </summary>
        [DataMember]
        public string Unit_Relative { get; private set; }

        /// <summary>
        /// 絶対指標(場所,日時用)
        /// </summary>
        [DataMember]
        public string Unit_Absolute { get; private set; }

        /// <summary>
        /// 相対指標(測定条件補足値用)
        /// </summary>
        [DataMember]
        public string Unit_Relative_S130 { get; private set; }

        /// <summary>
        /// 絶対指標(測定条件補足値用)
        /// </summary>
        [DataMember]
        public string Unit_Absolute_S130 { get; private set; }

        /// <summary>
        /// 中心線指標(測定条件補足値用)
        /// </summary>
        [DataMember]
        public string Unit_MeanLine_S130 { get; private set; }

        /// <summary>
        /// 初期選択曲線上位
        /// </summary>
        [DataMember]
        public List<string> CurvePriority { get; private set; }

        /// <summary>
        /// データホルダに小数点以下の桁数を変更しない項目リストを設定する
        /// </summary>
        [DataMember]
        public List<string> NoChangeDecimalPointList { get; private set; }

        /// <summary>
        /// データホルダに小数点以下の桁数を変更しない項目リストを設定する　且つ　変更を確認するリストを設定する
        /// </summary>
        [DataMember]
        public List<string> NoCheckChangeDecimalPointList { get; private set; }

        /// <summary>
        /// レポート格納データ（ファイル保存）
        /// </summary>
        [DataMember]
        public ReportDefaults ReportDefaults { get; private set; }

        /// <summary>
        /// グラフ格納データ（ファイル保存）
        /// </summary>
        [DataMember]
        public GraphDefaults GraphDefaults { get; private set; }

        /// <summary>
        /// 印刷情報格納データ（ファイル保存）
        /// </summary>
        [DataMember]
        public PrintDefaults PrintDefaults { get; private set; }

        /// <summary>
        /// 測定情報格納データ　測定範囲等
        /// </summary>
        [DataMember]
        public ParamsInfo ParamsInfo { get; private set; }

        /// <summary>
        /// S-Touchベンダー ID
        /// <para>接続機種S-TOUCH用の16進数表記</para>
        /// </summary>
        [DataMember]
        public string VendorId_STouch { get; private set; }

        /// <summary>
        /// S-Touch プロダクト ID
        /// <para>接続機種S-TOUCH用の16進数表記</para>
        /// </summary>
        [DataMember]
        public string ProductId_STouch { get; private set; }

        /// <summary>
        /// S-Touchベンダー ID
        /// <para>接続機種S-TOUCH2用の16進数表記</para>
        /// </summary>
        [DataMember]
        public string VendorId_STouchS550 { get; private set; }

        /// <summary>
        /// S-Touch プロダクト ID
        /// <para>接続機種S-TOUCH2用の16進数表記</para>
        /// </summary>
        [DataMember]
        public string ProductId_STouchS550 { get; private set; }

        /// <summary>
        /// 通信確認を行う回数
        /// </summary>
        [DataMember]
        public int NumberOfCheckCommunicationState { get; private set; }

        /// <summary>
        /// シリアルポート設定データ
        /// </summary>
        [DataMember]
        public SerialSettingData SerialSettingData { get; private set; }

        /// <summary>
        /// Wifi設定データ
        /// </summary>
        [DataMember]
        public WifiSettingData WifiSettingData { get; private set; }

        /// <summary>
        /// 未接続通信パネル表示モード
        /// </summary>
        [DataMember]
        public bool IsShowUnconnectedPanel { get; set; }

        /// <summary>
        /// ファイルに使用できる文字
        /// </summary>
        [DataMember]
        public List<string> FileBase_AllowedCharaCurve { get; private set; }

        /// <summary>
        /// ファイルの最小保存空き容量MB
        /// </summary>
        [DataMember]
        public long MinimumDiskSpaceForFileStrage { get; private set; }// 2.4.0.0 D カップリング解消

        #endregion// プロパティ

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AppSettingData()
        {
            // SetDefault is the single place where properties get their values, so a property
            // added to the class but not assigned there starts as null or zero.
            SetDefault();
        }
        #endregion// コンストラクタ

        #region メソッド
        /// <summary>
        /// デフォルト値を設定する
        /// </summary>
        protected void SetDefault()
        {
            // The display language starts as the operating system's language as reported by
            // ResManagerUtil; because this setter is public, a stored choice can replace it
            // afterwards.
            LanguageId = ResManagerUtil.OperationSystem_LangId;
            // The folder and font maps are keyed by the same enum, and each holds entries only for
            // the languages named in its switch statement.
            LanguageFolder = GetDefaultLanguageFolder();
            LanguageFont = GetDefaultLanguageFont();

            // This format yields a fixed-width 14-digit stamp running from a 4-digit year down to
            // seconds on a 24-hour clock, so such stamps sort as plain text in time order.
            SaveReportDayTime = DEFAULT_SAVEREPORTDAYTIME;

            NumberingDigit = DEFAULT_NUMBERINGDIGIT;

            TemplateDirectory = DEFAULT_TEMPLATEDIRECTORY;

            TemplateFileExtention = DEFAULT_TEMPLATEFILEEXTENTION;

            CertificateImageExtension = DEFAULT_CERTIFICATEIMAGEEXTENSION;

            ListIndex_Unit = DEFAULT_LISTINDEX_UNIT;

            ListIndex_PP = DEFAULT_LISTINDEX_PP;

            ListIndex_Z = DEFAULT_LISTINDEX_Z;

            // Two separate label sets are kept: the short codes REL and ABS for place and date,
            // and the spelled-out words below for the measurement-condition supplementary values.
            // Changing one set leaves the other untouched.
            Unit_Relative = DEFAULT_UNIT_RELATIVE;

            Unit_Absolute = DEFAULT_UNIT_ABSOLUTE;

            Unit_Relative_S130 = DEFAULT_UNIT_RELATIVE_S130;

            Unit_Absolute_S130 = DEFAULT_UNIT_ABSOLUTE_S130;

            Unit_MeanLine_S130 = DEFAULT_UNIT_MEANLINE_S130;

            // Each helper builds and returns a new list, so every instance owns its own
            // collection, and editing one instance's list cannot alter another instance or the
            // defaults.
            CurvePriority = GetDefaultCurvePriority();

            NoChangeDecimalPointList = GetDefaultNoChangeDecimalPointList();

            NoCheckChangeDecimalPointList = GetDefaultNoCheckChangeDecimalPointList();

            // Report, graph and print defaults are plain new instances, so their starting values
            // are whatever their own constructors assign.
            ReportDefaults = new ReportDefaults();

            GraphDefaults = new GraphDefaults();

            PrintDefaults = new PrintDefaults();

            // Unlike the other nested objects, ParamsInfo is constructed and then passed through
            // its own SetDefault, and the ParamsInfo that call returns is what gets stored.
            ParamsInfo = new ParamsInfo().SetDefault();

            // The USB identifiers are kept as hexadecimal text rather than numbers, so any
            // consumer has to parse them in base 16. The S-Touch pair and the S550 pair start with
            // identical values.
            VendorId_STouch = "1A49";

            ProductId_STouch = "00FF";

            VendorId_STouchS550 = "1A49";   // 2.0.0.2 ・ベンダID、プロダクトIDの初期値が機種S550制御用の初期値になっていた為修正
            // 2.0.0.2 ProductIDをデフォルトのまま出荷した場合S-550制御が行われなくなるのでデフォルトの値を変更。上記も修正済。
            ProductId_STouchS550 = "00FF"; 

            NumberOfCheckCommunicationState = 5;

            // Serial and Wi-Fi defaults come from those types' constructors. Serial starts at
            // COM1, 9600 baud, 8 data bits, one stop bit, with no parity and no handshake. Wi-Fi
            // starts at port 5001 with empty address parts. Both start with Timeout 60000 and the
            // text data format.
            SerialSettingData = new SerialSettingData();

            WifiSettingData = new WifiSettingData();

            IsShowUnconnectedPanel = true;

            // Splitting "A,C" on commas gives the two-item list ["A", "C"]. To allow another
            // entry, append it to the constant after a comma with no space, because Split keeps
            // any space as part of the item.
            FileBase_AllowedCharaCurve = DEFAULT_FILEBASE_ALLOWED_CHARA_CURVE.Split(',').ToList();

            // The limit is held in bytes despite the MB in the property description: 5 × 1024 ×
            // 1024 = 5242880.
            MinimumDiskSpaceForFileStrage = DEFAULT_MINIMUM_DISK_SPACE_FOR_FILE_STORAGE; //0.8.0.5 ・IMDGのファイルの最小保存空き容量を100Mbyteから5Mbyteへ
        }

        /// <summary>
        /// デフォルト表示言語で使用する フォルダ名のリスト を取得する
        /// </summary>
        /// <returns>デフォルト表示言語で使用する フォルダ名のリスト</returns>
        private Dictionary<E_LanguageId, string> GetDefaultLanguageFolder()
        {
            // Walks every E_LanguageId value with Aggregate, threading the one dictionary seeded
            // here through each step. Each matching case adds exactly one entry, while a value
            // with no case adds nothing, so the result then has no key for that language.
            return System.Enum.GetValues(typeof(E_LanguageId))
                .Cast<E_LanguageId>()
                .Aggregate(new Dictionary<E_LanguageId, string>(), (oDic, oLang) =>
                {
                    switch (oLang)
                    {
                        case E_LanguageId.E_Lang_Japanese: oDic.Add(oLang, @"Japanese"); break;
                        case E_LanguageId.E_Lang_English: oDic.Add(oLang, @"English"); break;
                        case E_LanguageId.E_Lang_German: oDic.Add(oLang, @"German"); break;
                        case E_LanguageId.E_Lang_French: oDic.Add(oLang, @"French"); break;
                        case E_LanguageId.E_Lang_Chinese: oDic.Add(oLang, @"Chinese"); break;
                        // Folder names are used exactly as written and do not all mirror the enum
                        // names: Italian maps to "Italy", Spanish to "Spain", and Traditional
                        // Chinese becomes "TraditionalChinese" with no underscore.
                        case E_LanguageId.E_Lang_Italy: oDic.Add(oLang, @"Italy"); break;
                        case E_LanguageId.E_Lang_Korean: oDic.Add(oLang, @"Korean"); break;
                        case E_LanguageId.E_Lang_Spain: oDic.Add(oLang, @"Spain"); break;
                        case E_LanguageId.E_Lang_Czech: oDic.Add(oLang, @"Czech"); break;
                        case E_LanguageId.E_Lang_Dutch: oDic.Add(oLang, @"Dutch"); break;
                        case E_LanguageId.E_Lang_Hungarian: oDic.Add(oLang, @"Hungarian"); break;
                        case E_LanguageId.E_Lang_Indonesian: oDic.Add(oLang, @"Indonesian"); break;
                        case E_LanguageId.E_Lang_Malay: oDic.Add(oLang, @"Malay"); break;
                        case E_LanguageId.E_Lang_Polish: oDic.Add(oLang, @"Polish"); break;
                        case E_LanguageId.E_Lang_Portuguese: oDic.Add(oLang, @"Portuguese"); break;
                        case E_LanguageId.E_Lang_Swedish: oDic.Add(oLang, @"Swedish"); break;
                        case E_LanguageId.E_Lang_Thai: oDic.Add(oLang, @"Thai"); break;
                        case E_LanguageId.E_Lang_Traditional_Chinese: oDic.Add(oLang, @"TraditionalChinese"); break;
                        case E_LanguageId.E_Lang_Turkish: oDic.Add(oLang, @"Turkish"); break;
                        case E_LanguageId.E_Lang_Vietnamese: oDic.Add(oLang, @"Vietnamese"); break;
                    }
                    // Returning the same dictionary hands it on to the next enum value, so the
                    // final result is the single seed instance holding every entry added.
                    return oDic;
                });
        }

        /// <summary>
        /// デフォルト表示言語で使用する フォント名のリスト を取得する
        /// </summary>
        /// <returns>デフォルト表示言語で使用する フォント名のリスト</returns>
        private Dictionary<E_LanguageId, string> GetDefaultLanguageFont()
        {
            // Follows the same Aggregate pattern as the folder map and covers the same set of
            // languages.
            return System.Enum.GetValues(typeof(E_LanguageId))
                .Cast<E_LanguageId>()
                .Aggregate(new Dictionary<E_LanguageId, string>(), (oDic, oLang) =>
                {
                    switch (oLang)
                    {
                        // Latin-script languages share Segoe UI, while Japanese, Simplified
                        // Chinese, Korean, Thai and Traditional Chinese each get a font designed
                        // for their script.
                        case E_LanguageId.E_Lang_Japanese: oDic.Add(oLang, @"Meiryo UI"); break;                              // 日本語
                        case E_LanguageId.E_Lang_English: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_German: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_French: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_Chinese: oDic.Add(oLang, @"Microsoft YaHei UI"); break;
                        case E_LanguageId.E_Lang_Italy: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_Korean: oDic.Add(oLang, @"Malgun Gothic"); break;                            // ハングル文字
                        case E_LanguageId.E_Lang_Spain: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_Czech: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_Dutch: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_Hungarian: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_Indonesian: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_Malay: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_Polish: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_Portuguese: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_Swedish: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_Thai: oDic.Add(oLang, @"Leelawadee UI"); break;
                        case E_LanguageId.E_Lang_Traditional_Chinese: oDic.Add(oLang, @"Microsoft JhengHei UI"); break;
                        case E_LanguageId.E_Lang_Turkish: oDic.Add(oLang, @"Segoe UI"); break;
                        case E_LanguageId.E_Lang_Vietnamese: oDic.Add(oLang, @"Segoe UI"); break;
                    }
                    return oDic;
                });
        }

        /// <summary>
        /// デフォルト 初期選択曲線上位 を取得する
        /// </summary>
        /// <returns>デフォルト 初期選択曲線上位</returns>
        private List<string> GetDefaultCurvePriority()
        {
            // Returns the 14 curve codes in a fixed order, P first and PT last. A new list is
            // built on every call.
            return new List<string>() { "P", "R", "W", "WC", "WE", "WEC", "BAC1", "BAC2", "BAC3", "ADC1", "ADC2", "ADC3", "PS", "PT" };
        }

        /// <summary>
        /// デフォルト データホルダに小数点以下の桁数を変更しない項目リスト を取得する
        /// </summary>
        /// <returns>デフォルト データホルダに小数点以下の桁数を変更しない項目リスト</returns>
        private List<string> GetDefaultNoChangeDecimalPointList()
        {
            // Holds six item labels; the trailing comma after "Comment" is allowed by C# and adds
            // no empty item.
            return new List<string>() { "Date", "Time", "No.", "Work", "Inspector", "Comment", };
        }

        /// <summary>
        /// デフォルト データホルダに小数点以下の桁数を変更しない項目リスト且つ変更を確認する項目リスト を取得する
        /// </summary>
        /// <returns>デフォルト データホルダに小数点以下の桁数を変更しない項目リスト且つ変更を確認する項目リスト</returns>
        private List<string> GetDefaultNoCheckChangeDecimalPointList()
        {
            // Holds the single label "Cutoff value", which the summary places under both rules:
            // its decimal places are not changed, and changes to it are checked.
            return new List<string>() { "Cutoff value" };
        }
        #endregion// メソッド
    }
}
