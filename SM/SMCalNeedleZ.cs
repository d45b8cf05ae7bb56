using System;
using System.Drawing;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The needle height calibration: Start moves the needle down, the arrows move it by a tenth
    /// of a millimetre until it touches, Accept takes that height. Closing after a start resets
    /// the module, which takes the needle home.
    /// </summary>
    public class SMCalNeedleZ : Form
    {
        private const float JogStep = 0.1f;

        protected IRemoteSM iRemoteSM = null;

        /// <summary>
        /// True once a calibration was started: closing resets the module.
        /// </summary>
        protected bool resetRequired = false;

        private Label prompt = new Label();
        private Button startButton = new Button();
        private Button upButton = new Button();
        private Button downButton = new Button();
        private Button acceptButton = new Button();
        private Button closeButton = new Button();

        /// <summary>
        /// The calibration of this sample manager.
        /// </summary>
        public SMCalNeedleZ(IRemoteSM iRemote)
        {
            iRemoteSM = iRemote;
            Text = Resources.GetString("ZCalibration");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 130);
            prompt.SetBounds(10, 10, 340, 36);
            prompt.Text = Resources.GetString("SMCalNeedleZ_Prompt");
            startButton.SetBounds(10, 56, 80, 24);
            startButton.Text = Resources.GetString("SMCalNeedleZ_Start");
            startButton.Click += zStartCalib_Click;
            upButton.SetBounds(100, 56, 60, 24);
            upButton.Text = Resources.GetString("SMCalNeedleZ_Up");
            upButton.Click += delegate { iRemoteSM.JogForCalibrateZ(JogStep); };
            downButton.SetBounds(166, 56, 60, 24);
            downButton.Text = Resources.GetString("SMCalNeedleZ_Down");
            downButton.Click += delegate { iRemoteSM.JogForCalibrateZ(-JogStep); };
            acceptButton.SetBounds(240, 56, 110, 24);
            acceptButton.Text = Resources.GetString("SMCalNeedleZ_Accept");
            acceptButton.Click += delegate { iRemoteSM.CalibrateZ(); EnableControlsForZCalib(false); };
            closeButton.SetBounds(270, 96, 80, 24);
            closeButton.Text = Resources.GetString("SMCalNeedleZ_Close");
            closeButton.DialogResult = DialogResult.Cancel;
            CancelButton = closeButton;
            Controls.AddRange(new Control[] { prompt, startButton, upButton, downButton, acceptButton, closeButton });
            EnableControlsForZCalib(false);
            FormClosed += delegate { if (resetRequired) iRemoteSM.ResetAutosampler(); };
        }

        /// <summary>
        /// Starts the calibration.
        /// </summary>
        protected virtual void zStartCalib_Click(object sender, EventArgs e)
        {
            iRemoteSM.StartZCalibration();
            EnableControlsForZCalib(true);
            resetRequired = true;
        }

        /// <summary>
        /// True enables the arrows and Accept (a calibration runs), false enables Start.
        /// </summary>
        protected void EnableControlsForZCalib(bool calibrating)
        {
            startButton.Enabled = !calibrating;
            upButton.Enabled = calibrating;
            downButton.Enabled = calibrating;
            acceptButton.Enabled = calibrating;
        }
    }
}
