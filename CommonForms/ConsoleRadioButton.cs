using System.ComponentModel;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A radio button of the console: styled, disabled while its module is offline or locked (Exclusive),
    /// with a tool tip and an error mark (red text).
    /// </summary>
    public class ConsoleRadioButton : RadioButton, ISupportInitialize, IConsoleControl
    {
        private ConsoleControlState state;

        public ConsoleRadioButton()
        {
            state = new ConsoleControlState(this);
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
