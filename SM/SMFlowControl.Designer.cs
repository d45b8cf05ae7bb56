using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public partial class SMFlowControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMFlowControl));
            this.analyticalButton = new ConsoleRadioButton();
            this.trappingButton = new ConsoleRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.analyticalButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trappingButton)).BeginInit();
            this.SuspendLayout();
            // 
            // analyticalButton
            // 
            this.analyticalButton.BackColor = System.Drawing.Color.FromArgb(213, 223, 238);
            this.analyticalButton.ConsoleBackStyle = BackgroundStyleType.Panel;
            this.analyticalButton.ConsoleFontStyle = FontStyleType.Parameter;
            this.analyticalButton.Exclusive = false;
            resources.ApplyResources(this.analyticalButton, "analyticalButton");
            this.analyticalButton.ForeColor = System.Drawing.Color.Navy;
            this.analyticalButton.HasError = false;
            this.analyticalButton.Name = "analyticalButton";
            this.analyticalButton.Offline = false;
            this.analyticalButton.TabStop = true;
            this.analyticalButton.ToolTip = "";
            this.analyticalButton.UseVisualStyleBackColor = false;
            // 
            // trappingButton
            // 
            this.trappingButton.BackColor = System.Drawing.Color.FromArgb(213, 223, 238);
            this.trappingButton.ConsoleBackStyle = BackgroundStyleType.Panel;
            this.trappingButton.ConsoleFontStyle = FontStyleType.Parameter;
            this.trappingButton.Exclusive = false;
            resources.ApplyResources(this.trappingButton, "trappingButton");
            this.trappingButton.ForeColor = System.Drawing.Color.Navy;
            this.trappingButton.HasError = false;
            this.trappingButton.Name = "trappingButton";
            this.trappingButton.Offline = false;
            this.trappingButton.TabStop = true;
            this.trappingButton.ToolTip = "";
            this.trappingButton.UseVisualStyleBackColor = false;
            // 
            // SMFlowControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.analyticalButton);
            this.Controls.Add(this.trappingButton);
            this.Name = "SMFlowControl";
            ((System.ComponentModel.ISupportInitialize)(this.analyticalButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trappingButton)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
