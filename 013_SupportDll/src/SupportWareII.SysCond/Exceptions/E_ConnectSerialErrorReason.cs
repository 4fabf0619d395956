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

        // 以下は SerialDao / WifiDao が使う要因
        /// <summary>不正なポート</summary>
        InvaildPort,
        /// <summary>OPEN 失敗</summary>
        Open,
        /// <summary>破棄済み</summary>
        Disposed,
        /// <summary>CLOSE 済み</summary>
        Closed,
        /// <summary>パラメータ不正</summary>
        ParameterInvalid,
        /// <summary>処理失敗</summary>
        ProcessFail,
        /// <summary>その他</summary>
        Other,
        /// <summary>フロー制御設定不正</summary>
        FlowSettingInvalid,
        /// <summary>OPEN されていない</summary>
        NotOpen,
        /// <summary>ポート名不正</summary>
        PortNameInvalid,
        /// <summary>同じデバイス情報で二重 OPEN</summary>
        DeviceInfoDobuleOpenError,
        /// <summary>他のデバイスが OPEN 済み</summary>
        OtherDeviceDobuleOpenError,
        /// <summary>ポートへのアクセス拒否</summary>
        PortAccessDenied,
    }
}
