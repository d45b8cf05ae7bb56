using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public partial class SMDIInstrumentImage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox smPictureBox;
        private System.Windows.Forms.PictureBox ledPictureBox1;
        private System.Windows.Forms.PictureBox ledPictureBox2;
        private Microsoft.Samples.LocalizationFilter localizationFilter1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMDIInstrumentImage));
            this.smPictureBox = new System.Windows.Forms.PictureBox();
            this.ledPictureBox1 = new System.Windows.Forms.PictureBox();
            this.ledPictureBox2 = new System.Windows.Forms.PictureBox();
            this.localizationFilter1 = new Microsoft.Samples.LocalizationFilter();
            ((System.ComponentModel.ISupportInitialize)(this.smPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // smPictureBox
            // 
            this.smPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("smPictureBox.Image")));
            resources.ApplyResources(this.smPictureBox, "smPictureBox");
            this.smPictureBox.Name = "smPictureBox";
            this.smPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.smPictureBox.TabIndex = 0;
            this.smPictureBox.TabStop = false;
            // 
            // ledPictureBox1
            // 
            this.ledPictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("ledPictureBox1.Image")));
            resources.ApplyResources(this.ledPictureBox1, "ledPictureBox1");
            this.ledPictureBox1.Name = "ledPictureBox1";
            this.ledPictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ledPictureBox1.TabIndex = 1;
            this.ledPictureBox1.TabStop = false;
            // 
            // ledPictureBox2
            // 
            this.ledPictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("ledPictureBox2.Image")));
            resources.ApplyResources(this.ledPictureBox2, "ledPictureBox2");
            this.ledPictureBox2.Name = "ledPictureBox2";
            this.ledPictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ledPictureBox2.TabIndex = 1;
            this.ledPictureBox2.TabStop = false;
            // 
            // SMDIInstrumentImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ledPictureBox2);
            this.Controls.Add(this.ledPictureBox1);
            this.Controls.Add(this.smPictureBox);
            this.Name = "SMDIInstrumentImage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.smPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
