using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Applies the console's styles to controls.
    /// </summary>
    public static class ConsoleStyles
    {
        /// <summary>
        /// The colour of a background style.
        /// </summary>
        public static Color GetColor(BackgroundStyleType style)
        {
            return style.Color;
        }

        /// <summary>
        /// Paints the control in the colour of the style; a transparent style is left out on a
        /// control that cannot show it (a form).
        /// </summary>
        public static void ChangeBackground(Control control, BackgroundStyleType style)
        {
            if (control == null || style == null || (style.Color.A < 255 && control is Form))
                return;
            control.BackColor = style.Color;
        }

        /// <summary>
        /// Sets the control's font, text colour and (on a label) alignment to the style's; the
        /// parts the style leaves unset keep the control's.
        /// </summary>
        public static void ChangeFont(Control control, FontStyleType style)
        {
            if (control == null || style == null)
                return;
            Font font = control.Font;
            FontFamily family = style.Monospaced ? FontFamily.GenericMonospace : font.FontFamily;
            control.Font = new Font(family, style.Size != 0f ? style.Size : font.Size, style.Style);
            if (!style.Color.IsEmpty)
                control.ForeColor = style.Color;
            Label label = control as Label;
            if (label != null && style.Alignment.HasValue)
                label.TextAlign = style.Alignment.Value;
        }

        /// <summary>
        /// The region of a bitmap's pixels that are not the key colour (outside true), or that
        /// are (outside false).
        /// </summary>
        public static Region GetRegion(Bitmap bitmap, Color key, bool outside)
        {
            Region region = new Region();
            region.MakeEmpty();
            for (int y = 0; y < bitmap.Height; y++)
            {
                int start = -1;
                for (int x = 0; x <= bitmap.Width; x++)
                {
                    bool inside = x < bitmap.Width && ((bitmap.GetPixel(x, y).ToArgb() == key.ToArgb()) != outside);
                    if (inside && start < 0)
                        start = x;
                    else if (!inside && start >= 0)
                    {
                        region.Union(new Rectangle(start, y, x - start, 1));
                        start = -1;
                    }
                }
            }
            return region;
        }

        /// <summary>
        /// Rounds the corners of the control by clipping it to a rounded rectangle.
        /// </summary>
        public static void MakeRoundedCorners(Control control)
        {
            const int radius = 8;
            Rectangle r = new Rectangle(Point.Empty, control.Size);
            if (r.Width <= 2 * radius || r.Height <= 2 * radius)
                return;
            GraphicsPath path = new GraphicsPath();
            path.AddArc(r.Left, r.Top, 2 * radius, 2 * radius, 180, 90);
            path.AddArc(r.Right - 2 * radius, r.Top, 2 * radius, 2 * radius, 270, 90);
            path.AddArc(r.Right - 2 * radius, r.Bottom - 2 * radius, 2 * radius, 2 * radius, 0, 90);
            path.AddArc(r.Left, r.Bottom - 2 * radius, 2 * radius, 2 * radius, 90, 90);
            path.CloseFigure();
            control.Region = new Region(path);
        }

        /// <summary>
        /// Sets Offline on the console controls inside the container, through plain containers.
        /// </summary>
        internal static void SetOffline(Control container, bool offline)
        {
            foreach (Control child in container.Controls)
            {
                IConsoleControl consoleControl = child as IConsoleControl;
                if (consoleControl != null)
                    consoleControl.Offline = offline;
                else
                    SetOffline(child, offline);
            }
        }

        /// <summary>
        /// Sets Exclusive on the console controls inside the container, through plain containers.
        /// </summary>
        internal static void SetExclusive(Control container, bool exclusive)
        {
            foreach (Control child in container.Controls)
            {
                IConsoleControl consoleControl = child as IConsoleControl;
                if (consoleControl != null)
                    consoleControl.Exclusive = exclusive;
                else
                    SetExclusive(child, exclusive);
            }
        }
    }
}
