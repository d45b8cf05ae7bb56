/*
 * Displays the column module's picture and supplies normal and highlighted ("glow") bitmaps to the
 * InstrumentImage base. The constructor that takes a module name picks image resource names from
 * identity strings, falling back to the default pair. It loads the bitmaps through the base loader
 * or, failing that, from this assembly's manifest resources, and initializes the base with no
 * LEDs.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Summary description for ColumnInstrumentImage.
    /// </summary>
    public class ColumnInstrumentImage : InstrumentImage
    {
        #region UI Components

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox columnPictureBox;

        private Microsoft.Samples.LocalizationFilter localizationFilter1;

        #endregion

        #region Object Lifetime Management

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Main Form Designer Area

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnInstrumentImage));
            this.columnPictureBox = new System.Windows.Forms.PictureBox();
            this.localizationFilter1 = new Microsoft.Samples.LocalizationFilter();
            ((System.ComponentModel.ISupportInitialize)(this.columnPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // columnPictureBox
            // 
            this.columnPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("columnPictureBox.Image")));

            resources.ApplyResources(this.columnPictureBox, "columnPictureBox");

            this.columnPictureBox.Name = "columnPictureBox";
            this.columnPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.columnPictureBox.TabIndex = 0;
            this.columnPictureBox.TabStop = false;
            // 
            // ColumnInstrumentImage
            // 
            resources.ApplyResources(this, "$this");

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.columnPictureBox);
            this.Name = "ColumnInstrumentImage";
            ((System.ComponentModel.ISupportInitialize)(this.columnPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Public Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnInstrumentImage()
        {
            // Builds only the designer controls; it sets no base picture box and loads no bitmaps.
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
        }
        
              
        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnInstrumentImage(string moduleName)
            :base(moduleName)
        {
            // Any exception is caught and dropped silently, so a missing resource leaves the later
            // steps, including InitializeBase, undone.
            try
            {
                InitializeComponent();
                // Hands the designer's picture box to the base class, which works through its own
                // pictureBox field.
                pictureBox = columnPictureBox;

                this.ToolTipText = Resources.GetString("ColumnName");

                // Load the images. For the column, try the SmartColumn images first, but fall back to the original images on failure (null or empty string)
                string imageName     = Identity.Info().GetIdentityString("ColumnImage");
                string imageNameGlow = Identity.Info().GetIdentityString("ColumnImageGlow");
                // Both names must be present, otherwise both are replaced. For example, a
                // ColumnImage value with an empty ColumnImageGlow reverts to "Column.gif" and
                // "Columnglow.gif", keeping the two images as a matched pair.
                if ( string.IsNullOrEmpty(imageName) || string.IsNullOrEmpty(imageNameGlow) )
                {
                    imageName     = "Column.gif";
                    imageNameGlow = "Columnglow.gif";
                }

                // The prefix turns the file name into a manifest resource name, such as
                // "Talrelor.ACQUITY.Images.Column.gif".
                imageName     = "Talrelor.ACQUITY.Images." + imageName;
                imageNameGlow = "Talrelor.ACQUITY.Images." + imageNameGlow;
                bool result = this.LoadImagesFromUIAssy(imageName, imageNameGlow);
                if (result == false)
                {
                    System.Reflection.Assembly assy = this.GetType().Assembly;
                    // GetManifestResourceStream returns null for an unknown name, and the Bitmap
                    // constructor then throws; the outer catch takes that exception.
                    System.IO.Stream stream = assy.GetManifestResourceStream( imageName );
                    this.bitmap = new System.Drawing.Bitmap(stream);

                    // load the highlighted image for the column:
                    stream = assy.GetManifestResourceStream( imageNameGlow );
                    this.bitmapHighLighted = new System.Drawing.Bitmap(stream);
                }
                
                // Empty arrays together with InitializeBase(0) mean this image shows no LEDs.
                leds = new System.Windows.Forms.PictureBox[0];
                ledLocations = new System.Drawing.Point[0];
                base.InitializeBase(0);
            }
            catch(Exception e) {}
        }

        #endregion

        #endregion

    }
}
