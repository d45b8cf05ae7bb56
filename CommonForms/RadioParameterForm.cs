using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The dialog that asks for one of two choices: a prompt and two options; Setting is 0 for
    /// the first option, 1 for the second.
    /// </summary>
    public class RadioParameterForm : Form
    {
        private Label prompt = new Label();
        private RadioButton option1 = new RadioButton();
        private RadioButton option2 = new RadioButton();
        private Button ok = new Button();
        private Button cancel = new Button();
        private IdentityInfo identity;
        private string helpId;

        /// <summary>
        /// A dialog whose help is the topic helpId of the instrument's help.
        /// </summary>
        public RadioParameterForm(IdentityInfo identity, string helpId)
        {
            this.identity = identity;
            this.helpId = helpId;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 130);
            prompt.SetBounds(10, 12, 280, 18);
            option1.SetBounds(20, 34, 270, 20);
            option2.SetBounds(20, 58, 270, 20);
            option1.Checked = true;
            ok.SetBounds(130, 96, 75, 24);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            cancel.SetBounds(215, 96, 75, 24);
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { prompt, option1, option2, ok, cancel });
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
        /// The text of the first choice (Setting 0).
        /// </summary>
        public string Option1
        {
            get { return option1.Text; }
            set { option1.Text = value; }
        }

        /// <summary>
        /// The text of the second choice (Setting 1).
        /// </summary>
        public string Option2
        {
            get { return option2.Text; }
            set { option2.Text = value; }
        }

        /// <summary>
        /// The choice: 0 the first option, 1 the second.
        /// </summary>
        public int Setting
        {
            get { return option2.Checked ? 1 : 0; }
            set
            {
                option1.Checked = value == 0;
                option2.Checked = value != 0;
            }
        }
    }
}
