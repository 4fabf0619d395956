using System.Diagnostics.CodeAnalysis;
using Brasanor.Zalvinia.Attributes;

namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// 使用言語
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
    public enum E_LanguageId
    {
         /// <summary>
         /// 日本語
         /// </summary>
        [EnumResKey("日本語", "Res_Japanese")]
        E_Lang_Japanese = 0,

        /// <summary>
        /// 英語
        /// </summary>
        [EnumResKey("英語", "Res_English")]
        E_Lang_English,

        /// <summary>
        /// ドイツ語
        /// </summary>
        [EnumResKey("ドイツ語", "Res_German")]
        E_Lang_German,

        /// <summary>
        /// フランス語
        /// </summary>
        [EnumResKey("フランス語", "Res_French")]
        E_Lang_French,

        /// <summary>
        /// イタリア語
        /// </summary>
        [EnumResKey("イタリア語", "Res_Italy")]
        E_Lang_Italy,

        /// <summary>
        /// スペイン語
        /// </summary>
        [EnumResKey("スペイン語", "Res_Spain")]
        E_Lang_Spain,

        /// <summary>
        /// 中国語
        /// </summary>
        [EnumResKey("中国語", "Res_Chinese")]
        E_Lang_Chinese,

        /// <summary>
        /// 韓国語
        /// </summary>
        [EnumResKey("韓国語", "Res_Korean")]
        E_Lang_Korean,

        /// <summary>
        /// 中国語 (繁体字)
        /// </summary>
        [EnumResKey("中国語 (繁体字)", "Res_Transitional_Chinese")]
        E_Lang_Traditional_Chinese,

        /// <summary>
        /// タイ語
        /// </summary>
        [EnumResKey("タイ語", "Res_Thai")]
        E_Lang_Thai,

        /// <summary>
        /// マレー語 (マレーシア)
        /// </summary>
        [EnumResKey("マレー語 (マレーシア)", "Res_Malay")]
        E_Lang_Malay,

        /// <summary>
        /// ベトナム語
        /// </summary>
        [EnumResKey("ベトナム語", "Res_Vietnamese")]
        E_Lang_Vietnamese,

        /// <summary>
        /// インドネシア語
        /// </summary>
        [EnumResKey("インドネシア語", "Res_Indonesian")]
        E_Lang_Indonesian,

        /// <summary>
        /// チェコ語
        /// </summary>
        [EnumResKey("チェコ語", "Res_Czech")]
        E_Lang_Czech,

        /// <summary>
        /// ポーランド語
        /// </summary>
        [EnumResKey("ポーランド語", "Res_Polish")]
        E_Lang_Polish,

        /// <summary>
        /// ハンガリー語
        /// </summary>
        [EnumResKey("ハンガリー語", "Res_Hungarian")]
        E_Lang_Hungarian,

        /// <summary>
        /// トルコ語
        /// </summary>
        [EnumResKey("トルコ語", "Res_Turkish")]
        E_Lang_Turkish,

        /// <summary>
        /// スウェーデン語
        /// </summary>
        [EnumResKey("スウェーデン語", "Res_Swedish")]
        E_Lang_Swedish,

        /// <summary>
        /// オランダ語
        /// </summary>
        [EnumResKey("オランダ語", "Res_Dutch")]
        E_Lang_Dutch,

        /// <summary>
        /// ポルトガル語
        /// </summary>
        [EnumResKey("ポルトガル語", "Res_Portuguese")]
        E_Lang_Portuguese
    }
}
