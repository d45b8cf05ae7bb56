using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A drop-down list of the console: styled, disabled while its module is offline or locked (Exclusive),
    /// with a tool tip and an error mark (red text).
    /// </summary>
    public class ConsoleDropdown : ComboBox, ISupportInitialize, IConsoleControl
    {
        private ConsoleControlState state;

        public ConsoleDropdown()
        {
            state = new ConsoleControlState(this);
        }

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
            get { return state.BackStyle; }
            set { state.BackStyle = value; }
        }

        /// <summary>
        /// The text style.
        /// </summary>
        public FontStyleType ConsoleFontStyle
        {
            get { return state.FontStyle; }
            set { state.FontStyle = value; }
        }

        /// <summary>
        /// True disables the control; false enables it again.
        /// </summary>
        public bool Offline
        {
            get { return state.Offline; }
            set { state.Offline = value; }
        }

        /// <summary>
        /// True while the module is locked for this console (another client holds it): the control
        /// takes no clicks or edits until it is cleared.
        /// </summary>
        public bool Exclusive
        {
            get { return state.Exclusive; }
            set { state.Exclusive = value; }
        }

        /// <summary>
        /// True shows the text in red, marking a wrong entry.
        /// </summary>
        public bool HasError
        {
            get { return state.HasError; }
            set { state.HasError = value; }
        }

        /// <summary>
        /// The tool tip shown when the pointer rests on the control.
        /// </summary>
        public string ToolTip
        {
            get { return state.ToolTip; }
            set { state.ToolTip = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                state.Dispose();
            base.Dispose(disposing);
        }
    }
}
