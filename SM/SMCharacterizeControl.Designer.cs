namespace Talrelor.ACQUITY
{
    partial class SMCharacterizeControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMCharacterizeControl));
            this.consoleLabel2 = new Talrelor.ACQUITY.ConsoleLabel();
            this.characterizeSeal = new Talrelor.ACQUITY.ConsoleCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characterizeSeal)).BeginInit();
            this.SuspendLayout();
            // 
            // consoleLabel2
            // 
            this.consoleLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel2.ConsoleBackStyle = Talrelor.ACQUITY.ConsoleControl.BackgroundStyleType.Transparent;
            this.consoleLabel2.ConsoleFontStyle = Talrelor.ACQUITY.ConsoleControl.FontStyleType.Bold;
            this.consoleLabel2.DecimalPlaces = -1;
            this.consoleLabel2.Exclusive = false;
            resources.ApplyResources(this.consoleLabel2, "consoleLabel2");
            this.consoleLabel2.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel2.Name = "consoleLabel2";
            this.consoleLabel2.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.ForceDecimalFormattingOff;
            this.consoleLabel2.Offline = false;
            this.consoleLabel2.WordWrap = false;
            // 
            // characterizeSeal
            // 
            this.characterizeSeal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.characterizeSeal.ConsoleBackStyle = Talrelor.ACQUITY.ConsoleControl.BackgroundStyleType.Transparent;
            this.characterizeSeal.ConsoleFontStyle = Talrelor.ACQUITY.ConsoleControl.FontStyleType.Italic;
            this.characterizeSeal.Exclusive = false;
            resources.ApplyResources(this.characterizeSeal, "characterizeSeal");
            this.characterizeSeal.ForeColor = System.Drawing.Color.Navy;
            this.characterizeSeal.HasError = false;
            this.characterizeSeal.Name = "characterizeSeal";
            this.characterizeSeal.Offline = false;
            this.characterizeSeal.ToolTip = "";
            this.characterizeSeal.UseVisualStyleBackColor = false;
            // 
            // SMCharacterizeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.consoleLabel2);
            this.Controls.Add(this.characterizeSeal);
            this.Name = "SMCharacterizeControl";
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characterizeSeal)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private ConsoleLabel consoleLabel2;
        private ConsoleCheckBox characterizeSeal;

    }
}
