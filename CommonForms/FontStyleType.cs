using System.Drawing;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A text style of the console's controls: size, weight, colour and alignment, as
    /// ConsoleStyles applies them. A part left unset keeps the control's own. Styles combine with
    /// '|' (e.g. Bold | RightAlign). The styles are the static members; the same styles are named
    /// under the other console namespaces through classes derived from this one.
    /// </summary>
    public class FontStyleType
    {
        /// <summary>
        /// Shared colours: changing one changes every style that uses it.
        /// </summary>
        private static readonly Color TextColor = Color.FromArgb(80, 95, 110);
        private static readonly Color ValueColor = Color.FromArgb(0, 40, 90);
        private static readonly Color LinkColor = Color.FromArgb(0, 90, 170);
        private static readonly Color FailColor = Color.FromArgb(200, 0, 0);

        /// <summary>
        /// 8.25 points is the Windows Forms default font size, so styles of that size change weight
        /// and colour without resizing ordinary text.
        /// </summary>
        public static readonly FontStyleType BackText = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType BasicData = new FontStyleType(9f, FontStyle.Regular, ValueColor);
        /// <summary>
        /// Size 0 and an empty colour make this a modifier that sets only the weight. Bold | Data
        /// gives 9 points, bold, in the value colour.
        /// </summary>
        public static readonly FontStyleType Bold = new FontStyleType(0f, FontStyle.Bold, Color.Empty);
        public static readonly FontStyleType BoldData = new FontStyleType(9f, FontStyle.Bold, ValueColor);
        public static readonly FontStyleType BoldError = new FontStyleType(9f, FontStyle.Bold, FailColor);
        /// <summary>
        /// Several FontStyle flags at once: bold, italic and underlined.
        /// </summary>
        public static readonly FontStyleType BoldItalicDividerLine = new FontStyleType(9f, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline, TextColor);
        public static readonly FontStyleType Button = new FontStyleType(8.25f, FontStyle.Regular, Color.Black);
        public static readonly FontStyleType CalibrationDescription = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType ClickToView = new FontStyleType(8.25f, FontStyle.Underline, LinkColor);
        public static readonly FontStyleType Clickable = new FontStyleType(9f, FontStyle.Regular, LinkColor);
        public static readonly FontStyleType Console = new FontStyleType(8.25f, FontStyle.Bold, TextColor);
        public static readonly FontStyleType ConsoleLinkTextNormal = new FontStyleType(8.25f, FontStyle.Underline, LinkColor);
        public static readonly FontStyleType ContextMenu = new FontStyleType(8.25f, FontStyle.Regular, Color.Black);
        public static readonly FontStyleType ControlButtonStyle = new FontStyleType(8.25f, FontStyle.Regular, Color.Black);
        public static readonly FontStyleType ControlCheckboxStyle = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType ControlLabelStyle = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType ControlTextStyle_3 = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType ControlValueStyle = new FontStyleType(9f, FontStyle.Bold, ValueColor);
        public static readonly FontStyleType Data = new FontStyleType(9f, FontStyle.Regular, ValueColor);
        /// <summary>
        /// Default, NotSet, Plain and Regular set nothing at all. They are distinct objects with
        /// the same content.
        /// </summary>
        public static readonly FontStyleType Default = new FontStyleType(0f, FontStyle.Regular, Color.Empty);
        public static readonly FontStyleType DialogAlarmTextBox = new FontStyleType(8.25f, FontStyle.Bold, FailColor);
        public static readonly FontStyleType DialogButtons = new FontStyleType(8.25f, FontStyle.Regular, Color.Black);
        public static readonly FontStyleType DialogLabels = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType DialogTextBox = new FontStyleType(8.25f, FontStyle.Regular, Color.Black);
        public static readonly FontStyleType EditableArial = new FontStyleType(9f, FontStyle.Regular, ValueColor);
        public static readonly FontStyleType EditableArialHiLight = new FontStyleType(9f, FontStyle.Bold, LinkColor);
        public static readonly FontStyleType Entry = new FontStyleType(9f, FontStyle.Regular, Color.Black);
        public static readonly FontStyleType Error = new FontStyleType(9f, FontStyle.Regular, FailColor);
        public static readonly FontStyleType Footnote = new FontStyleType(7f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType GroupBox = new FontStyleType(8.25f, FontStyle.Bold, TextColor);
        public static readonly FontStyleType GroupStyle = new FontStyleType(8.25f, FontStyle.Bold, TextColor);
        public static readonly FontStyleType HS2RealTimeData = new FontStyleType(14f, FontStyle.Bold, ValueColor);
        public static readonly FontStyleType Header = new FontStyleType(10f, FontStyle.Bold, TextColor);
        public static readonly FontStyleType Heading = new FontStyleType(11f, FontStyle.Bold, TextColor);
        public static readonly FontStyleType Italic = new FontStyleType(0f, FontStyle.Italic, Color.Empty);
        public static readonly FontStyleType Label = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType LabelEmphasized = new FontStyleType(8.25f, FontStyle.Bold, TextColor);
        public static readonly FontStyleType LabelText = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType LabelWhite = new FontStyleType(8.25f, FontStyle.Bold, Color.White);
        public static readonly FontStyleType LedLabel = new FontStyleType(7f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType Light = new FontStyleType(9f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType LightBold = new FontStyleType(9f, FontStyle.Bold, TextColor);
        public static readonly FontStyleType LightMed = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType LightSmall = new FontStyleType(7f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType MenuControl = new FontStyleType(8.25f, FontStyle.Regular, Color.Black);
        public static readonly FontStyleType MenuItemText = new FontStyleType(8.25f, FontStyle.Regular, Color.Black);
        public static readonly FontStyleType Message = new FontStyleType(9f, FontStyle.Regular, Color.Black);
        public static readonly FontStyleType MessageBox = new FontStyleType(9f, FontStyle.Regular, Color.Black);
        /// <summary>
        /// An alignment-only style: size 0, Regular and an empty colour leave every other part
        /// unset. Bold | RightAlign gives bold text aligned middle right.
        /// </summary>
        public static readonly FontStyleType MiddleAlign = new FontStyleType(ContentAlignment.MiddleCenter);
        public static readonly FontStyleType Monitor = new FontStyleType(12f, FontStyle.Bold, ValueColor);
        /// <summary>
        /// The object initializer can set Monospaced because the private setter is reachable inside
        /// this class.
        /// </summary>
        public static readonly FontStyleType Monospace = new FontStyleType(9f, FontStyle.Regular, Color.Black) { Monospaced = true };
        public static readonly FontStyleType NavigationClickable = new FontStyleType(8.25f, FontStyle.Underline, LinkColor);
        public static readonly FontStyleType Normal = new FontStyleType(8.25f, FontStyle.Regular, Color.Black);
        public static readonly FontStyleType NotSet = new FontStyleType(0f, FontStyle.Regular, Color.Empty);
        public static readonly FontStyleType NumberReadOnly = new FontStyleType(9f, FontStyle.Regular, ValueColor);
        public static readonly FontStyleType PanelLabel = new FontStyleType(8.25f, FontStyle.Bold, TextColor);
        public static readonly FontStyleType Parameter = new FontStyleType(9f, FontStyle.Regular, ValueColor);
        public static readonly FontStyleType ParameterLink = new FontStyleType(9f, FontStyle.Underline, LinkColor);
        public static readonly FontStyleType Plain = new FontStyleType(0f, FontStyle.Regular, Color.Empty);
        public static readonly FontStyleType PromptBold = new FontStyleType(8.25f, FontStyle.Bold, Color.Black);
        public static readonly FontStyleType RadioLabel = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType ReadOnlyText = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType RealTimeData = new FontStyleType(12f, FontStyle.Bold, ValueColor);
        public static readonly FontStyleType RealTimeData3 = new FontStyleType(10f, FontStyle.Bold, ValueColor);
        public static readonly FontStyleType RealTimeStatus = new FontStyleType(9f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType RealTimeStatusError = new FontStyleType(9f, FontStyle.Bold, FailColor);
        public static readonly FontStyleType Regular = new FontStyleType(0f, FontStyle.Regular, Color.Empty);
        public static readonly FontStyleType RightAlign = new FontStyleType(ContentAlignment.MiddleRight);
        public static readonly FontStyleType RunningConsoleState = new FontStyleType(9f, FontStyle.Bold, ValueColor);
        /// <summary>
        /// Small and UserFormat1 set a size but keep the control's own colour.
        /// </summary>
        public static readonly FontStyleType Small = new FontStyleType(7f, FontStyle.Regular, Color.Empty);
        public static readonly FontStyleType SoftwareCounterFont = new FontStyleType(10f, FontStyle.Bold, ValueColor);
        public static readonly FontStyleType Standard = new FontStyleType(8.25f, FontStyle.Regular, Color.Black);
        public static readonly FontStyleType State = new FontStyleType(9f, FontStyle.Bold, TextColor);
        public static readonly FontStyleType Static = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType SubWindowMenu = new FontStyleType(8.25f, FontStyle.Regular, Color.Black);
        public static readonly FontStyleType Success = new FontStyleType(9f, FontStyle.Bold, Color.FromArgb(0, 130, 0));
        public static readonly FontStyleType SystemState = new FontStyleType(9f, FontStyle.Bold, TextColor);
        public static readonly FontStyleType Text = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType UnitsLabel = new FontStyleType(7f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType UserFormat1 = new FontStyleType(9f, FontStyle.Regular, Color.Empty);
        public static readonly FontStyleType Value = new FontStyleType(9f, FontStyle.Bold, ValueColor);
        public static readonly FontStyleType ViewSmall = new FontStyleType(7.5f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType clAlarmTitleMessage = new FontStyleType(8.25f, FontStyle.Bold, FailColor);
        public static readonly FontStyleType clLabel = new FontStyleType(8.25f, FontStyle.Regular, TextColor);
        public static readonly FontStyleType clRealtimeValue = new FontStyleType(11f, FontStyle.Bold, ValueColor);
        public static readonly FontStyleType clSetpointValue = new FontStyleType(9f, FontStyle.Bold, LinkColor);
        public static readonly FontStyleType clTUVAbsorbanceLabel = new FontStyleType(8.25f, FontStyle.Bold, TextColor);
        public static readonly FontStyleType clTUVStrikesLabel = new FontStyleType(7f, FontStyle.Regular, TextColor);

        /// <summary>
        /// For the classes that name the styles under another namespace.
        /// </summary>
        protected FontStyleType()
        {
        }

        /// <summary>
        /// Alignment stays null, so the label keeps its own.
        /// </summary>
        private FontStyleType(float size, FontStyle style, Color color)
        {
            Size = size;
            Style = style;
            Color = color;
        }

        /// <summary>
        /// Size 0 and Regular leave size and weight to the other side of a combination.
        /// </summary>
        private FontStyleType(ContentAlignment alignment)
        {
            Alignment = alignment;
            Color = Color.Empty;
        }

        /// <summary>
        /// Font size in points; 0 keeps the control's.
        /// </summary>
        public float Size { get; private set; }

        /// <summary>
        /// Weight and slant of the font.
        /// </summary>
        public FontStyle Style { get; private set; }

        /// <summary>
        /// Text colour; empty keeps the control's.
        /// </summary>
        public Color Color { get; private set; }

        /// <summary>
        /// Text alignment of a label; null keeps the label's.
        /// </summary>
        public ContentAlignment? Alignment { get; private set; }

        /// <summary>
        /// True sets a fixed-width font.
        /// </summary>
        public bool Monospaced { get; private set; }

        /// <summary>
        /// Both styles: the parts of the left one, and of the right one where the left leaves a
        /// part unset.
        /// </summary>
        public static FontStyleType operator |(FontStyleType a, FontStyleType b)
        {
            // The left size wins unless it is 0, and likewise the left colour unless it is empty:
            // Footnote | Data is 7 points. Weights add: Bold | Italic is bold italic.
            FontStyleType both = new FontStyleType(a.Size != 0f ? a.Size : b.Size, a.Style | b.Style, a.Color.IsEmpty ? b.Color : a.Color);
            // The left alignment wins unless it is null.
            both.Alignment = a.Alignment ?? b.Alignment;
            // Either side being monospaced is enough.
            both.Monospaced = a.Monospaced || b.Monospaced;
            return both;
        }
    }
}
