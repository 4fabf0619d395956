namespace Brasanor.Zalvinia.MultiLanguage.Component.Menu
{
    /// <summary>
    /// メニュー用インターフェース
    /// </summary>
    public interface IMenu
    {
    　　///　<summary>
    　　///　リソースキー
    　　///　</summary>
        string ResKey { get; }
    　　///　<summary>
    　　///　ホットキー
    　　///　</summary>
        string HotKey { get; }
    　　///　<summary>
    　　///　ツールチップ用リソースキー
    　　///　</summary>
        string TooltipReskey { get; }
    　　///　<summary>
    　　///　情報ログ用リソースキー
    　　///　</summary>
        string InfoLogKey { get; }
        /// <summary>
        /// テキストの変更
        /// </summary>
        /// <param name="sText">テキスト</param>
        void SetText(string sText);

        /// <summary>
        /// ツールチップの文字列の変更
        /// </summary>
        /// <param name="sText">テキスト</param>
        void SetTooltipText(string sText);
    }
}
