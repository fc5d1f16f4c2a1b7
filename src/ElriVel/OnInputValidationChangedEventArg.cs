/*
 * Carries a fixed valid-or-invalid flag for validation events, and lists the kinds of input
 * TextInputRule can check.
 */
using System;

namespace ElriVel
{
    public class OnInputValidationChangedEventArg : EventArgs
    {
        private readonly bool _isValid;
        public OnInputValidationChangedEventArg(bool isValid)
        {
            _isValid = isValid;
        }

        public bool IsValid
        {
            get { return _isValid; }
        }
    }

    public enum InputType {None, Decimal, Text, Date, PositiveDecimal, Integer, PositiveInteger};
}
