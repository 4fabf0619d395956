/*
 * Checks that a value's text form parses as the numeric kind chosen by Type: int, optional int,
 * double or uint. Only whether parsing succeeds matters, since the parsed values are discarded.
 */
using System;
using System.Globalization;

namespace SupportWareII.Windows.Validator
{
    /// <summary>
    /// 数値チェックバリデータ
    /// </summary>
    public class NumericValidator : ValidatorBase
    {
        /// <summary>
        /// Must be one of the four handled kinds, because any other value makes validation throw
        /// NotSupportedException.
        /// </summary>
        public NumericType Type { get; set; }

        public override bool ValidateCore(object value, CultureInfo cultureInfo)
        {
            switch(this.Type)
            {
                case NumericType.Int:
                    int intVal;
                    if (!int.TryParse(value.ToString(), out intVal))
                    {
                        return false;
                    }
                    break;
                case NumericType.NullableInt:
                    int nullableIntVal;
                    // For NullableInt, empty text is valid, and non-empty text must parse as an
                    // int.
                    if (!string.IsNullOrEmpty(value.ToString()) && !int.TryParse(value.ToString(), out nullableIntVal))
                    {
                        return false;
                    }
                    break;
                case NumericType.Double:
                    double dblVal;
                    if (!double.TryParse(value.ToString(), out dblVal))
                    {
                        return false;
                    }
                    break;
                case NumericType.UInt:
                    // Parsing as uint rejects negative text such as "-1".
                    uint uintVal;
                    if (!uint.TryParse(value.ToString(), out uintVal))
                    {
                        return false;
                    }
                    break;
                default:
                    throw new NotSupportedException();
            }
            return true;
        }
    }
}
