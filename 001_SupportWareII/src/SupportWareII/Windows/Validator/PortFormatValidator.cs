using System.Globalization;
using System.Windows.Controls;

namespace SupportWareII.Windows.Validator
{
    /// <summary>
    /// Port
    /// </summary>
    public class PortFormatValidator : ValidatorBase
    {
        /// <summary>
        /// Validate
        /// </summary>
        /// <param name="value"></param>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        public override bool ValidateCore(object value, CultureInfo cultureInfo)
        {
            int result;
            // Only the integer format is checked. A value that is not a string becomes null and
            // fails.
            return int.TryParse(value as string, out result);
        }
    }
}
