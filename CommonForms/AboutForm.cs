/*
 * Shows a fixed dialog with the running program's assembly name and version on two lines, and a
 * single button that both Enter and Esc close.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The dialog that names the console program and its version.
    /// </summary>
    public class AboutForm : Form
    {
        /// <summary>
        /// The dialog for the program running.
        /// </summary>
        public AboutForm()
        {
            // GetEntryAssembly can return null, for example when the program is hosted from
            // unmanaged code; the console library's own assembly is then named instead.
            Assembly program = Assembly.GetEntryAssembly() ?? typeof(AboutForm).Assembly;
            AssemblyName name = program.GetName();
            Text = "About";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(280, 100);
            Label about = new Label { Text = name.Name + "\r\n" + name.Version };
            about.SetBounds(10, 10, 260, 50);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(195, 68, 75, 24);
            AcceptButton = ok;
            // Esc also presses OK, so the dialog always returns OK.
            CancelButton = ok;
            Controls.Add(about);
            Controls.Add(ok);
        }
    }
}
