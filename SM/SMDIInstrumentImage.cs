using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using LogRemote = Talrelor.ACQUITY.LogWriter;


namespace Talrelor.ACQUITY
{
    public partial class SMDIInstrumentImage : InstrumentImage
    {
        public SMDIInstrumentImage() 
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
                // Designer failures are logged and the control is kept without its child controls.
                TraceLog.WriteException(e);
            }
        }
        
        // remember my default stacking position
        private static int defaultStackPosition = 2;

        /// <summary>
        ///  constructor use for test only
        /// </summary>
        /// <param name="moduleName">the name of the module</param>
        public SMDIInstrumentImage(string moduleName)
            : base(moduleName, (StackLocation)StackLocationEnum.Main, defaultStackPosition)
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
            
                pictureBox = smPictureBox;
                toolTipText = this.ToolTipText = Resources.GetString("FTN_Name");
                
                // LampPicture is hard-coded to image for now, once the status gets
                // properly implemented, they will be set correctly
                string imageName = "Talrelor.ACQUITY.Images.A30SM.gif";
                string imageHighLightedName = "Talrelor.ACQUITY.Images.A30SMGlow.gif";
                // When the UI assembly lacks these images, they are read from the manifest
                // resources of this object's own assembly.
                if(!base.LoadImagesFromUIAssy(imageName, imageHighLightedName))
                {    
                    Assembly assembly = base.GetType().Assembly;
                    Stream stream = assembly.GetManifestResourceStream(imageName);
                    bitmap = new Bitmap(stream);
                    stream = assembly.GetManifestResourceStream(imageHighLightedName);
                    bitmapHighLighted = new Bitmap(stream); 
                }
                
                // An initializer with an explicit size needs a constant size equal to the element
                // count, so StatusInfo.NumberOfItems must be a constant 2.
                leds = new PictureBox[StatusInfo.NumberOfItems] {ledPictureBox1, ledPictureBox2};
                // Index-aligned with leds, holding each LED's designer position.
                ledLocations = new Point[StatusInfo.NumberOfItems] {ledPictureBox1.Location,
                                                                  ledPictureBox2.Location};

                // Called last, once leds and ledLocations hold NumberOfItems entries.
                base.InitializeBase(StatusInfo.NumberOfItems);
            }
            catch (System.Exception)
            {
            
            }
         }
    }
}
