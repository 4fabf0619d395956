namespace SupportWareII.Machine.STouch550 {
    /// <summary>
    /// 共通定義クラスです。
    /// </summary>
    public class Common {
         /// <summary>
        /// マシン名
        /// </summary>
        public const string MACHINE_NAME   = "Surfcom Touch (550)"	    ;   // マシン名
    }
}
