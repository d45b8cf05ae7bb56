using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A text box of the console for a number: styled, with the range it takes; HasError tells a
    /// text that is not such a number (with OffIsZero, the off text counts as 0).
    /// </summary>
    public class ConsoleTextBox : TextBox, ISupportInitialize, IConsoleControl
    {
        /// <summary>
        /// How a box that lists choices starts.
        /// </summary>
        public enum InitializationTypeEnum
        {
            InitWithFirstItem,
            Numeric,
        }

        /// <summary>
        /// The text a set point shows, and is sent as, when it is off.
        /// </summary>
        public static string OffText = "Off";

        private BackgroundStyleType backStyle = BackgroundStyleType.Default;
        private FontStyleType fontStyle = FontStyleType.Default;
        private bool hasError;
        private bool exclusive;

        /// <summary>
        /// A box for any number.
        /// </summary>
        public ConsoleTextBox()
        {
            Minimum = float.MinValue;
            Maximum = float.MaxValue;
            DecimalPlaces = -1;
        }

        /// <summary>
        /// The background style.
        /// </summary>
        public BackgroundStyleType ConsoleBackStyle
        {
            get { return backStyle; }
            set
            {
                backStyle = value;
                ConsoleStyles.ChangeBackground(this, value);
            }
        }

        /// <summary>
        /// The text style.
        /// </summary>
        public FontStyleType ConsoleFontStyle
        {
            get { return fontStyle; }
            set
            {
                fontStyle = value;
                ConsoleStyles.ChangeFont(this, value);
            }
        }

        /// <summary>
        /// Decimals the value is shown with; -1 shows it as given.
        /// </summary>
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// The least value taken.
        /// </summary>
        public float Minimum { get; set; }

        /// <summary>
        /// The greatest value taken.
        /// </summary>
        public float Maximum { get; set; }

        /// <summary>
        /// True takes the off text, and 0, as off.
        /// </summary>
        public bool OffIsZero { get; set; }

        /// <summary>
        /// How the box starts.
        /// </summary>
        public InitializationTypeEnum InitializationType { get; set; }

        /// <summary>
        /// The path of the value in a parameter document that checks it; null for none.
        /// </summary>
        public string ValidationXPath { get; set; }

        /// <summary>
        /// The element of the value in a parameter document that checks it; null for none.
        /// </summary>
        public string ValidationElement { get; set; }

        /// <summary>
        /// The schema of the parameter document that checks the value; null for none.
        /// </summary>
        public string ValidationSchema { get; set; }

        /// <summary>
        /// True while the module is offline; an entry box stays editable.
        /// </summary>
        public bool Offline { get; set; }

        /// <summary>
        /// True while the module is locked for this console (another client holds it): the box
        /// is read-only until it is cleared.
        /// </summary>
        public bool Exclusive
        {
            get { return exclusive; }
            set
            {
                if (value == exclusive)
                    return;
                exclusive = value;
                ReadOnly = value;
            }
        }

        /// <summary>
        /// True when the box is empty.
        /// </summary>
        public bool IsBlank
        {
            get { return Text.Trim().Length == 0; }
        }

        /// <summary>
        /// True when the text is marked wrong, or is not a number within Minimum..Maximum.
        /// </summary>
        public bool HasError
        {
            get
            {
                float value;
                return hasError || !IsBlank && !TryValue(Text, CultureInfo.CurrentCulture, out value);
            }
            set { hasError = value; }
        }

        /// <summary>
        /// The number shown (0 when the text is not one); setting it shows it with DecimalPlaces.
        /// </summary>
        public float Value
        {
            get
            {
                float value;
                return TryValue(Text, CultureInfo.CurrentCulture, out value) ? value : 0f;
            }
            set { Text = DecimalPlaces >= 0 ? value.ToString("F" + DecimalPlaces, CultureInfo.CurrentCulture) : value.ToString(CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// The number as text of the invariant culture.
        /// </summary>
        public string InvariantText
        {
            get { return Value.ToString(CultureInfo.InvariantCulture); }
            set
            {
                float number;
                if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    Value = number;
                else
                    Text = value;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private bool TryValue(string text, CultureInfo culture, out float value)
        {
            value = 0f;
            string trimmed = text.Trim();
            if (OffIsZero && string.Equals(trimmed, OffText, System.StringComparison.CurrentCultureIgnoreCase))
                return true;
            return float.TryParse(trimmed, NumberStyles.Float, culture, out value) && value >= Minimum && value <= Maximum;
        }
    }
}
