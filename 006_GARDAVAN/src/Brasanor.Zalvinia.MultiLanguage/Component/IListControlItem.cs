using System.Xml.Serialization;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// 多言語コンボボックスアイテム用インターフェース
    /// </summary>
    public interface IListControlItem
    {
        /// <summary>
        /// アイテム
        /// </summary>
        object Value { get; set; }


        /// <summary>
        /// リストに表示するアイテムの文字列
        /// </summary>
        [XmlIgnore]
        string DisplayWord { get; }
    }
}
