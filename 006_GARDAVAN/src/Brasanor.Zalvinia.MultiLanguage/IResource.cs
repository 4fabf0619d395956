using System.Collections.Generic;

namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// 言語リソース取得用インターフェイス
    /// </summary>
    public interface IResource
    {
        /// <summary>
        /// 言語ID
        /// </summary>
        E_LanguageId LangId { get; set; }

        /// <summary>
        /// 指定したリソースキーのメッセージを取得する。
        /// </summary>
        string GetString(string sResKey, E_InfoId eDBInfoId);

        /// <summary>
        /// フォルダにある拡張子が "xml" のファイル名から有効な言語リソースを判断してリストを作成する
        /// </summary>
        List<E_LanguageId> InitAvailableLang();

        /// <summary>
        /// 言語IDに対応するリソースファイルが存在するか
        /// </summary>
        /// <param name="eLangId">言語ID</param>
        /// <returns>存在する場合 true</returns>
        bool IsUseLanguage(E_LanguageId eLangId);
    }
}
