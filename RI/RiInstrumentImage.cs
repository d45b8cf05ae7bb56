/*
 * Builds the control that shows an RI instrument, holding a main picture box and two LED boxes
 * laid out from designer resources. The module-name constructor first picks the normal and
 * highlighted image resource names, letting identity strings override the defaults. It then tries
 * loading from the UI assembly and falls back to this assembly's embedded resources. Finally it
 * hands either two LEDs or none to the base class through InitializeBase.
 */
namespace Talrelor.ACQUITY
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    public class RiInstrumentImage : InstrumentImage
    {
        private PictureBox riPictureBox;
        private PictureBox ledPictureBox1;
        private PictureBox ledPictureBox2;
        private IContainer components = null;
        /// <summary>
        /// Static, so every instance reads the same identity info.
        /// </summary>
        private static IdentityInfo identityInfo = Identity.Info();

        /// <summary>
        /// Only lays out the child controls; the image, tooltip and LEDs are set up in the
        /// module-name constructor.
        /// </summary>
        public RiInstrumentImage()
        {
            try
            {
                this.InitializeComponent();
            }
            catch (Exception exception)
            {
                TraceLog.WriteException(exception);
            }
        }

        public RiInstrumentImage(string moduleName) : base(moduleName)
        {
            try
            {
                this.InitializeComponent();
                // Gives the base class the designer's main picture box to display its bitmaps.
                base.pictureBox = this.riPictureBox;
                base.ToolTipText = Resources.GetString("RIName");
                string str = "Talrelor.ACQUITY.Images.RI.gif";
                string str2 = "Talrelor.ACQUITY.Images.RIglow.gif";
                string identityString = identityInfo.GetIdentityString("InstrumentImage");
                // A null or empty identity value keeps the default resource name.
                if ((identityString != string.Empty) && (identityString != null))
                {
                    str = identityString;
                }
                identityString = identityInfo.GetIdentityString("InstrumentImageGlow");
                if ((identityString != string.Empty) && (identityString != null))
                {
                    str2 = identityString;
                }
                bool flag = false;
                flag = base.LoadImagesFromUIAssy(str, str2);
                // The embedded-resource fallback runs only when the UI assembly did not supply the
                // images.
                if (!flag)
                {
                    // GetType returns the runtime type, so a subclass's assembly is searched. A
                    // missing resource leaves that bitmap unset instead of throwing.
                    Assembly assembly = base.GetType().Assembly;
                    Stream manifestResourceStream = assembly.GetManifestResourceStream(str);
                    if (manifestResourceStream != null)
                    {
                        base.bitmap = new Bitmap(manifestResourceStream);
                    }
                    manifestResourceStream = assembly.GetManifestResourceStream(str2);
                    if (manifestResourceStream != null)
                    {
                        base.bitmapHighLighted = new Bitmap(manifestResourceStream);
                    }
                }
                // Starts as true, so the LEDs stay enabled when the identity lookup throws.
                bool flag2 = true;
                try
                {
                    flag2 = identityInfo.GetIdentityBool("HasFrontPanelLEDs");
                }
                catch
                {
                }
                if (flag2)
                {
                    base.leds = new PictureBox[] { this.ledPictureBox1, this.ledPictureBox2 };
                    // The locations are stored in the same order as the leds array, matching the
                    // count of 2 passed below.
                    base.ledLocations = new Point[] { this.ledPictureBox1.Location, this.ledPictureBox2.Location };
                    base.InitializeBase(2);
                }
                else
                {
                    // Without front-panel LEDs, both boxes are hidden and the base class is told
                    // there are zero.
                    this.ledPictureBox1.Visible = false;
                    this.ledPictureBox2.Visible = false;
                    base.InitializeBase(0);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes and positions come from this control's resource file through ApplyResources. The
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout pairs bracket the setup so the
        /// properties are applied as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RiInstrumentImage));
            this.riPictureBox = new PictureBox();
            this.ledPictureBox1 = new PictureBox();
            this.ledPictureBox2 = new PictureBox();
            ((ISupportInitialize) this.riPictureBox).BeginInit();
            ((ISupportInitialize) this.ledPictureBox1).BeginInit();
            ((ISupportInitialize) this.ledPictureBox2).BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.riPictureBox, "riPictureBox");
            this.riPictureBox.Name = "riPictureBox";
            this.riPictureBox.TabStop = false;
            resources.ApplyResources(this.ledPictureBox1, "ledPictureBox1");
            this.ledPictureBox1.Name = "ledPictureBox1";
            this.ledPictureBox1.TabStop = false;
            resources.ApplyResources(this.ledPictureBox2, "ledPictureBox2");
            this.ledPictureBox2.Name = "ledPictureBox2";
            this.ledPictureBox2.TabStop = false;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.ledPictureBox2);
            base.Controls.Add(this.ledPictureBox1);
            base.Controls.Add(this.riPictureBox);
            base.Name = "RiInstrumentImage";
            ((ISupportInitialize) this.riPictureBox).EndInit();
            ((ISupportInitialize) this.ledPictureBox1).EndInit();
            ((ISupportInitialize) this.ledPictureBox2).EndInit();
            base.ResumeLayout(false);
        }
    }
}
