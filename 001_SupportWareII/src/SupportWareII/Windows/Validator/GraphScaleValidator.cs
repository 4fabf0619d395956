/*
 * Validates a graph scale entry. It must parse as a decimal, be greater than zero and have at most
 * one digit after a '.'; parse and sign failures set E10027 and extra decimals set E10038, which
 * ValidatorBase turns into the message.
 */
using System;
using System.Globalization;
using SupportWareII.Common.Manager;

using Brasanor.Zalvinia.MultiLanguage;

namespace SupportWareII.Windows.Validator
{
    class GraphScaleValidator : ValidatorBase
    {
        public override bool ValidateCore(object value, CultureInfo cultureInfo)
        {
            decimal dValue;
            string sValue = value.ToString();

            // When the app language is German, the input is read with de-DE rules (comma as
            // decimal mark, dot for thousands) and then rewritten by dValue.ToString(), so the
            // later checks see that form. For example, "1.234,5" parses to 1234.5.
            if (SettingManager.GetInstance().AppSettingData.LanguageId == E_LanguageId.E_Lang_German)
            {
                var tGermanCulture = CultureInfo.CreateSpecificCulture("de-DE");

                NumberStyles tStyle = NumberStyles.AllowLeadingWhite
                                     | NumberStyles.AllowTrailingWhite
                                     | NumberStyles.AllowLeadingSign
                                     | NumberStyles.AllowDecimalPoint
                                     | NumberStyles.AllowThousands
                                     | NumberStyles.AllowExponent;

                if (!Decimal.TryParse(sValue, tStyle, tGermanCulture, out dValue))
                {
                    this.ErrMsgResKey = "E10027";
                    return false;
                }
                else
                {
                    sValue = dValue.ToString();
                }
            }
            else
            {
                if (!decimal.TryParse(sValue, out dValue))
                {
                    this.ErrMsgResKey = "E10027";
                    return false;
                }
            }

            if (!decimal.TryParse(sValue, out dValue))
            {
                this.ErrMsgResKey = "E10027";
                return false;
            }

            // Math.Sign must be 1, so zero and negative values fail.
            int sign = Math.Sign(dValue);
            if (sign != 1)
            {
                this.ErrMsgResKey = "E10027";
                return false;
            }

            // The decimal count is the text after a '.': "0.5" passes, while "0.25" and "1.50"
            // fail with E10038.
            string[] tCountSplit = sValue.Split(new char[] { '.' });
            if (tCountSplit.Length == 2 && tCountSplit[1].Length > 1)
            {
                this.ErrMsgResKey = "E10038";
                return false;
            }


            return true;
        }
    }
}
