namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// 情報の　種類を表す列挙体
    /// </summary>
    public enum E_InfoId
    {
        /// <summary>
        /// メッセージ
        /// </summary>
        E_Message,

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        E_ErrMessage
    }
}
