using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A module's picture in the system view, with its LEDs. The picture glows while the pointer
    /// is on it. A derived image loads the bitmaps, sets pictureBox, leds and ledLocations, and
    /// calls InitializeBase.
    /// </summary>
    public class InstrumentImage : UserControl
    {
        /// <summary>
        /// The picture box that shows the module.
        /// </summary>
        protected PictureBox pictureBox;

        /// <summary>
        /// The module's picture.
        /// </summary>
        protected Bitmap bitmap;

        /// <summary>
        /// The module's picture while the pointer is on it.
        /// </summary>
        protected Bitmap bitmapHighLighted;

        /// <summary>
        /// The LEDs on the picture, in order.
        /// </summary>
        protected PictureBox[] leds = new PictureBox[0];

        /// <summary>
        /// Where each LED sits on the picture.
        /// </summary>
        protected Point[] ledLocations = new Point[0];

        private ToolTip toolTip = new ToolTip();
        protected string toolTipText = "";
        private LED.Mode[] ledModes = new LED.Mode[0];

        /// <summary>
        /// An image with no module.
        /// </summary>
        public InstrumentImage()
        {
        }

        /// <summary>
        /// The image of the module with this name.
        /// </summary>
        public InstrumentImage(string moduleName)
        {
            ModuleName = moduleName;
        }

        /// <summary>
        /// The module shown.
        /// </summary>
        /// <summary>
        /// The picture of a module standing at this position of a stack of the system view.
        /// </summary>
        public InstrumentImage(string moduleName, StackLocation stackLocation, int stackPosition) : this(moduleName)
        {
            StackLocation = stackLocation;
            StackPosition = stackPosition;
        }

        /// <summary>
        /// The stack the picture stands in.
        /// </summary>
        public StackLocation StackLocation { get; private set; }

        /// <summary>
        /// The picture's position in its stack.
        /// </summary>
        public int StackPosition { get; private set; }

        public string ModuleName { get; private set; }

        /// <summary>
        /// The tool tip of the picture.
        /// </summary>
        public string ToolTipText
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value;
                if (pictureBox != null)
                    toolTip.SetToolTip(pictureBox, value);
            }
        }

        /// <summary>
        /// Shows a state on an LED (from 0).
        /// </summary>
        public void SetLed(int index, LED.Mode mode)
        {
            if (index < 0 || index >= leds.Length)
                return;
            ledModes[index] = mode;
            leds[index].Image = LedBitmap(mode);
        }

        /// <summary>
        /// Loads the picture and its glow from the assembly of the current UI culture's
        /// resources for this image, when there is one: true when both are there.
        /// </summary>
        protected bool LoadImagesFromUIAssy(string imageName, string imageNameHighlighted)
        {
            Assembly assembly;
            try
            {
                assembly = GetType().Assembly.GetSatelliteAssembly(CultureInfo.CurrentUICulture);
            }
            catch (IOException)
            {
                return false;
            }
            using (Stream image = assembly.GetManifestResourceStream(imageName))
            using (Stream glow = assembly.GetManifestResourceStream(imageNameHighlighted))
            {
                if (image == null || glow == null)
                    return false;
                bitmap = new Bitmap(image);
                bitmapHighLighted = new Bitmap(glow);
                return true;
            }
        }

        /// <summary>
        /// Shows the picture, its tool tip and its LEDs (off), and makes it glow under the
        /// pointer.
        /// </summary>
        protected void InitializeBase(int ledCount)
        {
            ledModes = new LED.Mode[Math.Min(ledCount, leds.Length)];
            if (pictureBox == null)
                return;
            pictureBox.Image = bitmap;
            toolTip.SetToolTip(pictureBox, toolTipText);
            pictureBox.MouseEnter += delegate { pictureBox.Image = bitmapHighLighted ?? bitmap; };
            pictureBox.MouseLeave += delegate { pictureBox.Image = bitmap; };
            for (int i = 0; i < ledModes.Length; i++)
            {
                leds[i].Location = i < ledLocations.Length ? ledLocations[i] : leds[i].Location;
                leds[i].SizeMode = PictureBoxSizeMode.StretchImage;
                SetLed(i, LED.Mode.Off);
                leds[i].BringToFront();
            }
        }

        private static Bitmap LedBitmap(LED.Mode mode)
        {
            Bitmap led = new Bitmap(12, 12);
            using (Graphics g = Graphics.FromImage(led))
            using (Brush brush = new SolidBrush(ConsoleStatusLED.ModeColor(mode)))
            {
                g.Clear(Color.Transparent);
                g.FillEllipse(brush, 1, 1, 10, 10);
            }
            return led;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
