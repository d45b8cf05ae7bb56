using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A label of the console: styled, greyed while its module is offline, and showing a number
    /// with DecimalPlaces decimals in its NumericFormat.
    /// </summary>
    public class ConsoleLabel : Label, ISupportInitialize, IConsoleControl
    {
        /// <summary>
        /// How a number given as Text is shown: CommaInteger with group separators, any other as a
        /// fixed-point number.
        /// </summary>
        public enum NumericFormatEnum
        {
            SelectedFormat,
            Default,
            General,
            Auto,
            Automatic,
            UserDefined,
            Fixed,
            F1,
            Float,
            CommaInteger,
            Currency,
            ForceDecimalFormattingOff,
            Height,
            Window,
        }

        private static readonly Color OfflineColor = Color.Silver;

        private BackgroundStyleType backStyle = BackgroundStyleType.Default;
        private FontStyleType fontStyle = FontStyleType.Default;
        private bool offline;
        private Color onlineColor;
        private int decimalPlaces = -1;
        private string units = "";

        /// <summary>
        /// Text: a number (invariant culture) is shown with DecimalPlaces decimals in the
        /// console's number format, followed by Units; other text as it is.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = FormatNumber(value); }
        }

        /// <summary>
        /// Sets the text, cut with an ellipsis where it does not fit.
        /// </summary>
        [Browsable(false)]
        public string TruncatedText
        {
            get { return Text; }
            set
            {
                AutoEllipsis = true;
                Text = value;
            }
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
        /// Decimals of a number shown; -1 shows the number's own decimals.
        /// </summary>
        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set { decimalPlaces = value; }
        }

        /// <summary>
        /// The units shown after a number set as Text afterwards (e.g. " mV").
        /// </summary>
        public string Units
        {
            get { return units; }
            set { units = value ?? ""; }
        }

        /// <summary>
        /// How a number is shown.
        /// </summary>
        public NumericFormatEnum NumericFormat { get; set; }

        /// <summary>
        /// True breaks a long text into lines; false keeps it on one line.
        /// </summary>
        public bool WordWrap { get; set; }

        /// <summary>
        /// True greys the text; false shows it in its style's colour again.
        /// </summary>
        public bool Offline
        {
            get { return offline; }
            set
            {
                if (value == offline)
                    return;
                offline = value;
                if (offline)
                {
                    onlineColor = ForeColor;
                    ForeColor = OfflineColor;
                }
                else
                    ForeColor = fontStyle.Color.IsEmpty ? onlineColor : fontStyle.Color;
            }
        }

        /// <summary>
        /// True while the module is locked for this console (another client holds it): the label
        /// raises no Click until it is cleared.
        /// </summary>
        public bool Exclusive { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private string FormatNumber(string text)
        {
            double number;
            if (text == null || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return text;
            if (decimalPlaces < 0)
                return text.Replace(".", NumberFormatInfo.GetInstance(AcquityResources.NumericFormat).NumberDecimalSeparator) + units;
            string format = NumericFormat == NumericFormatEnum.CommaInteger ? "N" : "F";
            return number.ToString(format + decimalPlaces, AcquityResources.NumericFormat) + units;
        }

        protected override void OnClick(EventArgs e)
        {
            if (!Exclusive)
                base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Image != null)
            {
                base.OnPaint(e);
                return;
            }
            TextFormatFlags flags = TextFormatFlags.NoPrefix | (WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
            if (AutoEllipsis)
                flags |= TextFormatFlags.EndEllipsis;
            int column = (int)TextAlign;
            if ((column & 0x444) != 0)
                flags |= TextFormatFlags.Right;
            else if ((column & 0x222) != 0)
                flags |= TextFormatFlags.HorizontalCenter;
            if (column >= 0x100)
                flags |= TextFormatFlags.Bottom;
            else if (column >= 0x10)
                flags |= TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }
    }
}
