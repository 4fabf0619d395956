/*
 * Static front door for all language lookups: it holds one IResource backend and forwards message,
 * language ID and availability calls to it. Until InitManager runs, the backend is a
 * ResManagerNone, so messages come back empty, LangId reads as Japanese and the available list is
 * empty. InitManager chooses the backend from the resource kind and rebuilds the
 * available-language list, which DisableUseLanguage can then trim. The encoding helpers turn the
 * current LangId into a Windows code page.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Collections.Generic;
using Brasanor.Zalvinia.Attributes;
using Brasanor.Zalvinia.Log;
using System.Text;

namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// 言語リソース用クラス
    /// </summary>
    public static class ResManager
    {
        /// <summary>ログ出力Manager</summary>
        private static readonly ZalviniaLogger moZalviniaLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>リソース取得用インターフェイス</summary>
        private static IResource moResource = new ResManagerNone();

        /// <summary>利用可能言語リスト</summary>
        private static List<E_LanguageId> moAvailableIDList = new List<E_LanguageId>();
    
        /// <summary>
        /// CodePage Shift_JIS 932 
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1705:LongAcronymsShouldBePascalCased", MessageId = "Member")]
        public const int CP_Shift_JIS = 932;

        /// <summary>
        /// CodePage GB2312 936
        /// </summary>
        public const int CP_GB2312 = 936;

        /// <summary>
        /// CodePage "ks_c_5601-1987"
        /// </summary>
        public const int CP_KS_C_5601_1987 = 949;

        /// <summary>
        /// CodePage Windows-1252
        /// </summary>
        public const int CP_Windows_1252 = 1252;

        /// <summary>
        /// CodePage big5 950
        /// </summary>
        private const int CP_big5 = 950;

        private const int CP_windows_874 = 874;

        private const int CP_windows_1258 = 1258;

        private const int CP_windows_1250 = 1250;

        private const int CP_windows_1254 = 1254;

        #region メソッドリソース設定

        /// <summary>
        /// 言語リソースManagerを初期化する
        /// </summary>
        /// <param name="eResource">言語Resourceの設定・Resourceファイル又はResourceデータベース</param>
        public static void InitManager(E_LanguageResource eResource)
        {
            // Calling this again replaces the backend and discards any language chosen on the
            // previous one.
            moZalviniaLog.Debug("InitManager");
            // The four database kinds share ResManagerMDB, which picks its provider from
            // eResource; an undefined value falls back to the empty ResManagerNone.
            switch (eResource)
            {
                case E_LanguageResource.E_Res_File:
                    moResource = new ResManagerFile();
                    break;
                case E_LanguageResource.E_Res_Mdb:
                case E_LanguageResource.E_Res_ACCDB:
                case E_LanguageResource.E_Res_SDF:
                case E_LanguageResource.E_Res_SDF_CE4:
                    moResource = new ResManagerMDB(eResource);
                    break;
                case E_LanguageResource.E_Res_SQLITE:
                    moResource = new ResManagerSqlite(eResource);
                    break;
                default:
                    moResource = new ResManagerNone();
                    break;
            }

            // The list is rebuilt from scratch, so languages removed earlier by DisableUseLanguage
            // come back after a re-init.
            moAvailableIDList = moResource.InitAvailableLang();
        }

        /// <summary>
        /// 言語ID
        /// </summary>
        public static E_LanguageId LangId 
        {
            get
            {
                // Read from the current backend, so the value changes meaning when InitManager
                // swaps it.
                return moResource.LangId;
            }

            set
            {
                // Forwarded as is; ResManagerFile reloads its table only when the value differs,
                // and ResManagerNone ignores it.
                moResource.LangId = value;
            }
        }

        #endregion

        #region メソッド英語取得

        /// <summary>
        /// 指定したリソースキーのメッセージを取得する。
        /// </summary>
        public static string GetString(string sResKey)
        {
            // Looks up the key among normal messages; errors are kept apart and need GetErrString.
            return moResource.GetString(sResKey, E_InfoId.E_Message);
            
        }
        /// <summary>
        /// Same lookup as GetString, but against the error-message set of the backend.
        /// </summary>
        public static string GetErrString(string sResKey)
        {
            return moResource.GetString(sResKey, E_InfoId.E_ErrMessage);

        }

        /// <summary>
        /// 指定されたenum型の値を対応する文字列に変換し返します
        /// </summary>
        /// <returns>変換後の文字列</returns>
        public static string Enum2String(object oValue)
        {

            // Takes the ResKey from the EnumResKey attribute on the value, e.g. E_Lang_English
            // gives "Res_English", then fetches it as a normal message.
            return GetString(EnumResKeyAttribute.GetResKeyAttribute(oValue).ResKey);
        }
        #endregion

        /// <summary>
        /// 利用可能言語リストを取得する
        /// </summary>
        public static List<E_LanguageId> AvailableIDList { get { return moAvailableIDList; }  }

        /// <summary>
        /// 指定した言語IDを使用不可にする
        /// </summary>
        /// <param name="eLangId">使用言語の指定を解除する言語ID</param>
        public static void DisableUseLanguage(params E_LanguageId[] eLangId)
        {
            // Passing no IDs does nothing; a null array makes foreach throw.
            foreach (var id in eLangId)
            {
                // Remove drops only the first match; the list from ResManagerFile holds each
                // language once, so one call clears it.
                if (moAvailableIDList.Contains(id))
                    moAvailableIDList.Remove(id);
            }
        }

        /// <summary>
        /// 設定してある言語IDから文字コードを返す
        /// </summary>
        /// <returns>文字コード</returns>
        public static Encoding GetEncoding
        {
            get
            {
                // For example, with LangId English this asks for code page 1252; before
                // InitManager, LangId is Japanese, so 932 is used.
                return System.Text.Encoding.GetEncoding(GetCodePage(LangId));
            }
        }

        /// <summary>
        /// 言語IDに対応するCodePageを返す
        /// </summary>
        /// <param name="eLangId">言語ID</param>
        /// <returns>CodePage</returns>
        private static int GetCodePage(E_LanguageId eLangId)
        {
            // All 20 E_LanguageId members are listed, so the default is reached only by a number
            // cast to the enum outside its declared range. Western European languages plus Malay
            // and Indonesian share 1252, and Czech, Polish and Hungarian share 1250.
            switch (LangId)
            {
                case E_LanguageId.E_Lang_English:
                case E_LanguageId.E_Lang_German:
                case E_LanguageId.E_Lang_French:
                case E_LanguageId.E_Lang_Italy:
                case E_LanguageId.E_Lang_Spain:
                case E_LanguageId.E_Lang_Malay:
                case E_LanguageId.E_Lang_Indonesian:
                case E_LanguageId.E_Lang_Swedish:
                case E_LanguageId.E_Lang_Dutch:
                case E_LanguageId.E_Lang_Portuguese:
                    return CP_Windows_1252;
                case E_LanguageId.E_Lang_Japanese:
                    return CP_Shift_JIS;
                case E_LanguageId.E_Lang_Korean:
                    return CP_KS_C_5601_1987;
                case E_LanguageId.E_Lang_Chinese:
                    return CP_GB2312;
                case E_LanguageId.E_Lang_Traditional_Chinese:
                    return CP_big5;
                case E_LanguageId.E_Lang_Thai:
                    return CP_windows_874;
                case E_LanguageId.E_Lang_Vietnamese:
                    return CP_windows_1258;
                case E_LanguageId.E_Lang_Czech:
                case E_LanguageId.E_Lang_Polish:
                case E_LanguageId.E_Lang_Hungarian:
                    return CP_windows_1250;
                case E_LanguageId.E_Lang_Turkish:
                    return CP_windows_1254;
                default:
                    // Only an undefined enum value lands here; GetEncoding lets the exception
                    // reach its caller.
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// 言語IDに対応するリソースファイルが存在するか
        /// </summary>
        /// <param name="eLangId">言語ID</param>
        /// <returns>存在する場合 true</returns>
        public static bool IsUseLanguage(E_LanguageId eLangId)
        {
            // The answer comes from the current backend; ResManagerNone always says false.
            return moResource.IsUseLanguage(eLangId);
        }

        /// <summary>
        /// バイナリコードを指定したCodePageで変換する
        /// </summary>
        /// <param name="bArray">変換元のバイト列</param>
        /// <param name="iIndex">開始位置</param>
        /// <param name="iCount">バイト数</param>
        /// <param name="iCodePage">CodePage</param>
        /// <returns>変換後の文字列</returns>
        public static string ConvertToUnicode(byte[] bArray, int iIndex, int iCount, int iCodePage)
        {
            // iIndex and iCount must lie inside bArray, or the decoder throws; bytes invalid for
            // the code page are decoded by the encoding's default fallback.
            return System.Text.Encoding.GetEncoding(iCodePage).GetString(bArray, iIndex, iCount);
        }

        /// <summary>
        /// 変換用メソッド
        /// </summary>
        public static string ConvertToUnicode(Byte[] bArray, int iIndex, int iCount)
        {
            // Only three languages get their own code page here; every other LangId, English
            // included, decodes as Shift_JIS 932.
            switch (LangId)
            {
                case E_LanguageId.E_Lang_Japanese:
                    return ConvertToUnicode(bArray, iIndex, iCount, CP_Shift_JIS);
                case E_LanguageId.E_Lang_Korean:
                    return ConvertToUnicode(bArray, iIndex, iCount, CP_KS_C_5601_1987);
                case E_LanguageId.E_Lang_Chinese:
                    return ConvertToUnicode(bArray, iIndex, iCount, CP_GB2312);
                default:
                    return ConvertToUnicode(bArray, iIndex, iCount, CP_Shift_JIS);
            }
        }
    }
}
