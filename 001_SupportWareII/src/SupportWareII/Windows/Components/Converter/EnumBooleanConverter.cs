/*
 * Binds a group of radio buttons to one enum property, one button per enum value.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SupportWareII.Windows.Components.Converter
{
    /// <summary>
    /// 列挙値とラジオボタンのチェック状態の変換 (ConverterParameter の値のとき true)
    /// </summary>
    public class EnumBooleanConverter : IValueConverter
    {
        #region インタフェースの実装

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Checked only when the bound value equals this button's ConverterParameter.
            return parameter.Equals(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unchecking returns DoNothing, so only the button that becomes checked writes its
            // parameter back to the source.
            return true.Equals(value) ? parameter : Binding.DoNothing;
        }

        #endregion
    }
}
