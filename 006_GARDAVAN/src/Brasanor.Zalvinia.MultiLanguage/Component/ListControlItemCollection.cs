using System.Collections.Generic;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// マルチランゲージのリスト用のリストクラスコレクションです。
    /// </summary>
    public class ListControlItemCollection : List<IListControlItem>
    {
    }
}
