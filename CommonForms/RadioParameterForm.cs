using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The dialog that asks for one of two or three choices: a prompt and a radio button for
    /// each option given. Setting is the number (from 0) of the option chosen.
    /// </summary>
    public class RadioParameterForm : Form
    {
        private Label prompt = new Label();
        private RadioButton[] options = new RadioButton[] { new RadioButton(), new RadioButton(), new RadioButton() };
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
            ClientSize = new Size(320, 150);
            prompt.SetBounds(10, 10, 300, 18);
            Controls.Add(prompt);
            for (int i = 0; i < options.Length; i++)
            {
                options[i].SetBounds(20, 32 + i * 24, 290, 22);
                options[i].Visible = false;
                Controls.Add(options[i]);
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(150, 116, 75, 24);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(235, 116, 75, 24);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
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
        /// The first option.
        /// </summary>
        public string Option1
        {
            get { return options[0].Text; }
            set { SetOption(0, value); }
        }

        /// <summary>
        /// The second option.
        /// </summary>
        public string Option2
        {
            get { return options[1].Text; }
            set { SetOption(1, value); }
        }

        /// <summary>
        /// The third option; none when not set.
        /// </summary>
        public string Option3
        {
            get { return options[2].Text; }
            set { SetOption(2, value); }
        }

        /// <summary>
        /// The number (from 0) of the option chosen; -1 for none.
        /// </summary>
        public int Setting
        {
            get { return Array.FindIndex(options, option => option.Checked); }
            set
            {
                for (int i = 0; i < options.Length; i++)
                    options[i].Checked = i == value;
            }
        }

        private void SetOption(int index, string text)
        {
            options[index].Text = text;
            options[index].Visible = !string.IsNullOrEmpty(text);
        }
    }
}
