/*
 * Asks for two priming values in a modal dialog, with the boxes starting at 5 cycles and 6
 * minutes. The constructor lays out fixed-position controls. OK runs ok_Click, which parses and
 * range-checks both boxes, and only when both pass does it set SyringeCycles and WashTime and
 * close with DialogResult.OK. Cancel closes through its DialogResult without setting them, so the
 * properties stay 0. Callers should read them only after an OK result.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Asks how to prime the sample manager: the sample syringe cycles (1 to 99, default 5) and
    /// the wash time in minutes (0 to 99, default 6). The values are read after OK.
    /// </summary>
    public class FTNPrime : Form
    {
        private Label cyclesLabel = new Label();
        private TextBox cycles = new TextBox();
        private Label washLabel = new Label();
        private TextBox wash = new TextBox();
        /// <summary>
        /// Red line that stays empty until ok_Click finds a value out of range; it is not cleared
        /// by a later valid entry, because the dialog closes then.
        /// </summary>
        private Label message = new Label();

        /// <summary>
        /// The dialog with the default values.
        /// </summary>
        public FTNPrime()
        {
            Text = Resources.GetString("FTN_MenuPrime");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 130);
            cyclesLabel.SetBounds(10, 14, 180, 18);
            cyclesLabel.Text = Resources.GetString("FTNPrime_SyringeCycles");
            cycles.SetBounds(200, 10, 90, 20);
            cycles.Text = "5";
            washLabel.SetBounds(10, 44, 180, 18);
            washLabel.Text = Resources.GetString("FTNPrime_WashTime");
            wash.SetBounds(200, 40, 90, 20);
            wash.Text = "6";
            message.SetBounds(10, 70, 280, 18);
            message.ForeColor = Color.Red;
            // No DialogResult here, so a click does not close the form by itself; ok_Click
            // decides. As AcceptButton, Enter also runs it.
            Button ok = new Button { Text = "OK" };
            ok.SetBounds(130, 96, 75, 24);
            ok.Click += ok_Click;
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(215, 96, 75, 24);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { cyclesLabel, cycles, washLabel, wash, message, ok, cancel });
        }

        /// <summary>
        /// The sample syringe cycles.
        /// </summary>
        public float SyringeCycles { get; private set; }

        /// <summary>
        /// The wash time in minutes.
        /// </summary>
        public float WashTime { get; private set; }

        private void ok_Click(object sender, EventArgs e)
        {
            float syringeCycles, washTime;
            // Uses the current culture with NumberStyles.Float, so fractions such as 2.5 cycles
            // pass. Cycles "0" or "100" fails, and wash "0" passes. When cycles fails, the wash
            // box is not parsed at all.
            if (!float.TryParse(cycles.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out syringeCycles) || syringeCycles < 1 || syringeCycles > 99 ||
                !float.TryParse(wash.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out washTime) || washTime < 0 || washTime > 99)
            {
                message.Text = Resources.GetString("FTNPrime_Range");
                return;
            }
            // The only place the properties are set, so a rejected entry leaves the earlier values
            // untouched.
            SyringeCycles = syringeCycles;
            WashTime = washTime;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
