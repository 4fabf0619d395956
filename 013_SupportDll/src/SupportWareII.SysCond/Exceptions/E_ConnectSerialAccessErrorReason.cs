namespace SupportWareII.SysCond.Exceptions
{
    /// <summary>
    /// ｼﾘｱﾙﾎﾟｰﾄ ｱｸｾｽ時に発生する例外の要因
    /// </summary>
    public enum E_ConnectSerialAccessErrorReason
    {
        /// <summary>
        /// ｱｸｾｽに失敗
        /// </summary>
        AccessError,

        /// <summary>
        /// 空きのﾎﾟｰﾄ指定なし
        /// </summary>
        ClosedAppointedPort,

        /// <summary>
        /// DISABLE状態
        /// </summary>
        DisableValue,

        /// <summary>
        /// 書込みﾀｲﾑｱｳﾄ発生
        /// </summary>
        WriteTimeoutError,

        /// <summary>
        /// 読込みﾀｲﾑｱｳﾄ発生
        /// </summary>
        ReadTimeoutError,

        /// <summary>
        /// ﾚｽﾎﾟﾝｽの結果が正常以外
        /// </summary>
        ResultConversionError,
        
        ///<summary>
        ///CTS信号がHOLDされていない
        /// </summary>
        NotCtsHolding,

        // 以下は SerialDao / WifiDao が使う要因
        /// <summary>未定義のエラー</summary>
        UndefinedError,
        /// <summary>破棄済み</summary>
        Disposed,
        /// <summary>不正なデータ</summary>
        InvalidData,
        /// <summary>タイムアウト</summary>
        Timeout,
        /// <summary>その他</summary>
        Other,
        /// <summary>書き込み失敗</summary>
        WriteFailure,
        /// <summary>引数が null</summary>
        ArgumentNull,
        /// <summary>書き込みタイムアウト</summary>
        WriteTimeout,
        /// <summary>読み込みタイムアウト</summary>
        ReadTimeout,
    }
}
