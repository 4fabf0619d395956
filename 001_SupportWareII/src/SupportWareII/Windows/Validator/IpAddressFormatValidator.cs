using System.Globalization;
using System.Windows.Controls;
using System.Net;

namespace SupportWareII.Windows.Validator
{
    /// <summary>
    /// IP
    /// </summary>
    public class IpAddressFormatValidator : ValidatorBase
    {
        /// <summary>
        /// Validate
        /// </summary>
        /// <param name="value"></param>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        public override bool ValidateCore(object value, CultureInfo cultureInfo)
        {
            // A null or non-string value fails TryParse, so Split never sees null. IPv6 text has
            // no dots and is rejected too.
            IPAddress result;
            // 設定 (WifiSettingData.IpAddress) は "a.b.c.d" の4つに分けて保存する: "127.0.1" も TryParse は通す
            return IPAddress.TryParse(value as string, out result) && (value as string).Split('.').Length == 4;
        }
    }
}
