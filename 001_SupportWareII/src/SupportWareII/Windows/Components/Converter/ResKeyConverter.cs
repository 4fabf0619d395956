/*
 * One-way converter that turns a resource key into text in the current language.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using Brasanor.Zalvinia.MultiLanguage;

namespace SupportWareII.Windows.Components.Converter
{
    /// <summary>
    /// リソースキーを現在の言語の文字列にする (Themes/Generic.xaml の MLang コントロール用)
    /// </summary>
    public class ResKeyConverter : IValueConverter
    {
        #region インタフェースの実装

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string reaches GetString as null.
            return ResManager.GetString(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Translated text cannot be mapped back to a key, so two-way binding through this
            // converter is rejected.
            throw new NotSupportedException();
        }

        #endregion
    }
}
