/*
 * Validates text entered through a WPF binding according to a chosen input kind, Decimal by
 * default. Every outcome raises either OnInputValid or OnInputError before returning the matching
 * ValidationResult, so listeners can follow validity without reading results. Empty or null
 * entries pass for the numeric kinds, Text accepts anything non-null including an empty string,
 * Date needs a parseable date, and any other kind fails.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Bloomberg.Util;

namespace ElriVel
{
    public class TextInputRule : ValidationRule
    {
        private InputType _inputType = InputType.Decimal;

        public delegate void OnInputErrorHandler(object sender, OnInputValidationChangedEventArg e);

        public delegate void OnInputValidHandler(object sender, OnInputValidationChangedEventArg e);

        public InputType InputType
        {
            get { return _inputType; }
            set { _inputType = value; }
        }

        public event OnInputErrorHandler OnInputError;

        public event OnInputValidHandler OnInputValid;

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            DateTime dateTime;
            double d;
            int i;

            switch (_inputType)
            {
                case InputType.Date:
                    // DateTime.TryParse uses the current culture, so accepted date formats follow
                    // the user's regional settings.
                    if (DateTime.TryParse(value.ToString(), out dateTime))
                    {
                        InputValid();
                        return new ValidationResult(true, null);
                    }
                    else
                    {
                        InputError();
                        return new ValidationResult(false, "Illegal input - not a valid date format");
                    }
                case InputType.Decimal:
                case InputType.PositiveDecimal:
                    if (value == null || value.ToString() == string.Empty)
                    {
                        InputValid();
                        return new ValidationResult(true, null);
                    }

                    // Parsing uses CultureInfo.CurrentCulture; the cultureInfo argument is not
                    // consulted. Thousands separators, exponents and leading spaces are not
                    // allowed, so under a dot-decimal culture such as en-US "1,000", "1e3" and "
                    // 5" fail while "-2.5 " parses.
                    if (double.TryParse(value.ToString(), NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out d))
                    {
                        // Negative values fail only for PositiveDecimal: -0.5 passes Decimal but
                        // is rejected here, while 0 is accepted.
                        if (_inputType == InputType.PositiveDecimal && d < 0)
                        {
                            InputError();
                            return new ValidationResult(false, "Illegal input - not a positive decimal");
                        }
                        else
                        {
                            InputValid();
                            return new ValidationResult(true, null);
                        }
                    }
                    else
                    {
                        InputError();
                        return new ValidationResult(false, "Illegal input - not a valid decimal");
                    }
                case InputType.Text:
                    // Only null fails; an empty string counts as valid text.
                    if (value == null)
                    {
                        InputError();
                        return new ValidationResult(false, "Illegal input - text input expected");
                    }
                    else
                    {
                        InputValid();
                        return new ValidationResult(true, null);
                    }
                case InputType.Integer:
                case InputType.PositiveInteger:
                    // As for the decimal kinds, an empty or null entry is valid and zero passes as positive.
                    if (value == null || value.ToString() == string.Empty)
                    {
                        InputValid();
                        return new ValidationResult(true, null);
                    }

                    // Whole numbers only: "12.5" fails, and values outside the Int32 range such as
                    // "3000000000" fail to parse instead of wrapping.
                    if (!int.TryParse(value.ToString(), NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign, CultureInfo.CurrentCulture, out i))
                    {
                        InputError();
                        return new ValidationResult(false, "Illegal input - not a valid integer");
                    }
                    else if (_inputType == InputType.PositiveInteger && i < 0)
                    {
                        InputError();
                        return new ValidationResult(false, "Illegal input - not a positive integer");
                    }
                    else
                    {
                        InputValid();
                        return new ValidationResult(true, null);
                    }
                // None has no branch and always fails.
                default:
                    InputError();
                    return new ValidationResult(false, "Illegal input type");
            }
        }

        private void InputError()
        {
            if (OnInputError != null)
            {
                // Each call builds a fresh argument carrying false, with this rule as sender.
                OnInputError(this, new OnInputValidationChangedEventArg(false));
            }
        }

        private void InputValid()
        {
            if (OnInputValid != null)
            {
                OnInputValid(this, new OnInputValidationChangedEventArg(true));
            }
        }
    }
}
