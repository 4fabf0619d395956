namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// 多言語TreeViewItem用インターフェース
    /// </summary>
    public interface IMLangTreeViewNode
    {
        /// <summary>
        /// 多言語化用のバインディングプロパティを定義
        /// </summary>
        string DisplayValue { get; }
    }
}
