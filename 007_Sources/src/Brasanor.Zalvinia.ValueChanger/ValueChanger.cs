/*
 * Single entry point that hands out one shared instance of each type-specific changer. Every
 * instance is created once in a static field initializer, and each property returns that same
 * object on every call. Any state held inside a changer is therefore shared by all callers in the
 * process.
 */
namespace Brasanor.Zalvinia.ValueChanger
{
    /// <summary>
    /// 値の変換
    /// </summary>
    public static class ValueChanger
    {
        /// <summary>
        /// These fields are never reassigned, so the properties below keep returning the same
        /// objects.
        /// </summary>
        private static BoolChanger moBool = new BoolChanger();
        private static DateTimeChanger moDateTime = new DateTimeChanger();
        private static DecimalChanger moDecimal = new DecimalChanger();
        private static DoubleChanger moDouble = new DoubleChanger();
        private static IntChanger moInt = new IntChanger();
        private static ObjectChanger moObject = new ObjectChanger();
        private static SqlChanger moSql = new SqlChanger();
        private static StringChanger moString = new StringChanger();
        private static UncategorizedChanger moUncategorized = new UncategorizedChanger();

        /// <summary>
        /// BoolのValueChanger処理クラス
        /// </summary>
        public static BoolChanger BoolChanger
        {
            // Each getter returns the stored instance without creating a new one.
            get { return moBool; }
        }
        /// <summary>
        /// DateTimeのValueChanger処理クラス
        /// </summary>
        public static DateTimeChanger DateTimeChanger
        {
            get { return moDateTime; }
        }
        /// <summary>
        /// DecimalのValueChanger処理クラス
        /// </summary>
        public static DecimalChanger DecimalChanger
        {
            get { return moDecimal; }
        }
        /// <summary>
        /// DoubleのValueChanger処理クラス
        /// </summary>
        public static DoubleChanger DoubleChanger
        {
            get { return moDouble; }
        }
        /// <summary>
        /// IntのValueChanger処理クラス
        /// </summary>
        public static IntChanger IntChanger
        {
            get { return moInt; }
        }
        /// <summary>
        /// ObjectのValueChanger処理クラス
        /// </summary>
        public static ObjectChanger ObjectChanger
        {
            get { return moObject; }
        }
        /// <summary>
        /// SqlのValueChanger処理クラス
        /// </summary>
        public static SqlChanger SqlChanger
        {
            get { return moSql; }
        }
        /// <summary>
        /// StringのValueChanger処理クラス
        /// </summary>
        public static StringChanger StringChanger
        {
            get { return moString; }
        }
        /// <summary>
        /// UncategorizedのValueChanger処理クラス
        /// </summary>
        public static UncategorizedChanger UncategorizedChanger
        {
            get { return moUncategorized; }
        }
    }
}
