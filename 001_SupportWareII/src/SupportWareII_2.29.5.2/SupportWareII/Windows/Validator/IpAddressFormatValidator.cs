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
            IPAddress result;
            return IPAddress.TryParse(value as string, out result);
        }
    }
}
