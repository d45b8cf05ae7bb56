/*
 * A fixed set of named background colours for the console's controls, each held as a static
 * instance of this class. The private constructor gives each style its colour, and the protected
 * one lets derived classes name the same styles without a colour of their own. Several names share
 * one colour, but each field is a separate object, so telling styles apart by reference works even
 * where their colours match.
 */
using System.Drawing;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A background style of the console's controls: the colour that ConsoleStyles paints. The
    /// styles are the static members; the same styles are named under the other console
    /// namespaces through classes derived from this one.
    /// </summary>
    public class BackgroundStyleType
    {
        /// <summary>
        /// Static initialisers run in the order they are written, so these two colours must stay
        /// above the style fields. Moved below them, every style built from PageColor or EntryColor
        /// would get Color.Empty, the value of a default Color.
        /// </summary>
        private static readonly Color PageColor = Color.FromArgb(226, 234, 243);
        /// <summary>
        /// Only the entry styles (Data, DataEntry, NormalEntry) use this colour, so it can be
        /// changed without touching page backgrounds.
        /// </summary>
        private static readonly Color EntryColor = Color.White;

        /// <summary>
        /// Console, Default and Normal all hold PageColor, yet there is no Equals override, so two
        /// of them compare equal only when they are the same field.
        /// </summary>
        public static readonly BackgroundStyleType ActionAreaBackground = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType AppScreenWorkArea = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType Border = new BackgroundStyleType(Color.FromArgb(120, 135, 150));
        public static readonly BackgroundStyleType Borderless = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType ChildControl = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType ChromeGreen = new BackgroundStyleType(Color.FromArgb(214, 228, 214));
        public static readonly BackgroundStyleType ChromeSolid = new BackgroundStyleType(Color.FromArgb(205, 215, 226));
        /// <summary>
        /// Color.Transparent has alpha 0, and Windows Forms accepts it as a back colour only on
        /// controls that support a transparent back colour. Clear, Invisible, Transparent and
        /// eTransparent all carry it.
        /// </summary>
        public static readonly BackgroundStyleType Clear = new BackgroundStyleType(Color.Transparent);
        public static readonly BackgroundStyleType Console = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType ConsoleLinkTextNormal = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType Container = new BackgroundStyleType(PageColor);
        /// <summary>
        /// Control and Help take system colours, so they follow the Windows colour scheme and are
        /// not fixed values like the others.
        /// </summary>
        public static readonly BackgroundStyleType Control = new BackgroundStyleType(SystemColors.Control);
        public static readonly BackgroundStyleType ControlPanel = new BackgroundStyleType(Color.FromArgb(214, 228, 214));
        public static readonly BackgroundStyleType Dark = new BackgroundStyleType(Color.FromArgb(160, 175, 190));
        public static readonly BackgroundStyleType Data = new BackgroundStyleType(EntryColor);
        public static readonly BackgroundStyleType DataEntry = new BackgroundStyleType(EntryColor);
        public static readonly BackgroundStyleType Default = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType General = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType Group = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType GroupContainer = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType Help = new BackgroundStyleType(SystemColors.Info);
        /// <summary>
        /// Highlight and Update have the same pale yellow but stay distinct instances.
        /// </summary>
        public static readonly BackgroundStyleType Highlight = new BackgroundStyleType(Color.FromArgb(255, 250, 205));
        public static readonly BackgroundStyleType Invisible = new BackgroundStyleType(Color.Transparent);
        public static readonly BackgroundStyleType LabelNumberReadOnly = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType Light = new BackgroundStyleType(Color.FromArgb(240, 244, 248));
        public static readonly BackgroundStyleType Map = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType Medium = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType Normal = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType NormalEntry = new BackgroundStyleType(EntryColor);
        public static readonly BackgroundStyleType Panel = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType PrimaryColor = new BackgroundStyleType(Color.FromArgb(0, 70, 127));
        public static readonly BackgroundStyleType RftfChild = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType Service = new BackgroundStyleType(Color.FromArgb(255, 235, 205));
        public static readonly BackgroundStyleType Standard = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType StaticText = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType Sunken = new BackgroundStyleType(Color.FromArgb(210, 218, 228));
        public static readonly BackgroundStyleType Transparent = new BackgroundStyleType(Color.Transparent);
        public static readonly BackgroundStyleType Update = new BackgroundStyleType(Color.FromArgb(255, 250, 205));
        public static readonly BackgroundStyleType White = new BackgroundStyleType(Color.White);
        public static readonly BackgroundStyleType clGray = new BackgroundStyleType(Color.Gray);
        public static readonly BackgroundStyleType eConsole = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType eSolid = new BackgroundStyleType(PageColor);
        public static readonly BackgroundStyleType eTransparent = new BackgroundStyleType(Color.Transparent);

        /// <summary>
        /// For the classes that name the styles under another namespace.
        /// </summary>
        protected BackgroundStyleType()
        {
        }

        /// <summary>
        /// Private, so coloured styles exist only as the static fields above, and callers can't
        /// make new ones.
        /// </summary>
        private BackgroundStyleType(Color color)
        {
            Color = color;
        }

        /// <summary>
        /// The colour of the style.
        /// </summary>
        public Color Color { get; private set; }
    }
}
