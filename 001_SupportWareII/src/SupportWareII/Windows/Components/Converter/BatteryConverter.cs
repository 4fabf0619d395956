/*
 * Turns a BatteryInfo into a WPF image for binding. The level and charge state pick a member of a
 * private enum, the enum picks a bitmap resource, and BitmapSourceFromBitmapConverter turns that
 * bitmap into the returned value. Because the enum names also serve as match keys, their spelling
 * decides which image a given battery state reaches. Only the source-to-target direction is
 * supported.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Data;

using SupportWareII.Common.Data.Report;
using SupportWareII.Properties;


namespace SupportWareII.Windows.Components.Converter
{
    /// <summary>
    /// バッテリコンバータクラス
    /// </summary>
    public class BatteryConverter : IValueConverter
    {
        /// <summary>
        /// バッテリ（enum）
        /// </summary>
        private enum EBatteryInfo
        {
            /// <summary>
            /// GetEnumValue matches these names by text, so renaming a member changes which battery
            /// states reach it.
            /// </summary>
            Battery_Level1,
            Battery_Level1_Charging,
            Battery_Level2,
            Battery_Level2_Charging,
            Battery_Level3,
            Battery_Level3_Charging,
            Battery_Level4,
            Battery_Level4_Charging,
            Battery_None,
            Battery_Disconnect,
        }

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
            // A direct cast, so a non-BatteryInfo value throws InvalidCastException. A null value
            // passes through and selects the disconnect image.
            BatteryInfo oBatteryInfo = (BatteryInfo)value;

            EBatteryInfo eBatteryInfo = this.GetEnumValue(oBatteryInfo);

            Bitmap pImage = this.GetImage(eBatteryInfo);

            var pConverter = new BitmapSourceFromBitmapConverter();

            // The returned value is whatever BitmapSourceFromBitmapConverter produces for the
            // resource bitmap.
            return pConverter.Convert(pImage, targetType, parameter, culture);
        }

        /// <summary>
        /// バッテリ情報をEnum値に変換する
        /// </summary>
        /// <param name="batteryInfo">バッテリ情報</param>
        /// <returns></returns>
        private EBatteryInfo GetEnumValue(BatteryInfo batteryInfo)
        {
            // Starts from all ten members and narrows them down by name.
            IEnumerable<EBatteryInfo> o = ((EBatteryInfo[])(Enum.GetValues(typeof(EBatteryInfo)))).AsEnumerable();

            if (batteryInfo == null)
            {
                // No battery information maps to Battery_Disconnect.
                o = from p in o where p.ToString().EndsWith("Disconnect") select p;
            }
            else
            {
                // A substring match on the level's text. For example, if it prints as "Level2",
                // both Battery_Level2 and Battery_Level2_Charging remain.
                o = from p in o where p.ToString().Contains(batteryInfo.BatteryLevel.ToString()) select p;
                // The charge state then removes one of the two remaining candidates.
                if (batteryInfo.ChargeState == BatteryInfo.EChargeState.CHARGING)
                {
                    o = from p in o where p.ToString().EndsWith("_Charging") select p;
                }
                else
                {
                    // The not-charging branch keeps every name without "_Charging", which includes
                    // Battery_None and Battery_Disconnect if the level text matched them.
                    o = from p in o where !p.ToString().EndsWith("_Charging") select p;
                }
            }

            // A level text that matches no member name falls back to Battery_Disconnect.
            if (!o.Any()) return EBatteryInfo.Battery_Disconnect;

            // Takes the first remaining member in declaration order.
            return o.First();
        }

        /// <summary>
        /// Get画像
        /// </summary>
        /// <param name="eBatteryInfo">バッテリ（enum）</param>
        /// <returns>画像ファイル</returns>
        private Bitmap GetImage(EBatteryInfo eBatteryInfo)
        {
            // Each enum member has exactly one resource image.
            switch (eBatteryInfo)
            {
                case EBatteryInfo.Battery_Level1: return Resources.Battery_Level1;
                case EBatteryInfo.Battery_Level1_Charging: return Resources.Battery_Level1_Charging;
                case EBatteryInfo.Battery_Level2: return Resources.Battery_Level2;
                case EBatteryInfo.Battery_Level2_Charging: return Resources.Battery_Level2_Charging;
                case EBatteryInfo.Battery_Level3: return Resources.Battery_Level3;
                case EBatteryInfo.Battery_Level3_Charging: return Resources.Battery_Level3_Charging;
                case EBatteryInfo.Battery_Level4: return Resources.Battery_Level4;
                case EBatteryInfo.Battery_Level4_Charging: return Resources.Battery_Level4_Charging;
                case EBatteryInfo.Battery_None: return Resources.Battery_None;
                case EBatteryInfo.Battery_Disconnect: return Resources.Battery_Disconnect;
                // Reached only by a value outside the declared members.
                default: throw new ArgumentException();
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
            // The binding is one-way; a battery image cannot be turned back into data.
            throw new NotSupportedException();
        }
    }
}
