/*
 * Maps serial baud rates between their integer value and a localized display string.
 * GetBaudRateList builds name/value pairs from E_Baudrate, using ResManager with the resource key
 * from each member's EnumResKey attribute. Convert goes from number to text and ConvertBack from
 * text to number, both by searching that list. The list is rebuilt on every call, so the strings
 * follow whatever ResManager returns at that moment. Any failure in either direction is reported
 * as NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Globalization;

using Brasanor.Zalvinia.Attributes;
using Brasanor.Zalvinia.MultiLanguage;

namespace SupportWareII.Windows.Components.Converter
{
    /// <summary>
    /// ボーレートコンバータクラス
    /// </summary>
    public class BaudRateConverter : IValueConverter
    {
        /// <summary>
        /// ボーレートリストの取得
        /// </summary>
        /// <returns>ボーレートリスト</returns>
        public static IEnumerable<KeyValuePair<string, int>> GetBaudRateList()
        {
            // A deferred query that is enumerated afresh each time. It yields one pair per member,
            // thirteen in all, in ascending value order as Enum.GetValues returns them.
            return
                from E_Baudrate o in Enum.GetValues(typeof(E_Baudrate))
                select new KeyValuePair<string, int>(ResManager.GetString(o.ToResKeyEnum()), (int)o);
        }

        /// <summary>
        /// ソースデータからバインディングターゲットデータにデータを渡す。
        /// </summary>
        /// <param name="value">バインディングソースによって生成された値。</param>
        /// <param name="targetType">バインディングターゲットプロパティの型。</param>
        /// <param name="parameter">使用するコンバータ パラメータ。</param>
        /// <param name="culture">コンバータで使用するカルチャ。</param>
        /// <returns>変換された値。</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Each enum member's integer value is the baud rate itself, and that is the number
            // this converter exchanges with the source.
            try
            {
                // The value must be a boxed int; any other type throws InvalidCastException inside
                // the try. For example, 9600 gives the localized string for Baudrate_9600, while
                // 1000 matches nothing and makes Single throw.
                KeyValuePair<string, int> oKeyPair = GetBaudRateList().Single(o => (int)value == o.Value);
                return oKeyPair.Key;
            }
            catch
            {
                // Every failure, whether a bad type, no match or several matches, is turned into
                // this single exception type.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// ターゲットデータからバイディングソースオブジェクトに値を渡す。
        /// </summary>
        /// <param name="value">バインディングターゲットによって生成された値。</param>
        /// <param name="targetType">変換後オブジェクトの型。</param>
        /// <param name="parameter">使用するコンバータ パラメータ。</param>
        /// <param name="culture">コンバータで使用するカルチャ。</param>
        /// <returns>変換された値。</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The text must equal a display string exactly. If two members had the same
                // display string, Single would throw here.
                KeyValuePair<string, int> oKeyPair = GetBaudRateList().Single(o => o.Key == (string)value);
                return oKeyPair.Value;
            }
            catch
            {
                // As in Convert, the original exception is replaced by NotSupportedException.
                throw new NotSupportedException();
            }
        }


        /// <summary>
        /// ボーレート（enum）
        /// </summary>
        public enum E_Baudrate
        {
            /// <summary>300</summary>
            [EnumResKey("Baudrate_300", "Res_SP_Boudrate_300")]
            Baudrate_300 = 300,
            /// <summary>600</summary>
            [EnumResKey("Baudrate_600", "Res_SP_Boudrate_600")]
            Baudrate_600 = 600,
            /// <summary>1200</summary>
            [EnumResKey("Baudrate_1200", "Res_SP_Boudrate_1200")]
            Baudrate_1200 = 1200,
            /// <summary>2400</summary>
            [EnumResKey("Baudrate_2400", "Res_SP_Boudrate_2400")]
            Baudrate_2400 = 2400,
            /// <summary>4800</summary>
            [EnumResKey("Baudrate_4800", "Res_SP_Boudrate_4800")]
            Baudrate_4800 = 4800,
            /// <summary>9600</summary>
            [EnumResKey("Baudrate_9600", "Res_SP_Boudrate_9600")]
            Baudrate_9600 = 9600,
            /// <summary>19200</summary>
            [EnumResKey("Baudrate_19200", "Res_SP_Boudrate_19200")]
            Baudrate_19200 = 19200,
            /// <summary>38400</summary>
            [EnumResKey("Baudrate_38400", "Res_SP_Boudrate_38400")]
            Baudrate_38400 = 38400,
            /// <summary>57600</summary>
            [EnumResKey("Baudrate_57600", "Res_SP_Boudrate_57600")]
            Baudrate_57600 = 57600,
            /// <summary>115200</summary>
            [EnumResKey("Baudrate_115200", "Res_SP_Boudrate_115200")]
            Baudrate_115200 = 115200,
            /// <summary>230400</summary>
            [EnumResKey("Baudrate_230400", "Res_SP_Boudrate_230400")]
            Baudrate_230400 = 230400,
            /// <summary>460800</summary>
            [EnumResKey("Baudrate_460800", "Res_SP_Boudrate_460800")]
            Baudrate_460800 = 460800,
            /// <summary>921600</summary>
            [EnumResKey("Baudrate_921600", "Res_SP_Boudrate_921600")]
            Baudrate_921600 = 921600,
        }
    }


}
