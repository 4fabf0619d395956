using System.Drawing;

namespace SupportWareII.Machine.HANDYPlus.Properties
{
    /// <summary>
    /// 装置プラグインのリソース
    /// <para>画像は同梱されていないため、空白の画像を返す</para>
    /// </summary>
    internal static class Resources
    {
        /// <summary>装置画像の大きさ</summary>
        private const int IMAGE_SIZE = 128;

        /// <summary>装置画像</summary>
        internal static Bitmap MachineImage { get { return new Bitmap(IMAGE_SIZE, IMAGE_SIZE); } }
    }
}
