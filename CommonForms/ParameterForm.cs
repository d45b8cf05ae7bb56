using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The dialog that asks for one numeric setting: a prompt, the value and its units. OK is
    /// taken only for a number within Minimum..Maximum (or, with OffIsZero, the off text or 0,
    /// which mean off); otherwise the dialog says so and stays open.
    /// </summary>
    public class ParameterForm : Form
    {
        private Label prompt = new Label();
        private TextBox setting = new TextBox();
        private Label units = new Label();
        private Label message = new Label();
        private Button ok = new Button();
        private Button cancel = new Button();
        private IdentityInfo identity;
        private string helpId;
        private float settingValue;

        /// <summary>
        /// A dialog without a help topic.
        /// </summary>
        public ParameterForm() : this(null, null)
        {
        }

        /// <summary>
        /// A dialog whose help is the topic helpId of the instrument's help.
        /// </summary>
        public ParameterForm(IdentityInfo identity, string helpId)
        {
            this.identity = identity;
            this.helpId = helpId;
            DecimalPlaces = -1;
            Minimum = float.MinValue;
            Maximum = float.MaxValue;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 120);
            prompt.SetBounds(10, 12, 280, 18);
            setting.SetBounds(10, 34, 150, 20);
            units.SetBounds(166, 36, 124, 18);
            message.SetBounds(10, 60, 280, 18);
            message.ForeColor = Color.Red;
            ok.SetBounds(130, 86, 75, 24);
            ok.Text = "OK";
            cancel.SetBounds(215, 86, 75, 24);
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            ok.Click += ok_Click;
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { prompt, setting, units, message, ok, cancel });
            HelpRequested += delegate { F1HelpFilter.SetDriverHelp(this.identity, this, this.helpId); F1HelpFilter.ShowContextHelp(); };
        }

        /// <summary>
        /// What is asked for.
        /// </summary>
        public string Prompt
        {
            get { return prompt.Text; }
            set { prompt.Text = value; }
        }

        /// <summary>
        /// The units of the value.
        /// </summary>
        public string Units
        {
            get { return units.Text; }
            set { units.Text = value; }
        }

        /// <summary>
        /// The instrument the setting is for, shown in the caption.
        /// </summary>
        public string Instrument
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// The least value taken.
        /// </summary>
        public float Minimum { get; set; }

        /// <summary>
        /// The greatest value taken.
        /// </summary>
        public float Maximum { get; set; }

        /// <summary>
        /// True takes the off text, and 0, as off (SettingValue 0) outside the range.
        /// </summary>
        public bool OffIsZero { get; set; }

        /// <summary>
        /// Decimals the value is shown with; -1 shows it as given.
        /// </summary>
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// Sets Minimum and Maximum.
        /// </summary>
        public void SetRange(float minimum, float maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>
        /// Sets Minimum and Maximum.
        /// </summary>
        public void SetRange(int minimum, int maximum)
        {
            SetRange((float)minimum, (float)maximum);
        }

        /// <summary>
        /// The value as text in the current culture.
        /// </summary>
        public string Setting
        {
            get { return setting.Text; }
            set { setting.Text = Show(value, CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// The value as text in the invariant culture.
        /// </summary>
        public string SettingInvariant
        {
            get
            {
                float value;
                return Parse(setting.Text, out value) ? value.ToString(CultureInfo.InvariantCulture) : setting.Text;
            }
            set { setting.Text = Show(value, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The value taken on OK; 0 for off.
        /// </summary>
        public float SettingValue
        {
            get
            {
                float value;
                return Parse(setting.Text, out value) ? value : settingValue;
            }
        }

        private string Show(string text, IFormatProvider culture)
        {
            float value;
            if (text != null && float.TryParse(text, NumberStyles.Float, culture, out value))
                return DecimalPlaces >= 0 ? value.ToString("F" + DecimalPlaces, CultureInfo.CurrentCulture) : value.ToString(CultureInfo.CurrentCulture);
            return text;
        }

        /// <summary>
        /// The value of a text (current culture): true for a number, or for the off text with
        /// OffIsZero (value 0).
        /// </summary>
        private bool Parse(string text, out float value)
        {
            value = 0f;
            string trimmed = (text ?? "").Trim();
            if (OffIsZero && (string.Equals(trimmed, ConsoleTextBox.OffText, StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(trimmed, AcquityResources.GetICSEnumeration(identity == null ? null : identity.FilenameRoot, "gBoolean", "BooleanOff_0B"), StringComparison.CurrentCultureIgnoreCase) && trimmed.Length > 0))
                return true;
            return float.TryParse(trimmed, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        private void ok_Click(object sender, EventArgs e)
        {
            float value;
            if (!Parse(setting.Text, out value))
                message.Text = string.Format(CultureInfo.CurrentCulture, "Enter a number from {0} to {1}.", Minimum, Maximum);
            else if ((value < Minimum || value > Maximum) && !(OffIsZero && value == 0f))
                message.Text = string.Format(CultureInfo.CurrentCulture, "The value must be from {0} to {1}.", Minimum, Maximum);
            else
            {
                settingValue = value;
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
