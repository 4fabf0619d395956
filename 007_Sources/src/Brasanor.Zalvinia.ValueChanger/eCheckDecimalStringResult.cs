namespace Brasanor.Zalvinia.ValueChanger
{
    /// <summary>
    /// 数値の文字列の入力チェック結果
    /// </summary>
    public enum eCheckDecimalStringResult
    {
        /// <summary>
        /// 正しい
        /// </summary>
        Valid,

        /// <summary>
        /// フォーマットが異なる
        /// </summary>
        InvalidFormat,

        /// <summary>
        /// 上限を超えている
        /// </summary>
        OverLimit,

        /// <summary>
        /// 下限を下回っている
        /// </summary>
        UnderLimit,

        /// <summary>
        /// 小数の桁数が異なる
        /// </summary>
        InvalidDecimalDigits,
    }
}
