/*
 * Picks a connection status icon from two bound values, an open flag and a communication type
 * text, and returns it as a WPF image through BitmapSourceFromBitmapConverter. The private enum
 * names encode both type and state, and GetEnumValue filters them by prefix and suffix to choose
 * one. Conversion back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Drawing;
using System.Globalization;

using SupportWareII.Properties;

using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Windows.Components.Converter
{
    /// <summary>
    /// 通信コンバータクラス
    /// </summary>
    public class ConnectionConverter : IMultiValueConverter
    {
        /// <summary>
        /// 通信（enum）
        /// </summary>
        private enum EConnection
        {
            /// <summary>
            /// Names are matched by text: the start must equal the type text and the end must be On
            /// or Off.
            /// </summary>
            COM_On,
            COM_Off,
            Wifi_On,
            Wifi_Off,
        }

        /// <summary>
        /// ソースデータからバインディングターゲットデータにデータを渡す。
        /// </summary>
        /// <param name="values">バインディングソースによって生成された値。</param>
        /// <param name="targetType">バインディングターゲットプロパティの型。</param>
        /// <param name="parameter">使用するコンバータ パラメータ。</param>
        /// <param name="culture">コンバータで使用するカルチャ。</param>
        /// <returns>変換された値。</returns>        
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] must be a bool, or the cast throws. A null values[1] makes StartsWith
            // throw ArgumentNullException in GetEnumValue.
            bool bIsOpen = (bool)values[0];
            string sTypeText = (string)values[1];

            // Any type text that is neither COM nor Wifi still yields a member, by way of the
            // fallback in GetEnumValue.
            EConnection eConnection = GetEnumValue(bIsOpen, sTypeText);

            Bitmap pImage = this.GetImage(eConnection);

            var pConverter = new BitmapSourceFromBitmapConverter();
            
            return pConverter.Convert(pImage, targetType, parameter, culture);
        }

        /// <summary>
        /// Getenum値
        /// </summary>
        /// <param name="isOpen">通信状態</param>
        /// <param name="typeText">タイプ文字列</param>
        /// <returns>通信（enum）</returns>
        private EConnection GetEnumValue(bool isOpen, string typeText)
        {
            IEnumerable<EConnection> o = ((EConnection[])(Enum.GetValues(typeof(EConnection)))).AsEnumerable();
            // A case-sensitive prefix match. For example, "COM" keeps COM_On and COM_Off, while
            // "Offline" keeps nothing.
            o = from p in o where p.ToString().StartsWith(typeText) select p;
            o = from p in o where p.ToString().EndsWith(isOpen ? "On" : "Off") select p;
            // An unknown type such as "Offline" therefore shows the COM_Off icon.
            if (!o.Any()) return EConnection.COM_Off;

            // For the known prefixes, exactly one member remains after both filters.
            return o.First();
        }

        /// <summary>
        /// Get画像
        /// </summary>
        /// <param name="enumValue">通信（enum）</param>
        /// <returns>画像ファイル</returns>
        private Bitmap GetImage(EConnection enumValue)
        {
            switch (enumValue)
            {
                case EConnection.COM_On: return Resources.COM_On;
                case EConnection.COM_Off: return Resources.COM_Off;
                case EConnection.Wifi_On: return Resources.Wifi_On;
                case EConnection.Wifi_Off: return Resources.Wifi_Off;
                // Reached only by a value outside the four declared members.
                default: throw new ArgumentException();
            }
        }

        /// <summary>
        /// ターゲットデータからバイディングソースオブジェクトに値を渡す。
        /// </summary>
        /// <param name="value">バインディング ターゲットによって生成される値。</param>
        /// <param name="targetTypes">ソース プロパティの型の配列。</param>
        /// <param name="parameter">変換に使用するコンバータに渡されるパラメータです。</param>
        /// <param name="culture">使用するカルチャです。</param>
        /// <returns>変換された値。</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way binding; the icon cannot be split back into flag and type.
            throw new NotSupportedException();
        }

    }
}
