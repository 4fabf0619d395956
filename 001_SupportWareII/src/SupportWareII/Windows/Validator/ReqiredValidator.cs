/*
 * Fails when the value is not a string or is empty, so non-text values count as missing.
 */
using System.Globalization;
using System.Windows.Controls;

namespace SupportWareII.Windows.Validator
{
    public class ReqiredValidator : ValidatorBase
    {
        public override bool ValidateCore(object value, CultureInfo cultureInfo)
        {
            return !string.IsNullOrEmpty(value as string);
        }
    }
}
