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
        NotCtsHolding
    }
}
