namespace Talrelor.ACQUITY
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for CmInstrumentImage.
	/// </summary>
	public class CmInstrumentImage : InstrumentImage
	{
		private System.Windows.Forms.PictureBox cmPictureBox;
		/// <summary>
		/// The order of the two LEDs here is their index in leds and ledLocations.
		/// </summary>
		private System.Windows.Forms.PictureBox ledPictureBox1;
		private System.Windows.Forms.PictureBox ledPictureBox2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Only builds the child controls. Image, tooltip and LED setup happen only in the
		/// moduleName overload. Exceptions are logged and swallowed.
		/// </summary>
		public CmInstrumentImage()
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
			}
			catch (Exception e) 
			{
				TraceLog.WriteException(e);
			}
		}


		public CmInstrumentImage(string moduleName) : base(moduleName)
		{
			// Must run first: the picture boxes used below, and the LED locations, are created
			// here.
			InitializeComponent();

			// save reference to main image
			pictureBox = cmPictureBox;

			// set ToolTip text
			ToolTipText = Resources.GetString("CM_Name");

			// load images
			string imageNameUnhighlighted = Identity.Info().GetIdentityString("ConsoleImage");
			string imageNameHighlighted = Identity.Info().GetIdentityString("ConsoleImageGlow");

			// If either identity image name is missing, both fall back to the default pair, so the
			// normal and glow images always come from the same set.
			if (string.IsNullOrEmpty(imageNameUnhighlighted) || string.IsNullOrEmpty(imageNameHighlighted))
			{
				imageNameUnhighlighted = "CM.gif";
				imageNameHighlighted = "CMglow.gif";
			}

			// CM specific
			imageNameUnhighlighted = "Talrelor.ACQUITY.Images." + imageNameUnhighlighted;
			// Manifest resource names include this namespace prefix, so a lookup with the bare
			// file name would not find the image.
			imageNameHighlighted = "Talrelor.ACQUITY.Images." + imageNameHighlighted;

			// we need to load images ourselves (from UI assy resources)  or just take images from current assy
			System.Reflection.Assembly assembly;
            System.IO.Stream streamForImage;
			// When this returns false, both bitmaps are read from this assembly's embedded
			// resources under the same prefixed names.
			if (!LoadImagesFromUIAssy(imageNameUnhighlighted, imageNameHighlighted))
			{
				assembly = GetType().Assembly;
                streamForImage = assembly.GetManifestResourceStream(imageNameUnhighlighted);
                this.bitmap = new System.Drawing.Bitmap(streamForImage);
                streamForImage = assembly.GetManifestResourceStream(imageNameHighlighted);
                this.bitmapHighLighted = new System.Drawing.Bitmap(streamForImage);
			}

			// leds should not be part of the base class (they are not used in ComponentImage)
			leds = new PictureBox[] 
			{
				ledPictureBox1, 
				ledPictureBox2
			};
		
			// set up the array for the LED locations
			ledLocations = new Point[]
			{
				ledPictureBox1.Location,
				ledPictureBox2.Location
			};

			// default base class initialization
			InitializeBase(2);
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
					{
						components.Dispose();
					}
				}

				// Any exception from disposal, including the base class, is swallowed.
				base.Dispose( disposing );
			}
			catch (Exception)
			{
			}

		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CmInstrumentImage));
            this.cmPictureBox = new System.Windows.Forms.PictureBox();
            this.ledPictureBox1 = new System.Windows.Forms.PictureBox();
            this.ledPictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.cmPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox2)).BeginInit();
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
            // CmInstrumentImage
            //             
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ledPictureBox2);
            this.Controls.Add(this.ledPictureBox1);
            this.Controls.Add(this.cmPictureBox);
            this.Name = "CmInstrumentImage";
            ((System.ComponentModel.ISupportInitialize)(this.cmPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox2)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
