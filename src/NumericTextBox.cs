/*
 * Typed characters are filtered in OnKeyPress, but text set in code or through the value setters
 * reaches OnTextChanged only, which recomputes ValidNumber on every change. The three value
 * setters write with the shared Format, and the getters read the text back in the current culture.
 * DecimalPlaces and Format are independent of each other: DecimalPlaces 0 with Format "0.00" still
 * writes 1.5 as "1.50".
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// A text box that takes numbers only: digits, the decimal separator when DecimalPlaces is
    /// above 0 and a minus sign when AllowNegative is set. Values are written with Format and read
    /// in the current culture; ValidNumber tells whether the text is a number that the sign, zero
    /// and range rules accept.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        private bool _allowNegative = true;
        private bool _allowZero = true;
        private uint _decimalPlaces = 2;
        private string _format = "0.00";
        /// <summary>
        /// The full decimal range is the default, so the range check passes for any text that
        /// parses.
        /// </summary>
        private decimal _minValue = decimal.MinValue;
        private decimal _maxValue = decimal.MaxValue;
        private bool _validNumber;

        public bool AllowNegative
        {
            get { return _allowNegative; }
            set { _allowNegative = value; }
        }

        public bool AllowZero
        {
            get { return _allowZero; }
            set { _allowZero = value; }
        }

        public uint DecimalPlaces
        {
            get { return _decimalPlaces; }
            set { _decimalPlaces = value; }
        }

        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }

        public decimal MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public decimal MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        /// <summary>
        /// A value set here lasts only until the next text change recomputes it.
        /// </summary>
        public bool ValidNumber
        {
            get { return _validNumber; }
            set { _validNumber = value; }
        }

        public double DoubleValue
        {
            get
            {
                // TryParse leaves 0 on failure, so an empty or bad text reads as 0; check
                // ValidNumber to tell them apart.
                double d;
                double.TryParse(this.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out d);
                return d;
            }
            // With Format "0.00", 3.456 is written as "3.46" in a culture with a dot separator,
            // and reads back as 3.46.
            set { this.Text = value.ToString(_format, CultureInfo.CurrentCulture); }
        }

        public decimal DecimalValue
        {
            get
            {
                decimal d;
                decimal.TryParse(this.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out d);
                return d;
            }
            set { this.Text = value.ToString(_format, CultureInfo.CurrentCulture); }
        }

        public int IntValue
        {
            // Math.Round rounds halves to even by default, so 2.5 gives 2 and 3.5 gives 4.
            get { return (int)Math.Round(this.DoubleValue); }
            set { this.Text = value.ToString(_format, CultureInfo.CurrentCulture); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            decimal d;
            // NumberStyles.Float accepts an exponent, so "1e3" is 1000. A text outside the decimal
            // range fails to parse and counts as invalid.
            _validNumber = decimal.TryParse(this.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out d) &&
                           (_allowNegative || d >= 0) && (_allowZero || d != 0) &&
                           d >= _minValue && d <= _maxValue;
            base.OnTextChanged(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Control characters such as backspace always pass. A minus sign is accepted at any
            // position and any number of times, and the resulting text is judged only by
            // OnTextChanged.
            bool accepted = char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) ||
                            (_decimalPlaces > 0 && separator.IndexOf(e.KeyChar) >= 0) ||
                            (_allowNegative && e.KeyChar == '-');
            // Setting Handled to true drops the character before the box inserts it.
            e.Handled = !accepted;
            base.OnKeyPress(e);
        }
    }
}
