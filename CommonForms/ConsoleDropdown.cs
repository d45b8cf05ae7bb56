using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A drop-down list of the console: styled, disabled while its module is offline, with a tool tip and an error mark
    /// (red text).
    /// </summary>
    public class ConsoleDropdown : ComboBox, ISupportInitialize, IConsoleControl
    {
        private BackgroundStyleType backStyle = BackgroundStyleType.Default;
        private FontStyleType fontStyle = FontStyleType.Default;
        private bool offline;
        private bool hasError;
        private System.Drawing.Color normalColor;
        private string toolTipText;
        private ToolTip toolTip;

        private ImageList images;

        /// <summary>
        /// Pictures shown before the items, the item's index picking its picture; null shows
        /// the items as text only.
        /// </summary>
        public ImageList Images
        {
            get { return images; }
            set
            {
                images = value;
                DrawMode = value == null ? DrawMode.Normal : DrawMode.OwnerDrawFixed;
            }
        }

        /// <summary>
        /// The height of an item drawn with its picture; text-only items take the height of their
        /// font (a smaller height would leave them undrawn).
        /// </summary>
        public new int ItemHeight
        {
            get { return base.ItemHeight; }
            set
            {
                if (DrawMode != DrawMode.Normal)
                    base.ItemHeight = value;
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                int x = e.Bounds.X;
                if (images != null && e.Index < images.Images.Count)
                {
                    e.Graphics.DrawImage(images.Images[e.Index], x, e.Bounds.Y);
                    x += images.ImageSize.Width + 2;
                }
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font,
                    new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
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
        /// True disables the control; false enables it again.
        /// </summary>
        public bool Offline
        {
            get { return offline; }
            set
            {
                if (value == offline)
                    return;
                offline = value;
                Enabled = !value;
            }
        }

        /// <summary>
        /// True while another client holds the module.
        /// </summary>
        public bool Exclusive { get; set; }

        /// <summary>
        /// True shows the text in red, marking a wrong entry.
        /// </summary>
        public bool HasError
        {
            get { return hasError; }
            set
            {
                if (value == hasError)
                    return;
                hasError = value;
                if (value)
                {
                    normalColor = ForeColor;
                    ForeColor = System.Drawing.Color.Red;
                }
                else
                    ForeColor = normalColor;
            }
        }

        /// <summary>
        /// The tool tip shown when the pointer rests on the control.
        /// </summary>
        public string ToolTip
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value;
                if (toolTip == null)
                    toolTip = new ToolTip();
                toolTip.SetToolTip(this, value);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && toolTip != null)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
