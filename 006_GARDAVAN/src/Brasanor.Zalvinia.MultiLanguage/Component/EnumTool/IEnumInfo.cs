namespace Brasanor.Zalvinia.MultiLanguage.Component.EnumTool
{
    /// <summary>
    /// Enumの情報を保持するインターフェイス
    /// </summary>
    public interface IEnumInfo
    {
        #region プロパティ
        /// <summary>
        /// EnumDesignAttribute 情報
        /// </summary>
        string Design { get; }

        /// <summary>
        /// EnumResKeyAttribute.DisplayWord 情報
        /// </summary>
        string DisplayWord { get; }

        /// <summary>
        /// 値
        /// </summary>
        object Value { get; }

        /// <summary>
        /// EnumResKeyAttribute.ResKey 情報
        /// </summary>
        string ResKey { get; }
        #endregion
    }
}
