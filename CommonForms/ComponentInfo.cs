using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A small borderless window that shows the detail of a part of a schematic (e.g. supply
    /// voltages) where it is placed.
    /// </summary>
    public class ComponentInfo : Form
    {
        private Label text = new Label();

        /// <summary>
        /// A window that hides when clicked (closeOnClick), of this width; 0 sizes it to its text.
        /// </summary>
        public ComponentInfo(bool closeOnClick, int width)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            BackColor = SystemColors.Info;
            Padding = new Padding(6);
            text.AutoSize = true;
            text.Location = new Point(6, 6);
            Controls.Add(text);
            if (width > 0)
                Width = width;
            AutoSize = width <= 0;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            if (closeOnClick)
            {
                Click += delegate { Hide(); };
                text.Click += delegate { Hide(); };
            }
        }

        /// <summary>
        /// Sets the text shown.
        /// </summary>
        public void SetText(string detail)
        {
            text.Text = detail;
        }

        /// <summary>
        /// Shows (true) or hides (false) the window where it is placed.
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
