using System.Collections.Generic;

namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// 言語リソース設定前管理クラス
    /// </summary>
    public class ResManagerNone : IResource
    {
        internal ResManagerNone() { }

        /// <summary>
        /// 言語ID
        /// </summary>
        public E_LanguageId LangId
        {
            // Fixed to Japanese; assigned values are discarded.
            get { return E_LanguageId.E_Lang_Japanese; }
            set {}
        }

        /// <summary>
        /// 指定したリソースキーのメッセージを取得する。
        /// </summary>
        public string GetString(string sResKey, E_InfoId eDBInfoId)
        {
            // Empty rather than null or fallback text, so text shown before InitManager is blank.
            return string.Empty;
        }

        /// <summary>
        /// 言語IDに対応するリソースファイルが存在するか
        /// </summary>
        /// <param name="eLangId">言語ID</param>
        /// <returns>存在する場合 true</returns>
        public bool IsUseLanguage(E_LanguageId eLangId)
        {
            return false;
        }

        /// <summary>
        /// フォルダにある拡張子が "xml" のファイル名から有効な言語リソースを判断してリストを作成する
        /// </summary>
        public List<E_LanguageId> InitAvailableLang()
        {
            // A new empty list on each call, so AvailableIDList stays empty until another manager
            // is set.
            return new List<E_LanguageId>();
        }
    }
}
