using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A small window of detail about a part of a schematic, shown beside the pointer until it
    /// is clicked or another detail is shown.
    /// </summary>
    public class ComponentInfo : Form
    {
        private Label text = new Label();

        /// <summary>
        /// A detail window; width 0 takes the standard width.
        /// </summary>
        public ComponentInfo(bool topMost, int width)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = topMost;
            ClientSize = new Size(width > 0 ? width : 240, 60);
            text.Dock = DockStyle.Fill;
            text.Padding = new Padding(6);
            text.Click += delegate { Hide(); };
            Controls.Add(text);
        }

        /// <summary>
        /// Sets the detail shown.
        /// </summary>
        public void SetText(string detail)
        {
            text.Text = detail;
        }

        /// <summary>
        /// Shows (true) or hides the window.
        /// </summary>
        public void Display(bool show)
        {
            if (show)
                Show();
            else
                Hide();
        }
    }
}
