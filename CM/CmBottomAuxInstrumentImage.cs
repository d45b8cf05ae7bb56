/*
 * Builds an instrument image from a main picture box and six LED picture boxes whose sizes and
 * positions come from designer resources. The module-name constructor lays out the controls and
 * gives the main box and its normal and highlighted bitmaps to the base class. It then passes the
 * LEDs and their designer positions and calls InitializeBase with the LED count.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Summary description for CmBottomAuxInstrumentImage.
	/// </summary>
	public class CmBottomAuxInstrumentImage : InstrumentImage
	{
		/// <summary>
		/// Holds the module picture; the module-name constructor assigns it to the base picture
		/// box.
		/// </summary>
		private PictureBox cmPictureBox;
		private PictureBox ledPictureBox1;
		private PictureBox ledPictureBox2;
		private PictureBox ledPictureBox4;
		private PictureBox ledPictureBox3;
		private PictureBox ledPictureBox6;
		private PictureBox ledPictureBox5;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public CmBottomAuxInstrumentImage()
		{
			// Layout exceptions are logged instead of thrown, so construction still completes.
			try
			{
				//
				// Required for Windows.Forms Class Composition Designer support
				//
				InitializeComponent();
				
			}
			catch(Exception e)
			{
				TraceLog.WriteException(e);
			}
		}

        public CmBottomAuxInstrumentImage(string moduleName)
            : base(moduleName)
		{
			InitializeComponent();
			pictureBox = cmPictureBox;
			ToolTipText = Resources.GetString("CM_Name");

			string imageBitmap = @"Talrelor.ACQUITY.Images.ACQ_Hclass_CMATopAuxBottomAux.jpg";
			string imageBitmapHighLighted = @"Talrelor.ACQUITY.Images.ACQ_Hclass_CMATopAuxBottomAuxGlow.jpg";
			// If the shared loader reports failure, both bitmaps are read from resources embedded
			// in this assembly under the same names.
			if(!LoadImagesFromUIAssy(imageBitmap, imageBitmapHighLighted))
			{
				System.Reflection.Assembly assy = GetType().Assembly;
				System.IO.Stream stream;

				stream = assy.GetManifestResourceStream(imageBitmap);
				bitmap = new Bitmap(stream);
				stream = assy.GetManifestResourceStream(imageBitmapHighLighted);
				bitmapHighLighted = new Bitmap(stream);
			}

			// Both arrays run from LED 1 to 6, not in field declaration order, and must follow
			// InitializeComponent, which creates the boxes and sets their locations.
			leds = new PictureBox[] {ledPictureBox1, ledPictureBox2, ledPictureBox3, 
										ledPictureBox4, ledPictureBox5, ledPictureBox6};
			ledLocations = new Point[] {ledPictureBox1.Location, ledPictureBox2.Location, ledPictureBox3.Location,
										ledPictureBox4.Location, ledPictureBox5.Location, ledPictureBox6.Location};

			// The count passed here matches the six entries in both arrays.
			InitializeBase(6);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			try
			{
				if( disposing )
				{
					if(components != null)
						components.Dispose();
				}
				base.Dispose( disposing );
			}
			catch (Exception)
			{
			}
		}

		#region Component Designer generated code		
		///<summary> 
		/// Required method for Designer support - do not modify 
		///</summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CmBottomAuxInstrumentImage));
            this.cmPictureBox = new System.Windows.Forms.PictureBox();
            this.ledPictureBox1 = new System.Windows.Forms.PictureBox();
            this.ledPictureBox2 = new System.Windows.Forms.PictureBox();
            this.ledPictureBox4 = new System.Windows.Forms.PictureBox();
            this.ledPictureBox3 = new System.Windows.Forms.PictureBox();
            this.ledPictureBox6 = new System.Windows.Forms.PictureBox();
            this.ledPictureBox5 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.cmPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox5)).BeginInit();
            this.SuspendLayout();
            // 
            // cmPictureBox
            // 
            resources.ApplyResources(this.cmPictureBox, "cmPictureBox");
            this.cmPictureBox.Name = "cmPictureBox";
            this.cmPictureBox.TabStop = false;
            // 
            // ledPictureBox1
            // 
            resources.ApplyResources(this.ledPictureBox1, "ledPictureBox1");
            this.ledPictureBox1.Name = "ledPictureBox1";
            this.ledPictureBox1.TabStop = false;
            // 
            // ledPictureBox2
            // 
            resources.ApplyResources(this.ledPictureBox2, "ledPictureBox2");
            this.ledPictureBox2.Name = "ledPictureBox2";
            this.ledPictureBox2.TabStop = false;
            // 
            // ledPictureBox4
            // 
            resources.ApplyResources(this.ledPictureBox4, "ledPictureBox4");
            this.ledPictureBox4.Name = "ledPictureBox4";
            this.ledPictureBox4.TabStop = false;
            // 
            // ledPictureBox3
            // 
            resources.ApplyResources(this.ledPictureBox3, "ledPictureBox3");
            this.ledPictureBox3.Name = "ledPictureBox3";
            this.ledPictureBox3.TabStop = false;
            // 
            // ledPictureBox6
            // 
            resources.ApplyResources(this.ledPictureBox6, "ledPictureBox6");
            this.ledPictureBox6.Name = "ledPictureBox6";
            this.ledPictureBox6.TabStop = false;
            // 
            // ledPictureBox5
            // 
            resources.ApplyResources(this.ledPictureBox5, "ledPictureBox5");
            this.ledPictureBox5.Name = "ledPictureBox5";
            this.ledPictureBox5.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ledPictureBox6);
            this.Controls.Add(this.ledPictureBox5);
            this.Controls.Add(this.ledPictureBox4);
            this.Controls.Add(this.ledPictureBox3);
            this.Controls.Add(this.ledPictureBox2);
            this.Controls.Add(this.ledPictureBox1);
            this.Controls.Add(this.cmPictureBox);
            this.Name = "CmBottomAuxInstrumentImage";
            ((System.ComponentModel.ISupportInitialize)(this.cmPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox5)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
