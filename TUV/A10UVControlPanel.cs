/*
 * A WinForms user control, also exposed to COM scripting, that shows a TUV detector's live state:
 * absorbance and wavelength for channels A and B, lamp state and lamp button, status LED, shutter
 * fields and a state line with alarm help. The constructors run ConstructTUVControlPanel, which
 * builds the children, the right-click menu, the images and a RealtimeThread with two handlers.
 * ConnectToServer (or SetConfig) fills iRemoteTUV, and ConnectToServer also turns on the thread's
 * updates. The poll handler fetches status XML off the UI thread, and the display handler parses
 * it and updates the controls and the lamp, offline and exclusive fields. Click and menu actions
 * call public methods that act on iRemoteTUV; each does nothing while iRemoteTUV is null, and each
 * logs exceptions and returns false.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Menus;
using System.Xml;
using System.Globalization;
using System.Diagnostics;

using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The user control panel the represents a GalleVan TUV in the ACQUITY Console application.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Guid("6EE88261-E1A8-49DE-A7A0-83CFAB0D2ABF")]
    public class A10UVControlPanel : UserControl
    {
        /// <summary>
        /// Register the assemlby for com interop within script.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterFunction(Type t)
        {
            // Runs when the assembly is registered for COM and passes the type to ComHelper so the
            // scripting registration is added along with the normal COM entries.
            ComHelper.RegisterSafeForScripting(t);
        }

        /// <summary>
        /// Unregister the assembly from com interop within script.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterFunction(Type t)
        {
            // Runs when the assembly is unregistered for COM and has ComHelper remove the
            // scripting registration added by RegisterFunction.
            ComHelper.UnregisterSafeForScripting(t);
        }

        
        /// <summary>
        /// Body shared by both constructors. The order matters: Resources must be initialized
        /// before any string lookup, InitializeComponent must run before any child control is
        /// touched, and the realtime thread is created last because its display handler uses the
        /// images, regions and layout values set up earlier. Everything sits in one try, so a
        /// failure midway is logged and leaves the remaining fields unset.
        /// </summary>
        private void ConstructTUVControlPanel()
        {
            try
            {
                // Double buffering with all painting done in WM_PAINT keeps the panel from
                // flickering while the status refresh redraws it over and over.
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);                
                // identityInfo is filled by its field initializer before this body runs; a null
                // identity counts as invalid.
                validIdentity = identityInfo != null ? identityInfo.IsValid : false;
                // This LED is never added to Controls. It serves only as a source of LED bitmaps
                // and as the parser for the LED mode strings in the status XML.
                statusLEDResource = new ConsoleStatusLED();

                // Must run before the resource and culture setup below.
                Utilities.DemandLoad();
                

                // Binds resource lookups to this assembly; every Resources.GetString call below
                // depends on it.
                Resources.Initialize(GetType().Assembly);
                AcquityResources.SetCulture();
                // Creates the child controls; every line below that reads a child control depends
                // on it.
                InitializeComponent();
                // Created only after InitializeComponent. The popup menu below uses its
                // LaunchConsoleMenuEvent, and the display handler passes it the lamp-hours warning
                // through SetState.
                cpConsoleButton1 = new CPConsoleButton(this, false);
                // Font scaling sizes the layout from the control's font instead of from the screen
                // DPI.
                AutoScaleMode = AutoScaleMode.Font;


                // Default title. The display handler replaces it on each refresh with the role
                // name when one exists.
                this.consoleLabel1.Text = Resources.GetString("TUVName");

                // Without a valid identity the system type falls back to INIT, which also selects
                // the Arial facade below.
                AcquitySettings.SystemTypes systemType = validIdentity ? identityInfo.DefaultSystemType : AcquitySettings.SystemTypes.INIT;

                Globals.systemStyle.Type = systemType;
                // Only the PSD300 system type selects the PSD font facade; every other type uses
                // Arial.
                ConsoleFontDef.Facade = systemType == AcquitySettings.SystemTypes.PSD300 ? ConsoleFacadeType.PSD : ConsoleFacadeType.Arial;

                // Sets the console background on the panel itself; the loop below does the same
                // for its label children.
                BackColor = ConsoleStyles.GetColor(BackgroundStyleType.Console);
                ConsoleStyles.ChangeBackground(this, BackgroundStyleType.Console);
                
                // Only ConsoleLabel children are restyled. The plain Label, the lamp button, the
                // LED and the alarm PictureBox keep the look set in InitializeComponent.
                foreach (Control label in Controls)
                {
                    if (label is ConsoleLabel)
                    {
                        ConsoleStyles.ChangeBackground(label, BackgroundStyleType.Console);
                    }
                }

                // --------------------------------------------
                // Setup popup menu
                // --------------------------------------------
                MenuCommand cmdAutozero = new MenuCommand(Resources.GetString("TUVControlPanel_AutoZero"), new EventHandler(autozeroMenu_Click));
                // The menu ends up ordered as Autozero, separator, optional Launch Console, Reset,
                // Help.
                MenuCommand cmdReset = new MenuCommand(Resources.GetString("Menu_ResetTUV"), new EventHandler(resetMenu_Click));
                // Shows the driver help page for the control panel when chosen.
                MenuCommand cmdHelp = new MenuCommand(Resources.GetString("TUVControlPanel_Help"), new EventHandler(helpMenu_Click));

                // This single popup is shown by consoleLabel1_MouseUp for a right click on the
                // panel or on most of its children.
                popup = new PopupMenu();
                popup.MenuCommands.AddRange(
                    new MenuCommand[]{
                        cmdAutozero,
                        new MenuCommand("-")
                    });

                // The Launch Console item is left out when the current process name starts with
                // CompanyBrand.ClientProcessName, ignoring case.
                bool is485InstalledApp = Process.GetCurrentProcess().ProcessName.StartsWith(CompanyBrand.ClientProcessName, StringComparison.InvariantCultureIgnoreCase);

                if (!is485InstalledApp)
                {
                    // The handler belongs to cpConsoleButton1, which is why that button has to
                    // exist before the menu is built.
                    popup.MenuCommands.Add(new MenuCommand(Resources.GetString("Launch_Console"), new EventHandler(cpConsoleButton1.LaunchConsoleMenuEvent)));
                }

                // Reset and Help go after the optional Launch Console item, so their position
                // depends on the process check above.
                popup.MenuCommands.AddRange(
                    new MenuCommand[]{                     
                        cmdReset,
                        cmdHelp
                    });

                // Each time the menu refreshes its commands, Autozero is enabled only when the
                // instrument reports itself available.
                cmdAutozero.Update += new System.EventHandler(MenuItemOnlineOffline);
                // Reset is enabled only when the instrument is not held in exclusive mode. Both
                // Update handlers disable their command while there is no connection.
                cmdReset.Update += new System.EventHandler(MenuItemNotExclusive);

                // --------------------------------------------
                // Setup Lamp image resources
                // --------------------------------------------                
                string assemblyName = CompanyBrand.AssemblyPrefix + @"CommonForms";                
                // Loads the three lamp images from the shared CommonForms assembly; SetLampControl
                // picks one of them for the lamp button.
                lampError = ResourceHelper.LoadBitmap(assemblyName, @"Talrelor.ACQUITY.Images.LampErrorTool_small.gif", new Point(0, 0));
                lampOff = ResourceHelper.LoadBitmap(assemblyName, @"Talrelor.ACQUITY.Images.LampOffTool_small.gif", new Point(0, 0));
                lampOn = ResourceHelper.LoadBitmap(assemblyName, @"Talrelor.ACQUITY.Images.LampOnTool_small.gif", new Point(0, 0));

                // --------------------------------------------
                // Setup logging
                // --------------------------------------------
                TraceLog.Initialize("AcquityConsoleLog.txt", true);

                // --------------------------------------------
                // LED image resources
                // --------------------------------------------
                maskBmp = statusLEDResource.LEDBitmap(LED.Mode.Off);
                // Builds a region from the Off LED bitmap, with Color.Black passed as the key
                // colour, and clips statusLed to it so only the LED shape is drawn.
                this.maskLEDRegion = ConsoleStyles.GetRegion(maskBmp, Color.Black, true);
                // The same region is kept in maskLEDRegion.
                this.statusLed.Region = maskLEDRegion;

                // set up for shifting of state text
                this.origStateTextLocation = new System.Drawing.Point(this.stateText.Location.X, this.stateText.Location.Y);
                // Records the design-time layout of the state text and the alarm icon, so each
                // refresh can lay the state text out again from fixed values instead of from its
                // last position.
                this.origAlarmHelpLocation = new System.Drawing.Point(this.alarmHelp.Location.X, this.alarmHelp.Location.Y);
                this.origStateTextSize = new System.Drawing.Size(this.stateText.Size.Width, this.stateText.Size.Height);
                // This is the gap between the alarm icon and the state text. Example: stateText at
                // X=40 and alarmHelp at X=20 give 20. With the icon hidden, the text moves to X=20
                // and grows 20 pixels wider, so its right edge stays in place.
                this.stateTextShiftX = this.stateText.Location.X - this.alarmHelp.Location.X;

                // create the realtime thread class that will draw the plot and start the thread
                realtimeThread = new RealtimeThread(this);
                // Subscribes the UI-side handler that applies a status object to the controls.
                realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(realtimeThread_DisplayStatusDataEvent);
                // Subscribes the background handler that fetches the status XML.
                realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler(realtimeThread_RealTimeThreadEvent);
            }

            catch (Exception exception)
            {
                // The exception is only logged, so the host still gets a control object, possibly
                // only partly set up.
                TraceLog.WriteException(exception);
            }
        }
                
        /// <summary>
        /// Holds the ImageList and ToolTip created in InitializeComponent; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Lamp button images: lampError for unstable or faulted lamp states, and lampOn and
        /// lampOff for the two stable states.
        /// </summary>
        private Bitmap lampError;
        private Bitmap lampOff;
        private Bitmap lampOn;
        
        /// <summary>
        /// Clip region and source bitmap for the LED, taken from the Off LED image.
        /// </summary>
        private Region maskLEDRegion;
        private Bitmap maskBmp;

        /// <summary>
        /// Exclusive state from the last status read while online. It is pushed to every
        /// IConsoleControl child on each refresh.
        /// </summary>
        private bool Exclusive = false;
        /// <summary>
        /// Keeps the console arguments for ReconnectToServer, launches the console from the menu
        /// and shows the lamp-hours warning.
        /// </summary>
        private CPConsoleButton cpConsoleButton1 = null;


        private ConsoleLabel label13;
        private ConsoleLabel label10;
        private ConsoleLabel channelBAbsorbance;
        private ConsoleLabel consoleLabel3;
        private ConsoleLabel channelAAULabel;
        private ConsoleLabel channelAAbsorbance;
        private ConsoleLabel waveBoxA;
        private ConsoleLabel waveBoxB;
        private ConsoleLabel channelBAULabel;
        private ConsoleLabel label27;
        private ConsoleLabel consoleLabel1;
        /// <summary>
        /// The visible LED. Its mode comes from the LedState element of each status.
        /// </summary>
        private ConsoleStatusLED statusLed;
        private ConsoleLabel stateText;

        /// <summary>
        /// Lamp flags from the latest status; at most one is true, and none is true for an
        /// unrecognized lamp string. bLampOn is also read by the channel visibility helpers.
        /// </summary>
        private bool bLampOff = false;
        private bool bLampLighting = false;
        private bool bLampWarmup = false;
        private bool bLampOn = false;
        private bool bLampError = false;
        /// <summary>
        /// True when manual lamp switching is allowed: online, not exclusive, and not lighting or
        /// warming up.
        /// </summary>
        private bool bLampAvailable = false;

        /// <summary>
        /// True when the last status reported dual data mode, which is what shows the channel B
        /// fields.
        /// </summary>
        private bool bDualMode = false;

        /// <summary>
        /// Offline flag from the last refresh; it is also set when no status could be fetched. It
        /// is pushed to every IConsoleControl child.
        /// </summary>
        private bool isOffline = false;
        private bool useLongName = false;
        private bool roundedCorners = false;

        /// <summary>
        /// Null until ConnectToServer or SetConfig finds a TUV interface. Every action and status
        /// path checks it first.
        /// </summary>
        private Talrelor.ACQUITY.Remote.IRemoteTUV iRemoteTUV = null;
        /// <summary>
        /// Background worker that calls the poll handler and then the display handler.
        /// </summary>
        private RealtimeThread realtimeThread;

        /// <summary>
        /// Field initializers run before any constructor body, so this is ready when
        /// ConstructTUVControlPanel reads it.
        /// </summary>
        private IdentityInfo identityInfo = Identity.Info();
        private bool validIdentity = false;


        private System.Windows.Forms.ImageList lampImageList;
        private Crownwood.DotNetMagic.Controls.ButtonWithStyle lampButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Set by the string constructor or SetConfig, and used as the key for the remote interface
        /// lookup in SetConfig.
        /// </summary>
        private string configID;
        /// <summary>
        /// Alarm ID shown by the alarm help icon; -1 means there is no help page, and the click
        /// does nothing.
        /// </summary>
        private int alarmID = -1;
        /// <summary>
        /// Filled lazily by the InstrumentID getter; an empty value means no name has been read
        /// yet.
        /// </summary>
        private string instrumentID = "";

        /// <summary>
        /// LED used only for its bitmaps and its mode parser.
        /// </summary>
        private ConsoleStatusLED statusLEDResource;

        // var for shifting of the state text field - needed pre-iLink
        private ConsoleLabel shutterLabel;
        /// <summary>
        /// Shown only while the shutter is closed, in place of the channel A absorbance fields.
        /// </summary>
        private ConsoleLabel shutterPosition;
        private Crownwood.DotNetMagic.Menus.PopupMenu popup;
        /// <summary>
        /// Design-time position and size of stateText, recorded once in ConstructTUVControlPanel.
        /// </summary>
        private Point origStateTextLocation;
        private Size origStateTextSize;
        private PictureBox alarmHelp;
        private Point origAlarmHelpLocation;
        /// <summary>
        /// Horizontal distance that stateText moves and grows when the alarm icon is hidden.
        /// </summary>
        private int stateTextShiftX;

        #region Constructor

        /// <summary>
        /// Construct the control without a config ID.
        /// </summary>
        public A10UVControlPanel()        
        {
            // Leaves configID null; the panel gets its interface through ConnectToServer or
            // SetConfig.
            ConstructTUVControlPanel();
        }

        /// <summary>
        /// Construct the control with an ID to link to its server configuration.
        /// </summary>
        /// <param name="id">The type name of an ACQUITY TUV server configuration (e.g. "TUV.Analog").</param>
        public A10UVControlPanel(string id)
        {
            // configID is stored before the shared setup, but no connection is made here.
            configID = id;
            ConstructTUVControlPanel();
        }

        /// <summary>
        /// Clean up any resources.
        /// </summary>
        /// <param name="disposing">true to release managed resources.</param>
        protected override void Dispose( bool disposing )
        {
            // Only the components container is disposed here; it holds the ImageList and ToolTip
            // from InitializeComponent.
            if( disposing )             
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // Lets the base class dispose the child controls and the window handle.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Link the control to a server configuration.
        /// </summary>
        /// <param name="id">The type name of an ACQUITY TUV server configuration (e.g. "TUV.Analog").</param>
        public void SetConfig( string id )
        {
            // Changes happen only while the ControlPanelContext lock is held. If IsLocked is
            // false, the call returns without doing anything.
            using ( ControlPanelContext control = new ControlPanelContext() )
            {
                if (control.IsLocked)
                {
                    configID = id;

                    bool retValue = false;

                    // Looks up the interface through Globals.Remote, which has to exist already;
                    // ConnectToServer is what creates it.
                    IInstrumentBase iInstrument = Globals.Remote.GetControlPanelRemoteInterface(configID);

                    retValue = (iInstrument != null);

                    // The as cast leaves iRemoteTUV null when the interface is not a TUV one, and
                    // the display then shows the not-connected state. Unlike ConnectToServer, this
                    // method does not turn on realtime updates.
                    this.iRemoteTUV = iInstrument as Talrelor.ACQUITY.Remote.IRemoteTUV;
                }
            }   
        }

        #endregion


        #region Properties
        /// <summary>
        /// Specifies whether to display the full instrument name in the UI.
        /// </summary>
        public bool UseLongName
        {
            get { return useLongName; }
            set
            {
                // Setting the flag to true changes the title only when a connection exists.
                // Setting it to false leaves the title unchanged, and the next status refresh
                // replaces it with the role name or the default name anyway.
                useLongName = value;
                if ( useLongName && iRemoteTUV != null)
                {
                    this.consoleLabel1.Text = iRemoteTUV.Name;
                }
            }

        }

        /// <summary>
        /// Specifies whether to round the corners on the border of the user control.
        /// </summary>
        public bool RoundedCorners
        {
            get { return roundedCorners; }
            set { roundedCorners = value; }
        }

        /// <summary>
        /// UI label layout.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)                               // ctl Layout event
        {
            // Runs on every layout pass so the rounded border follows the current size.
            if ( RoundedCorners ) ConsoleStyles.MakeRoundedCorners(this);
            base.OnLayout(levent);
        }       
        #endregion

        /// <summary>
        /// The instrument's alternate name set in the instrument's configuration.
        /// </summary>
        public string InstrumentID
        {
            // Reads the remote Name once and caches it after it becomes non-empty. Any exception
            // is swallowed, so the getter may return an empty string.
            get 
            {
                try
                {
                    if (string.IsNullOrEmpty(this.instrumentID))
                    {
                        if (this.iRemoteTUV != null)
                            this.instrumentID = this.iRemoteTUV.Name;
                    }                                                                                
                }
                catch
                {
                }
                // The display handler reads the instrumentID field directly, so it sees a name
                // only after this getter has cached one.
                return this.instrumentID; 
            }
        }

        /// <summary>
        /// This event is called on a 500 ms real time thread within a thread pool to do the status query.
        /// </summary>
        /// <param name="statusObject">Object for information to return on.</param>
        private void realtimeThread_RealTimeThreadEvent( out object statusObject )
        {
            // Starts as null, so a missing connection or a failed query sends the display handler
            // into its not-connected branch.
            statusObject = null;
            try
            {
                if (iRemoteTUV != null)
                {
                    // Gets the status through the shared InstrumentGlobals cache, keyed by
                    // instrument name instead of by the remote object.
                    string statusXml = InstrumentGlobals<IRemoteTUV>.StatusXml(this.InstrumentID);
                    statusObject = statusXml;                    
                }
            }
            catch ( Exception exception )
            {
                // Logged only; statusObject stays null and the next display shows not connected.
                TraceLog.WriteException(exception);
            }
        }

        /// <summary>
        /// This event is called on the main thread to update the display with new status xml.
        /// </summary>
        /// <param name="oStatusXml">Object containing the new status xml.</param>
        private void realtimeThread_DisplayStatusDataEvent(object oStatusXml)
        {
            try
            {
                if ( iRemoteTUV != null)
                {
                    // First online check, keyed by configID.
                    isOffline = !InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteTUV>.IsOnline(configID);

                    // Uses the role name for the title when one is defined for this instrument,
                    // and the localized default TUV name otherwise.
                    if (string.IsNullOrEmpty(TUVGlobals.RoleName(this.instrumentID)))
                        this.consoleLabel1.TruncatedText = Resources.GetString("TUVName");

                    else
                        this.consoleLabel1.TruncatedText = TUVGlobals.RoleName(this.instrumentID);
                }

                // Localized enumeration strings. The status XML values are compared with these
                // strings, so the server text and the local resources must match exactly.
                string statusSystemStateInitializing = Resources.GetICSEnumeration("tSystemState", "SystemStateInitializing_0");
                string statusSystemStateIdle = Resources.GetICSEnumeration("tSystemState", "SystemStateIdle_1");
                string statusSystemStateGettingReady = Resources.GetICSEnumeration("tSystemState", "SystemStateGettingReady_2");
                string statusSystemStateRunning = Resources.GetICSEnumeration("tSystemState", "SystemStateRunning_4");
                string statusSystemStateError = Resources.GetICSEnumeration("tSystemState", "SystemStateError_5");
                string statusTUVError = Resources.GetString("Error_TUVError");
                string statusNotConnected = Resources.GetString("TUVControlPanel_NotConnected");
                string stateDelimiter = Resources.GetString("State_Delimiter");

                string statusLampOff = Resources.GetICSEnumeration("tLampState", "LampOff_0");
                string statusLampLighting = Resources.GetICSEnumeration("tLampState", "LampLighting_1");
                string statusLampWarmup = Resources.GetICSEnumeration("tLampState", "LampWarmup_2");
                string statusLampOn = Resources.GetICSEnumeration("tLampState", "LampOn_3");
                string statusLampError = Resources.GetICSEnumeration("tLampState", "LampError_4");

                string function1001 = Resources.GetICSEnumeration("tFunction", "Fid_LcChromatogram_1001");
                string functionDiagnostics = Resources.GetICSEnumeration("tFunction", "Fid_Diagnostic_1");
                // The noise-null function text; it is blanked further down.
                string functionnNoiseNull = Resources.GetICSEnumeration("tFunctionTextID", "FidState_NoiseNull_140_0");

                if (iRemoteTUV != null) 
                    isOffline = !InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteTUV>.IsOnline(this.InstrumentID);

                // the instrument polling thread has returned statusXml back
                if (iRemoteTUV != null && oStatusXml != null)
                {
                    // The object comes from the poll handler, so it is always a string here.
                    string statusXml = (string)oStatusXml;

                    XmlDocument xmlSystemState = new XmlDocument();
                    // With no resolver, loading never fetches external DTDs or entities.
                    xmlSystemState.XmlResolver = null;
                    xmlSystemState.LoadXml(statusXml);
                    XmlNode root = xmlSystemState.DocumentElement;

                    // If a required element is missing, the indexer returns null and InnerText
                    // throws. The outer catch logs it and the display keeps whatever was already
                    // updated.
                    string state = root["State"].InnerText;
                    string function = root["Function"].InnerText;
                    string funcTextID = root["FunctionTextID"].InnerText;

                    // server can't tell the difference between achieving noise null or reaching the 100 second settling time if they are the same
                    // noise null can't be achieved w/o an MBF being in progress, so set to blank
                    if (funcTextID == functionnNoiseNull)
                        funcTextID = string.Empty;

                    // FilterPosition decides between the absorbance fields and the shutter fields.
                    string filterPosition = root["FilterPosition"].InnerText;
                    string lamp = root["Lamp"].InnerText;
                    string ledMode = root["LedState"].InnerText;

                    // check if exclusive
                    bool bIsExclusiveMode = false;

                    // Read even while offline, but stored into Exclusive only while online, so an
                    // offline panel keeps the last exclusive state seen.
                    bIsExclusiveMode = InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteTUV>.IsExclusive(this.InstrumentID);

                    if ( ! this.isOffline)
                        Exclusive = bIsExclusiveMode;

                    // Both values are parsed with the invariant culture, so a decimal point works
                    // whatever the user's locale.
                    float threshold = Convert.ToSingle(root["LampHoursThreshold"].InnerText, NumberFormatInfo.InvariantInfo);
                    float hours = Convert.ToSingle(root["LampHours"].InnerText, NumberFormatInfo.InvariantInfo);
                    int activeWarnings = 0;
                    string strWarning = string.Empty;

                    // A threshold of 0 or less turns the warning off. Example: 2100 hours against
                    // a 2000 threshold gives the warning; the same hours against 0 give none.
                    if (hours > threshold && threshold > 0)                    
                    {
                        activeWarnings += 1;
                        strWarning += Resources.GetString("TUVLampHoursWarning");
                    }
                    // Called every refresh; an empty string is passed when there is no warning.
                    cpConsoleButton1.SetState(strWarning);

                    // Exactly one flag matches a known lamp string; an unknown string leaves all
                    // five false.
                    bLampOff = (lamp == statusLampOff);
                    bLampLighting = (lamp == statusLampLighting);
                    bLampWarmup = (lamp == statusLampWarmup);
                    bLampOn = (lamp == statusLampOn);
                    bLampError = (lamp == statusLampError);

                    // Enable manual lamp control?
                    bool bLampOnOff = bLampOff || bLampOn;
                    // Lighting and warmup block manual control. An error state does not block it
                    // here, but SetLampControl still disables the button because the lamp is
                    // neither off nor on.
                    bLampAvailable = !this.isOffline && !bIsExclusiveMode && !bLampLighting && !bLampWarmup;

                    // Show status fields or shutter status?
                    bool bShowStatus = bLampOn;
                    // Every field is hidden while the instrument initializes or calibrates,
                    // whatever the shutter or lamp state.
                    bool bInitialising = (root["State"].InnerText == Resources.GetICSEnumeration("tSystemState", "SystemStateInitializing_0"));
                    bool bDataCalibrating = (root["DataMode"].InnerText == Resources.GetICSEnumeration("tDataStatus", "DataCalibrating_2"));
                    bool bShutterClosed = (filterPosition == Resources.GetICSEnumeration("tFilterPosition", "FilterPositionShutter_3"));

                    // iRemote 4.0.1
                    bool bHideAllFields = false;

                    if ( bInitialising || bDataCalibrating )
                        bHideAllFields = true;

                    // Visibility
                    SetChannelAVisibility(!bShutterClosed, bHideAllFields);
                    // The shutter fields appear only when the shutter is closed and fields are not
                    // hidden, in the space the absorbance fields leave.
                    this.shutterLabel.Visible = bHideAllFields ? false : bShutterClosed;
                    this.shutterPosition.Visible = bHideAllFields ? false : bShutterClosed;

                    // Update channel A
                    XmlNode channelA = root["ChannelA"];
                    
                    // With the lamp not on, the absorbance box shows the lamp state text in the
                    // status font; otherwise it shows the reading in the data font.
                    if (!bShowStatus)
                    {
                        this.channelAAbsorbance.ConsoleFontStyle = FontStyleType.RealTimeStatus;
                        this.channelAAbsorbance.TruncatedText = lamp;
                    }
                    else
                    {
                        this.channelAAbsorbance.ConsoleFontStyle = FontStyleType.RealTimeData;
                        this.channelAAbsorbance.Text = channelA["Absorbance"].InnerText;
                    }


                        // The wavelength is updated in every lamp state.
                        this.waveBoxA.Text = channelA["Wavelength"].InnerText;

                    
                    // Update channel B
                    bDualMode = root["DataMode"].InnerText == Resources.GetICSEnumeration("tDataStatus", "DataDual_4");

                    // Outside dual mode the channel B boxes are not updated, but
                    // SetChannelBVisibility hides them, so their old values never show.
                    if ( bDualMode )
                    {
                        XmlNode channelB = root["ChannelB"];

                        if (!bShowStatus)
                        {
                            this.channelBAbsorbance.ConsoleFontStyle = FontStyleType.RealTimeStatus;
                            this.channelBAbsorbance.TruncatedText = lamp;
                        }
                        else
                        {
                            this.channelBAbsorbance.ConsoleFontStyle = FontStyleType.RealTimeData;
                            this.channelBAbsorbance.Text = channelB["Absorbance"].InnerText;
                        }               

                        this.waveBoxB.Text = channelB["Wavelength"].InnerText;
                    }


                    // Called even outside dual mode, so the channel B fields are hidden every time
                    // dual mode is off.
                    SetChannelBVisibility(bDualMode, !bShutterClosed, bHideAllFields);

                    // Set lamp button
                    SetLampControl(bLampOn, bLampAvailable, bLampOnOff);

                    // Set LED
                    statusLed.Mode = statusLEDResource.StringToMode(ledMode);

                    // Set Status text
                    if (state == statusSystemStateError)
                        stateText.ConsoleFontStyle = FontStyleType.RealTimeStatusError;

                    else
                        stateText.ConsoleFontStyle = FontStyleType.RealTimeStatus;

                    // For an error state with alarm text, the text is shown along with the help
                    // icon. With empty text the generic TUV error is shown and the icon is hidden.
                    if ( state == statusSystemStateError )
                    {
                        XmlNode ledAlarm = root["LedAlarm"];

                        if (ledAlarm["Text"].InnerText != "")
                        {
                            this.stateText.TruncatedText = ledAlarm["Text"].InnerText;
                            //  ddts  19620  alarms screen shouldn't show for 140 driver, so suppress the alarmID
                            this.alarmID = TUVGlobals.Compat(iRemoteTUV.Name).IsServer140 ? -1 : Convert.ToInt16(ledAlarm["ID"].InnerText);
                            this.alarmHelp.Visible = true;
                        }
                        else
                        {
                            this.stateText.TruncatedText = statusTUVError; // instrument is in the error state, but alarms haven't updated yet
                            this.alarmHelp.Visible = false;
                        }
                    }
                    else if ( state == statusSystemStateGettingReady )
                    {
                        // Example: state "Getting Ready", delimiter ": " and function text
                        // "Equilibrating" show "Getting Ready: Equilibrating".
                        stateText.TruncatedText = state + stateDelimiter + funcTextID;
                        this.alarmHelp.Visible = false;
                    }
                    else if ( state == statusSystemStateRunning )
                    {
                        // For the chromatogram function, the function text is added only while the
                        // MbfCountdown value parses as a number above zero. Example: "12.5" shows
                        // state plus text, while "0" or text that doesn't parse shows the state
                        // alone.
                        if (function == function1001)
                        {
                            //check for counting down mbf method
                            string mbfCountdownString = root["MbfCountdown"].InnerText;

                            double mbfCountdown;
                            if ( Double.TryParse( mbfCountdownString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out mbfCountdown )
                                && mbfCountdown > 0 )
                            {
                                stateText.TruncatedText = state + stateDelimiter + funcTextID;
                            }
                            else
                            {
                                stateText.TruncatedText = state;
                            }
                        }
                        else if (function == functionDiagnostics)
                        {
                            // Diagnostics show only the function text, without the state.
                            stateText.TruncatedText = funcTextID;
                        }
                        else
                        {
                            // Any other running function shows the function name and its text, not
                            // the state.
                            stateText.TruncatedText = function + stateDelimiter + funcTextID;
                        }
                        this.alarmHelp.Visible = false;
                    }
                    else if ( state == statusSystemStateInitializing )
                    {
                        // While initializing and while idle, only the function text is shown.
                        stateText.TruncatedText = funcTextID;
                        this.alarmHelp.Visible = false;
                    }
                    else if (state == statusSystemStateIdle)
                    {
                        stateText.TruncatedText = funcTextID;
                        this.alarmHelp.Visible = false;
                    }
                    else
                    {
                        // A state with no branch of its own is shown as the raw state text.
                        stateText.TruncatedText = state;
                        this.alarmHelp.Visible = false;
                    }
                }
                // the instrument polling thread either has no instrument object or returned null, disable controls                
                else
                {
                    // No status or no connection: the LED shows error and the panel goes offline.
                    // The lamp button and the value fields keep their last settings.
                    statusLed.Mode = LED.Mode.Error;
                    this.isOffline = true;
                    stateText.TruncatedText = statusNotConnected;
                }

                // With the alarm icon showing, the state text goes back to its design position.
                // Without the icon, it moves left by stateTextShiftX and widens by the same
                // amount.
                if ( alarmHelp.Visible )
                {
                    this.stateText.Location = new System.Drawing.Point(this.origStateTextLocation.X, this.origStateTextLocation.Y);
                    this.stateText.Size = new System.Drawing.Size(this.origStateTextSize.Width, this.origStateTextSize.Height);
                }
                else
                {
                    this.stateText.Location = new System.Drawing.Point(this.origAlarmHelpLocation.X, this.origStateTextLocation.Y);
                    this.stateText.Size = new System.Drawing.Size(this.origStateTextSize.Width + this.stateTextShiftX, this.origStateTextSize.Height);
                }

                // Passing true repaints the child controls as well as the panel.
                this.Invalidate(true);
                
                // Set the necessary UI components to update their offline and exclusive states                
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl is IConsoleControl)
                    {
                        IConsoleControl consoleControl = (IConsoleControl)ctrl;
                        consoleControl.Offline = isOffline;
                        consoleControl.Exclusive = Exclusive;
                    }
                }                
            }
            catch (Exception exception)
            {
                TraceLog.WriteException(exception);
            }
        }

        /// <summary>
        /// Creates every child control, applies the layout and text stored under each control's
        /// name in the resource manager, wires the events and adds the children to Controls.
        /// Right-clicks on the panel, most labels, the LED and the lamp button all go to
        /// consoleLabel1_MouseUp. The wavelength boxes and the alarm icon use Click handlers
        /// instead, and the shutter labels and label2 have no mouse handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(A10UVControlPanel));
            this.label13 = new Talrelor.ACQUITY.ConsoleLabel();
            this.label10 = new Talrelor.ACQUITY.ConsoleLabel();
            this.channelBAbsorbance = new Talrelor.ACQUITY.ConsoleLabel();
            this.consoleLabel3 = new Talrelor.ACQUITY.ConsoleLabel();
            this.channelAAULabel = new Talrelor.ACQUITY.ConsoleLabel();
            this.channelAAbsorbance = new Talrelor.ACQUITY.ConsoleLabel();
            this.waveBoxA = new Talrelor.ACQUITY.ConsoleLabel();
            this.waveBoxB = new Talrelor.ACQUITY.ConsoleLabel();
            this.channelBAULabel = new Talrelor.ACQUITY.ConsoleLabel();
            this.label27 = new Talrelor.ACQUITY.ConsoleLabel();
            this.consoleLabel1 = new Talrelor.ACQUITY.ConsoleLabel();
            this.statusLed = new Talrelor.ACQUITY.ConsoleStatusLED();
            this.stateText = new Talrelor.ACQUITY.ConsoleLabel();
            this.lampImageList = new System.Windows.Forms.ImageList(this.components);
            this.lampButton = new Crownwood.DotNetMagic.Controls.ButtonWithStyle();
            this.label2 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.shutterLabel = new Talrelor.ACQUITY.ConsoleLabel();
            this.shutterPosition = new Talrelor.ACQUITY.ConsoleLabel();
            this.alarmHelp = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.label13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBAbsorbance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelAAULabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelAAbsorbance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveBoxA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveBoxB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBAULabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shutterLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shutterPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alarmHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label13.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.label13.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BasicData;
            this.label13.DecimalPlaces = -1;
            this.label13.Exclusive = false;
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.label13.Name = "label13";
            this.label13.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.label13.Offline = false;
            this.label13.WordWrap = false;
            this.label13.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label10.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.label10.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BasicData;
            this.label10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label10.DecimalPlaces = -1;
            this.label10.Exclusive = false;
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.label10.Name = "label10";
            this.label10.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.label10.Offline = false;
            this.label10.WordWrap = false;
            this.label10.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // channelBAbsorbance
            // 
            this.channelBAbsorbance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.channelBAbsorbance.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.channelBAbsorbance.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.HS2RealTimeData;
            this.channelBAbsorbance.DecimalPlaces = -1;
            this.channelBAbsorbance.Exclusive = false;
            resources.ApplyResources(this.channelBAbsorbance, "channelBAbsorbance");
            this.channelBAbsorbance.ForeColor = System.Drawing.Color.Silver;
            this.channelBAbsorbance.Name = "channelBAbsorbance";
            this.channelBAbsorbance.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.channelBAbsorbance.Offline = false;
            this.channelBAbsorbance.WordWrap = false;
            this.channelBAbsorbance.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // consoleLabel3
            // 
            this.consoleLabel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.consoleLabel3.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.consoleLabel3.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BasicData;
            this.consoleLabel3.DecimalPlaces = -1;
            this.consoleLabel3.Exclusive = false;
            resources.ApplyResources(this.consoleLabel3, "consoleLabel3");
            this.consoleLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.consoleLabel3.Name = "consoleLabel3";
            this.consoleLabel3.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.consoleLabel3.Offline = false;
            this.consoleLabel3.WordWrap = false;
            this.consoleLabel3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // channelAAULabel
            // 
            this.channelAAULabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.channelAAULabel.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.channelAAULabel.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BasicData;
            this.channelAAULabel.DecimalPlaces = -1;
            this.channelAAULabel.Exclusive = false;
            resources.ApplyResources(this.channelAAULabel, "channelAAULabel");
            this.channelAAULabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.channelAAULabel.Name = "channelAAULabel";
            this.channelAAULabel.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.channelAAULabel.Offline = false;
            this.channelAAULabel.WordWrap = false;
            this.channelAAULabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // channelAAbsorbance
            // 
            this.channelAAbsorbance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.channelAAbsorbance.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.channelAAbsorbance.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.HS2RealTimeData;
            this.channelAAbsorbance.DecimalPlaces = -1;
            this.channelAAbsorbance.Exclusive = false;
            resources.ApplyResources(this.channelAAbsorbance, "channelAAbsorbance");
            this.channelAAbsorbance.ForeColor = System.Drawing.Color.Silver;
            this.channelAAbsorbance.Name = "channelAAbsorbance";
            this.channelAAbsorbance.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.channelAAbsorbance.Offline = false;
            this.channelAAbsorbance.WordWrap = false;
            this.channelAAbsorbance.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // waveBoxA
            // 
            this.waveBoxA.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.waveBoxA.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.waveBoxA.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.RealTimeData3;
            this.waveBoxA.Cursor = System.Windows.Forms.Cursors.Hand;
            this.waveBoxA.DecimalPlaces = -1;
            this.waveBoxA.Exclusive = false;
            resources.ApplyResources(this.waveBoxA, "waveBoxA");
            this.waveBoxA.ForeColor = System.Drawing.Color.Blue;
            this.waveBoxA.Name = "waveBoxA";
            this.waveBoxA.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.waveBoxA.Offline = false;
            this.waveBoxA.WordWrap = false;
            this.waveBoxA.Click += new System.EventHandler(this.waveBoxA_Click);
            // 
            // waveBoxB
            // 
            this.waveBoxB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.waveBoxB.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.waveBoxB.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.RealTimeData3;
            this.waveBoxB.Cursor = System.Windows.Forms.Cursors.Hand;
            this.waveBoxB.DecimalPlaces = -1;
            this.waveBoxB.Exclusive = false;
            resources.ApplyResources(this.waveBoxB, "waveBoxB");
            this.waveBoxB.ForeColor = System.Drawing.Color.Blue;
            this.waveBoxB.Name = "waveBoxB";
            this.waveBoxB.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.waveBoxB.Offline = false;
            this.waveBoxB.WordWrap = false;
            this.waveBoxB.Click += new System.EventHandler(this.waveBoxB_Click);
            // 
            // channelBAULabel
            // 
            this.channelBAULabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.channelBAULabel.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.channelBAULabel.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BasicData;
            this.channelBAULabel.DecimalPlaces = -1;
            this.channelBAULabel.Exclusive = false;
            resources.ApplyResources(this.channelBAULabel, "channelBAULabel");
            this.channelBAULabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.channelBAULabel.Name = "channelBAULabel";
            this.channelBAULabel.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.channelBAULabel.Offline = false;
            this.channelBAULabel.WordWrap = false;
            this.channelBAULabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // label27
            // 
            this.label27.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label27.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.label27.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BasicData;
            this.label27.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label27.DecimalPlaces = -1;
            this.label27.Exclusive = false;
            resources.ApplyResources(this.label27, "label27");
            this.label27.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.label27.Name = "label27";
            this.label27.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.label27.Offline = false;
            this.label27.WordWrap = false;
            this.label27.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // consoleLabel1
            // 
            this.consoleLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.consoleLabel1.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.consoleLabel1.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BasicData;
            this.consoleLabel1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.consoleLabel1.DecimalPlaces = -1;
            this.consoleLabel1.Exclusive = false;
            resources.ApplyResources(this.consoleLabel1, "consoleLabel1");
            this.consoleLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.consoleLabel1.Name = "consoleLabel1";
            this.consoleLabel1.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.consoleLabel1.Offline = false;
            this.consoleLabel1.WordWrap = false;
            this.consoleLabel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // statusLed
            // 
            resources.ApplyResources(this.statusLed, "statusLed");
            this.statusLed.Mode = Talrelor.ACQUITY.LED.Mode.Off;
            this.statusLed.Name = "statusLed";
            this.statusLed.TabStop = false;
            this.statusLed.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // stateText
            // 
            this.stateText.AutoEllipsis = true;
            this.stateText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.stateText.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.stateText.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.RealTimeStatus;
            this.stateText.DecimalPlaces = -1;
            this.stateText.Exclusive = false;
            resources.ApplyResources(this.stateText, "stateText");
            this.stateText.ForeColor = System.Drawing.Color.Navy;
            this.stateText.Name = "stateText";
            this.stateText.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.stateText.Offline = false;
            this.stateText.WordWrap = false;
            this.stateText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // lampImageList
            // 
            this.lampImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("lampImageList.ImageStream")));
            this.lampImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.lampImageList.Images.SetKeyName(0, "");
            this.lampImageList.Images.SetKeyName(1, "");
            this.lampImageList.Images.SetKeyName(2, "");
            // 
            // lampButton
            // 
            this.lampButton.Image = ((System.Drawing.Image)(resources.GetObject("lampButton.Image")));
            resources.ApplyResources(this.lampButton, "lampButton");
            this.lampButton.Name = "lampButton";
            this.toolTip1.SetToolTip(this.lampButton, resources.GetString("lampButton.ToolTip"));
            this.lampButton.Click += new System.EventHandler(this.lampButton_Click);
            this.lampButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Name = "label2";
            // 
            // shutterLabel
            // 
            this.shutterLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.shutterLabel.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.shutterLabel.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BasicData;
            this.shutterLabel.DecimalPlaces = -1;
            this.shutterLabel.Exclusive = false;
            resources.ApplyResources(this.shutterLabel, "shutterLabel");
            this.shutterLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.shutterLabel.Name = "shutterLabel";
            this.shutterLabel.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.shutterLabel.Offline = false;
            this.shutterLabel.WordWrap = false;
            // 
            // shutterPosition
            // 
            this.shutterPosition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.shutterPosition.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Console;
            this.shutterPosition.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.RealTimeStatus;
            this.shutterPosition.DecimalPlaces = -1;
            this.shutterPosition.Exclusive = false;
            resources.ApplyResources(this.shutterPosition, "shutterPosition");
            this.shutterPosition.ForeColor = System.Drawing.Color.Navy;
            this.shutterPosition.Name = "shutterPosition";
            this.shutterPosition.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.F1;
            this.shutterPosition.Offline = false;
            this.shutterPosition.WordWrap = false;
            // 
            // alarmHelp
            // 
            this.alarmHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.alarmHelp, "alarmHelp");
            this.alarmHelp.Name = "alarmHelp";
            this.alarmHelp.TabStop = false;
            this.alarmHelp.Click += new System.EventHandler(this.alarmHelp_Click);
            // 
            // A10UVControlPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.alarmHelp);
            this.Controls.Add(this.shutterPosition);
            this.Controls.Add(this.shutterLabel);
            this.Controls.Add(this.statusLed);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lampButton);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.channelBAbsorbance);
            this.Controls.Add(this.consoleLabel3);
            this.Controls.Add(this.channelAAULabel);
            this.Controls.Add(this.channelAAbsorbance);
            this.Controls.Add(this.waveBoxA);
            this.Controls.Add(this.waveBoxB);
            this.Controls.Add(this.channelBAULabel);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.consoleLabel1);
            this.Controls.Add(this.stateText);
            this.Name = "A10UVControlPanel";
            resources.ApplyResources(this, "$this");
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.label13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBAbsorbance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelAAULabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelAAbsorbance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveBoxA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveBoxB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBAULabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shutterLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shutterPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alarmHelp)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Connects again with the console arguments kept from the last ConnectToServer call.
        /// </summary>
        private bool ReconnectToServer()
        {
            // The result is the same bool that ConnectToServer returns.
            return ConnectToServer(cpConsoleButton1.ConsoleArgs);            
        }

        /// <summary>
        /// Create an connection to the driver server process.
        /// </summary>
        /// <param name="consoleArgs">The console arguments used to create the remote system connection.</param>
        public bool ConnectToServer(string consoleArgs)
        {
            // Stays false when the lock isn't held, when the identity is invalid, or when any
            // remote step throws.
            bool retValue = false;

            // Everything happens under the ControlPanelContext lock; without it the method returns
            // false and updates stay off.
            using ( ControlPanelContext control = new ControlPanelContext() )
            {
                if ( control.IsLocked )
                {
                    // The arguments are saved before anything can fail, so ReconnectToServer can
                    // reuse them.
                    cpConsoleButton1.ConsoleArgs = consoleArgs;
                    Connection remoteConnect = new Connection();
                    try
                    {
                        // The remote system is shared through Globals and created only once. Later
                        // calls reuse it even if they pass different arguments.
                        if (Globals.Remote == null)
                            Globals.Remote = remoteConnect.CreateRemoteSystem(consoleArgs);

                        IRemote remote = (IRemote)Globals.Remote;

                        // determine the system type
                        string xmlConfig = remote.RemoteSystem.SystemConfigXml;

                        // determine whether this is a NP or Standard
                        IInstrumentBase iPump = remote.RemoteSystem.Pump(0);
                        // A pump that answers true to the IsNanoPump command sets the NP system
                        // type before the configuration XML is applied.
                        if ((iPump != null) && (iPump.DoCommand("<IsNanoPump/>")))
                            Globals.systemStyle.Type = AcquitySettings.SystemTypes.NP;

                        // When this check succeeds, the instrument list replaces the system
                        // configuration XML as the source for the system type.
                        if (Globals.MassLynxIsRunning())
                        {
                            xmlConfig = remote.RemoteSystem.InstrumentList;
                        }

                        Globals.systemStyle.SetType( xmlConfig );        

                        // The interface is chosen by the identity's instrument type. The direct
                        // cast throws when the result is not a TUV interface, and that lands in
                        // the catch below as a false result.
                        iRemoteTUV = validIdentity ? (Talrelor.ACQUITY.Remote.IRemoteTUV)remote.GetControlPanelRemoteInterface(identityInfo.InstrumentType) : null;
                        retValue = (iRemoteTUV != null);

                        TraceLog.Write(TraceLevel.Info, "ConnectToServer : " + retValue.ToString(), "TUV Control Panel");
                    }
                    catch (Exception exception)
                    {
                        TraceLog.WriteException(exception);
                        retValue = false;
                    }

                    // Updates are turned on even after a failure, so the display can show the
                    // not-connected state instead of staying blank.
                    realtimeThread.EnableUpdates = true;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Change the wavelength of channel A
        /// </summary>        
        public bool ShowWaveLengthA()
        {
            // Returns true when the dialog was shown, whether the user confirmed or cancelled.
            // Returns false when there is no connection or an exception occurs.
            bool retValue = false;
            try
            {
                
                ParameterForm form = new ParameterForm(Identity.Info(), "HelpID_SetWavelength");         // SOCP 1784

                // The prompt template is filled with a single character argument.
                form.Prompt = string.Format(Resources.GetString("TUVControlPanel_WavelengthAPrompt"), Convert.ToChar(955));
                form.Units = Resources.GetString("Wavelength_Units");
                form.Text = Resources.GetString("TUVControlPanel_SetWavelengthA");
                // The form limits input to 190–700 in the units from Wavelength_Units.
                form.Minimum = 190;
                form.Maximum = 700;
                


                if (this.iRemoteTUV != null)
                {            
                    // Reads fresh status straight from the instrument instead of using the last
                    // poll, so the dialog opens on the current wavelength.
                    string statusXml = this.iRemoteTUV.TuvStatusXml;
                    XmlDocument xmlSystemState = new XmlDocument();
                    xmlSystemState.XmlResolver = null;

                    xmlSystemState.LoadXml(statusXml);
                    XmlNode root = xmlSystemState.DocumentElement;

                    XmlNode channelA = root["ChannelA"];
                    // SettingInvariant receives the raw invariant-culture text from the status
                    // XML.
                    form.SettingInvariant = channelA["Wavelength"].InnerText;

                    // The wavelength is sent only on OK, through the compatibility wrapper chosen
                    // by the instrument name.
                    if (form.ShowDialog() == DialogResult.OK)
                        TUVGlobals.Compat(iRemoteTUV.Name).SetWavelength(ServerLibEnum.TUVChannel.ChannelA, form.SettingValue);
                   
                    retValue = true;                
                }
            }

            catch (Exception exception)
            {
                TraceLog.WriteException(exception);
                retValue = false;
            }            
            return retValue;      
        }

        /// <summary>
        /// Change the wavelength of channel B
        /// </summary>        
        public bool ShowWaveLengthB()
        {
            // Same flow as ShowWaveLengthA, but it reads the ChannelB element and writes to
            // channel B.
            bool retValue = false;
            try
            {
                
                ParameterForm form = new ParameterForm(Identity.Info(), "HelpID_SetWavelength");          // SOCP 1784

                form.Prompt = string.Format(Resources.GetString("TUVControlPanel_WavelengthBPrompt"), Convert.ToChar(955));
                form.Units = Resources.GetString("Wavelength_Units");
                form.Text = Resources.GetString("TUVControlPanel_SetWavelengthB");
                form.Minimum = 190;
                form.Maximum = 700;
                
                if (this.iRemoteTUV != null)
                {
                    string statusXml = this.iRemoteTUV.TuvStatusXml;
                    XmlDocument xmlSystemState = new XmlDocument();
                    xmlSystemState.XmlResolver = null;

                    xmlSystemState.LoadXml(statusXml);
                    XmlNode root = xmlSystemState.DocumentElement;

                    XmlNode channelB = root["ChannelB"];
                    // If the status has no ChannelB element, this throws, and the method logs it
                    // and returns false.
                    form.SettingInvariant = channelB["Wavelength"].InnerText;

                    if (form.ShowDialog() == DialogResult.OK)
                        TUVGlobals.Compat(iRemoteTUV.Name).SetWavelength(ServerLibEnum.TUVChannel.ChannelB, form.SettingValue);

                    retValue = true;
                }
                
            }             
            catch (Exception exception)
            {
                TraceLog.WriteException(exception);
                retValue = false;
            }            
            return retValue;      
        }

        /// <summary>
        /// Clicking the menu or the lamp button turns the lamp on or off. 
        /// The current states are queried and then any necessary changes are made.
        /// </summary>
        /// <br>Calls SetLamp on instrument</br>
        public bool SetLamp()
        {
            // Returns true once the confirmation has been shown, even when the user answers No.
            bool retValue = false;

            try
            {
                if (iRemoteTUV != null)
                {
                    // Reads the lamp state fresh instead of using bLampOn, so the toggle works
                    // from the instrument's current state.
                    string xmlStr = iRemoteTUV.TuvStatusXml;
                    XmlDocument xmlSystemState = new XmlDocument();
                    xmlSystemState.XmlResolver = null;
                    xmlSystemState.LoadXml(xmlStr);

                    XmlNode root = xmlSystemState.DocumentElement;

                    // Query TUV state
                    string lamp = root["Lamp"].InnerText;
                    // Only LampOn counts as on. Off, lighting, warmup and error are all treated as
                    // off, so confirming asks to turn the lamp on.
                    bool on = (lamp == Resources.GetICSEnumeration("tLampState", "LampOn_3"));
                    
                    // Use requested state
                    if (AcquityMessageBox.Show(String.Format(Resources.GetString("TUVControlPanel_SetLampCaption"), (on) ? Resources.GetString("TUVControlPanel_SetLampOn") : Resources.GetString("TUVControlPanel_SetLampOff")),
                                                             Resources.GetString("TUVControlPanel_SetLampPrompt"),
                                                             MessageBoxButtons.YesNo, AcquityMessageBox.MessageType.Confirm, Identity.Info(), "HelpID_SetLamp") == DialogResult.Yes)       // SOCP 1784
                    {
                        // Sends the opposite of the state read above, and only after the user
                        // answers Yes.
                        iRemoteTUV.SetLamp(!on);
                    }
                    retValue = true;
                }
            }

            catch (Exception exception)
            {
                TraceLog.WriteException(exception);
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// Resets the instrument by powering the lamp off, resetting the calibration, and restarting.
        /// </summary>
        /// <br>Calls ResetTuv method on instrument</br>
        public bool ResetInstrument()
        {
            // True only when the reset call returned without throwing; false with no connection.
            bool retValue = false;
            try
            {
                if (iRemoteTUV != null)
                {
                    // Sent straight away, without the confirmation that SetLamp asks for.
                    iRemoteTUV.ResetTuv();

                    retValue = true;
                }
            }
            catch (Exception exception)
            {
                TraceLog.WriteException(exception);
                retValue = false;
            }            
            return retValue;      
        }

        /// <summary>
        ///The typical use to this function would be to autocalibrate the instrument without 
        ///the need to pipe out the output to an instrument that the instrument is attached to.
        ///It can also be used to zero out an offset if a new offset needs to be obtained
        ///Finally it can used to update the data pane to zero if there are negative offsets
        ///which exist when there is no compound running in the LC flow.  
        /// </summary>
        /// <br>Calls Autozero method on instrument</br>
        public bool Autozero()
        {
            // True only when the autozero call returned without throwing; false with no
            // connection.
            bool retValue = false;

            try
            {
                if (iRemoteTUV != null)
                {
                    iRemoteTUV.Autozero();
                    retValue = true;
                }
            }

            catch (Exception exception)
            {
                TraceLog.WriteException(exception);
                retValue = false;
            }

            return retValue;          
        }

        private void resetMenu_Click(object sender, System.EventArgs e)
        {
            // The bool result is ignored; failures are already logged by ResetInstrument.
            ResetInstrument();
        }

        private void autozeroMenu_Click(object sender, System.EventArgs e)
        {
            // The bool result is ignored; the menu's Update handler has already disabled the item
            // while the instrument is unavailable.
            Autozero();
        }

        /// <summary>
        /// hideAllFields overrides every other input; the wavelength fields ignore the shutter.
        /// </summary>
        private void SetChannelAVisibility(bool shutterOpen, bool hideAllFields)
        {
            // label10 follows only hideAllFields, like the wavelength box.
            this.label10.Visible = !hideAllFields;
            // The absorbance and AU fields need the shutter open, the AU field the lamp on too. The
            // wavelength and its labels stay visible with the shutter closed.
            this.channelAAbsorbance.Visible = hideAllFields ? false : shutterOpen;
            this.channelAAULabel.Visible = hideAllFields ? false : this.bLampOn && shutterOpen;
            // The wavelength box and its label stay visible unless everything is hidden.
            this.waveBoxA.Visible = !hideAllFields;
            this.consoleLabel3.Visible = !hideAllFields;
        }

        /// <summary>
        /// Every field needs dual mode. Example: dual on with the shutter closed shows label27,
        /// waveBoxB and label13, but hides the absorbance and AU fields.
        /// </summary>
        private void SetChannelBVisibility(bool dual, bool shutterOpen, bool hideAllFields)
        {
            this.label27.Visible = hideAllFields ? false : dual;
            this.channelBAbsorbance.Visible = dual && (hideAllFields ? false : shutterOpen);
            // The AU label also needs the lamp on, read from bLampOn as set by the latest status.
            this.channelBAULabel.Visible = dual && (!hideAllFields && this.bLampOn) && shutterOpen;
            this.waveBoxB.Visible = hideAllFields ? false : dual;
            this.label13.Visible = hideAllFields ? false : dual;
        }

        /// <summary>
        /// The third argument is true only for lamp off or lamp on. Any other state disables the
        /// button and shows the error image, whatever the availability.
        /// </summary>
        private void SetLampControl(bool isLampOn, bool isLampAvailable, bool isLampInGoodStableState)
        {
            if (!isLampInGoodStableState)
            {
                this.lampButton.Enabled = false;
                this.lampButton.Image = this.lampError;
            }
            else
            {
                this.lampButton.Enabled = isLampAvailable;
                // In a stable state the button reflects availability, and its image shows on or
                // off.
                this.lampButton.Image = isLampOn ? this.lampOn : this.lampOff;
            }
        }

        private void consoleLabel1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only the right button opens the shared popup; other buttons are ignored.
            if(e.Button == MouseButtons.Right)
            {
                popup.TrackPopup(this.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
            }
        }

        private void waveBoxA_Click(object sender, System.EventArgs e)
        {
            // The bool result is ignored; errors are logged inside ShowWaveLengthA.
            ShowWaveLengthA();
        }

        private void waveBoxB_Click(object sender, System.EventArgs e)
        {
            ShowWaveLengthB();
        }

        /// <summary>
        /// Asks for confirmation and toggles the lamp; the button is only enabled when
        /// SetLampControl allows it.
        /// </summary>
        private void lampButton_Click(object sender, System.EventArgs e)
        {
            SetLamp();
        }

        private void MenuItemOnlineOffline(object sender, System.EventArgs e)
        {
            // Enables the Autozero item only while the instrument reports itself available, and
            // disables it while there is no connection.
            if (this.iRemoteTUV != null)
                ((MenuCommand)sender).Enabled = this.iRemoteTUV.IsAvailable;

            else
                ((MenuCommand)sender).Enabled = false;
        }

        private void MenuItemNotExclusive(object sender, System.EventArgs e)
        {
            // Enables the Reset item only while the instrument is not exclusive, and disables it
            // while there is no connection.
            if (this.iRemoteTUV != null)
                ((MenuCommand)sender).Enabled = !this.iRemoteTUV.IsExclusive;

            else
                ((MenuCommand)sender).Enabled = false;
        }

        private void helpMenu_Click(object sender, System.EventArgs e)
        {
            // Points the help context at the control panel page, then opens it.
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_ControlPanel");
            F1HelpFilter.ShowContextHelp();    
        }

        private void alarmHelp_Click(object sender, System.EventArgs e)
        {
            // -1 is what the display handler stores for an unknown alarm or a 140-compatible
            // server.
            if (this.alarmID == -1)  // unrecognized alarm -- don't show the help
                return;

            // The help context is switched to the alarm's page before it is shown.
            F1HelpFilter.SetDriverAlarmHelp(Identity.Info(), this.alarmID);

            // The help opens while the alarm-specific context is still active.
            F1HelpFilter.ShowContextHelp();

            // now set it back to top page
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_Alarms");
        }
    }
}
