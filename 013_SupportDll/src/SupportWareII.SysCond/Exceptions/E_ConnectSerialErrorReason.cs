namespace SupportWareII.SysCond.Exceptions
{
    /// <summary>
    /// ｼﾘｱﾙﾎﾟｰﾄ 接続時に発生する例外の要因
    /// </summary>
    public enum E_ConnectSerialErrorReason
    {
        /// <summary>
        /// ﾎﾟｰﾄOPEN失敗
        /// </summary>
        OpenError,

        /// <summary>
        /// ｱｸｾｽに失敗
        /// </summary>
        AccessError,

        /// <summary>
        /// 空きのﾎﾟｰﾄ指定なし
        /// </summary>
        ClosedAppointedPort,

        /// <summary>
        /// ﾎﾟｰﾄCLOSE失敗
        /// </summary>
	    CloseError,

        /// <summary>
        /// DISABLE PORT
        /// </summary>
	    DisabledPort,

        /// <summary>
        /// DISABLE PORT NAME
        /// </summary>
	    DisabledPortName,

        /// <summary>
        /// DISABLE
        /// </summary>
	    DisableValue,

        /// <summary>
        /// HOLDING DISABLE PROPERTY.
        /// </summary>
	    HoldingDisabledProperty,

        /// <summary>
        /// OPENトライ先のポートが存在しない
        /// </summary>
        OpendAppointedPort,
    }
}
