/*
 * Shows a small always-on-top dialog that asks for a wash time in a box limited to 0–99 and preset
 * to 6. The OK handler checks the entry and copies it into a field, and the caller reads that
 * field through WashTime. The Activated and Deactivate handlers swap the F1 help context to this
 * dialog while it has focus.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Summary description for WashNeedle.
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FTNWashNeedle : ConsoleForm
	{
        private ConsoleButton cancelButton;
        private ConsoleButton oKButton;
        public ConsoleTextBox washTimeTb;
        private ConsoleLabel consoleLabel1;
        private ConsoleLabel consoleLabel2;
        private string filename;
        private string keyword;
        /// <summary>
        /// Stays 0 until OK succeeds, so a cancelled dialog reports 0 through WashTime.
        /// </summary>
        private float washTime = 0;

        private Microsoft.Samples.LocalizationFilter localizationFilter1;
        private System.ComponentModel.Container components = null;

		public FTNWashNeedle()
		{            
			try
			{
				InitializeComponent();
                this.TopMost = true;
            }
			catch (Exception)
			{}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FTNWashNeedle));
            this.cancelButton = new Talrelor.ACQUITY.ConsoleButton();
            this.oKButton = new Talrelor.ACQUITY.ConsoleButton();
            this.washTimeTb = new Talrelor.ACQUITY.ConsoleTextBox();
            this.consoleLabel1 = new Talrelor.ACQUITY.ConsoleLabel();
            this.consoleLabel2 = new Talrelor.ACQUITY.ConsoleLabel();
            this.localizationFilter1 = new Microsoft.Samples.LocalizationFilter();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.oKButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.washTimeTb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.BackColor = System.Drawing.Color.GreenYellow;
            this.cancelButton.CausesValidation = false;
            this.cancelButton.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StaticText;
            this.cancelButton.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DialogButtons;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Exclusive = false;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cancelButton.ForeColor = System.Drawing.Color.Black;
            this.cancelButton.HasError = false;
            this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Offline = false;
            this.cancelButton.TabIndex = 4;
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // oKButton
            // 
            this.oKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.oKButton.BackColor = System.Drawing.Color.GreenYellow;
            this.oKButton.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StaticText;
            this.oKButton.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DialogButtons;
            this.oKButton.Exclusive = false;
            this.oKButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.oKButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.oKButton.ForeColor = System.Drawing.Color.Black;
            this.oKButton.HasError = false;
            this.oKButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.oKButton, "oKButton");
            this.oKButton.Name = "oKButton";
            this.oKButton.Offline = false;
            this.oKButton.TabIndex = 3;
            this.oKButton.UseVisualStyleBackColor = false;
            this.oKButton.Click += new System.EventHandler(this.oKButton_Click);
            // 
            // washTimeTb
            // 
            this.washTimeTb.BackColor = System.Drawing.Color.White;
            this.washTimeTb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.washTimeTb.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Normal;
            this.washTimeTb.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Normal;
            this.washTimeTb.DecimalPlaces = 0;
            this.washTimeTb.Exclusive = false;
            this.washTimeTb.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.washTimeTb.ForeColor = System.Drawing.Color.Navy;
            this.washTimeTb.HasError = false;
            this.washTimeTb.InitializationType = Talrelor.ACQUITY.ConsoleTextBox.InitializationTypeEnum.InitWithFirstItem;
            this.washTimeTb.InvariantText = "6";
            resources.ApplyResources(this.washTimeTb, "washTimeTb");
            this.washTimeTb.Maximum = 99F;
            this.washTimeTb.Minimum = 0F;
            this.washTimeTb.Name = "washTimeTb";
            this.washTimeTb.OffIsZero = false;
            this.washTimeTb.Offline = true;
            this.washTimeTb.TabIndex = 17;
            this.washTimeTb.ValidationXPath = null;
            this.washTimeTb.Value = 6F;
            // 
            // consoleLabel1
            // 
            this.consoleLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.consoleLabel1.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Border;
            this.consoleLabel1.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Normal;
            this.consoleLabel1.DecimalPlaces = -1;
            this.consoleLabel1.Exclusive = false;
            this.consoleLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.consoleLabel1.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.consoleLabel1, "consoleLabel1");
            this.consoleLabel1.Name = "consoleLabel1";
            this.consoleLabel1.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
            this.consoleLabel1.Offline = false;
            this.consoleLabel1.TabIndex = 16;
            this.consoleLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.consoleLabel1.WordWrap = false;
            // 
            // consoleLabel2
            // 
            this.consoleLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.consoleLabel2.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Border;
            this.consoleLabel2.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Message;
            this.consoleLabel2.DecimalPlaces = -1;
            this.consoleLabel2.Exclusive = false;
            this.consoleLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.consoleLabel2.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.consoleLabel2, "consoleLabel2");
            this.consoleLabel2.Name = "consoleLabel2";
            this.consoleLabel2.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
            this.consoleLabel2.Offline = false;
            this.consoleLabel2.TabIndex = 19;
            this.consoleLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.consoleLabel2.WordWrap = false;
            // 
            // FTNWashNeedle
            // 
            this.AcceptButton = this.oKButton;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(266, 144);
            this.ControlBox = false;
            this.Controls.Add(this.consoleLabel2);
            this.Controls.Add(this.washTimeTb);
            this.Controls.Add(this.consoleLabel1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.oKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FTNWashNeedle";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            resources.ApplyResources(this, "$this");
            this.Deactivate += new System.EventHandler(this.SMWashNeedle_Deactivate);
            this.Activated += new System.EventHandler(this.SMWashNeedle_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.oKButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.washTimeTb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private void oKButton_Click(object sender, System.EventArgs e)
        {
            // An entry flagged with an error or left blank shows a message and returns without
            // setting DialogResult, so the dialog stays open for correction.
            if (washTimeTb.HasError || washTimeTb.IsBlank)
            {
                AcquityMessageBox.Show(Resources.GetString("SM_PleaseEnterValidValue"), Resources.GetString("SM_Error"),
                    MessageBoxButtons.OK, AcquityMessageBox.MessageType.Error);
                return;
            }
            else
            {
                this.washTime = washTimeTb.Value;
                // Setting DialogResult before Close makes ShowDialog return OK to the caller.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void SMWashNeedle_Activated(object sender, EventArgs e)
        {
            // The help identifiers in effect before this dialog are saved into filename and
            // keyword, so Deactivate can hand them back to SetPreviousHelpID.
            F1HelpFilter.GetHelpID(ref this.filename, ref this.keyword);
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_WashNeedle");
        }

        private void SMWashNeedle_Deactivate(object sender, EventArgs e)
        {
            F1HelpFilter.SetPreviousHelpID(this.filename, this.keyword);
        }

        /// <summary>
        /// Holds the value accepted on OK, so it is meaningful only after the dialog returns OK.
        /// </summary>
        public float WashTime
        {
            get { return this.washTime; }
        }
	}
}
