/*
 * Shows a sample manager's startup sequence in a fixed-size dialog and drives it through one
 * startup manager. The settings panels belong to that manager: the form places them, adds them,
 * and takes them back out when it closes. Start checks the values, stores the settings, then runs;
 * Advance and Interrupt pass straight to the manager. A half-second timer polls the stage and
 * state, and the manager's log fills the message list through a handler that is removed again on
 * close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The startup of a sample manager: the settings of its steps (prime, equilibrate,
    /// characterize seal) as they were kept, Start (which keeps them first), Advance at the prompt,
    /// Interrupt, and the sequence's stage, state and messages.
    /// </summary>
    public class SMStartupForm : Form
    {
        private CoreSMFormManagerCompatibility startup;
        private Label stateLabel = new Label();
        private ListBox messages = new ListBox();
        private Button startButton = new Button();
        private Button advanceButton = new Button();
        private Button interruptButton = new Button();
        private Timer timer = new Timer();

        /// <summary>
        /// The startup of this startup manager's module; its settings are restored.
        /// </summary>
        public SMStartupForm(CoreSMFormManagerCompatibility startupManager)
        {
            startup = startupManager;
            // A log is created when the manager has none, so the Posted subscription below always
            // has a target.
            if (startup.Log == null)
                startup.Log = new MessageLog();
            startup.RestoreSettings();
            Text = Resources.GetString("SMTopForm_MenuStartup") + " - " + startup.InstrumentId;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 400);
            startup.PrimeControl.Location = new Point(10, 10);
            startup.EquilControl.Location = new Point(10, 76);
            startup.CharacterizeControl.Location = new Point(10, 142);
            stateLabel.SetBounds(10, 196, 380, 18);
            messages.SetBounds(10, 218, 380, 130);
            startButton.SetBounds(10, 364, 90, 24);
            startButton.Text = Resources.GetString("SMStartup_Start");
            startButton.Click += delegate
            {
                // Only the prime and equilibrate panels are checked; when either check fails,
                // nothing is stored and nothing runs.
                if (((SMPrimeControl)startup.PrimeControl).CheckValues() && ((SMEquilControl)startup.EquilControl).CheckValues())
                {
                    startup.StoreSettings();
                    startup.RunStartup();
                }
            };
            advanceButton.SetBounds(110, 364, 90, 24);
            advanceButton.Text = Resources.GetString("SMStartup_Advance");
            advanceButton.Click += delegate { startup.AdvanceStartup(); };
            interruptButton.SetBounds(210, 364, 90, 24);
            interruptButton.Text = Resources.GetString("SMStartup_Interrupt");
            interruptButton.Click += delegate { startup.InterruptStartup(); };
            Button close = new Button { Text = Resources.GetString("SMCalNeedleZ_Close"), DialogResult = DialogResult.Cancel };
            close.SetBounds(310, 364, 80, 24);
            CancelButton = close;
            Controls.AddRange(new Control[] { startup.PrimeControl, startup.EquilControl, startup.CharacterizeControl,
                stateLabel, messages, startButton, advanceButton, interruptButton, close });
            MessageLog.PostHandler posted = delegate (object sender, string message)
            {
                // BeginInvoke moves the add onto the form's thread, so a post from another thread
                // can update the list; a message posted before the window handle exists is not
                // shown.
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(delegate { messages.Items.Add(message); }));
            };
            startup.Log.Posted += posted;
            // Every 500 ms the label and the Advance button are refreshed from the manager;
            // ShowState also runs once right away so the dialog opens with current values.
            timer.Interval = 500;
            timer.Tick += delegate { ShowState(); };
            timer.Start();
            ShowState();
            FormClosed += delegate
            {
                // Stopping the timer and unhooking the handler keep a closed form from being
                // called back.
                timer.Stop();
                startup.Log.Posted -= posted;
                // Removing the manager's panels keeps them from being disposed with this form, so
                // they can be shown again the next time.
                Controls.Remove(startup.PrimeControl);
                Controls.Remove(startup.EquilControl);
                Controls.Remove(startup.CharacterizeControl);
            };
        }

        private void ShowState()
        {
            // The stage is cast to the manager's Stage enumeration to print its name; a value
            // outside it prints as a number.
            stateLabel.Text = ((CoreSMFormManagerCompatibility.Stage)startup.StartupStage).ToString() + ", " + startup.StartupState.ToString();
            advanceButton.Enabled = startup.StartupState == StState.IsPrompting;
        }
    }
}
