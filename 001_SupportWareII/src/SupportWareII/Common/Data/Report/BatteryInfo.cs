namespace SupportWareII.Common.Data.Report
{
    /// <summary>
    /// バッテリー情報 (RBATY の応答 "RBATY,充電状態,残量")
    /// </summary>
    public class BatteryInfo
    {
        /// <summary>
        /// 充電状態
        /// </summary>
        public enum EChargeState
        {
            /// <summary>充電していない</summary>
            NOTCHARGING = 0,
            /// <summary>充電中</summary>
            CHARGING = 1,
            /// <summary>残量低下</summary>
            LOWCHARGING = 2,
        }

        /// <summary>
        /// バッテリー残量 (名前は BatteryConverter がアイコン名 Battery_LevelN と照合する)
        /// </summary>
        public enum EBatteryLevel
        {
            /// <summary>残量なし・不明</summary>
            ZERO = 0,
            Level1 = 1,
            Level2 = 2,
            Level3 = 3,
            Level4 = 4,
        }

        /// <summary>充電状態</summary>
        public EChargeState ChargeState { get; set; }

        /// <summary>バッテリー残量</summary>
        public EBatteryLevel BatteryLevel { get; set; }
    }
}
