/*
 * Supplies the program's named icon bitmaps, and every one of them is a blank 32 by 32 image built
 * on demand by Blank. Code that asks for an icon by name therefore always gets a valid bitmap of
 * the same size, whichever icon it requests. The Battery_LevelN names follow the Level1 to Level4
 * member names of BatteryInfo.EBatteryLevel, with a _Charging variant for each level.
 */
using System.Drawing;

namespace SupportWareII.Properties
{
    /// <summary>
    /// 画像リソース。アイコン画像は同梱されていないため、空白のプレースホルダー画像を返す。
    /// </summary>
    internal static class Resources
    {
        /// <summary>アイコンの大きさ</summary>
        private const int ICON_SIZE = 32;

        /// <summary>
        /// 空白 (透明) の画像を作る
        /// </summary>
        private static Bitmap Blank()
        {
            // Each call makes a new Bitmap whose pixels are all zero, which is fully transparent
            // in the default 32-bit ARGB format. No instance is cached or shared.
            return new Bitmap(ICON_SIZE, ICON_SIZE);
        }

        /// <summary>
        /// Every getter calls Blank again, so two reads of the same property return two separate
        /// bitmaps, and each caller owns the one it receives.
        /// </summary>
        internal static Bitmap Add { get { return Blank(); } }
        internal static Bitmap Battery_Disconnect { get { return Blank(); } }
        internal static Bitmap Battery_Level1 { get { return Blank(); } }
        internal static Bitmap Battery_Level1_Charging { get { return Blank(); } }
        internal static Bitmap Battery_Level2 { get { return Blank(); } }
        internal static Bitmap Battery_Level2_Charging { get { return Blank(); } }
        internal static Bitmap Battery_Level3 { get { return Blank(); } }
        internal static Bitmap Battery_Level3_Charging { get { return Blank(); } }
        internal static Bitmap Battery_Level4 { get { return Blank(); } }
        internal static Bitmap Battery_Level4_Charging { get { return Blank(); } }
        internal static Bitmap Battery_None { get { return Blank(); } }
        internal static Bitmap COM_Off { get { return Blank(); } }
        internal static Bitmap COM_On { get { return Blank(); } }
        internal static Bitmap Cancel { get { return Blank(); } }
        internal static Bitmap Delete { get { return Blank(); } }
        internal static Bitmap Document { get { return Blank(); } }
        internal static Bitmap Export { get { return Blank(); } }
        internal static Bitmap Folder { get { return Blank(); } }
        internal static Bitmap Import { get { return Blank(); } }
        internal static Bitmap OK { get { return Blank(); } }
        internal static Bitmap Power { get { return Blank(); } }
        internal static Bitmap Setting { get { return Blank(); } }
        internal static Bitmap Update { get { return Blank(); } }
        internal static Bitmap Wifi_Off { get { return Blank(); } }
        internal static Bitmap Wifi_On { get { return Blank(); } }
    }
}
