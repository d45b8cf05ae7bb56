using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console's message box: its icon follows the kind of message, and F1 in it opens the
    /// help topic given.
    /// </summary>
    public class AcquityMessageBox
    {
        /// <summary>
        /// The kind of a message.
        /// </summary>
        public enum MessageType
        {
            Information,
            Warning,
            Error,
            Question,
            Confirm,
            YesNo,
        }

        /// <summary>
        /// The button chosen when Enter is pressed.
        /// </summary>
        public enum Defbutton
        {
            Button1,
            Button2,
            Button3,
        }

        /// <summary>
        /// For the classes that name the box under another namespace.
        /// </summary>
        protected AcquityMessageBox()
        {
        }

        /// <summary>
        /// Shows an information message; the button chosen.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(MessageType.Information, text, caption, buttons, Defbutton.Button1);
        }

        /// <summary>
        /// Shows a message of a kind; the button chosen.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageType type)
        {
            return Show(type, text, caption, buttons, Defbutton.Button1);
        }

        /// <summary>
        /// Shows a message of a kind whose help is a topic of the instrument's help; the button
        /// chosen. The help set before is set back afterwards.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageType type, IdentityInfo identity, string helpId)
        {
            string file = null, id = null;
            F1HelpFilter.GetHelpID(ref file, ref id);
            F1HelpFilter.SetDriverHelp(identity, null, helpId);
            try
            {
                return Show(type, text, caption, buttons, Defbutton.Button1);
            }
            finally
            {
                F1HelpFilter.SetPreviousHelpID(file, id);
            }
        }

        /// <summary>
        /// Shows a message of a kind whose default button is the one of this number (1 to 3); the
        /// button chosen.
        /// </summary>
        public static DialogResult Show(int defaultButton, string text, string caption, MessageBoxButtons buttons, MessageType type)
        {
            return Show(type, text, caption, buttons, defaultButton == 3 ? Defbutton.Button3 : defaultButton == 2 ? Defbutton.Button2 : Defbutton.Button1);
        }

        /// <summary>
        /// Shows a message of a kind with this default button; the button chosen.
        /// </summary>
        public static DialogResult Show(MessageType type, string text, string caption, MessageBoxButtons buttons, Defbutton defaultButton)
        {
            MessageBoxIcon icon = type == MessageType.Error ? MessageBoxIcon.Error :
                type == MessageType.Warning ? MessageBoxIcon.Warning :
                type == MessageType.Information ? MessageBoxIcon.Information : MessageBoxIcon.Question;
            MessageBoxDefaultButton button = defaultButton == Defbutton.Button3 ? MessageBoxDefaultButton.Button3 :
                defaultButton == Defbutton.Button2 ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1;
            return MessageBox.Show(text, caption, buttons, icon, button);
        }
    }
}
