/*
 * A modal dialog that writes one user entry about a module into the system log. The constructor
 * lays out the fixed-size form with a label for the module, a multi-line text box and OK and
 * Cancel buttons. The caller sets SelectedInstrument before showing it, and the OK handler reads
 * that label text back as the module of the log entry. Cancel closes the dialog without writing
 * anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The dialog that adds the user's entry about a module to the system's log.
    /// </summary>
    public class AddLogEntry : Form
    {
        private TextBox entry = new TextBox();
        private Label instrument = new Label();

        /// <summary>
        /// An empty entry.
        /// </summary>
        public AddLogEntry()
        {
            Text = "Log entry";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 190);
            instrument.SetBounds(10, 10, 340, 18);
            entry.Multiline = true;
            entry.SetBounds(10, 32, 340, 110);
            Button ok = new Button { Text = "OK" };
            ok.SetBounds(190, 155, 75, 24);
            ok.Click += ok_Click;
            // A button's DialogResult closes a modal dialog by itself, so Cancel needs no click
            // handler, and setting it as CancelButton below also ties the Esc key to it.
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(275, 155, 75, 24);
            CancelButton = cancel;
            Controls.AddRange(new Control[] { instrument, entry, ok, cancel });
        }

        /// <summary>
        /// The module the entry is about.
        /// </summary>
        public string SelectedInstrument
        {
            get { return instrument.Text; }
            set { instrument.Text = value; }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // Text that is empty or only white space writes nothing, yet the dialog still closes
            // with OK, so the caller can't tell from the result whether an entry was logged.
            if (entry.Text.Trim().Length > 0)
            {
                // With no remote system published in this process, the writer is given a null
                // context instead of throwing.
                string context = Globals.s_IRemote == null ? null : Globals.s_IRemote.RemoteSystem.GetContext();
                new LogWriter(context).Write("User", "", SelectedInstrument, entry.Text.Trim());
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
