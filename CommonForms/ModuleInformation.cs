/*
 * Builds a fixed-size dialog of five name and value rows from the constructor's arguments: the
 * serial number in an editable text box, the rest in labels. OK and Cancel close it through their
 * DialogResult, and the caller then reads NewSerialNumber.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The dialog that shows a module's serial number, firmware, checksum and software versions;
    /// the serial number can be changed (NewSerialNumber on OK).
    /// </summary>
    public class ModuleInformation : Form
    {
        /// <summary>
        /// Kept as a field so NewSerialNumber can read the edited text after the dialog closes.
        /// </summary>
        private TextBox serialNumber = new TextBox();

        /// <summary>
        /// A dialog showing these values.
        /// </summary>
        public ModuleInformation(string serial, string firmwareVersion, string checksum, string clientVersion, string serverVersion)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 185);
            string[] names = { "Serial number", "Firmware version", "Checksum", "Console version", "Server version" };
            string[] values = { serial, firmwareVersion, checksum, clientVersion, serverVersion };
            for (int i = 0; i < names.Length; i++)
            {
                Label name = new Label { Text = names[i] };
                name.SetBounds(10, 12 + 26 * i, 130, 20);
                Controls.Add(name);
                // Row 0 reuses the serialNumber field so it stays editable. Values sit 2 pixels
                // above their names: for row 2 the name is at y=64 and the value at y=62.
                Control value = i == 0 ? (Control)serialNumber : new Label();
                value.Text = values[i];
                value.SetBounds(145, 10 + 26 * i, 185, 20);
                Controls.Add(value);
            }
            // Setting DialogResult on a button closes a modal dialog with that result, so no Click
            // handler is needed.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(170, 150, 75, 24);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(255, 150, 75, 24);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(ok);
            Controls.Add(cancel);
        }

        /// <summary>
        /// The serial number as entered.
        /// </summary>
        public string NewSerialNumber
        {
            get { return serialNumber.Text.Trim(); }
        }
    }
}
