/*
 * Shows a live schematic of a sample manager and lets the operator change valves, temperatures and
 * the chamber light from it. The main constructor loads the status bitmaps, adds the menu and
 * toolbar, and creates a RealtimeThread whose two events split the work. RealTimeThreadEvent
 * fetches the status XML away from the UI thread, and DisplayStatusDataEvent parses it and copies
 * it onto the labels, LEDs and pictures, keeping the parsed root in autosamplerRoot for the detail
 * popups. Polling is switched on in Activated and off in Deactivate; when the system is
 * interactive, Deactivate also releases interactive control and resets the autosampler. The click
 * handlers open RadioParameterForm or ParameterForm dialogs seeded from the current label text or
 * image, and send the chosen value through iRemoteSM or SMGlobals.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Menus;
using Talrelor.Console.Utilities;
using Talrelor.Console.CommonForms;
using System.Drawing.Imaging;
using Talrelor.ACQUITY.Remote;
using System.Xml;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// ComVisible(false) keeps this form out of any COM type exposure, even if its assembly is
    /// otherwise COM-visible.
    /// </summary>
    [ComVisible(false)]
    public class SMDISchematicForm : ConsoleForm
    {        
        /// <summary>
        /// Created near the end of the main constructor, so it stays null when the parameterless
        /// constructor is used or when the main constructor throws before reaching that point.
        /// </summary>
        RealtimeThread realtimeThread;
        /// <summary>
        /// Replaced as a whole on each successful status update rather than merged, so the detail
        /// handlers always read values from one single poll.
        /// </summary>
        XmlNode autosamplerRoot;

        /// <summary>
        /// Built by AddToolbar in the constructor and returned by the ToolBar override; the status
        /// handler changes the image and enabled state of its Exclusive button on every poll.
        /// </summary>
        public ConsoleToolBar toolbar = null;

        /// <summary>
        /// Every instrument command from this form goes through this reference or through
        /// SMGlobals.Compat with its Name. It stays null with the parameterless constructor, and
        /// RealTimeThreadEvent then returns no status.
        /// </summary>
        Talrelor.ACQUITY.Remote.IRemoteSM iRemoteSM = null;         
        
        /// <summary>
        /// Created by the owning top form in the constructor, then given the action-area background
        /// and the clickable navigation font there.
        /// </summary>
        private MenuControl topMenu;

        /// <summary>
        /// The owning form; it supplies the menu and also drives the power and status LEDs through
        /// SetLeds on every status update.
        /// </summary>
        private SampleManagerDITopForm sampleManagerTopForm;

        private System.Windows.Forms.Panel schematicPanel;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel1;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel2;
        private Talrelor.Console.CommonForms.ConsoleStatusLED statusLed;
        private Talrelor.Console.CommonForms.ConsoleStatusLED powerLed;
        private Talrelor.Console.CommonForms.ConsolePanel ledPanel;
        private Talrelor.Console.CommonForms.ConsoleLabel primaryA;
        private Talrelor.Console.CommonForms.ConsoleLabel label3;
        private System.Windows.Forms.PictureBox powerSupplyDetail;
        private System.Windows.Forms.PictureBox powerSupplyState;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Talrelor.Console.CommonForms.ConsoleLabel strongWashName;
        private Talrelor.Console.CommonForms.ConsoleLabel weakWashName;
        private Talrelor.Console.CommonForms.ConsoleLabel wasteLabel;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel5;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel4;
        private Talrelor.Console.CommonForms.ConsoleLabel sampleTemp;
        private Talrelor.Console.CommonForms.ConsoleLabel sampleTempSetPoint;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel3;
        private Talrelor.Console.CommonForms.ConsoleLabel ambientTemp;
        private Talrelor.Console.CommonForms.ConsoleLabel columnTemp;
        private Talrelor.Console.CommonForms.ConsoleLabel columnTempSetPoint;
        private Talrelor.Console.CommonForms.ConsoleLabel label43;
        private Talrelor.Console.CommonForms.ConsoleLabel sampleHeaterPowerPercent;
        private Talrelor.Console.CommonForms.ConsoleLabel label42;
        private Talrelor.Console.CommonForms.ConsoleLabel columnHeaterPowerPercent;
        private Talrelor.Console.CommonForms.ConsoleLabel columnSerialNumber;
        private Talrelor.Console.CommonForms.ConsoleLabel label26;
        private Talrelor.Console.CommonForms.ConsoleStatusLED eCordPresentLED;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel7;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel6;
        private Talrelor.Console.CommonForms.ConsoleLabel label4;
        private Talrelor.Console.CommonForms.ConsoleLabel label40;
        private Talrelor.Console.CommonForms.ConsoleLabel label2;
        private Talrelor.Console.CommonForms.ConsoleLabel label24;
        private Talrelor.Console.CommonForms.ConsoleLabel label12;
        private System.Windows.Forms.PictureBox chamberLight;
        private System.Windows.Forms.PictureBox sampleOverTempState;
        private System.Windows.Forms.PictureBox airFlowState;
        private System.Windows.Forms.PictureBox doorOpenState;
        private Talrelor.Console.CommonForms.ConsoleLabel sampleSyringeValveState;
        private Talrelor.Console.CommonForms.ConsoleLabel injectionValveState;
        private Talrelor.Console.CommonForms.ConsoleLabel label23;
        private Talrelor.Console.CommonForms.ConsoleStatusLED sampleSyringeHomeLED;
        private Talrelor.Console.CommonForms.ConsoleLabel samplePressure;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel10;
        private System.Windows.Forms.PictureBox sampleLeakDetectState;
        private System.Windows.Forms.PictureBox columnLeakDetectState;
        private System.Windows.Forms.PictureBox samplePressureDetail;
        private Talrelor.Console.CommonForms.ConsoleLabel bsmLabel;
        private Talrelor.Console.CommonForms.ConsoleLabel pumpLabel;
        public System.Windows.Forms.PictureBox VistaPump;
        private Talrelor.Console.CommonForms.ConsoleLabel sampleFullPercent;
        private Talrelor.Console.CommonForms.ConsoleLabel loopSize;
        private Talrelor.Console.CommonForms.ConsoleLabel sampleLocation;
        private Talrelor.Console.CommonForms.ConsoleLabel pressureAssistValveState;
        private Talrelor.Console.CommonForms.ConsoleLabel preheaterTemp;
        private Talrelor.Console.CommonForms.ConsoleLabel preheater;
        private System.Windows.Forms.PictureBox columnDoorOpenState;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel8;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel13;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel12;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel11;
        private Talrelor.Console.CommonForms.ConsoleLabel consoleLabel9;

        private bool initialized = false;
        /// <summary>
        /// These bitmaps are loaded once in the constructor and only swapped into picture boxes
        /// later. chamberLight_Click compares the current image with lightOnBm by reference, so a
        /// copied bitmap would read as "off".
        /// </summary>
        private Bitmap lightOnBm = null;
        private Bitmap lightOffBm = null;
        private Bitmap airFlowOnBm = null;
        private Bitmap airFlowOffBm = null;
        private Bitmap overTempOkBm = null;
        private Bitmap overTempErrorBm = null;
        private Bitmap bubbleDetectedBm = null;
        private Bitmap bubbleDetectOkBm = null;
        private Bitmap leakSensorOkBm = null;
        private Bitmap leakSensorLeakDetectedBm = null;
        private Bitmap leakSensorDisabledBm = null;
        private Bitmap doorOpenBm = null;
        private Bitmap doorClosedBm = null;

        /// <summary>
        /// One popup shared by every detail click; created on first use by ShowDetail and never
        /// recreated.
        /// </summary>
        private ComponentInfo info = null;        

        private IdentityInfo identityInfo = Identity.Info();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Written by RealTimeThreadEvent after each fetch and read by the display handler, which
        /// disables the Exclusive button when this console holds exclusive control but this flag is
        /// false.
        /// </summary>
        private bool _IsInteractive = false;

        /// <summary>
        /// Builds only the designer controls: no remote interface, owner form, bitmaps, toolbar or
        /// realtime thread are set up, so the status, click and activation paths have nothing to
        /// work with.
        /// </summary>
        public SMDISchematicForm()
        {
            try
            {

                InitializeComponent();

            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the caller always receives a form
                // even when control creation failed.
                TraceLog.WriteException(e);
            }
        }

        /// <summary>
        /// Main constructor. Failures are only logged, so a form whose constructor failed part way
        /// can still be shown with later fields, such as realtimeThread or the bitmaps, left null.
        /// </summary>
        public SMDISchematicForm(SampleManagerDITopForm smTopForm, Talrelor.ACQUITY.Remote.IRemoteSM iRemote)
        {
            try
            {
                // Must run first, because every following line sets properties on controls that
                // InitializeComponent creates.
                InitializeComponent();

                sampleManagerTopForm = smTopForm;

                // The units are set here from localized resource strings, on top of whatever the
                // designer resources applied; the same percent sign is shared by three labels.
                loopSize.Units = Resources.GetString("SM_MicroLiters");
                string percent = Resources.GetString("SM_PercentSign");
                columnHeaterPowerPercent.Units = percent;
                sampleHeaterPowerPercent.Units = percent;
                sampleFullPercent.Units = percent;

                iRemoteSM = iRemote;

                // Most images come from the assembly named by this prefix; the three leak detector
                // images below come from this form's own assembly through manifest streams
                // instead.
                string resStr = CompanyBrand.AssemblyPrefix + "CommonForms";

                lightOnBm = ResourceHelper.LoadBitmap(resStr,"Talrelor.ACQUITY.Images.LightOn.gif",new Point(0,0));
                lightOffBm = ResourceHelper.LoadBitmap(resStr,"Talrelor.ACQUITY.Images.LightOff.gif",new Point(0,0));
                airFlowOnBm = ResourceHelper.LoadBitmap(resStr,"Talrelor.ACQUITY.Images.Airflow.gif",new Point(0,0));

                airFlowOffBm = ResourceHelper.LoadBitmap(resStr,"Talrelor.ACQUITY.Images.AirflowError.gif",new Point(0,0));

                overTempOkBm = ResourceHelper.LoadBitmap(resStr,"Talrelor.ACQUITY.Images.OverTemp.gif",new Point(0,0));
                overTempErrorBm = ResourceHelper.LoadBitmap(resStr,"Talrelor.ACQUITY.Images.OverTempError.gif",new Point(0,0));

                bubbleDetectOkBm = ResourceHelper.LoadBitmap(resStr, "Talrelor.ACQUITY.Images.BubbleSensor.gif", new Point(0, 0));
                bubbleDetectedBm = ResourceHelper.LoadBitmap(resStr, "Talrelor.ACQUITY.Images.BubbleSensorInactive.gif", new Point(0, 0));

                doorOpenBm = ResourceHelper.LoadBitmap(resStr,"Talrelor.ACQUITY.Images.DoorOpen.gif",new Point(0,0));
                doorClosedBm = ResourceHelper.LoadBitmap(resStr,"Talrelor.ACQUITY.Images.DoorClosed.gif",new Point(0,0));

                System.Reflection.Assembly asm = this.GetType().Assembly;
                // A missing resource name gives a null stream, and the Bitmap constructor then
                // throws, so the outer catch skips every later step, including the menu, toolbar
                // and realtime thread. The streams are left open, as GDI+ uses a stream-backed
                // Bitmap's stream for the bitmap's lifetime.
                Stream sourceStream = asm.GetManifestResourceStream(@"Talrelor.ACQUITY.Images.LeakDetector.gif");
                leakSensorOkBm = new Bitmap(sourceStream);
                sourceStream = asm.GetManifestResourceStream(@"Talrelor.ACQUITY.Images.LeakDetectorError.gif");
                leakSensorLeakDetectedBm = new Bitmap(sourceStream);
                sourceStream = asm.GetManifestResourceStream(@"Talrelor.ACQUITY.Images.LeakDetectorDisabled.gif");
                leakSensorDisabledBm = new Bitmap(sourceStream);                

                // The owner builds and attaches the menu for this form; it is restyled at the end
                // of the constructor, after it exists.
                topMenu = sampleManagerTopForm.AddMenu(this);
                
                // AddToolbar sizes the toolbar from this form's Size, so it depends on the
                // designer size that InitializeComponent has already applied.
                toolbar = AddToolbar(this);

                // The pump picture and the BSM label are shown for any binary or quaternary
                // solvent manager; the plain pump label is shown only when none is present.
                VistaPump.Visible = (Globals.s_IRemote.RemoteSystem.HasInstrument("ACQ-BSM") || Globals.s_IRemote.RemoteSystem.HasInstrument("ACQ-nBSM")) ||
                    Globals.s_IRemote.RemoteSystem.HasInstrument(CompanyBrand.Pump);
                bsmLabel.Visible =  (Globals.s_IRemote.RemoteSystem.HasInstrument("ACQ-BSM") || Globals.s_IRemote.RemoteSystem.HasInstrument("ACQ-nBSM")) ||
                    Globals.s_IRemote.RemoteSystem.HasInstrument(CompanyBrand.Pump);
                
                pumpLabel.Visible = !(Globals.s_IRemote.RemoteSystem.HasInstrument("ACQ-BSM") ||
                    Globals.s_IRemote.RemoteSystem.HasInstrument("ACQ-nBSM") ||
                    Globals.s_IRemote.RemoteSystem.HasInstrument(CompanyBrand.Pump));

                // Only the quaternary case replaces the designer text. A system with just a binary
                // solvent manager keeps the label text that came from the form's resources.
                if (Globals.s_IRemote.RemoteSystem.HasInstrument(CompanyBrand.Pump))
                    bsmLabel.Text = Resources.GetString("SM_QuaternarySolventManager");

                // Created after the bitmaps and the toolbar, both of which the display handler
                // uses; Activated later sets EnableUpdates to true to start polling.
                realtimeThread = new RealtimeThread(this);
                // The object produced by RealTimeThreadEvent on the worker side is what this
                // handler later receives as oStatusXml.
                realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(realtimeThread_DisplayStatusDataEvent);
                realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler(realtimeThread_RealTimeThreadEvent);
                
                // Styling runs last, once the menu it restyles has been created.
                ConsoleStyles.ChangeBackground(this, BackgroundStyleType.ActionAreaBackground);
                ConsoleStyles.ChangeBackground(topMenu, BackgroundStyleType.ActionAreaBackground);
                ConsoleStyles.ChangeFont(topMenu, FontStyleType.NavigationClickable);
                
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

        /// <summary>
        /// Unhooks the realtime thread before disposing; any exception, including one from a null
        /// realtimeThread when the constructor failed early, is swallowed, and base.Dispose is then
        /// skipped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Updates are stopped before the handlers are detached, so no status pass starts
                // while the form is being torn down.
                realtimeThread.EnableUpdates = false;
                // Removing a freshly created delegate works because delegate removal matches on
                // target object and method, not on the delegate instance.
                realtimeThread.DisplayStatusDataEvent -= new RealtimeThread.DisplayStatusDataHandler(realtimeThread_DisplayStatusDataEvent);
                realtimeThread.RealTimeThreadEvent -= new RealtimeThread.RealTimeThreadHandler(realtimeThread_RealTimeThreadEvent);

                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();

                    }
                }
                base.Dispose(disposing);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lets the ConsoleForm base reach this form's toolbar; it returns null when the
        /// constructor failed before AddToolbar ran.
        /// </summary>
        public override ConsoleToolBar ToolBar
        {
            get { return toolbar; }
        }

        /// <summary>
        /// Backing cache for InstrumentID; once it holds a non-empty name, no further remote calls
        /// are made for it.
        /// </summary>
        string instrumentID = "";
        /// <summary>
        /// Resolved lazily from the remote interface and cached; while the name is empty or the
        /// remote call fails, it returns an empty string and tries again on the next read.
        /// </summary>
        public string InstrumentID
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(instrumentID))
                    {
                        // Name is read through the remote interface; any exception leaves the
                        // cache empty, so the next read of the property tries again.
                        if (iRemoteSM != null)
                            instrumentID = iRemoteSM.Name;
                    }
                }
                catch
                {
                }

                return instrumentID;
            }
        }

        /// <summary>
        /// Colour remap table for pictureBox1; stays null until the first paint builds it.
        /// </summary>
        System.Drawing.Imaging.ColorMap[] colorMap = null;

        /// <summary>
        /// Designer code: it creates the controls, applies sizes, positions and texts from the
        /// form's resources through ApplyResources, and wires the click handlers for the set
        /// points, valves, chamber light, pump picture and detail icons, together with the form's
        /// Activated, Deactivate, Load and Resize events. BeginInit/EndInit and
        /// Suspend/ResumeLayout bracket the changes so layout runs only once.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMDISchematicForm));
            this.schematicPanel = new System.Windows.Forms.Panel();
            this.weakWashName = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.consoleLabel6 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.columnTemp = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.columnTempSetPoint = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.sampleTemp = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.sampleTempSetPoint = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.consoleLabel13 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.consoleLabel12 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.consoleLabel11 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.consoleLabel9 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.consoleLabel8 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.columnDoorOpenState = new System.Windows.Forms.PictureBox();
            this.preheaterTemp = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.preheater = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.pressureAssistValveState = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.sampleLocation = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.loopSize = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.sampleFullPercent = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.VistaPump = new System.Windows.Forms.PictureBox();
            this.pumpLabel = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.bsmLabel = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.samplePressureDetail = new System.Windows.Forms.PictureBox();
            this.columnLeakDetectState = new System.Windows.Forms.PictureBox();
            this.sampleLeakDetectState = new System.Windows.Forms.PictureBox();
            this.consoleLabel10 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.samplePressure = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.label23 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.sampleSyringeHomeLED = new Talrelor.Console.CommonForms.ConsoleStatusLED();
            this.injectionValveState = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.sampleSyringeValveState = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.doorOpenState = new System.Windows.Forms.PictureBox();
            this.airFlowState = new System.Windows.Forms.PictureBox();
            this.sampleOverTempState = new System.Windows.Forms.PictureBox();
            this.chamberLight = new System.Windows.Forms.PictureBox();
            this.label12 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.label24 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.label2 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.label40 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.label4 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.consoleLabel7 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.label26 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.eCordPresentLED = new Talrelor.Console.CommonForms.ConsoleStatusLED();
            this.columnSerialNumber = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.label42 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.columnHeaterPowerPercent = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.label43 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.sampleHeaterPowerPercent = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.consoleLabel3 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.ambientTemp = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.consoleLabel4 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.consoleLabel5 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.wasteLabel = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.strongWashName = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.powerSupplyDetail = new System.Windows.Forms.PictureBox();
            this.powerSupplyState = new System.Windows.Forms.PictureBox();
            this.label3 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.primaryA = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.consoleLabel1 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.consoleLabel2 = new Talrelor.Console.CommonForms.ConsoleLabel();
            this.statusLed = new Talrelor.Console.CommonForms.ConsoleStatusLED();
            this.powerLed = new Talrelor.Console.CommonForms.ConsoleStatusLED();
            this.ledPanel = new Talrelor.Console.CommonForms.ConsolePanel();
            this.schematicPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.weakWashName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnTempSetPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleTempSetPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnDoorOpenState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.preheaterTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.preheater)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pressureAssistValveState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loopSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleFullPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VistaPump)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pumpLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsmLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplePressureDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnLeakDetectState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleLeakDetectState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplePressure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleSyringeHomeLED)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.injectionValveState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleSyringeValveState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doorOpenState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.airFlowState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleOverTempState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chamberLight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eCordPresentLED)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnSerialNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnHeaterPowerPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleHeaterPowerPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ambientTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wasteLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.strongWashName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerSupplyDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerSupplyState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.primaryA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPanel)).BeginInit();
            this.ledPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // schematicPanel
            // 
            resources.ApplyResources(this.schematicPanel, "schematicPanel");
            this.schematicPanel.Controls.Add(this.columnTemp);
            this.schematicPanel.Controls.Add(this.columnTempSetPoint);
            this.schematicPanel.Controls.Add(this.sampleTemp);
            this.schematicPanel.Controls.Add(this.sampleTempSetPoint);
            this.schematicPanel.Controls.Add(this.consoleLabel13);
            this.schematicPanel.Controls.Add(this.consoleLabel12);
            this.schematicPanel.Controls.Add(this.consoleLabel11);
            this.schematicPanel.Controls.Add(this.consoleLabel9);
            this.schematicPanel.Controls.Add(this.consoleLabel8);
            this.schematicPanel.Controls.Add(this.columnDoorOpenState);
            this.schematicPanel.Controls.Add(this.preheaterTemp);
            this.schematicPanel.Controls.Add(this.preheater);
            this.schematicPanel.Controls.Add(this.pressureAssistValveState);
            this.schematicPanel.Controls.Add(this.sampleLocation);
            this.schematicPanel.Controls.Add(this.loopSize);
            this.schematicPanel.Controls.Add(this.sampleFullPercent);
            this.schematicPanel.Controls.Add(this.VistaPump);
            this.schematicPanel.Controls.Add(this.pumpLabel);
            this.schematicPanel.Controls.Add(this.bsmLabel);
            this.schematicPanel.Controls.Add(this.samplePressureDetail);
            this.schematicPanel.Controls.Add(this.columnLeakDetectState);
            this.schematicPanel.Controls.Add(this.sampleLeakDetectState);
            this.schematicPanel.Controls.Add(this.consoleLabel10);
            this.schematicPanel.Controls.Add(this.samplePressure);
            this.schematicPanel.Controls.Add(this.label23);
            this.schematicPanel.Controls.Add(this.sampleSyringeHomeLED);
            this.schematicPanel.Controls.Add(this.injectionValveState);
            this.schematicPanel.Controls.Add(this.sampleSyringeValveState);
            this.schematicPanel.Controls.Add(this.doorOpenState);
            this.schematicPanel.Controls.Add(this.airFlowState);
            this.schematicPanel.Controls.Add(this.sampleOverTempState);
            this.schematicPanel.Controls.Add(this.chamberLight);
            this.schematicPanel.Controls.Add(this.label12);
            this.schematicPanel.Controls.Add(this.label24);
            this.schematicPanel.Controls.Add(this.label2);
            this.schematicPanel.Controls.Add(this.label40);
            this.schematicPanel.Controls.Add(this.label4);
            this.schematicPanel.Controls.Add(this.consoleLabel7);
            this.schematicPanel.Controls.Add(this.label26);
            this.schematicPanel.Controls.Add(this.eCordPresentLED);
            this.schematicPanel.Controls.Add(this.columnSerialNumber);
            this.schematicPanel.Controls.Add(this.label42);
            this.schematicPanel.Controls.Add(this.columnHeaterPowerPercent);
            this.schematicPanel.Controls.Add(this.label43);
            this.schematicPanel.Controls.Add(this.sampleHeaterPowerPercent);
            this.schematicPanel.Controls.Add(this.consoleLabel3);
            this.schematicPanel.Controls.Add(this.ambientTemp);
            this.schematicPanel.Controls.Add(this.consoleLabel4);
            this.schematicPanel.Controls.Add(this.consoleLabel5);
            this.schematicPanel.Controls.Add(this.wasteLabel);
            this.schematicPanel.Controls.Add(this.strongWashName);
            this.schematicPanel.Controls.Add(this.weakWashName);
            this.schematicPanel.Controls.Add(this.consoleLabel6);
            this.schematicPanel.Controls.Add(this.powerSupplyDetail);
            this.schematicPanel.Controls.Add(this.powerSupplyState);
            this.schematicPanel.Controls.Add(this.label3);
            this.schematicPanel.Controls.Add(this.primaryA);
            this.schematicPanel.Controls.Add(this.pictureBox1);
            this.schematicPanel.Name = "schematicPanel";
            this.schematicPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.schematicPanel_Paint);
            // 
            // weakWashName
            // 
            this.weakWashName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.weakWashName.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.weakWashName.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.weakWashName.DecimalPlaces = -1;
            this.weakWashName.Exclusive = false;
            resources.ApplyResources(this.weakWashName, "weakWashName");
            this.weakWashName.ForeColor = System.Drawing.Color.Navy;
            this.weakWashName.Name = "weakWashName";
            this.weakWashName.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.weakWashName.Offline = false;
            this.weakWashName.WordWrap = false;
            // 
            // consoleLabel6
            // 
            this.consoleLabel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel6.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.consoleLabel6.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelEmphasized;
            this.consoleLabel6.DecimalPlaces = -1;
            this.consoleLabel6.Exclusive = false;
            resources.ApplyResources(this.consoleLabel6, "consoleLabel6");
            this.consoleLabel6.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel6.Name = "consoleLabel6";
            this.consoleLabel6.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel6.Offline = false;
            this.consoleLabel6.WordWrap = false;
            // 
            // columnTemp
            // 
            this.columnTemp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.columnTemp.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.columnTemp.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.columnTemp.DecimalPlaces = 1;
            this.columnTemp.Exclusive = false;
            resources.ApplyResources(this.columnTemp, "columnTemp");
            this.columnTemp.ForeColor = System.Drawing.Color.Navy;
            this.columnTemp.Name = "columnTemp";
            this.columnTemp.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.columnTemp.Offline = false;
            this.columnTemp.WordWrap = false;
            // 
            // columnTempSetPoint
            // 
            this.columnTempSetPoint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.columnTempSetPoint.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.columnTempSetPoint.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Clickable;
            this.columnTempSetPoint.Cursor = System.Windows.Forms.Cursors.Hand;
            this.columnTempSetPoint.DecimalPlaces = 1;
            this.columnTempSetPoint.Exclusive = false;
            resources.ApplyResources(this.columnTempSetPoint, "columnTempSetPoint");
            this.columnTempSetPoint.ForeColor = System.Drawing.Color.Blue;
            this.columnTempSetPoint.Name = "columnTempSetPoint";
            this.columnTempSetPoint.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.columnTempSetPoint.Offline = false;
            this.columnTempSetPoint.WordWrap = false;
            this.columnTempSetPoint.Click += new System.EventHandler(this.columnTemp_Click);
            // 
            // sampleTemp
            // 
            this.sampleTemp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.sampleTemp.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.sampleTemp.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.sampleTemp.DecimalPlaces = 1;
            this.sampleTemp.Exclusive = false;
            resources.ApplyResources(this.sampleTemp, "sampleTemp");
            this.sampleTemp.ForeColor = System.Drawing.Color.Navy;
            this.sampleTemp.Name = "sampleTemp";
            this.sampleTemp.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.sampleTemp.Offline = false;
            this.sampleTemp.WordWrap = false;
            // 
            // sampleTempSetPoint
            // 
            this.sampleTempSetPoint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.sampleTempSetPoint.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.sampleTempSetPoint.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Clickable;
            this.sampleTempSetPoint.Cursor = System.Windows.Forms.Cursors.Hand;
            this.sampleTempSetPoint.DecimalPlaces = 1;
            this.sampleTempSetPoint.Exclusive = false;
            resources.ApplyResources(this.sampleTempSetPoint, "sampleTempSetPoint");
            this.sampleTempSetPoint.ForeColor = System.Drawing.Color.Blue;
            this.sampleTempSetPoint.Name = "sampleTempSetPoint";
            this.sampleTempSetPoint.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.sampleTempSetPoint.Offline = false;
            this.sampleTempSetPoint.WordWrap = false;
            this.sampleTempSetPoint.Click += new System.EventHandler(this.sampleTemp_Click);
            // 
            // consoleLabel13
            // 
            this.consoleLabel13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.consoleLabel13.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.consoleLabel13.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.consoleLabel13.DecimalPlaces = -1;
            this.consoleLabel13.Exclusive = false;
            resources.ApplyResources(this.consoleLabel13, "consoleLabel13");
            this.consoleLabel13.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel13.Name = "consoleLabel13";
            this.consoleLabel13.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel13.Offline = false;
            this.consoleLabel13.WordWrap = false;
            // 
            // consoleLabel12
            // 
            this.consoleLabel12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.consoleLabel12.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.consoleLabel12.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.consoleLabel12.DecimalPlaces = -1;
            this.consoleLabel12.Exclusive = false;
            resources.ApplyResources(this.consoleLabel12, "consoleLabel12");
            this.consoleLabel12.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel12.Name = "consoleLabel12";
            this.consoleLabel12.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel12.Offline = false;
            this.consoleLabel12.WordWrap = false;
            // 
            // consoleLabel11
            // 
            this.consoleLabel11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.consoleLabel11.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.consoleLabel11.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.consoleLabel11.DecimalPlaces = -1;
            this.consoleLabel11.Exclusive = false;
            resources.ApplyResources(this.consoleLabel11, "consoleLabel11");
            this.consoleLabel11.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel11.Name = "consoleLabel11";
            this.consoleLabel11.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel11.Offline = false;
            this.consoleLabel11.WordWrap = false;
            // 
            // consoleLabel9
            // 
            this.consoleLabel9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.consoleLabel9.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.consoleLabel9.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.consoleLabel9.DecimalPlaces = -1;
            this.consoleLabel9.Exclusive = false;
            resources.ApplyResources(this.consoleLabel9, "consoleLabel9");
            this.consoleLabel9.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel9.Name = "consoleLabel9";
            this.consoleLabel9.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel9.Offline = false;
            this.consoleLabel9.WordWrap = false;
            // 
            // consoleLabel8
            // 
            this.consoleLabel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.consoleLabel8.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.consoleLabel8.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.consoleLabel8.DecimalPlaces = -1;
            this.consoleLabel8.Exclusive = false;
            resources.ApplyResources(this.consoleLabel8, "consoleLabel8");
            this.consoleLabel8.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel8.Name = "consoleLabel8";
            this.consoleLabel8.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel8.Offline = false;
            this.consoleLabel8.WordWrap = false;
            // 
            // columnDoorOpenState
            // 
            this.columnDoorOpenState.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.columnDoorOpenState, "columnDoorOpenState");
            this.columnDoorOpenState.Name = "columnDoorOpenState";
            this.columnDoorOpenState.TabStop = false;
            // 
            // preheaterTemp
            // 
            this.preheaterTemp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.preheaterTemp.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.preheaterTemp.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.preheaterTemp.DecimalPlaces = 1;
            this.preheaterTemp.Exclusive = false;
            resources.ApplyResources(this.preheaterTemp, "preheaterTemp");
            this.preheaterTemp.ForeColor = System.Drawing.Color.Navy;
            this.preheaterTemp.Name = "preheaterTemp";
            this.preheaterTemp.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.preheaterTemp.Offline = false;
            this.preheaterTemp.WordWrap = false;
            // 
            // preheater
            // 
            this.preheater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(202)))), ((int)(((byte)(222)))));
            this.preheater.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.PrimaryColor;
            this.preheater.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.PromptBold;
            this.preheater.DecimalPlaces = -1;
            this.preheater.Exclusive = false;
            resources.ApplyResources(this.preheater, "preheater");
            this.preheater.ForeColor = System.Drawing.Color.Black;
            this.preheater.Name = "preheater";
            this.preheater.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.preheater.Offline = false;
            this.preheater.WordWrap = false;
            // 
            // pressureAssistValveState
            // 
            this.pressureAssistValveState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(206)))));
            this.pressureAssistValveState.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.Highlight;
            this.pressureAssistValveState.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.ClickToView;
            this.pressureAssistValveState.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pressureAssistValveState.DecimalPlaces = -1;
            this.pressureAssistValveState.Exclusive = false;
            resources.ApplyResources(this.pressureAssistValveState, "pressureAssistValveState");
            this.pressureAssistValveState.ForeColor = System.Drawing.Color.Blue;
            this.pressureAssistValveState.Name = "pressureAssistValveState";
            this.pressureAssistValveState.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.pressureAssistValveState.Offline = false;
            this.pressureAssistValveState.WordWrap = false;
            this.pressureAssistValveState.Click += new System.EventHandler(this.pressureAssistValveState_Click);
            // 
            // sampleLocation
            // 
            this.sampleLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.sampleLocation.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.sampleLocation.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.sampleLocation.DecimalPlaces = -1;
            this.sampleLocation.Exclusive = false;
            resources.ApplyResources(this.sampleLocation, "sampleLocation");
            this.sampleLocation.ForeColor = System.Drawing.Color.Navy;
            this.sampleLocation.Name = "sampleLocation";
            this.sampleLocation.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.sampleLocation.Offline = false;
            this.sampleLocation.WordWrap = false;
            // 
            // loopSize
            // 
            this.loopSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.loopSize.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.loopSize.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.loopSize.DecimalPlaces = -1;
            this.loopSize.Exclusive = false;
            resources.ApplyResources(this.loopSize, "loopSize");
            this.loopSize.ForeColor = System.Drawing.Color.Navy;
            this.loopSize.Name = "loopSize";
            this.loopSize.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.loopSize.Offline = false;
            this.loopSize.WordWrap = false;
            // 
            // sampleFullPercent
            // 
            this.sampleFullPercent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.sampleFullPercent.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.sampleFullPercent.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.sampleFullPercent.Cursor = System.Windows.Forms.Cursors.Default;
            this.sampleFullPercent.DecimalPlaces = -1;
            this.sampleFullPercent.Exclusive = false;
            resources.ApplyResources(this.sampleFullPercent, "sampleFullPercent");
            this.sampleFullPercent.ForeColor = System.Drawing.Color.Navy;
            this.sampleFullPercent.Name = "sampleFullPercent";
            this.sampleFullPercent.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.sampleFullPercent.Offline = false;
            this.sampleFullPercent.WordWrap = false;
            // 
            // VistaPump
            // 
            this.VistaPump.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.VistaPump, "VistaPump");
            this.VistaPump.Name = "VistaPump";
            this.VistaPump.TabStop = false;
            this.VistaPump.Click += new System.EventHandler(this.VistaPump_Click);
            // 
            // pumpLabel
            // 
            this.pumpLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.pumpLabel.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.pumpLabel.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelEmphasized;
            this.pumpLabel.DecimalPlaces = -1;
            this.pumpLabel.Exclusive = false;
            resources.ApplyResources(this.pumpLabel, "pumpLabel");
            this.pumpLabel.ForeColor = System.Drawing.Color.Navy;
            this.pumpLabel.Name = "pumpLabel";
            this.pumpLabel.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.pumpLabel.Offline = false;
            this.pumpLabel.WordWrap = false;
            // 
            // bsmLabel
            // 
            this.bsmLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.bsmLabel.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.bsmLabel.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelEmphasized;
            this.bsmLabel.DecimalPlaces = -1;
            this.bsmLabel.Exclusive = false;
            resources.ApplyResources(this.bsmLabel, "bsmLabel");
            this.bsmLabel.ForeColor = System.Drawing.Color.Navy;
            this.bsmLabel.Name = "bsmLabel";
            this.bsmLabel.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.bsmLabel.Offline = false;
            this.bsmLabel.WordWrap = false;
            // 
            // samplePressureDetail
            // 
            this.samplePressureDetail.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.samplePressureDetail, "samplePressureDetail");
            this.samplePressureDetail.Name = "samplePressureDetail";
            this.samplePressureDetail.TabStop = false;
            this.samplePressureDetail.Click += new System.EventHandler(this.samplePressureDetail_Click);
            // 
            // columnLeakDetectState
            // 
            this.columnLeakDetectState.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.columnLeakDetectState, "columnLeakDetectState");
            this.columnLeakDetectState.Name = "columnLeakDetectState";
            this.columnLeakDetectState.TabStop = false;
            // 
            // sampleLeakDetectState
            // 
            this.sampleLeakDetectState.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.sampleLeakDetectState, "sampleLeakDetectState");
            this.sampleLeakDetectState.Name = "sampleLeakDetectState";
            this.sampleLeakDetectState.TabStop = false;
            // 
            // consoleLabel10
            // 
            this.consoleLabel10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel10.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.consoleLabel10.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelEmphasized;
            this.consoleLabel10.DecimalPlaces = -1;
            this.consoleLabel10.Exclusive = false;
            resources.ApplyResources(this.consoleLabel10, "consoleLabel10");
            this.consoleLabel10.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel10.Name = "consoleLabel10";
            this.consoleLabel10.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel10.Offline = false;
            this.consoleLabel10.WordWrap = false;
            // 
            // samplePressure
            // 
            this.samplePressure.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.samplePressure.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.samplePressure.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.samplePressure.DecimalPlaces = -1;
            this.samplePressure.Exclusive = false;
            resources.ApplyResources(this.samplePressure, "samplePressure");
            this.samplePressure.ForeColor = System.Drawing.Color.Navy;
            this.samplePressure.Name = "samplePressure";
            this.samplePressure.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.samplePressure.Offline = false;
            this.samplePressure.WordWrap = false;
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.label23.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.label23.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.PromptBold;
            this.label23.DecimalPlaces = -1;
            this.label23.Exclusive = false;
            resources.ApplyResources(this.label23, "label23");
            this.label23.ForeColor = System.Drawing.Color.Black;
            this.label23.Name = "label23";
            this.label23.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.label23.Offline = false;
            this.label23.WordWrap = false;
            // 
            // sampleSyringeHomeLED
            // 
            resources.ApplyResources(this.sampleSyringeHomeLED, "sampleSyringeHomeLED");
            this.sampleSyringeHomeLED.Mode = Talrelor.Console.CommonForms.LED.Mode.Off;
            this.sampleSyringeHomeLED.Name = "sampleSyringeHomeLED";
            // 
            // injectionValveState
            // 
            this.injectionValveState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(206)))));
            this.injectionValveState.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.Highlight;
            this.injectionValveState.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Clickable;
            this.injectionValveState.Cursor = System.Windows.Forms.Cursors.Hand;
            this.injectionValveState.DecimalPlaces = -1;
            this.injectionValveState.Exclusive = false;
            resources.ApplyResources(this.injectionValveState, "injectionValveState");
            this.injectionValveState.ForeColor = System.Drawing.Color.Blue;
            this.injectionValveState.Name = "injectionValveState";
            this.injectionValveState.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.injectionValveState.Offline = false;
            this.injectionValveState.WordWrap = false;
            this.injectionValveState.Click += new System.EventHandler(this.injectionValveState_Click);
            // 
            // sampleSyringeValveState
            // 
            this.sampleSyringeValveState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(206)))));
            this.sampleSyringeValveState.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.Highlight;
            this.sampleSyringeValveState.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.ClickToView;
            this.sampleSyringeValveState.Cursor = System.Windows.Forms.Cursors.Hand;
            this.sampleSyringeValveState.DecimalPlaces = -1;
            this.sampleSyringeValveState.Exclusive = false;
            resources.ApplyResources(this.sampleSyringeValveState, "sampleSyringeValveState");
            this.sampleSyringeValveState.ForeColor = System.Drawing.Color.Blue;
            this.sampleSyringeValveState.Name = "sampleSyringeValveState";
            this.sampleSyringeValveState.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.sampleSyringeValveState.Offline = false;
            this.sampleSyringeValveState.WordWrap = false;
            this.sampleSyringeValveState.Click += new System.EventHandler(this.sampleSyringeValveState_Click);
            // 
            // doorOpenState
            // 
            this.doorOpenState.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.doorOpenState, "doorOpenState");
            this.doorOpenState.Name = "doorOpenState";
            this.doorOpenState.TabStop = false;
            // 
            // airFlowState
            // 
            this.airFlowState.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.airFlowState, "airFlowState");
            this.airFlowState.Name = "airFlowState";
            this.airFlowState.TabStop = false;
            // 
            // sampleOverTempState
            // 
            this.sampleOverTempState.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.sampleOverTempState, "sampleOverTempState");
            this.sampleOverTempState.Name = "sampleOverTempState";
            this.sampleOverTempState.TabStop = false;
            // 
            // chamberLight
            // 
            this.chamberLight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(202)))), ((int)(((byte)(222)))));
            this.chamberLight.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.chamberLight, "chamberLight");
            this.chamberLight.Name = "chamberLight";
            this.chamberLight.TabStop = false;
            this.chamberLight.Click += new System.EventHandler(this.chamberLight_Click);
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(202)))), ((int)(((byte)(222)))));
            this.label12.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.PrimaryColor;
            this.label12.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.PromptBold;
            this.label12.DecimalPlaces = -1;
            this.label12.Exclusive = false;
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Name = "label12";
            this.label12.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.label12.Offline = false;
            this.label12.WordWrap = false;
            // 
            // label24
            // 
            this.label24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.label24.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.label24.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelEmphasized;
            this.label24.DecimalPlaces = -1;
            this.label24.Exclusive = false;
            resources.ApplyResources(this.label24, "label24");
            this.label24.ForeColor = System.Drawing.Color.Navy;
            this.label24.Name = "label24";
            this.label24.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.label24.Offline = false;
            this.label24.WordWrap = false;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.label2.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.label2.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelEmphasized;
            this.label2.DecimalPlaces = -1;
            this.label2.Exclusive = false;
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Name = "label2";
            this.label2.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.label2.Offline = false;
            this.label2.WordWrap = false;
            // 
            // label40
            // 
            this.label40.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.label40.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.label40.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelEmphasized;
            this.label40.DecimalPlaces = -1;
            this.label40.Exclusive = false;
            resources.ApplyResources(this.label40, "label40");
            this.label40.ForeColor = System.Drawing.Color.Navy;
            this.label40.Name = "label40";
            this.label40.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.label40.Offline = false;
            this.label40.WordWrap = false;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.label4.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.label4.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelEmphasized;
            this.label4.DecimalPlaces = -1;
            this.label4.Exclusive = false;
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Name = "label4";
            this.label4.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.label4.Offline = false;
            this.label4.WordWrap = false;
            // 
            // consoleLabel7
            // 
            this.consoleLabel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel7.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.consoleLabel7.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelEmphasized;
            this.consoleLabel7.DecimalPlaces = -1;
            this.consoleLabel7.Exclusive = false;
            resources.ApplyResources(this.consoleLabel7, "consoleLabel7");
            this.consoleLabel7.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel7.Name = "consoleLabel7";
            this.consoleLabel7.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel7.Offline = false;
            this.consoleLabel7.WordWrap = false;
            // 
            // label26
            // 
            this.label26.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(202)))), ((int)(((byte)(222)))));
            this.label26.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.PrimaryColor;
            this.label26.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.PromptBold;
            this.label26.DecimalPlaces = -1;
            this.label26.Exclusive = false;
            resources.ApplyResources(this.label26, "label26");
            this.label26.ForeColor = System.Drawing.Color.Black;
            this.label26.Name = "label26";
            this.label26.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.label26.Offline = false;
            this.label26.WordWrap = false;
            // 
            // eCordPresentLED
            // 
            this.eCordPresentLED.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(202)))), ((int)(((byte)(222)))));
            resources.ApplyResources(this.eCordPresentLED, "eCordPresentLED");
            this.eCordPresentLED.Mode = Talrelor.Console.CommonForms.LED.Mode.Off;
            this.eCordPresentLED.Name = "eCordPresentLED";
            // 
            // columnSerialNumber
            // 
            this.columnSerialNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.columnSerialNumber.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.columnSerialNumber.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.columnSerialNumber.DecimalPlaces = -1;
            this.columnSerialNumber.Exclusive = false;
            resources.ApplyResources(this.columnSerialNumber, "columnSerialNumber");
            this.columnSerialNumber.ForeColor = System.Drawing.Color.Navy;
            this.columnSerialNumber.Name = "columnSerialNumber";
            this.columnSerialNumber.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.columnSerialNumber.Offline = false;
            this.columnSerialNumber.WordWrap = false;
            // 
            // label42
            // 
            this.label42.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.label42.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.label42.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.label42.DecimalPlaces = -1;
            this.label42.Exclusive = false;
            resources.ApplyResources(this.label42, "label42");
            this.label42.ForeColor = System.Drawing.Color.Navy;
            this.label42.Name = "label42";
            this.label42.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.label42.Offline = false;
            this.label42.WordWrap = false;
            // 
            // columnHeaterPowerPercent
            // 
            this.columnHeaterPowerPercent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.columnHeaterPowerPercent.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.columnHeaterPowerPercent.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.columnHeaterPowerPercent.Cursor = System.Windows.Forms.Cursors.Default;
            this.columnHeaterPowerPercent.DecimalPlaces = -1;
            this.columnHeaterPowerPercent.Exclusive = false;
            resources.ApplyResources(this.columnHeaterPowerPercent, "columnHeaterPowerPercent");
            this.columnHeaterPowerPercent.ForeColor = System.Drawing.Color.Navy;
            this.columnHeaterPowerPercent.Name = "columnHeaterPowerPercent";
            this.columnHeaterPowerPercent.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.columnHeaterPowerPercent.Offline = false;
            this.columnHeaterPowerPercent.WordWrap = false;
            // 
            // label43
            // 
            this.label43.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.label43.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.label43.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.label43.DecimalPlaces = -1;
            this.label43.Exclusive = false;
            resources.ApplyResources(this.label43, "label43");
            this.label43.ForeColor = System.Drawing.Color.Navy;
            this.label43.Name = "label43";
            this.label43.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.label43.Offline = false;
            this.label43.WordWrap = false;
            // 
            // sampleHeaterPowerPercent
            // 
            this.sampleHeaterPowerPercent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.sampleHeaterPowerPercent.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.sampleHeaterPowerPercent.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.sampleHeaterPowerPercent.Cursor = System.Windows.Forms.Cursors.Default;
            this.sampleHeaterPowerPercent.DecimalPlaces = -1;
            this.sampleHeaterPowerPercent.Exclusive = false;
            resources.ApplyResources(this.sampleHeaterPowerPercent, "sampleHeaterPowerPercent");
            this.sampleHeaterPowerPercent.ForeColor = System.Drawing.Color.Navy;
            this.sampleHeaterPowerPercent.Name = "sampleHeaterPowerPercent";
            this.sampleHeaterPowerPercent.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.sampleHeaterPowerPercent.Offline = false;
            this.sampleHeaterPowerPercent.WordWrap = false;
            // 
            // consoleLabel3
            // 
            this.consoleLabel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.consoleLabel3.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.consoleLabel3.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.consoleLabel3.DecimalPlaces = -1;
            this.consoleLabel3.Exclusive = false;
            resources.ApplyResources(this.consoleLabel3, "consoleLabel3");
            this.consoleLabel3.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel3.Name = "consoleLabel3";
            this.consoleLabel3.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel3.Offline = false;
            this.consoleLabel3.WordWrap = false;
            // 
            // ambientTemp
            // 
            this.ambientTemp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.ambientTemp.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.ambientTemp.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.ambientTemp.DecimalPlaces = 1;
            this.ambientTemp.Exclusive = false;
            resources.ApplyResources(this.ambientTemp, "ambientTemp");
            this.ambientTemp.ForeColor = System.Drawing.Color.Navy;
            this.ambientTemp.Name = "ambientTemp";
            this.ambientTemp.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.ambientTemp.Offline = false;
            this.ambientTemp.WordWrap = false;
            // 
            // consoleLabel4
            // 
            this.consoleLabel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel4.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.consoleLabel4.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelEmphasized;
            this.consoleLabel4.DecimalPlaces = -1;
            this.consoleLabel4.Exclusive = false;
            resources.ApplyResources(this.consoleLabel4, "consoleLabel4");
            this.consoleLabel4.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel4.Name = "consoleLabel4";
            this.consoleLabel4.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel4.Offline = false;
            this.consoleLabel4.WordWrap = false;
            // 
            // consoleLabel5
            // 
            this.consoleLabel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel5.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.consoleLabel5.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelEmphasized;
            this.consoleLabel5.DecimalPlaces = -1;
            this.consoleLabel5.Exclusive = false;
            resources.ApplyResources(this.consoleLabel5, "consoleLabel5");
            this.consoleLabel5.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel5.Name = "consoleLabel5";
            this.consoleLabel5.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel5.Offline = false;
            this.consoleLabel5.WordWrap = false;
            // 
            // wasteLabel
            // 
            this.wasteLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.wasteLabel.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.wasteLabel.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelEmphasized;
            this.wasteLabel.DecimalPlaces = -1;
            this.wasteLabel.Exclusive = false;
            resources.ApplyResources(this.wasteLabel, "wasteLabel");
            this.wasteLabel.ForeColor = System.Drawing.Color.Navy;
            this.wasteLabel.Name = "wasteLabel";
            this.wasteLabel.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.wasteLabel.Offline = false;
            this.wasteLabel.WordWrap = false;
            // 
            // strongWashName
            // 
            this.strongWashName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.strongWashName.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.DataEntry;
            this.strongWashName.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.Data;
            this.strongWashName.DecimalPlaces = -1;
            this.strongWashName.Exclusive = false;
            resources.ApplyResources(this.strongWashName, "strongWashName");
            this.strongWashName.ForeColor = System.Drawing.Color.Navy;
            this.strongWashName.Name = "strongWashName";
            this.strongWashName.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.strongWashName.Offline = false;
            this.strongWashName.WordWrap = false;
            // 
            // powerSupplyDetail
            // 
            this.powerSupplyDetail.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.powerSupplyDetail, "powerSupplyDetail");
            this.powerSupplyDetail.Name = "powerSupplyDetail";
            this.powerSupplyDetail.TabStop = false;
            this.powerSupplyDetail.Click += new System.EventHandler(this.powerSupplyDetail_Click);
            // 
            // powerSupplyState
            // 
            resources.ApplyResources(this.powerSupplyState, "powerSupplyState");
            this.powerSupplyState.Name = "powerSupplyState";
            this.powerSupplyState.TabStop = false;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(202)))), ((int)(((byte)(222)))));
            this.label3.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.PrimaryColor;
            this.label3.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.PromptBold;
            this.label3.DecimalPlaces = -1;
            this.label3.Exclusive = false;
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.label3.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.label3.Offline = false;
            this.label3.WordWrap = false;
            // 
            // primaryA
            // 
            this.primaryA.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(202)))), ((int)(((byte)(222)))));
            this.primaryA.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.PrimaryColor;
            this.primaryA.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.PromptBold;
            this.primaryA.DecimalPlaces = -1;
            this.primaryA.Exclusive = false;
            resources.ApplyResources(this.primaryA, "primaryA");
            this.primaryA.ForeColor = System.Drawing.Color.Black;
            this.primaryA.Name = "primaryA";
            this.primaryA.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.primaryA.Offline = false;
            this.primaryA.WordWrap = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // consoleLabel1
            // 
            this.consoleLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel1.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.consoleLabel1.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelWhite;
            this.consoleLabel1.DecimalPlaces = -1;
            this.consoleLabel1.Exclusive = false;
            resources.ApplyResources(this.consoleLabel1, "consoleLabel1");
            this.consoleLabel1.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel1.Name = "consoleLabel1";
            this.consoleLabel1.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel1.Offline = false;
            this.consoleLabel1.WordWrap = false;
            // 
            // consoleLabel2
            // 
            this.consoleLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel2.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.consoleLabel2.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelWhite;
            this.consoleLabel2.DecimalPlaces = -1;
            this.consoleLabel2.Exclusive = false;
            resources.ApplyResources(this.consoleLabel2, "consoleLabel2");
            this.consoleLabel2.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel2.Name = "consoleLabel2";
            this.consoleLabel2.NumericFormat = Talrelor.Console.CommonForms.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel2.Offline = false;
            this.consoleLabel2.WordWrap = false;
            // 
            // statusLed
            // 
            resources.ApplyResources(this.statusLed, "statusLed");
            this.statusLed.Mode = Talrelor.Console.CommonForms.LED.Mode.Off;
            this.statusLed.Name = "statusLed";
            this.statusLed.TabStop = false;
            // 
            // powerLed
            // 
            resources.ApplyResources(this.powerLed, "powerLed");
            this.powerLed.Mode = Talrelor.Console.CommonForms.LED.Mode.Off;
            this.powerLed.Name = "powerLed";
            // 
            // ledPanel
            // 
            resources.ApplyResources(this.ledPanel, "ledPanel");
            this.ledPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.ledPanel.ConsoleBackStyle = Talrelor.Console.CommonForms.BackgroundStyleType.ActionAreaBackground;
            this.ledPanel.ConsoleFontStyle = Talrelor.Console.CommonForms.FontStyleType.LabelWhite;
            this.ledPanel.Controls.Add(this.consoleLabel1);
            this.ledPanel.Controls.Add(this.consoleLabel2);
            this.ledPanel.Controls.Add(this.statusLed);
            this.ledPanel.Controls.Add(this.powerLed);
            this.ledPanel.Exclusive = false;
            this.ledPanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ledPanel.Name = "ledPanel";
            this.ledPanel.Offline = false;
            this.ledPanel.RoundedCorners = true;
            // 
            // SMDISchematicForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.ledPanel);
            this.Controls.Add(this.schematicPanel);
            this.ForeColor = System.Drawing.Color.Navy;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "SMDISchematicForm";
            this.Deactivate += new System.EventHandler(this.SMSchematicForm_Deactivate);
            this.Load += new System.EventHandler(this.SMSchematicForm_Load);
            this.Activated += new System.EventHandler(this.SMSchematicForm_Activated);
            this.Resize += new System.EventHandler(this.SMSchematicForm_Resize);
            this.schematicPanel.ResumeLayout(false);
            this.schematicPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.weakWashName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnTempSetPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleTempSetPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnDoorOpenState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.preheaterTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.preheater)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pressureAssistValveState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loopSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleFullPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VistaPump)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pumpLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsmLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplePressureDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnLeakDetectState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleLeakDetectState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplePressure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleSyringeHomeLED)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.injectionValveState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleSyringeValveState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doorOpenState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.airFlowState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleOverTempState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chamberLight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eCordPresentLED)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnSerialNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnHeaterPowerPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleHeaterPowerPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ambientTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wasteLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.strongWashName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerSupplyDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerSupplyState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.primaryA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPanel)).EndInit();
            this.ledPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #region Schematic UI Thread Implementation

        /// <summary>
        /// Receives the XML string produced by realtimeThread_RealTimeThreadEvent and copies every
        /// field onto the screen. Every element read below is indexed directly, so a status
        /// document missing any of them throws a NullReferenceException, and the whole update is
        /// abandoned and logged; fields already set on this pass keep their new values and the rest
        /// keep the old ones.
        /// </summary>
        private void realtimeThread_DisplayStatusDataEvent(object oStatusXml)
        {
            try
            {
                // IsNano is read from the system parameters on each pass.
                bool IsNano = SystemParameters.ToBool("IsNano");
                // Offline is updated before the null check, so a failed fetch that delivers no
                // status still marks the form offline or online.
                this.Offline = !InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteSM>.IsOnline(this.InstrumentID);

                if (oStatusXml != null)
                {
                    // The cast holds because RealTimeThreadEvent only ever assigns the status
                    // string or leaves the object null.
                    string statusXml = (string)oStatusXml;

                    XmlDocument statusDoc = new XmlDocument();
                    // Malformed XML makes LoadXml throw; the catch below then logs it, and
                    // autosamplerRoot keeps the document from the previous pass.
                    statusDoc.LoadXml(statusXml);
                    // Stored in a field because the detail click handlers read raw values from the
                    // latest status; before the first status arrives it is null and those handlers
                    // do nothing.
                    autosamplerRoot = statusDoc.DocumentElement;

                    // The top form gets the whole status document so it can set the power and
                    // status LEDs for this form.
                    sampleManagerTopForm.SetLeds(this, statusDoc, powerLed, statusLed);

                    // The leading space separates the number from the unit, for example a
                    // localized reading followed by " psi" when psi is the configured unit.
                    string pressureUnits = " " + Globals.PressureUnits;
                    string psia = Resources.GetString("SM_SchematicForm_psia");
                    // Only psi uses the dedicated "psia" resource; any other unit is shown as the
                    // unit name plus the "abs" suffix, for example " bar" followed by that suffix.
                    if (Globals.PressureUnits != Resources.GetString("SM_psi"))
                        psia = " " + Globals.PressureUnits + Resources.GetString("SM_SchematicForm_abs");
                    string percent = Resources.GetString("SM_PercentSign");

                    // Image index 1 is shown while this console holds exclusive control of the
                    // instrument, and index 0 otherwise.
                    this.toolbar.SetButtonImage(ConsoleToolBar.ToolButton.Exclusive, InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteSM>.IsExclusive(this.InstrumentID) ? 1 : 0);

                    // The state text is compared with the localized ICS enumeration string for
                    // "initializing", so the match is exact text equality.
                    bool isInitializing = autosamplerRoot["State"].InnerText == Resources.GetICSEnumeration("tSystemState", "SystemStateInitializing_0");

                    // Three cases for the Exclusive button. If this console holds exclusive
                    // control but the system is not interactive, the button is disabled. If
                    // another client holds it, the form goes into its Exclusive (locked) state and
                    // the button is only usable while not initializing. Otherwise the form's
                    // Exclusive flag is set and the button follows the initializing state.
                    if (InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteSM>.IsExclusive(this.InstrumentID) && !_IsInteractive)
                    {
                        // Only the enabled state changes here; the form's Exclusive flag is left
                        // as it was on the previous pass.
                        this.toolbar.EnableButton(ConsoleToolBar.ToolButton.Exclusive, false);
                    }
                    else if (autosamplerRoot["IsExclusive"].InnerText == "true")
                    {
                        // When the status reports an exclusive lock, the form is marked Exclusive
                        // only if this console is not the holder.
                        this.Exclusive = !InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteSM>.IsExclusive(this.InstrumentID);
                        this.toolbar.EnableButton(ConsoleToolBar.ToolButton.Exclusive, !isInitializing && InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteSM>.IsExclusive(this.InstrumentID));
                    }
                    else
                    {
                        this.Exclusive = true;
                        this.toolbar.EnableButton(ConsoleToolBar.ToolButton.Exclusive, !isInitializing);
                    }

                    // The wash names and loop size go through TruncatedText, while the
                    // temperatures below are assigned to Text.
                    weakWashName.TruncatedText = autosamplerRoot["WeakWashName"].InnerText;
                    strongWashName.TruncatedText = autosamplerRoot["StrongWashName"].InnerText;
                    loopSize.TruncatedText = autosamplerRoot["LoopSizeUl"].InnerText;
                    columnTemp.Text = autosamplerRoot["ColumnTemperatureDegC"].InnerText;
                    sampleTemp.Text = autosamplerRoot["SampleTemperatureDegC"].InnerText;

                    // The flag is compared with the exact lowercase string "true", so any other
                    // text, including "True", is treated as no preheater.
                    if (autosamplerRoot["IsPreHeaterPresent"].InnerText == "true")
                    {
                        preheater.Visible = true;
                        preheater.Text = Resources.GetString("SMSchematicForm_ActivePreheater");
                        preheaterTemp.Visible = true;
                        consoleLabel8.Visible = true;
                        // The preheater temperature element is read only when a preheater is
                        // present, so a status without that element does not throw in the absent
                        // case.
                        preheaterTemp.Text = autosamplerRoot["ColumnPreheaterTemperatureDegC"].InnerText;
                    }
                    else
                    {
                        preheater.Visible = false;
                        preheater.Text = Resources.GetString("SMSchematicForm_NoActivePreheater");
                        preheaterTemp.Visible = false;
                        consoleLabel8.Visible = false;
                    }

                    // An "off" column heater shows the localized Off text instead of the stale set
                    // point; columnTemp_Click relies on that text to seed its dialog.
                    string columnState = autosamplerRoot["ColumnTempState"].InnerText;
                    string strColumnSetPoint;
                    // "Off" is detected by comparing with the localized ICS boolean-off
                    // enumeration string, not by a numeric value.
                    if (columnState == Resources.GetICSEnumeration("gBoolean", "BooleanOff_0B"))
                        strColumnSetPoint = Resources.GetString("SM_MixedCase_Off");
                    else
                        strColumnSetPoint = autosamplerRoot["ColumnTempSetPointDegC"].InnerText;
                    // The label holds either the set point text or the localized Off text, and
                    // columnTemp_Click and sampleTemp_Click both read it back from here.
                    columnTempSetPoint.TruncatedText = strColumnSetPoint;

                    string sampleState = autosamplerRoot["SampleTempState"].InnerText;
                    string strSampleSetPoint;
                    if (sampleState == Resources.GetICSEnumeration("gBoolean", "BooleanOff_0B"))
                        strSampleSetPoint = Resources.GetString("SM_MixedCase_Off");
                    else
                        strSampleSetPoint = autosamplerRoot["SampleTempSetPointDegC"].InnerText;
                    // Same rule as the column set point: off shows the localized Off text,
                    // otherwise the raw set point.
                    sampleTempSetPoint.TruncatedText = strSampleSetPoint;

                    ambientTemp.Text = autosamplerRoot["AmbientTemperatureDegC"].InnerText;
                    // The psi reading is passed through LocalizePressure and then given the
                    // configured unit, for example the localized value followed by " bar" when bar
                    // is configured.
                    samplePressure.TruncatedText = Globals.LocalizePressure(autosamplerRoot["SamplePressurePsi"].InnerText) + pressureUnits;

                    string serial = autosamplerRoot["SmartColumnSerialNumber"].InnerText;

                    // An empty serial number clears the label rather than leaving the "SN" prefix
                    // on its own.
                    if (serial.Length > 0)
                        columnSerialNumber.TruncatedText = Resources.GetString("SM_SchematicForm_SN") + serial;
                    else
                        columnSerialNumber.TruncatedText = "";

                    // The remaining values are copied as raw text from the status; the percent
                    // values get their sign from the Units set in the constructor.
                    sampleLocation.TruncatedText = autosamplerRoot["SampleLocation"].InnerText;
                    columnHeaterPowerPercent.TruncatedText = autosamplerRoot["ColumnHeaterPercentPower"].InnerText;
                    sampleHeaterPowerPercent.TruncatedText = autosamplerRoot["SampleHeaterPercentPower"].InnerText;
                    sampleFullPercent.TruncatedText = autosamplerRoot["SampleSyrPercentFull"].InnerText;
                    // The valve text is shown as received, and sampleSyringeValveState_Click later
                    // matches it against the localized Needle, Fill and Bypass names.
                    sampleSyringeValveState.TruncatedText = autosamplerRoot["SampleSyrValveState"].InnerText;
                    injectionValveState.TruncatedText = autosamplerRoot["InjectionValveState"].InnerText;
                    // The boolean is turned into localized On or Off text, which
                    // pressureAssistValveState_Click reads back to seed its dialog.
                    pressureAssistValveState.TruncatedText = (autosamplerRoot["SolValPressureAssist"].InnerText == "true") ? Resources.GetString("SM_MixedCase_On") : Resources.GetString("SM_MixedCase_Off");

                    // The home sensor drives the LED directly: "true" lights it, and any other
                    // text turns it off.
                    sampleSyringeHomeLED.Mode = (autosamplerRoot["SampleSyrHomeSensor"].InnerText == "true") ? LED.Mode.On : LED.Mode.Off;
                    
                    // eCord LED status
                    switch((Talrelor.ACQUITY.Remote.ServerLibEnum.ECordStates)(Convert.ToInt32(autosamplerRoot["HasSmartColumn"].InnerText)))
                    {
                        // HasSmartColumn is parsed with Convert.ToInt32 in the switch, so
                        // non-numeric text throws and every update below is skipped for this pass.
                        // Both "present" states light the LED, whether or not the seal is
                        // replaceable.
                        case Talrelor.ACQUITY.Remote.ServerLibEnum.ECordStates.ECordStatePresent:
                        case Talrelor.ACQUITY.Remote.ServerLibEnum.ECordStates.ECordStatePresentReplaceableSeal:
                            eCordPresentLED.Mode = LED.Mode.On;
                            break;
                        case Talrelor.ACQUITY.Remote.ServerLibEnum.ECordStates.ECordStateAbsent:
                            eCordPresentLED.Mode = LED.Mode.Off;
                            break;
                        // A hard communication failure gets the Fault mode, which is distinct from
                        // both absent and present.
                        case Talrelor.ACQUITY.Remote.ServerLibEnum.ECordStates.ECordStateHardCommFailure:
                            eCordPresentLED.Mode = LED.Mode.Fault;
                            break;
                        // Any state value not listed here, including numbers outside the enum,
                        // shows the RunInactive mode.
                        default:
                            eCordPresentLED.Mode = LED.Mode.RunInactive;
                            break;
                    }

                    // Each picture picks one of two preloaded bitmaps; for the over-temperature
                    // sensor, "true" selects the error picture, so the sense is reversed compared
                    // with the light and airflow.
                    chamberLight.Image = ( autosamplerRoot["ChamberLight"].InnerText == "true" ) ? lightOnBm : lightOffBm;
                    airFlowState.Image = ( autosamplerRoot["AirFlowDetectState"].InnerText == "true" ) ? airFlowOnBm : airFlowOffBm;
                    sampleOverTempState.Image = ( autosamplerRoot["SampleOverTempSensor"].InnerText == "true" ) ? overTempErrorBm : overTempOkBm;
                    doorOpenState.Image = ( autosamplerRoot["IsDoorOpen"].InnerText == "true" ) ? doorOpenBm : doorClosedBm;
                    // The column heater door reuses the same door bitmaps as the sample chamber
                    // door.
                    columnDoorOpenState.Image = ( autosamplerRoot["IsColumnHeaterDoorOpen"].InnerText == "true" ) ? doorOpenBm : doorClosedBm;

                    // State and config are read separately because visibility depends on the
                    // state, while the image depends first on the config.
                    string sampLeakDetectState = autosamplerRoot["SampleLeakDetectState"].InnerText;
                    string sampLeakDetectConfig = autosamplerRoot["SampleLeakDetectConfig"].InnerText;

                    // States 3 and 4 hide the sensor icon completely; otherwise the icon's image
                    // reflects config first. A disabled config wins over a detected leak, so a
                    // leak on a disabled sensor still shows the disabled picture.
                    bool areLeakDetectEnabled = (sampLeakDetectState != Resources.GetICSEnumeration("tLeakDetectorState", "LeakDetectorState_3") &&
                            sampLeakDetectState != Resources.GetICSEnumeration("tLeakDetectorState", "LeakDetectorState_4"));
                    
                    // Only the "leak detected" state value gives the leak picture; every other
                    // visible state shows the OK picture unless the sensor is disabled.
                    bool hasLeakBeenDetected = (sampLeakDetectState == Resources.GetICSEnumeration("tLeakDetectorState", "LeakDetectorState_1"));

                    bool isLeakDetectorDisabled = (sampLeakDetectConfig == Resources.GetICSEnumeration("tLeakDetectorConfig", "LeakDetectorConfig_1"));

                    if (isLeakDetectorDisabled)
                        sampleLeakDetectState.Image = leakSensorDisabledBm;
                    else if(hasLeakBeenDetected)
                        sampleLeakDetectState.Image = leakSensorLeakDetectedBm;
                    else
                        sampleLeakDetectState.Image = leakSensorOkBm;

                    // Visibility is set after the image, so a hidden sensor still carries an
                    // up-to-date picture for when it reappears.
                    sampleLeakDetectState.Visible = areLeakDetectEnabled;

                    string colLeakDetectState = autosamplerRoot["ColLeakDetectState"].InnerText;
                    string colLeakDetectConfig = autosamplerRoot["ColLeakDetectConfig"].InnerText;

                    // Same rules as the sample leak sensor above, applied to the column sensor;
                    // the flags are reused.
                    areLeakDetectEnabled = (colLeakDetectState != Resources.GetICSEnumeration("tLeakDetectorState", "LeakDetectorState_3") &&
                            colLeakDetectState != Resources.GetICSEnumeration("tLeakDetectorState", "LeakDetectorState_4"));

                    hasLeakBeenDetected = (colLeakDetectState == Resources.GetICSEnumeration("tLeakDetectorState", "LeakDetectorState_1"));

                    isLeakDetectorDisabled = (colLeakDetectConfig == Resources.GetICSEnumeration("tLeakDetectorConfig", "LeakDetectorConfig_1"));

                    if (isLeakDetectorDisabled)
                        columnLeakDetectState.Image = leakSensorDisabledBm;
                    else if (hasLeakBeenDetected)
                        columnLeakDetectState.Image = leakSensorLeakDetectedBm;
                    else
                        columnLeakDetectState.Image = leakSensorOkBm;

                    // Each sensor's visibility depends only on its own state, so one icon can be
                    // hidden while the other is shown.
                    columnLeakDetectState.Visible = areLeakDetectEnabled;
                }
                else
                {
                    // With no status object only the LEDs are refreshed, with a null document;
                    // every other control keeps its last value.
                    sampleManagerTopForm.SetLeds(this, null, powerLed, statusLed);
                }
            }
            catch (Exception e)
            {
                // Any missing element or parse error ends up here; the exception is logged, and
                // the next poll starts from scratch.
                TraceLog.WriteException(e, "Error in SMSchematicForm.realtimeThread_DisplayStatusDataEvent" );
              }
        }

        #endregion Schematic UI Thread Implementation

        private void pictureBox1_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens the log entry dialog modally; its result is not used here.
        /// </summary>
        private void menuItem33_Click(object sender, System.EventArgs e)
        {
            AddLogEntry form = new AddLogEntry();
            form.ShowDialog();
        }

        /// <summary>
        /// Resizing reapplies the no-control-box, no-minimize and no-maximize settings that the
        /// designer set.
        /// </summary>
        private void SMSchematicForm_Resize(object sender, System.EventArgs e)
        {
            this.ControlBox = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
        }

        #region Schematic UI Function Forms

        private void pressureAssistValveState_Click(object sender, EventArgs e)
        {
            // Setting 0 pairs with Option1 (OFF) and Setting 1 with Option2 (ON), matching how the
            // result is sent below.
            RadioParameterForm form = new RadioParameterForm(Identity.Info(), "HelpID_InteractiveDisplay");
            form.Text = Resources.GetString("FTN_WashValve"); //"Wash Valve";
            form.Prompt = Resources.GetString("SM_ValvePosition"); //"Valve Position";
            form.Option1 = Resources.GetString("SM_UpperCase_OFF");
            form.Option2 = Resources.GetString("SM_UpperCase_ON");

            // The current state is read back from the label text, so it depends on the label
            // having been filled with exactly the localized On string by the status update.
            form.Setting = pressureAssistValveState.Text == Resources.GetString("SM_MixedCase_On") ? 1 : 0;

            if (form.ShowDialog() == DialogResult.OK)
            {
                // Only the command is sent; the label changes on the next status poll, not
                // immediately.
                iRemoteSM.SetPressureAssistValve(form.Setting == 0 ? false : true);
            }
        }

        private void sampleSyringeValveState_Click(object sender, EventArgs e)
        {
            // Option texts join the position name with a resource string describing the flow path,
            // while the matching below uses only the bare position names.
            RadioParameterForm form = new RadioParameterForm(Identity.Info(), "HelpID_SampleSyringeValve");
            form.Text = Resources.GetString("SM_SampleSyringeValve"); //"Sample Syringe Valve";
            form.Prompt = Resources.GetString("SM_ValvePosition");
            form.Option1 = Resources.GetString("SM_Needle") + Resources.GetString("SM_SchematicForm_SampSyrToNeedle");
            form.Option2 = Resources.GetString("SM_Fill") + Resources.GetString("SM_SchematicForm_SampSyrToWashSol");
            form.Option3 = Resources.GetString("SM_Bypass") + Resources.GetString("SM_SchematicForm_WashSolToNeedle");
            // Unrecognized or empty valve text defaults the dialog to Bypass.
            if (sampleSyringeValveState.Text == Resources.GetString("SM_Needle"))
                form.Setting = 0;
            else if (sampleSyringeValveState.Text == Resources.GetString("SM_Fill"))
                form.Setting = 1;
            else if (sampleSyringeValveState.Text == Resources.GetString("SM_Bypass"))
                form.Setting = 2;
            else
                form.Setting = 2;

            if (form.ShowDialog() == DialogResult.OK)
            {
                // Starts as Undefined so that a dialog result outside 0 to 2 sends no command.
                Talrelor.ACQUITY.Remote.ServerLibEnum.SampleSyringeValvePosition setting = Talrelor.ACQUITY.Remote.ServerLibEnum.SampleSyringeValvePosition.SSV_Undefined;
                // Dialog settings 0, 1 and 2 map in order to Needle, Fill and Bypass, the same
                // order as the options.
                switch(form.Setting)
                {
                    case 0 :
                        setting = Talrelor.ACQUITY.Remote.ServerLibEnum.SampleSyringeValvePosition.SSV_Needle;
                        break;
                    case 1 :
                        setting = Talrelor.ACQUITY.Remote.ServerLibEnum.SampleSyringeValvePosition.SSV_Fill;
                        break;
                    case 2 :
                        setting = Talrelor.ACQUITY.Remote.ServerLibEnum.SampleSyringeValvePosition.SSV_Bypass;
                        break;
                 }
                 
                 // The command goes through SMGlobals.Compat keyed by the instrument name rather
                 // than through iRemoteSM directly.
                 if (setting != Talrelor.ACQUITY.Remote.ServerLibEnum.SampleSyringeValvePosition.SSV_Undefined)
                     SMGlobals.Compat(this.iRemoteSM.Name).SetSampleSyringeValvePosition(setting);
            }
        }

        private void injectionValveState_Click(object sender, EventArgs e)
        {
            RadioParameterForm form = new RadioParameterForm(Identity.Info(), "HelpID_InjectionValve");
            form.Text = Resources.GetString("SM_InjectionValve");
            form.Prompt = Resources.GetString("SM_ValvePosition");
            form.Option1 = Resources.GetString("SM_Load");
            form.Option2 = Resources.GetString("SM_Inject");
            // Any text other than the localized Load name, including an empty label, seeds the
            // dialog with Inject.
            if (injectionValveState.Text == Resources.GetString("SM_Load"))
                form.Setting = 0;
            else
                form.Setting = 1;
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Setting 0 sends Load and any other setting sends Inject.
                SMGlobals.Compat(this.iRemoteSM.Name).SetInjectValvePosition(form.Setting == 0 ? Talrelor.ACQUITY.Remote.ServerLibEnum.InjectValvePosition.IV_Load : Talrelor.ACQUITY.Remote.ServerLibEnum.InjectValvePosition.IV_Inject);
            }
        }

        /// <summary>
        /// The dialog result is not acted on; the position entered is discarded.
        /// </summary>
        private void washFullPercent_Click(object sender, System.EventArgs e)
        {
            ParameterForm form = new ParameterForm(Identity.Info(), "HelpID_InteractiveDisplay");
            form.Text = Resources.GetString("SM_WashSyringePosition");
            form.Prompt = Resources.GetString("SM_SchematicForm_MoveTo"); //"Move To:";
            form.Units = Resources.GetString("SM_PercentSign");
            form.Minimum = 0;
            form.Maximum = 100;

            if (form.ShowDialog() == DialogResult.OK)
            {
            }
        }

        private void sampleFullPercent_Click(object sender, System.EventArgs e)
        {
            ParameterForm form = new ParameterForm(Identity.Info(), "HelpID_InteractiveDisplay");
            form.Text = Resources.GetString("SM_SampSyrPosition");
            form.Prompt = Resources.GetString("SM_SchematicForm_MoveTo"); //"Move To:";
            form.Setting = sampleFullPercent.Text;
            form.Units = Resources.GetString("SM_PercentSign");
            form.Minimum = 0;
            form.Maximum = 100;

            if (form.ShowDialog() == DialogResult.OK)
            {
            }
        }

        private void sampleSyringeSpeedPercent_Click(object sender, System.EventArgs e)
        {
            ParameterForm form = new ParameterForm();
            form.Text = "Sample Syringe Speed";
            form.Prompt = "Relative Speed:";
            form.Units = "% of full speed";
            form.Minimum = 0;
            form.Maximum = 100;

            if (form.ShowDialog() == DialogResult.OK)
            {
            }
        }

        private void columnTemp_Click(object sender, System.EventArgs e)
        {
            // OffIsZero is set on the dialog before the set point is seeded from the label text.
            ParameterForm form = new ParameterForm(Identity.Info(), "HelpID_InteractiveDisplay");
            form.OffIsZero = true;
            form.Text = Resources.GetString("SM_ColumnTemperature");
            form.Prompt = Resources.GetString("SM_SetPoint_Prompt"); // "Set Point:";
            form.Units = Resources.GetString("SM_DegreeC");
            // Limits come from the instrument, unlike the sample temperature dialog, which uses
            // fixed bounds.
            form.Minimum = iRemoteSM.MinColumnHeaterTemp;
            form.Maximum = iRemoteSM.MaxColumnHeaterTemp;
            string BooleanOff_0B = Resources.GetICSEnumeration("gBoolean", "BooleanOff_0B");//"$enum:gBoolean/0B"
            // The dialog is seeded with the label text, which may be a number or the localized Off
            // text written by the status handler.
            form.Setting = columnTempSetPoint.Text;
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Typing "off" in any case is translated into the ICS boolean-off enumeration
                // before sending. SetTemperature takes both set points, so the sample set point is
                // resent from its label text, which may itself be the localized Off text.
                if (form.Setting.ToLower() == Resources.GetString("SM_LowerCase_off"))
                    form.Setting = BooleanOff_0B;
                iRemoteSM.SetTemperature(form.Setting, sampleTempSetPoint.Text);
            }
        }

        private void sampleTemp_Click(object sender, System.EventArgs e)
        {
            ParameterForm form = new ParameterForm(Identity.Info(), "HelpID_SetSampleTemperature");
            form.OffIsZero = true;
            form.Text = Resources.GetString("SM_SampleTemperature");
            form.Prompt = Resources.GetString("SM_SetPoint_Prompt"); // "Set Point:";
            form.Units = Resources.GetString("SM_DegreeC");
            // Sample temperature set point is limited to 4 to 40 degrees C.
            form.Minimum = 4;
            form.Maximum = 40;
            string BooleanOff_0B = Resources.GetICSEnumeration("gBoolean", "BooleanOff_0B");//"$enum:gBoolean/0B"
            form.Setting = sampleTempSetPoint.Text;
            if (form.ShowDialog() == DialogResult.OK)
            {
                if (form.Setting.ToLower() == Resources.GetString("SM_LowerCase_off"))
                    form.Setting = BooleanOff_0B;
                // Mirror of columnTemp_Click: the column set point is resent unchanged from its
                // label.
                iRemoteSM.SetTemperature(columnTempSetPoint.Text, form.Setting);
            }
        }

        private void chamberLight_Click(object sender, System.EventArgs e)
        {
            // Clicks are ignored while the form's Exclusive flag is set; the status handler sets
            // and clears that flag on each poll.
            if (Exclusive)
                return;
            RadioParameterForm form = new RadioParameterForm(Identity.Info(), "HelpID_InteractiveDisplay");
            form.Text = Resources.GetString("SM_SampleChamberLight");
            form.Prompt = Resources.GetString("SM_SchematicForm_TurnLight");
            form.Option1 = Resources.GetString("SM_MixedCase_Off");
            form.Option2 = Resources.GetString("SM_MixedCase_On");
            // Current state is judged by reference identity with lightOnBm, so it is only "on" if
            // that exact bitmap instance was assigned to the picture box.
            form.Setting = (chamberLight.Image == lightOnBm) ? 1 : 0;
            if (form.ShowDialog() == DialogResult.OK)
                iRemoteSM.SetChamberLight((form.Setting == 1) ? true : false);
        }

        private void dripControlStateLED_Click(object sender, System.EventArgs e)
        {
            RadioParameterForm form = new RadioParameterForm(Identity.Info(), "HelpID_InteractiveDisplay");
            // Setting 1 (Option2, On) switches the pump on; any other setting switches it off.
            form.Text = Resources.GetString("SM_DripControlPump");
            form.Prompt = Resources.GetString("SM_SchematicForm_TurnPump");
            form.Option1 = Resources.GetString("SM_MixedCase_Off");
            form.Option2 = Resources.GetString("SM_MixedCase_On");

            if (form.ShowDialog() == DialogResult.OK)
            {
                //drip control using the BOSPump command even though most systems don't have it
               iRemoteSM.SetBOSPump((form.Setting == 1) ? true : false);
            }
        }
        #endregion Schematic UI Function Forms

        static string helpKeyword = "";

        private void VistaPump_Click(object sender, EventArgs e)
        {
            // Does not navigate by itself; it only sets the global target page, with the
            // quaternary manager taking precedence when both instrument kinds are present.
            if (Globals.s_IRemote.RemoteSystem.HasInstrument(CompanyBrand.Pump))
            {
                // Both globals are set together so the target is a page within the chosen solvent
                // manager; with neither instrument present nothing is set.
                Globals.showPageParentNode = Resources.GetString("SM_QuaternarySolventManager");
                Globals.showPageForm = Resources.GetString("SM_InteractiveDisplay");
            }
            else if (Globals.s_IRemote.RemoteSystem.HasInstrument("ACQ-BSM") || Globals.s_IRemote.RemoteSystem.HasInstrument("ACQ-nBSM"))
            {
                Globals.showPageParentNode = Resources.GetString("SM_BinarySolventManager");
                Globals.showPageForm = Resources.GetString("SM_InteractiveDisplay");
            }
        }

        private void pictureBox1_Click_1(object sender, EventArgs e)
        {

        }

        private void SMSchematicForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on the realtime thread, not the UI thread: it only fetches the status XML and the
        /// interactive flag, and hands the XML to DisplayStatusDataEvent through statusObject. Any
        /// exception is logged and statusObject stays null, which the display handler treats as "no
        /// data" and only refreshes the LEDs.
        /// </summary>
        private void realtimeThread_RealTimeThreadEvent(out object statusObject)
        {
            // The out parameter is assigned first so that every path, including the catch, returns
            // a defined null when no status was fetched.
            statusObject = null;

            try
            {
                if (iRemoteSM != null)
                {
                    // Status is fetched by InstrumentID, which resolves and caches the instrument
                    // name on first use.
                    string statusXml = InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteSM>.StatusXml(this.InstrumentID);
                    statusObject = statusXml;
                    // Cached here so the UI-thread handler can read it without a remote call; it
                    // is one poll behind whenever the display handler runs before the next fetch.
                    _IsInteractive = Globals.Remote.RemoteSystem.IsInteractive;
                }
            }
            catch(Exception ex)
            {
                TraceLog.WriteException(ex, "Error in SMSchematicForm.realtimeThread_RealTimeThreadEvent");
            }
        }


        private void SMSchematicForm_Activated(object sender, System.EventArgs e)
        {
            // initialized is set on the first activation and left true afterwards.
            if (!initialized)
            {
                initialized = true;
            }
            // Updates run only while the form is active; Deactivate turns them off again.
            realtimeThread.EnableUpdates = true;
            // F1 help is pointed at the interactive display topic while this form is active;
            // Deactivate restores the default.
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_InteractiveDisplay");
        }

        /// <summary>
        /// Releasing interactive control is always followed by an autosampler reset and a message
        /// to the operator; nothing happens when the system is not interactive.
        /// </summary>
        private void ReleaseAndReset()
        {
            // The release, the autosampler reset and the message run only while the system is
            // interactive, so repeated deactivation does nothing after the first release.
            if (Globals.s_IRemote.RemoteSystem.IsInteractive)
            {
                Globals.s_IRemote.RemoteSystem.ReleaseInteractive();
                iRemoteSM.ResetAutosampler();
                AcquityMessageBox.Show(Resources.GetString("SM_ReturningToNonInteractiveMode"),
                    Resources.GetString("SM_SampleManagerInteractive"), MessageBoxButtons.OK, AcquityMessageBox.MessageType.OK);
            }
        }


        /// <summary>
        /// Leaving the form stops polling and gives up interactive control, resetting the
        /// autosampler.
        /// </summary>
        private void SMSchematicForm_Deactivate(object sender, System.EventArgs e)
        {
            // Polling stops before control is released, so no status pass runs during the release
            // and reset.
            realtimeThread.EnableUpdates = false;
            ReleaseAndReset();
            // Restores the help that Activated replaced.
            F1HelpFilter.SetDefaultHelpID();
        }

        /// <summary>
        /// Toggles control: if the system already holds exclusive access it is released and reset,
        /// otherwise interactive control is requested.
        /// </summary>
        private void ActivateSchematic_ButtonClick(object sender, EventArgs e)
        {
            // This checks the system-wide exclusive flag, while the status handler checks
            // exclusivity for this instrument.
            if (Globals.s_IRemote.RemoteSystem.IsExclusive)
            {
                ReleaseAndReset();
            }
            else
                Globals.s_IRemote.RemoteSystem.RequestInteractive();
        }

        private void samplePressureDetail_Click(object sender, System.EventArgs e)
        {
            // Without a received status there is nothing to show, so the click does nothing.
            if (autosamplerRoot == null) return;
            bool show = true;
            int size = 0;
            // The detail text joins the raw sample pressure voltage and its zero offset, each
            // followed by its localized unit text.
            string detail = Resources.GetString("SM_SchematicForm_RawVoltage") + autosamplerRoot["SamplePressureV"].InnerText +
                Resources.GetString("SM_SchematicForm_Voltage") + Resources.GetString("SM_SchematicForm_ZeroOffset")
                + autosamplerRoot["SamplePressureZeroOffsetV"].InnerText + Resources.GetString("SM_SchematicForm_Volts");

            // size 0 matters only when this is the first detail popup created; later calls reuse
            // the existing popup.
            ShowDetail(show, size, detail);
        }

        /// <summary>
        /// One ComponentInfo popup is created on first use and then reused; the size is only
        /// honoured on that first call. It is hidden before being repositioned so it reappears
        /// centred on the mouse.
        /// </summary>
        private void ShowDetail(bool doShow, int size, string detail)
        {
            // The size is passed only here, so a later call with a different size does not resize
            // the existing popup.
            if (info == null)
                info = new ComponentInfo(true,size);

            // The popup is hidden first, even when doShow is false, so a call with false simply
            // closes it.
            if (info.Visible)
                info.Hide();

            if (doShow)
            {
                // Create a point
                Point point = new Point(MousePosition.X, MousePosition.Y);
                // Centres the popup on the cursor, for example a 200 by 100 popup at (500, 400) is
                // placed at (400, 350).
                point.Offset(-info.Width / 2, -info.Height / 2);

                info.Location = point;
                info.SetText(detail);
                info.Display(true);

            }

        }

        /// <summary>
        /// Creates a toolbar with release-control, home, exclusive and reset buttons; the size
        /// comes from this form, while the toolbar is added to f.
        /// </summary>
        public ConsoleToolBar AddToolbar(Form f)
        {
            Size s = this.Size;
            ConsoleToolBar newToolbar =
                new ConsoleToolBar(s,
                    ConsoleToolBar.ToolButton.ReleaseControl,
                    ConsoleToolBar.ToolButton.Home,
                    ConsoleToolBar.ToolButton.Exclusive,
                    ConsoleToolBar.ToolButton.Reset);

            // The toolbar takes the form's full height; the width chosen by ConsoleToolBar is
            // kept.
            newToolbar.Size = new Size(newToolbar.Width, this.Height);

            f.Controls.Add(newToolbar);

            // Release control stops the pump through SMGlobals; Home uses the shared Globals
            // handler; Exclusive toggles interactive control.
            newToolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.ReleaseControl, new ConsoleToolBar.ToolButtonDelegate(stopFlow_Click));
            newToolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.Home, new ConsoleToolBar.ToolButtonDelegate(Globals.ReturnHome_Click));
            newToolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.Exclusive, new ConsoleToolBar.ToolButtonDelegate(ActivateSchematic_ButtonClick));

            return newToolbar;
        }
        private void stopFlow_Click(object sender, EventArgs e)
        {
            // The pump is stopped through the shared SMGlobals helper, not through this form's
            // iRemoteSM.
            SMGlobals.StopPump();
        }

        private void powerSupplyDetail_Click(object sender, EventArgs e)
        {
            // Like samplePressureDetail_Click, this does nothing until a status has been received.
            if (autosamplerRoot == null) return;
            // The popup shows the 24 volt supply reading as received, after its localized label.
            ShowDetail(true, 0, Resources.GetString("SM_SchematicForm_Plus24Volts") + autosamplerRoot["PowerSupply24Volts"].InnerText);
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // The picture box image comes from the form's resources, so the cast assumes it is a
            // Bitmap.
            Bitmap bm = (Bitmap)pictureBox1.Image;
            // The remap table is built once, on first paint, by sampling one fixed pixel of the
            // image; that colour is replaced by the current primary background colour. It throws
            // if the image is smaller than the sampled point, and later style changes are not
            // picked up.
            if (colorMap == null)
            {
                colorMap = new ColorMap[1];
                for (int i = 0; i < colorMap.Length; i++)
                    colorMap[i] = new ColorMap();

                colorMap[0].OldColor = bm.GetPixel(390, 350);
                colorMap[0].NewColor = ConsoleStyles.GetColor(BackgroundStyleType.PrimaryColor);
            }

            // A new ImageAttributes is created on every paint and is not disposed here.
            ImageAttributes imgAttributes = new ImageAttributes();
            imgAttributes.SetRemapTable(colorMap);

            // PictureBox has already drawn its image when Paint runs; this draws over it from the
            // top-left at native size with the one colour remapped.
            e.Graphics.DrawImage(bm, new Rectangle(0, 0, bm.Width, bm.Height), 0, 0, bm.Width, bm.Height, GraphicsUnit.Pixel, imgAttributes);
        }

        private void schematicPanel_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
