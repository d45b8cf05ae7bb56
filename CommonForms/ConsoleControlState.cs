using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// What the console's buttons, check boxes, radio buttons and drop-down lists share: their
    /// styles, the offline and exclusive locks, the error mark (red text) and the tool tip of the
    /// control they serve.
    /// </summary>
    internal class ConsoleControlState : IDisposable
    {
        private Control control;
        private BackgroundStyleType backStyle = BackgroundStyleType.Default;
        private FontStyleType fontStyle = FontStyleType.Default;
        private bool offline;
        private bool exclusive;
        private bool hasError;
        private Color normalColor;
        private string toolTipText;
        private ToolTip toolTip;

        public ConsoleControlState(Control control)
        {
            this.control = control;
        }

        public BackgroundStyleType BackStyle
        {
            get { return backStyle; }
            set
            {
                backStyle = value;
                ConsoleStyles.ChangeBackground(control, value);
            }
        }

        public FontStyleType FontStyle
        {
            get { return fontStyle; }
            set
            {
                fontStyle = value;
                ConsoleStyles.ChangeFont(control, value);
            }
        }

        /// <summary>
        /// True disables the control; false enables it again unless it is Exclusive.
        /// </summary>
        public bool Offline
        {
            get { return offline; }
            set
            {
                if (value == offline)
                    return;
                offline = value;
                control.Enabled = !offline && !exclusive;
            }
        }

        /// <summary>
        /// True (the module is locked for this console) disables the control; false enables it
        /// again unless it is Offline.
        /// </summary>
        public bool Exclusive
        {
            get { return exclusive; }
            set
            {
                if (value == exclusive)
                    return;
                exclusive = value;
                control.Enabled = !offline && !exclusive;
            }
        }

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
                    normalColor = control.ForeColor;
                    control.ForeColor = Color.Red;
                }
                else
                    control.ForeColor = normalColor;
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
                toolTip.SetToolTip(control, value);
            }
        }

        public void Dispose()
        {
            if (toolTip != null)
                toolTip.Dispose();
        }
    }
}
