namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// 多言語対応コンポーネントのインターフェース
    /// </summary>
    public interface IMLangComponent
    {
        /// <summary>
        /// リソースを再読み込みする
        /// </summary>
        void LoadResource();

        /// <summary>
        /// FontManagerが変更されたか
        /// </summary>
        bool IsFontManagerChange { get; set; }
    }
}
