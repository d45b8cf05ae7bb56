using System.ComponentModel;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A radio button of the console: styled, disabled while its module is offline, with a tool tip and an error mark
    /// (red text).
    /// </summary>
    public class ConsoleRadioButton : RadioButton, ISupportInitialize, IConsoleControl
    {
        private BackgroundStyleType backStyle = BackgroundStyleType.Default;
        private FontStyleType fontStyle = FontStyleType.Default;
        private bool offline;
        private bool hasError;
        private System.Drawing.Color normalColor;
        private string toolTipText;
        private ToolTip toolTip;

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
