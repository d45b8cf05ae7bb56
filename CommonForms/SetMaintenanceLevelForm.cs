using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The dialog that sets a maintenance counter's threshold, from Minimum to Maximum; it opens
    /// at the counter's threshold and shows its count.
    /// </summary>
    public class SetMaintenanceLevelForm : Form
    {
        private Label prompt = new Label();
        private Label current = new Label();
        private NumericUpDown setting = new NumericUpDown();
        private IdentityInfo identity;
        private string helpId;

        /// <summary>
        /// A dialog asking with this prompt for the threshold of the counter.
        /// </summary>
        public SetMaintenanceLevelForm(string promptText, MaintenanceCounterControl counter, IdentityInfo identity, string helpId)
        {
            this.identity = identity;
            this.helpId = helpId;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 120);
            prompt.SetBounds(10, 10, 300, 18);
            prompt.Text = promptText;
            current.SetBounds(10, 32, 300, 18);
            current.Text = string.Format(CultureInfo.CurrentCulture, "{0:N0} {1}", counter.Value, counter.Units).Trim();
            setting.SetBounds(10, 56, 150, 20);
            setting.Maximum = decimal.MaxValue;
            setting.Minimum = decimal.MinValue;
            setting.Value = (decimal)counter.Threshold;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(150, 88, 75, 24);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(235, 88, 75, 24);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { prompt, current, setting, ok, cancel });
            HelpRequested += delegate { F1HelpFilter.SetDriverHelp(this.identity, this, this.helpId); F1HelpFilter.ShowContextHelp(); };
        }

        /// <summary>
        /// The dialog's caption.
        /// </summary>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// The least threshold taken.
        /// </summary>
        public float Minimum
        {
            get { return (float)setting.Minimum; }
            set { setting.Minimum = (decimal)value; }
        }

        /// <summary>
        /// The greatest threshold taken.
        /// </summary>
        public float Maximum
        {
            get { return (float)setting.Maximum; }
            set { setting.Maximum = (decimal)value; }
        }

        /// <summary>
        /// The threshold entered.
        /// </summary>
        public float Setting
        {
            get { return (float)setting.Value; }
            set { setting.Value = Math.Max(setting.Minimum, Math.Min(setting.Maximum, (decimal)value)); }
        }
    }
}
