/*
 * Converts graph scale values to display text and back, adjusting the decimal separator when the
 * application language setting is German. Convert uses the value's ToString and swaps dots for
 * commas. ConvertBack parses with the de-DE culture in the German case and with the current
 * culture otherwise. Unparseable input becomes decimal zero rather than an error.
 */
using System;
using System.Globalization;

using SupportWareII.Common.Manager;

using Brasanor.Zalvinia.MultiLanguage;

namespace SupportWareII.Windows.Components.Converter
{
    /// <summary>
    /// グラフスケール変換クラス
    /// </summary>
    class GraphScaleConverter : System.Windows.Data.IValueConverter
    {

        #region インタフェースの実装

        /// <summary>
        /// ソースデータからバインディングターゲットデータにデータを渡す。
        /// </summary>
        /// <param name="value">バインディングソースによって生成された値。</param>
        /// <param name="targetType">バインディングターゲットプロパティの型。</param>
        /// <param name="parameter">使用するコンバータ パラメータ。</param>
        /// <param name="culture">コンバータで使用するカルチャ。</param>
        /// <returns>変換された値。</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws NullReferenceException. Only dots are replaced, so for example
            // 0.25 becomes "0,25".
            string sValue = value.ToString();

            // 言語判定
            if (SettingManager.GetInstance().AppSettingData.LanguageId == E_LanguageId.E_Lang_German)
            {
                // 独語時は小数点のドットをカンマに変換する
                sValue = sValue.Replace('.', ',');
            }

            // Always returns a string, whatever targetType asks for.
            return sValue;
        }

        /// <summary>
        /// ターゲットデータからバイディングソースオブジェクトに値を渡す。
        /// </summary>
        /// <param name="value">バインディングターゲットによって生成された値。</param>
        /// <param name="targetType">変換後オブジェクトの型。</param>
        /// <param name="parameter">使用するコンバータ パラメータ。</param>
        /// <param name="culture">コンバータで使用するカルチャ。</param>
        /// <returns>変換された値。</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws NullReferenceException here as well.
            string sValue = value.ToString();

            decimal dValue;

            // 言語判定
            if (SettingManager.GetInstance().AppSettingData.LanguageId == E_LanguageId.E_Lang_German)
            {
                // 独語時は小数点とグループ化記号を明示的に指定
                CultureInfo provider = CultureInfo.CreateSpecificCulture("de-DE");
                // de-DE uses a comma for decimals and a dot for grouping, so "1.234,5" parses as
                // 1234.5. A plain "0,25" parses as 0.25.
                NumberStyles style =    NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign
                                        | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent;
                if (!decimal.TryParse(sValue, style, provider, out dValue))
                {
                    // Text that cannot be parsed becomes zero instead of a binding error.
                    return decimal.Zero;
                }
            }
            else
            {
                // Without a provider, TryParse uses the current culture and the default number
                // style.
                if(!decimal.TryParse(sValue, out dValue))
                {
                    return decimal.Zero;
                }
            }

            // The parsed value goes back to the source as a decimal.
            return dValue;
        }

        #endregion


    }
}
