/*
 * Adapts a yes/no check to WPF's ValidationRule. Subclasses implement ValidateCore, and a failure
 * becomes an invalid result whose message is the resource text for ErrMsgResKey, which a subclass
 * or the markup sets.
 */
using System.Globalization;
using System.Windows.Controls;
using Brasanor.Zalvinia.MultiLanguage;

namespace SupportWareII.Windows.Validator
{
    public abstract class ValidatorBase : ValidationRule
    {
        // エラーメッセージのリソースキー
        public string ErrMsgResKey { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!this.ValidateCore(value, cultureInfo))
            {
                return new ValidationResult(false, ResManager.GetErrString(this.ErrMsgResKey));
            }
            return new ValidationResult(true, "");
        }

        public abstract bool ValidateCore(object value, CultureInfo cultureInfo);
    }
}
