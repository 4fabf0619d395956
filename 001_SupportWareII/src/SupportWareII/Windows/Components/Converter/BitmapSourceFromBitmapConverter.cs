using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Windows.Media.Imaging;

using Brasanor.Zalvinia.MultiLanguage;

namespace SupportWareII.Windows.Components.Converter
{
    /// <summary>
    /// バイナリデータ → Bitmap → BitmapSource 変換クラス
    /// </summary>
    public class BitmapSourceFromBitmapConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Bitmapを変換する。
        /// </summary>
        /// <param name="value">Bitmap</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>
        /// BitmapSource 
        /// または  Bitmapでない場合、 string文字列（圧縮ファイル名エントリ名）
        /// または Bitmap変換失敗の場合、null
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Bitmap pBitmap = value as Bitmap;

            if (pBitmap == null)
            {
                // A string, such as an entry name, passes through unchanged. Null and any other
                // non-Bitmap value give null.
                if (value is string)
                    return value;

                return null;
            }

            try
            {
                using (MemoryStream pStream = new MemoryStream())
                {

                    // Re-encoded as PNG, a lossless format the decoder can identify from the
                    // stream itself.
                    pBitmap.Save(pStream, ImageFormat.Png);
                    // Rewind so the decoder reads from the first byte.
                    pStream.Seek(0, SeekOrigin.Begin);

                    return this.CreateBitmapSourceFromBitmap(pStream);
                }

            }
            catch (Exception)
            {
                // Any failure while saving or decoding gives null instead of throwing into the
                // binding.
                return null;
            }


        }

     
        /// <summary>
        /// 変換は無し
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();            
        }

        /// <summary>
        /// Create WPF BitmapSource from a Bitmap in Memory
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private BitmapSource CreateBitmapSourceFromBitmap(Stream stream)
        {
            // OnLoad reads all pixels while the object is created, so disposing the stream at the
            // end of the using block is fine. Single throws unless there is exactly one frame, and
            // PNG gives one.
            WriteableBitmap writableBitmap = 
                new WriteableBitmap
                (BitmapDecoder.Create(stream,
                BitmapCreateOptions.PreservePixelFormat,
                BitmapCacheOption.OnLoad).Frames.Single());


            // Freezing makes the image read-only and usable from threads other than the one that
            // created it.
            writableBitmap.Freeze();

            return writableBitmap;

        }
        
    }
}
