/*
 * A service dialog for viewing and changing two PDA calibration constants. The service-mode
 * constructor sets the controls for the mode and then loads both constants through the
 * compatibility object chosen by the PDA's name. Retrieve reloads the constants and records the
 * shown text as the old values. Apply asks for confirmation, writes both values as a Permanent
 * calibration and then logs the old and new text. The Validating handlers stop focus from leaving
 * a box whose text fails the float check, and the Activated and Deactivate handlers swap this
 * dialog's help ID in and out.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;
using System.Globalization;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Service dialog that reads the first and last pixel wavelength calibration constants from the
    /// PDA, and in service mode writes edited values back and logs the change.
    /// </summary>
    public class RecallSetCalConstants : System.Windows.Forms.Form
    {
        /// <summary>
        /// Every device call passes this object's Name to PDAGlobals.Compat. It is assigned only by
        /// the service-mode constructor.
        /// </summary>
        private IRemotePDA iRemotePDA;
        private ConsoleTextBox ctrlLambda1;
        private ConsoleTextBox ctrlLambda512;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // Help
        private string filename;
        /// <summary>
        /// Together with filename, this holds the help ID that was active before this dialog was
        /// activated, so it can be restored on deactivation.
        /// </summary>
        private string keyword;
        private ConsoleLabel pixel1Label;
        private ConsoleLabel pixel1Units;
        private ConsoleLabel pixel512Label;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Button retrieveButton;
        private System.Windows.Forms.Button closeButton;
        private ConsoleLabel pixel512Units;
        /// <summary>
        /// Read once when the form is created, and passed to the help filter each time the form is
        /// activated.
        /// </summary>
        private IdentityInfo identityInfo = Identity.Info();
        bool validIdentity = false;

        /// <summary>
        /// These hold the text shown at the last retrieve, already in the same "0.000" invariant
        /// format as the boxes.
        /// </summary>
        private string retrievedLambda1Str;
        private string retrievedLambda512Str;
        private System.Windows.Forms.Label labelWarning;

        /// <summary>
        /// Parameterless constructor for designer support. iRemotePDA stays null here, so no device
        /// calls can be made.
        /// </summary>
        public RecallSetCalConstants()
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
            }
        }

        public RecallSetCalConstants(IRemotePDA iRemote, bool serviceMode)
        {
            // Any exception thrown in this block, including one from the initial read, is
            // discarded, so the form still opens with whatever state was set before the throw.
            try
            {

                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                // Check identity info
                validIdentity = identityInfo != null && identityInfo.IsValid;
                ConsoleStyles.ChangeBackground(this, BackgroundStyleType.Service);

                iRemotePDA = iRemote;

                toolTip1.SetToolTip(ctrlLambda1, Resources.GetString("CalConst_ToolTipLambda1"));
                toolTip1.SetToolTip(ctrlLambda512, Resources.GetString("CalConst_ToolTipLambda512"));
                toolTip1.SetToolTip(applyButton, Resources.GetString("CalConst_ToolTipApply"));
                toolTip1.SetToolTip(retrieveButton, Resources.GetString("CalConst_ToolTipRetrieve"));

                // Outside service mode the warning is shown, the entry fields are read-only and
                // disabled, and Apply and Retrieve are disabled.
                if(serviceMode) this.labelWarning.Hide();
                else this.labelWarning.Show();

                this.applyButton.Enabled = serviceMode;
                this.retrieveButton.Enabled = serviceMode;
                this.ctrlLambda1.ReadOnly = !serviceMode;
                this.ctrlLambda512.ReadOnly = !serviceMode;
                this.ctrlLambda1.Enabled = serviceMode;
                this.ctrlLambda512.Enabled = serviceMode;

                // Read once the controls are set for the mode, so a read that throws leaves them
                // as the mode allows.
                RetrieveCalibrationConstants();
            }
            catch (Exception) { /*do nothing*/ }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    // This container owns toolTip1, which InitializeComponent creates with it, so
                    // disposing the container also disposes the tooltip.
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecallSetCalConstants));
            this.pixel512Label = new Talrelor.ACQUITY.ConsoleLabel();
            this.pixel1Label = new Talrelor.ACQUITY.ConsoleLabel();
            this.ctrlLambda1 = new Talrelor.ACQUITY.ConsoleTextBox();
            this.ctrlLambda512 = new Talrelor.ACQUITY.ConsoleTextBox();
            this.applyButton = new System.Windows.Forms.Button();
            this.retrieveButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pixel1Units = new Talrelor.ACQUITY.ConsoleLabel();
            this.pixel512Units = new Talrelor.ACQUITY.ConsoleLabel();
            this.closeButton = new System.Windows.Forms.Button();
            this.labelWarning = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pixel512Label)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pixel1Label)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctrlLambda1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctrlLambda512)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pixel1Units)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pixel512Units)).BeginInit();
            this.SuspendLayout();
            // 
            // pixel512Label
            // 
            this.pixel512Label.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.pixel512Label.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Service;
            this.pixel512Label.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BackText;
            this.pixel512Label.DecimalPlaces = -1;
            this.pixel512Label.Exclusive = false;
            resources.ApplyResources(this.pixel512Label, "pixel512Label");
            this.pixel512Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.pixel512Label.Name = "pixel512Label";
            this.pixel512Label.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Height;
            this.pixel512Label.Offline = false;
            this.pixel512Label.WordWrap = false;
            // 
            // pixel1Label
            // 
            this.pixel1Label.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.pixel1Label.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Service;
            this.pixel1Label.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BackText;
            this.pixel1Label.DecimalPlaces = -1;
            this.pixel1Label.Exclusive = false;
            resources.ApplyResources(this.pixel1Label, "pixel1Label");
            this.pixel1Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.pixel1Label.Name = "pixel1Label";
            this.pixel1Label.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Height;
            this.pixel1Label.Offline = false;
            this.pixel1Label.WordWrap = false;
            // 
            // ctrlLambda1
            // 
            this.ctrlLambda1.BackColor = System.Drawing.Color.White;
            this.ctrlLambda1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctrlLambda1.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.NormalEntry;
            this.ctrlLambda1.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Entry;
            this.ctrlLambda1.DecimalPlaces = 3;
            this.ctrlLambda1.Exclusive = false;
            resources.ApplyResources(this.ctrlLambda1, "ctrlLambda1");
            this.ctrlLambda1.ForeColor = System.Drawing.Color.Navy;
            this.ctrlLambda1.HasError = false;
            this.ctrlLambda1.InitializationType = Talrelor.ACQUITY.ConsoleTextBox.InitializationTypeEnum.Numeric;
            this.ctrlLambda1.InvariantText = "0.000";
            this.ctrlLambda1.Name = "ctrlLambda1";
            this.ctrlLambda1.OffIsZero = false;
            this.ctrlLambda1.Offline = false;
            this.ctrlLambda1.ValidationElement = null;
            this.ctrlLambda1.ValidationSchema = null;
            this.ctrlLambda1.ValidationXPath = null;
            this.ctrlLambda1.Value = ((float)(0));
            this.ctrlLambda1.Validating += new System.ComponentModel.CancelEventHandler(this.ctrlLambda1_Validating);
            // 
            // ctrlLambda512
            // 
            this.ctrlLambda512.BackColor = System.Drawing.Color.White;
            this.ctrlLambda512.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctrlLambda512.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.NormalEntry;
            this.ctrlLambda512.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Entry;
            this.ctrlLambda512.DecimalPlaces = 3;
            this.ctrlLambda512.Exclusive = false;
            resources.ApplyResources(this.ctrlLambda512, "ctrlLambda512");
            this.ctrlLambda512.ForeColor = System.Drawing.Color.Navy;
            this.ctrlLambda512.HasError = false;
            this.ctrlLambda512.InitializationType = Talrelor.ACQUITY.ConsoleTextBox.InitializationTypeEnum.Numeric;
            this.ctrlLambda512.InvariantText = "0.000";
            this.ctrlLambda512.Name = "ctrlLambda512";
            this.ctrlLambda512.OffIsZero = false;
            this.ctrlLambda512.Offline = false;
            this.ctrlLambda512.ValidationElement = null;
            this.ctrlLambda512.ValidationSchema = null;
            this.ctrlLambda512.ValidationXPath = null;
            this.ctrlLambda512.Value = ((float)(0));
            this.ctrlLambda512.Validating += new System.ComponentModel.CancelEventHandler(this.ctrlLambda512_Validating);
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.applyButton.Name = "applyButton";
            this.applyButton.Click += new System.EventHandler(this.ctrlButtonApply_Click);
            // 
            // retrieveButton
            // 
            resources.ApplyResources(this.retrieveButton, "retrieveButton");
            this.retrieveButton.Name = "retrieveButton";
            this.retrieveButton.Click += new System.EventHandler(this.ctrlButtonRetrieve_Click);
            // 
            // pixel1Units
            // 
            this.pixel1Units.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.pixel1Units.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Service;
            this.pixel1Units.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BackText;
            this.pixel1Units.DecimalPlaces = -1;
            this.pixel1Units.Exclusive = false;
            resources.ApplyResources(this.pixel1Units, "pixel1Units");
            this.pixel1Units.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.pixel1Units.Name = "pixel1Units";
            this.pixel1Units.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Height;
            this.pixel1Units.Offline = false;
            this.pixel1Units.WordWrap = false;
            // 
            // pixel512Units
            // 
            this.pixel512Units.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.pixel512Units.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Service;
            this.pixel512Units.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BackText;
            this.pixel512Units.DecimalPlaces = -1;
            this.pixel512Units.Exclusive = false;
            resources.ApplyResources(this.pixel512Units, "pixel512Units");
            this.pixel512Units.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.pixel512Units.Name = "pixel512Units";
            this.pixel512Units.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Height;
            this.pixel512Units.Offline = false;
            this.pixel512Units.WordWrap = false;
            // 
            // closeButton
            // 
            this.closeButton.CausesValidation = false;
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            // 
            // labelWarning
            // 
            resources.ApplyResources(this.labelWarning, "labelWarning");
            this.labelWarning.Name = "labelWarning";
            // 
            // RecallSetCalConstants
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.pixel512Units);
            this.Controls.Add(this.pixel1Units);
            this.Controls.Add(this.retrieveButton);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.ctrlLambda512);
            this.Controls.Add(this.ctrlLambda1);
            this.Controls.Add(this.pixel1Label);
            this.Controls.Add(this.pixel512Label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecallSetCalConstants";
            this.ShowInTaskbar = false;
            this.Deactivate += new System.EventHandler(this.RecallSetCalConstants_Deactivate);
            this.Activated += new System.EventHandler(this.RecallSetCalConstants_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.pixel512Label)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pixel1Label)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctrlLambda1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctrlLambda512)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pixel1Units)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pixel512Units)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        void ctrlButtonModify_Click(object sender, System.EventArgs e)
    {
      this.applyButton.Enabled = true;
      this.ctrlLambda1.Enabled = true;
      this.ctrlLambda512.Enabled = true;
    }

    /// <summary>
    /// Reads both constants, shows them with three decimals and records the shown text.
    /// </summary>
    void RetrieveCalibrationConstants()
    {
      Single lambda, lambda512;
      ServerLibEnum.PDACalType calType;
      // The compatibility object is looked up again by the PDA's name on every call instead of
      // being cached.
      PDAGlobals.Compat(iRemotePDA.Name).GetCalibrationConstants(out lambda, out lambda512, out calType);
      
      // Example: a value of 190.5 is shown as "190.500", with a dot separator in any culture. This
      // matches the invariant parse that Apply uses.
      ctrlLambda1.Text = lambda.ToString("0.000", NumberFormatInfo.InvariantInfo);
      ctrlLambda512.Text = lambda512.ToString("0.000", NumberFormatInfo.InvariantInfo);
      
      // These snapshots are the "old" values in the log entry on Apply. Each retrieve replaces
      // them, so the log compares against the last read, not the first one.
      retrievedLambda1Str = ctrlLambda1.Text;
      retrievedLambda512Str = ctrlLambda512.Text;
      
    }
    
    void ctrlButtonApply_Click(object sender, System.EventArgs e)
    {
      // Nothing is written or logged unless the user answers Yes.
      DialogResult result = AcquityMessageBox.Show(2, 
      Resources.GetString("CalConstants_Modify"), Resources.GetString("MODIFY"), MessageBoxButtons.YesNo,
      AcquityMessageBox.MessageType.Warning);
      // On No the edited text stays in the boxes and nothing is reverted.
      if (result == DialogResult.Yes)
      {
        // The text is parsed with the invariant culture and always stored as a Permanent
        // calibration.
        if (!PDAGlobals.Compat(iRemotePDA.Name).SetCalibrationConstants(Convert.ToSingle(ctrlLambda1.Text, NumberFormatInfo.InvariantInfo), Convert.ToSingle(ctrlLambda512.Text, NumberFormatInfo.InvariantInfo), ServerLibEnum.PDACalType.Permanent)) return;

        // write the results to the Acquity instrument log
        LogWriter log = new LogWriter(Globals.s_IRemote.RemoteSystem.GetContext());
        // This second lookup supplies only the ProductName that the log entry records.
        IPDAFormManagerCompatibility phc = PDAGlobals.Compat(iRemotePDA.Name);
        // The log is written only after the set call succeeds. It records the retrieved text and
        // the entered text side by side.
        log.Diagnostic(Resources.GetString("PDA_Calibration_Updated"), phc.ProductName, string.Format(Resources.GetString("PDA_Calibration_Log"), ServerLibEnum.PDACalType.Permanent.ToString(), retrievedLambda1Str, retrievedLambda512Str, ctrlLambda1.Text, ctrlLambda512.Text));
      }
    }

    void ctrlButtonRetrieve_Click(object sender, System.EventArgs e)
    {
      // Any unsaved edits in both boxes are overwritten, and the old-value snapshots are replaced.
      RetrieveCalibrationConstants();
    }

    /// <summary>
    /// closeButton has CausesValidation set to false, so the dialog can still be closed while a box
    /// holds invalid text.
    /// </summary>
    void ctrlLambda1_Validating(object sender, CancelEventArgs e)
    {
      string sError;
      float fResult;

      float fDummy = 0.0f;

      // The parsed value and the error text are ignored; only the pass or fail result matters
      // here.
      if (!EditBoxValidation.ValidationFloat(ctrlLambda1.Text, fDummy, fDummy, false, out fResult, out sError))
      {
        // Cancelling keeps focus in the box until its text passes validation.
        e.Cancel = true;
      }
    }

    /// <summary>
    /// The same check as the first box, applied to the second box's text.
    /// </summary>
    void ctrlLambda512_Validating(object sender, CancelEventArgs e)
    {
      string sError;
      float fResult;
      
      float fDummy = 0.0f;

      if (!EditBoxValidation.ValidationFloat(ctrlLambda512.Text, fDummy, fDummy, false, out fResult, out sError))
      {
        e.Cancel = true;
      }
    }

    // Help Context
    private void RecallSetCalConstants_Activated(object sender, System.EventArgs e)
    {
      // The current help ID is saved before this dialog's help ID is set, so deactivation can
      // restore it.
      F1HelpFilter.GetHelpID(ref filename, ref keyword);

      // After the previous ID has been saved, this dialog's help ID is installed, using the
      // identity read when the form was created.
      F1HelpFilter.SetDriverHelp(identityInfo, this, "HelpID_CalibrationValues");
    }

    private void RecallSetCalConstants_Deactivate(object sender, System.EventArgs e)
    {
      // This puts back the help ID saved on activation. It relies on Activated having run first to
      // fill filename and keyword.
      F1HelpFilter.SetPreviousHelpID(filename, keyword);
    }
  }
}
