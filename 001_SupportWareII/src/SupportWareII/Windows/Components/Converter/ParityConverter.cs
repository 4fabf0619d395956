/*
 * Maps System.IO.Ports.Parity values to localized labels from ResManager and back. Only Even, None
 * and Odd are handled. Any other Parity value or unexpected input raises NotSupportedException in
 * both directions.
 */
using System;
using System.IO.Ports;

using SupportWareII.Properties;

using Brasanor.Zalvinia.MultiLanguage;

namespace SupportWareII.Windows.Components.Converter
{
    /// <summary>
    /// パリティコンバータクラス
    /// </summary>
    public class ParityConverter : System.Windows.Data.IValueConverter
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
            // Rejects null and anything that is not a Parity.
            if (!(value is Parity)) throw new NotSupportedException();

            switch ((Parity)value)
            {
                case Parity.Even: return ResManager.GetString("Res_SP_Parity_Even");
                case Parity.None: return ResManager.GetString("Res_SP_Parity_None");
                case Parity.Odd: return ResManager.GetString("Res_SP_Parity_Odd");
                // Mark and Space have no label here.
                default: throw new NotSupportedException();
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
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a string becomes null here and is then compared against the
            // labels.
            var pString = value as string;

            // The labels are fetched again on each call and compared exactly. If two labels were
            // identical, the earlier check would win.
            if (pString == ResManager.GetString("Res_SP_Parity_Even")) return Parity.Even;
            if (pString == ResManager.GetString("Res_SP_Parity_None")) return Parity.None;
            if (pString == ResManager.GetString("Res_SP_Parity_Odd")) return Parity.Odd;

            // Text that matches no label cannot be mapped back to a Parity.
            throw new NotSupportedException();
        }

        #endregion


    }
}
