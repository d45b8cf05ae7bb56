/*
 * Hosts a COM-visible WinForms control panel for one sample-manager instrument: it shows column
 * and sample temperatures, set points, run state and an LED, and gives a right-click menu of
 * instrument commands. ConnectToServer creates the remote system, fixes brand and style, gets the
 * IRemoteSM interface and turns on RealtimeThread updates. The thread raises one handler that
 * reads the status XML string and another that parses it into labels, LED mode, alarm help and the
 * Offline/Exclusive flags of every console child control. Menu items and clickable set-point
 * labels open dialogs whose values are sent back through iRemoteSM. Menu enabling and dialog
 * results rely on that same cached interface.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.Globalization;
using System.Runtime.InteropServices;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;
using Crownwood.DotNetMagic.Menus;
using Microsoft.Samples;

namespace Talrelor.ACQUITY
{
    //set GUID and ClassInterface attribute for COM interop
    //generate GUID by running:
    //     guidgen /s /n FTNControlPanel /f ..\..\..\GuidName.sdc
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [GuidAttribute("D814D01E-AF4B-48C3-98D5-B1BE7C2CC8F1")]
    public class A30SMControlPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Made after InitializeComponent in the constructor. Its ConsoleArgs property keeps the
        /// arguments of the last ConnectToServer call.
        /// </summary>
        private CPConsoleButton cpConsoleButton1 = null;
        private Label label2;
        private ToolTip toolTip1;
        private Microsoft.Samples.LocalizationFilter localizationFilter1;
        private System.ComponentModel.IContainer components;
        private ConsoleLabel label14;
        private ConsoleLabel label16;
        private ConsoleLabel label23;
        private ConsoleLabel columnBox;
        private ConsoleLabel columnTempBox;
        private ConsoleLabel sampleBox;
        private ConsoleLabel sampleTempBox;
        private ConsoleLabel label37;
        /// <summary>
        /// The LED shown on the panel. The constructor clips its Region to a mask shape, and each
        /// status update sets its Mode.
        /// </summary>
        internal ConsoleStatusLED statusLed;
        private ConsoleLabel consoleLabel1;
        private PictureBox alarmHelp;
        private ConsoleLabel stateText;
        /// <summary>
        /// Positions of stateText and alarmHelp as laid out by the designer resources. The display
        /// handler uses them to move stateText into the icon's place when the icon is hidden.
        /// </summary>
        private Point origStateTextLocation;
        private Point origAlarmHelpLocation;

        private String configID;
        /// <summary>
        /// Remote instrument interface used by every command and status read. It is null until
        /// SetConfig or ConnectToServer finds a device, and most members check for null before
        /// using it.
        /// </summary>
        private IRemoteSM iRemoteSM = null;
        /// <summary>
        /// Copied from the IsExclusive element of the status XML, and only while the instrument is
        /// online, so it keeps its last value when offline. It is pushed to every IConsoleControl
        /// child after each update.
        /// </summary>
        private bool Exclusive = false;
        /// <summary>
        /// Set from iRemoteSM.IsOnLine on each status update, or forced true when there is no
        /// interface or no status, then copied to child controls.
        /// </summary>
        private bool isOffline = false;
        private bool useLongName = false;
        private bool roundedCorners = false;
        private PopupMenu popup = null;
        /// <summary>
        /// Supplies the instrument type used as the device key when configID is null.
        /// </summary>
        private IdentityInfo identityInfo = Identity.Info();
        private RealtimeThread realtimeThread = null;
        /// <summary>
        /// Type value of the alarm shown in the error state. -1 means no alarm has been captured
        /// yet, and alarmHelp_Click then does nothing.
        /// </summary>
        private int alarmID = -1;
        /// <summary>
        /// Separate LED instance that is never shown. It supplies the mask bitmap and turns
        /// LedState text into LED modes.
        /// </summary>
        private ConsoleStatusLED statusLEDResource;
        private Bitmap maskBmp;
        private Region maskLEDRegion;

        /// <summary>
        /// Run by COM registration, which passes the control type to ComHelper's scripting
        /// registration. UnregisterFunction undoes it when the type is unregistered.
        /// </summary>
        [ComRegisterFunction()]
        public static void RegisterFunction(Type t)
        {
            ComHelper.RegisterSafeForScripting(t);
        }

        [ComUnregisterFunction()]
        public static void UnregisterFunction(Type t)
        {
            ComHelper.UnregisterSafeForScripting(t);
        }

        /// <summary>
        /// Any exception in this body is logged and swallowed, so a failed setup still yields an
        /// instance. Fields assigned after the failing step, such as realtimeThread or popup, may
        /// then stay null.
        /// </summary>
        public A30SMControlPanel()
        {
            //Wrap this in a try catch, because the control panel instantiation
            //can fail if Lynx is running. EA sometimes gets into a bad state on the 
            //Injector Control Panel dialog if Lynx loads the control panel first,
            //and then when EA tries to open ICP it gets into an unstable state.  
            //This can be a problem if the system was powered up while Lynx session
            //is loading. Limit some of the stuff done during instantiation to help
            //stabilize it.
            try
            {
                // Double buffering together with painting in WM_PAINT alone keeps the frequent
                // status repaints from flickering.
                this.SetStyle(ControlStyles.UserPaint |
                                  ControlStyles.AllPaintingInWmPaint |
                                  ControlStyles.DoubleBuffer, true);
                statusLEDResource = new ConsoleStatusLED();
                // if required, load ACQUITY assemblies
                Utilities.DemandLoad();

                // This initializes the Resources instance.
                Resources.Initialize(this.GetType().Assembly);

                AcquityResources.SetCulture();

                //
                // Required for Windows Form Designer support
                //
                this.InitializeComponent();
                // The second argument and the check at the menu below both depend on whether this
                // runs inside the standalone console. Only outside it does the menu get a
                // launch-console entry.
                cpConsoleButton1 = new CPConsoleButton(this, !CPConsoleButton.IsStandaloneConsole);
                cpConsoleButton1.Location = new System.Drawing.Point(206, 77);

                // Setup Styles
                ConsoleStyles.GetColor(BackgroundStyleType.ControlPanel);
                // Styles the panel itself and then each ConsoleLabel child with the control-panel
                // background. Other child types keep their designer colours.
                ConsoleStyles.ChangeBackground(this, BackgroundStyleType.ControlPanel);

                foreach (Control control in this.Controls)
                {
                    if (control is ConsoleLabel)
                        ConsoleStyles.ChangeBackground(control, BackgroundStyleType.ControlPanel);
                }

                // Create popup menu for the injector
                this.popup = new PopupMenu();
                // Prime and wash are added first and reset and help last. The launch-console entry
                // is put between them only when not standalone.
                MenuCommand primeMenu = new MenuCommand(Resources.GetString("FTN_MenuPrime"), new EventHandler(primeSMMenu_Click));
                MenuCommand washMenu = new MenuCommand(Resources.GetString("SM_WashNeedle"), new EventHandler(washNeedleMenu_Click));
                popup.MenuCommands.AddRange(new MenuCommand[]{
                    primeMenu,
                    washMenu,
                    new MenuCommand("-")
                });

                if (!CPConsoleButton.IsStandaloneConsole)
                    popup.MenuCommands.Add(new MenuCommand(Resources.GetString("Launch_ACQUITY_UPLC_Console"),
                        new EventHandler(cpConsoleButton1.LaunchConsoleMenuEvent)));

                MenuCommand resetMenu = new MenuCommand(Resources.GetString("SM_ResetSM"), new EventHandler(resetMenu_Click));
                popup.MenuCommands.AddRange(new MenuCommand[]{
                    resetMenu,
                    new MenuCommand(Resources.GetString("SMControlPanel_Help"), new EventHandler(helpMenu_Click))
                });

                // Update handlers set each item's Enabled flag from live state. Prime and wash
                // need IsAvailable, and reset needs the instrument not to be exclusive. With no
                // interface all three are disabled.
                primeMenu.Update += new EventHandler(MenuItemOnlineOffline);
                washMenu.Update += new EventHandler(MenuItemOnlineOffline);
                resetMenu.Update += new EventHandler(MenuItemNotExclusive);

                // Load the ACQUITY SM mask which is used to create the LED mask.
                maskBmp = statusLEDResource.LEDBitmap(LED.Mode.Mask);
                // Builds a Region from the mask bitmap keyed on black and assigns it to statusLed,
                // so the LED is clipped to the mask's shape instead of its rectangle.
                maskLEDRegion = ConsoleStyles.GetRegion(maskBmp, Color.Black, true);
                ((System.Windows.Forms.Control)this.statusLed).Region = maskLEDRegion;

                // Captured after InitializeComponent has applied the resource layout, so these are
                // the localized positions rather than defaults.
                origStateTextLocation = new Point(this.stateText.Location.X, this.stateText.Location.Y);
                origAlarmHelpLocation = new Point(this.alarmHelp.Location.X, this.alarmHelp.Location.Y);
                

                TraceLog.Initialize("AcquityConsoleLog.txt", true);
                // The thread is created with updates left off. ConnectToServer turns them on, and
                // Dispose turns them off.
                this.realtimeThread = new RealtimeThread(this);
                // RealTimeThreadEvent supplies a status object and DisplayStatusDataEvent receives
                // one. The first handler here returns the status XML string that the second casts
                // back and parses.
                this.realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(realtimeThread_DisplayStatusDataEvent);
                this.realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler(realtimeThread_RealTimeThreadEvent);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
            }
        }

        /// <summary>
        /// Chains to the default constructor first, so configID is set only after all setup has
        /// run. It then replaces the instrument type as the key used to look up the remote
        /// interface.
        /// </summary>
        public A30SMControlPanel(String id)
            : this()
        {
            this.configID = id;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Stops updates and detaches both handlers before the components are disposed, so no
            // status callback reaches the controls as they are torn down. A null thread from a
            // failed constructor also lands in this catch.
            try
            {
                this.realtimeThread.EnableUpdates = false;
                this.realtimeThread.DisplayStatusDataEvent -= new RealtimeThread.DisplayStatusDataHandler(realtimeThread_DisplayStatusDataEvent);
                this.realtimeThread.RealTimeThreadEvent -= new RealtimeThread.RealTimeThreadHandler(realtimeThread_RealTimeThreadEvent);
            }
            catch (Exception)
            {
                // Could be an empty ThreadGroup exception    
            }

            // Only the designer container is disposed here. The mask bitmap and region fields are
            // not released by this method.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(A30SMControlPanel));
            this.label14 = new Talrelor.ACQUITY.ConsoleLabel();
            this.label16 = new Talrelor.ACQUITY.ConsoleLabel();
            this.label23 = new Talrelor.ACQUITY.ConsoleLabel();
            this.columnBox = new Talrelor.ACQUITY.ConsoleLabel();
            this.columnTempBox = new Talrelor.ACQUITY.ConsoleLabel();
            this.sampleBox = new Talrelor.ACQUITY.ConsoleLabel();
            this.sampleTempBox = new Talrelor.ACQUITY.ConsoleLabel();
            this.label37 = new Talrelor.ACQUITY.ConsoleLabel();
            this.statusLed = new Talrelor.ACQUITY.ConsoleStatusLED();
            this.consoleLabel1 = new Talrelor.ACQUITY.ConsoleLabel();
            this.stateText = new Talrelor.ACQUITY.ConsoleLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.localizationFilter1 = new Microsoft.Samples.LocalizationFilter();
            this.alarmHelp = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.label14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnTempBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleTempBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alarmHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label14.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChildControl;
            this.label14.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Label;
            this.label14.DecimalPlaces = -1;
            this.label14.Exclusive = false;
            this.label14.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.label14.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            this.label14.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.label14.Offline = false;
            this.label14.TabIndex = 127;
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label14.WordWrap = false;
            this.label14.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SM_MouseUp);
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label16.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChildControl;
            this.label16.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Label;
            this.label16.DecimalPlaces = -1;
            this.label16.Exclusive = false;
            this.label16.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.label16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            this.label16.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.label16.Offline = false;
            this.label16.TabIndex = 126;
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label16.WordWrap = false;
            this.label16.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SM_MouseUp);
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label23.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChildControl;
            this.label23.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Label;
            this.label23.DecimalPlaces = -1;
            this.label23.Exclusive = false;
            this.label23.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.label23.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            this.label23.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.label23.Offline = false;
            this.label23.TabIndex = 121;
            this.label23.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label23.WordWrap = false;
            this.label23.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SM_MouseUp);
            // 
            // columnBox
            // 
            this.columnBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.columnBox.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChildControl;
            this.columnBox.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.ParameterLink;
            this.columnBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.columnBox.DecimalPlaces = -1;
            this.columnBox.Exclusive = false;
            this.columnBox.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.columnBox.ForeColor = System.Drawing.Color.Blue;
            this.columnBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.columnBox, "columnBox");
            this.columnBox.Name = "columnBox";
            this.columnBox.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.columnBox.Offline = false;
            this.columnBox.TabIndex = 123;
            this.columnBox.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.columnBox.WordWrap = false;
            this.columnBox.Click += new System.EventHandler(this.columnTempBox_Click);
            this.columnBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SM_MouseUp);

            // 
            // columnTempBox
            // 
            this.columnTempBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.columnTempBox.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChildControl;
            this.columnTempBox.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Normal;
            this.columnTempBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.columnTempBox.DecimalPlaces = 1;
            this.columnTempBox.Exclusive = false;
            this.columnTempBox.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.columnTempBox.ForeColor = System.Drawing.Color.Navy;
            this.columnTempBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.columnTempBox, "columnTempBox");
            this.columnTempBox.Name = "columnTempBox";
            this.columnTempBox.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.columnTempBox.Offline = false;
            this.columnTempBox.TabIndex = 125;
            this.columnTempBox.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.columnTempBox.WordWrap = false;
            // 
            // sampleBox
            // 
            this.sampleBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.sampleBox.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChildControl;
            this.sampleBox.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.ParameterLink;
            this.sampleBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.sampleBox.DecimalPlaces = -1;
            this.sampleBox.Exclusive = false;
            this.sampleBox.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sampleBox.ForeColor = System.Drawing.Color.Blue;
            this.sampleBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.sampleBox, "sampleBox");
            this.sampleBox.Name = "sampleBox";
            this.sampleBox.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.sampleBox.Offline = false;
            this.sampleBox.TabIndex = 122;
            this.sampleBox.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.sampleBox.WordWrap = false;
            this.sampleBox.Click += new System.EventHandler(this.sampleTempBox_Click);
            this.sampleBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SM_MouseUp);
            // 
            // sampleTempBox
            // 
            this.sampleTempBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.sampleTempBox.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChildControl;
            this.sampleTempBox.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Normal;
            this.sampleTempBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.sampleTempBox.DecimalPlaces = 1;
            this.sampleTempBox.Exclusive = false;
            this.sampleTempBox.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.sampleTempBox.ForeColor = System.Drawing.Color.Navy;
            this.sampleTempBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.sampleTempBox, "sampleTempBox");
            this.sampleTempBox.Name = "sampleTempBox";
            this.sampleTempBox.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.sampleTempBox.Offline = false;
            this.sampleTempBox.TabIndex = 124;
            this.sampleTempBox.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.sampleTempBox.WordWrap = false;
            // 
            // label37
            // 
            this.label37.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label37.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChildControl;
            this.label37.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Label;
            this.label37.DecimalPlaces = -1;
            this.label37.Exclusive = false;
            this.label37.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label37.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.label37.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            this.label37.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.label37.Offline = false;
            this.label37.TabIndex = 120;
            this.label37.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label37.WordWrap = false;
            this.label37.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SM_MouseUp);
            // 
            // statusLed
            // 
            resources.ApplyResources(this.statusLed, "statusLed");
            this.statusLed.Mode = Talrelor.ACQUITY.LED.Mode.Disabled;
            this.statusLed.Name = "statusLed";
            this.statusLed.TabIndex = 130;
            this.statusLed.TabStop = false;
            this.statusLed.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SM_MouseUp);
            // 
            // consoleLabel1
            // 
            this.consoleLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.consoleLabel1.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChildControl;
            this.consoleLabel1.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Label;
            this.consoleLabel1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.consoleLabel1.DecimalPlaces = -1;
            this.consoleLabel1.Exclusive = false;
            this.consoleLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.consoleLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.consoleLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.consoleLabel1, "consoleLabel1");
            this.consoleLabel1.Name = "consoleLabel1";
            this.consoleLabel1.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel1.Offline = false;
            this.consoleLabel1.TabIndex = 128;
            this.consoleLabel1.WordWrap = false;
            this.consoleLabel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SM_MouseUp);
            // 
            // stateText
            // 
            this.stateText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.stateText.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChildControl;
            this.stateText.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.SystemState;
            this.stateText.DecimalPlaces = -1;
            this.stateText.Exclusive = false;
            this.stateText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stateText.ForeColor = System.Drawing.Color.Navy;
            this.stateText.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.stateText, "stateText");
            this.stateText.Name = "stateText";
            this.stateText.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.stateText.Offline = false;
            this.stateText.TabIndex = 172;
            this.stateText.WordWrap = false;
            this.stateText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SM_MouseUp);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 6F);
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.TabIndex = 175;
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // alarmHelp
            // 
            this.alarmHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.alarmHelp.Image = ((System.Drawing.Image)(resources.GetObject("alarmHelp.Image")));
            this.alarmHelp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.alarmHelp, "alarmHelp");
            this.alarmHelp.Name = "alarmHelp";
            this.alarmHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.alarmHelp.TabIndex = 182;
            this.alarmHelp.TabStop = false;
            this.alarmHelp.Visible = false;
            this.alarmHelp.Click += new System.EventHandler(this.alarmHelp_Click);
            // 
            // FTNControlPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.alarmHelp);
            this.Controls.Add(this.statusLed);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.stateText);
            this.Controls.Add(this.consoleLabel1);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.columnBox);
            this.Controls.Add(this.columnTempBox);
            this.Controls.Add(this.sampleBox);
            this.Controls.Add(this.sampleTempBox);
            this.Controls.Add(this.label37);
            this.Name = "FTNControlPanel";
            resources.ApplyResources(this, "$this");
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SM_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.label14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnTempBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleTempBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alarmHelp)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        //
        // Public functions. ----------------------------------------------------------
        //
        public void SetConfig(String id)
        {
            // Looks up the device interface through Globals.Remote, which ConnectToServer assigns,
            // so this needs a prior successful connection. With a null id it falls back to the
            // instrument type from identityInfo.
            this.configID = id;

            // Connect to the server
            bool retval = false;

            IRemoteControlPanelSite rcp = Globals.Remote.GetControlPanelRemoteInterface(this.configID ?? this.identityInfo.InstrumentType);
            // The cast applies to whatever interface the lookup returns, and a null result leaves
            // iRemoteSM null. The traced result is only whether an interface was found.
            this.iRemoteSM = (IRemoteSM)rcp;

            if (this.iRemoteSM != null)
            {
                retval = true;
            }

            TraceLog.Write(TraceLevel.Info, "ConnectToServer : " + retval.ToString(), "SM Control Panel");
        }


        /// <summary>
        /// Setting true copies the remote instrument's Name into consoleLabel1 at once. Setting
        /// false only clears the flag and leaves the label text as it was.
        /// </summary>
        public bool UseLongName
        {
            get
            {
                return this.useLongName;
            }
            set
            {
                this.useLongName = value;
                if (this.useLongName)
                {
                    this.consoleLabel1.Text = this.iRemoteSM.Name;
                }
            }
        }

        /// <summary>
        /// Read by OnLayout on each layout pass, so a change takes effect at the next layout, not
        /// when the property is set.
        /// </summary>
        public bool RoundedCorners
        {
            get
            {
                return this.roundedCorners;
            }
            set
            {
                this.roundedCorners = value;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (RoundedCorners)
                ConsoleStyles.MakeRoundedCorners(this);

            base.OnLayout(levent);
        }

        private bool ReconnectToServer()
        {
            return this.ConnectToServer(this.cpConsoleButton1.ConsoleArgs);
        }

        /// <summary>
        /// Returns true only when the remote system was created and a device interface was found.
        /// Any exception is logged and gives false. Either way real-time updates are then enabled,
        /// so the display handler shows the not-connected state when no interface exists.
        /// </summary>
        public bool ConnectToServer(string consoleArgs)
        {
            bool retval = false;

            // Stored before connecting so the console button keeps the arguments even if the
            // connection then fails.
            cpConsoleButton1.ConsoleArgs = consoleArgs;

            Connection c = new Connection();

            // Ensure the connection to the UPLC server is created.
            try
            {
                IRemote iRemote = c.CreateRemoteSystem(consoleArgs);
                // Kept as the shared remote instance. SetConfig later looks up device interfaces
                // through it.
                Globals.Remote = iRemote;

                //set the style
                string systemConfigXml = iRemote.RemoteSystem.SystemConfigXml;

                // Set the brand here, so we get the correct style.
                Brand.Set("Acquity");

                // The Brand property could be set as either Acquity or nanoAcquity and is being evaluated 
                // within the drivers and the style based on this setting. ISF flows after styles need this
                // hint as well.

                IInstrumentBase pump = iRemote.RemoteSystem.Pump(0);
                // The brand starts as the default and changes only when pump 0 exists and answers
                // true to the IsNanoPump command. This runs before the style type is set below.
                if (pump != null && pump.DoCommand("<IsNanoPump/>"))
                    Brand.Set("nanoAcquity");

                // Request and cache the InstrumentList (needed for SM Writeable Parameters).
                if (Globals.MassLynxIsRunning())
                {
                    // When the Globals running-check passes, the instrument list replaces the
                    // system configuration XML as the input to the style type. Either way the
                    // fetched XML is kept for later use.
                    systemConfigXml = iRemote.RemoteSystem.InstrumentList;
                }

                Globals.systemStyle.SetType(systemConfigXml);

                // The IRemoteControlPanelSite interface only supports devices that implement Sample Temperature. Get the IRemote
                // web interface that supports the specific device.
                // Maybe its time to move the control panel into the drivers :-)
                IRemoteControlPanelSite rcp = iRemote.GetControlPanelRemoteInterface(this.configID ?? this.identityInfo.InstrumentType);
                // The key is configID, or the instrument type when no id was given. A null
                // interface leaves retval false.
                this.iRemoteSM = (IRemoteSM)rcp;

                if (this.iRemoteSM != null)
                {
                    retval = true;
                }

                TraceLog.Write(TraceLevel.Info, "ConnectToServer : " + retval.ToString(), "SM Control Panel");
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
                retval = false;
            }
            realtimeThread.EnableUpdates = true;
            return retval;
        }

        /// <summary>
        /// Returns true after the dialog closes, whether it was accepted or cancelled. False comes
        /// only from an exception, such as a missing or non-FTN interface during the cast.
        /// </summary>
        public bool ShowPrimeSystem()
        {
            bool retval = false;

            try
            {
                FTNPrime primeForm = new FTNPrime();
                // Syringe cycles and wash time from the dialog go to the prime command only when
                // the user confirms with OK.
                if (primeForm.ShowDialog() == DialogResult.OK)
                    ((IRemoteFTN)this.iRemoteSM).PrimeAutosamplerDI(primeForm.SyringeCycles, primeForm.WashTime);

                retval = true;
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Cancelling, or having no interface, still returns true. Only an exception from the
        /// dialog or the remote call returns false.
        /// </summary>
        public bool ShowWashNeedle()
        {
            bool retval = false;

            try
            {
                FTNWashNeedle frm = new FTNWashNeedle();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    if (this.iRemoteSM != null)
                        ((IRemoteFTN)this.iRemoteSM).WashNeedleDI(frm.WashTime);
                }

                retval = true;
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Reports only whether a device interface is present and makes no remote call. The catch
        /// is reached only by an exception thrown inside the try.
        /// </summary>
        public bool ColumnStats()
        {
            bool retval = false;

            try
            {
                if (this.iRemoteSM != null)
                {
                    retval = true;
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// False when not connected or when the remote reset throws, true once ResetAutosampler
        /// returns.
        /// </summary>
        public bool ResetInstrument()
        {
            bool retval = false;

            try
            {
                if (this.iRemoteSM != null)
                {
                    this.iRemoteSM.ResetAutosampler();
                    retval = true;
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// The dialog opens only when the instrument is online and has a column heater, and only
        /// then is true returned. The limits come from the remote heater range, and the current set
        /// point text is the starting value.
        /// </summary>
        public bool ShowSetColumnTemp()
        {
            bool retval = false;
            try
            {
                if (this.iRemoteSM.IsOnLine && this.iRemoteSM.HasColumnHeater)
                {
                    ParameterForm dlg = new ParameterForm(Identity.Info(), "HelpID_SetColumnTemperature");
                    dlg.Prompt = Resources.GetString("SM_ColumnTemperature");
                    dlg.OffIsZero = true;
                    dlg.Units = Resources.GetString("SM_DegreeC");
                    dlg.Minimum = this.iRemoteSM.MinColumnHeaterTemp;
                    dlg.Maximum = this.iRemoteSM.MaxColumnHeaterTemp;
                    dlg.Setting = this.columnBox.Text;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // OffIsZero lets 0 mean off: a zero entry is replaced by the off text
                        // before sending. SetTemperature always takes both set points, so the
                        // sample box's current text is passed to leave the sample setting as it
                        // is.
                        if (dlg.SettingValue == 0f) dlg.Setting = ConsoleTextBox.OffText;
                        this.iRemoteSM.SetTemperature(dlg.Setting, this.sampleBox.Text);
                    }
                    retval = true;
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// Like the column dialog, but it requires sample heater/cooler support from
        /// SMGlobals.Compat for the instrument name, and the range is fixed at 4 to 40.
        /// </summary>
        public bool ShowSetSampleTemp()
        {
            bool retval = false;
            try
            {
                if (this.iRemoteSM.IsOnLine && SMGlobals.Compat(this.iRemoteSM.Name).HasSampleHeaterCooler)
                {
                    ParameterForm dlg = new ParameterForm(Identity.Info(), "HelpID_SetSampleTemperature");
                    dlg.OffIsZero = true;
                    dlg.Prompt = Resources.GetString("SM_SampleTemperature");
                    dlg.Units = Resources.GetString("SM_DegreeC");
                    dlg.Minimum = 4;
                    dlg.Maximum = 40;
                    dlg.Setting = this.sampleBox.Text;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        if (dlg.SettingValue == 0f) dlg.Setting = ConsoleTextBox.OffText;
                        // The column box's current text is passed as the first argument so
                        // changing the sample set point keeps the column set point.
                        this.iRemoteSM.SetTemperature(this.columnBox.Text, dlg.Setting);
                    }
                    retval = true;
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// Fills the status object with the status XML string. It stays null when there is no
        /// interface or a remote read throws, and the display handler then shows the not-connected
        /// state.
        /// </summary>
        private void realtimeThread_RealTimeThreadEvent(out object statusObject)
        {
            statusObject = null;
            try
            {
                if (this.iRemoteSM != null)
                {
                    string icsStatus = this.iRemoteSM.AutosamplerIcsStatus;
                    String statusXml = this.iRemoteSM.AutosamplerStatusXml;
                    statusObject = statusXml;
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs once per status object. It parses the XML, sets visibility and text of the
        /// temperature controls, chooses state text and alarm-help visibility by system state, sets
        /// the LED, and finally pushes Offline and Exclusive to child controls. A missing element
        /// throws, which is logged, and the rest of that update is skipped.
        /// </summary>
        private void realtimeThread_DisplayStatusDataEvent(object statusObject)
        {

            try
            {
                if (this.iRemoteSM != null)
                    this.isOffline = !this.iRemoteSM.IsOnLine;

                if (this.iRemoteSM != null && statusObject != null)
                {
                    // The localized enumeration text that means off. Each temperature state is
                    // compared with it to decide between the off text and the numeric set point.
                    String ICSOffString = Resources.GetICSEnumeration("tPIDTempControlState", "PIDTempControlState_1");
                    String ICSTrueString = "true";

                    // Create a document, load our XML-formatted string, and
                    // create an XML node that represents the document.

                    String xmlString = (String)statusObject;
                    XmlDocument Document = new XmlDocument();
                    Document.LoadXml(xmlString);

                    XmlNode RootNode = Document.DocumentElement;

                    XmlNode LedAlarmNode = RootNode["LedAlarm"];

                    if (!this.isOffline)
                        this.Exclusive = RootNode["IsExclusive"].InnerText == ICSTrueString;

                    // Visibility of the readout, set-point link and both labels follows the
                    // instrument's abilities on every update, so a panel built with all controls
                    // adapts to each device.
                    bool HasColumnHeater = this.iRemoteSM.HasColumnHeater;
                    this.columnTempBox.Visible = HasColumnHeater;
                    this.columnBox.Visible = HasColumnHeater;
                    this.label14.Visible = HasColumnHeater;
                    this.label23.Visible = HasColumnHeater;

                    bool HasSampleHeaterCooler = SMGlobals.Compat(this.iRemoteSM.Name).HasSampleHeaterCooler;
                    this.sampleTempBox.Visible = HasSampleHeaterCooler;
                    this.sampleBox.Visible = HasSampleHeaterCooler;
                    this.label16.Visible = HasSampleHeaterCooler;
                    this.label37.Visible = HasSampleHeaterCooler;

                    this.columnTempBox.Text = RootNode["ColumnTemperatureDegC"].InnerText;

                    this.sampleTempBox.Text = RootNode["SampleTemperatureDegC"].InnerText;

                    String ColumnTempState = RootNode["ColumnTempState"].InnerText;
                    // Off shows the off text in place of the set point. Any other state shows the
                    // raw set-point element text through TruncatedText.
                    if (ColumnTempState == ICSOffString)
                        columnBox.TruncatedText = ConsoleTextBox.OffText;
                    else
                        columnBox.TruncatedText = RootNode["ColumnTempSetPointDegC"].InnerText;

                    String SampleTempState = RootNode["SampleTempState"].InnerText;
                    if (SampleTempState == ICSOffString)
                        sampleBox.TruncatedText = ConsoleTextBox.OffText;
                    else
                        sampleBox.TruncatedText = RootNode["SampleTempSetPointDegC"].InnerText;

                    String systemState = RootNode["State"].InnerText;

                    // Get certain system states.
                    String ERROR = Resources.GetICSEnumeration("tSystemState",
                            "SystemStateError_5");
                    String GETTINGREADY = Resources.GetICSEnumeration("tSystemState",
                            "SystemStateGettingReady_2");
                    String RUNNING = Resources.GetICSEnumeration("tSystemState",
                            "SystemStateRunning_4");
                    String INITIALIZING = Resources.GetICSEnumeration(
                            "tSystemState", "SystemStateInitializing_0");
                    String IDLE = Resources.GetICSEnumeration("tSystemState",
                            "SystemStateIdle_1");

                    // Display IN Counter Warning indicator if applicable   
                    float runCounterThreshold = Convert.ToSingle(RootNode["RunCounterThreshold"].InnerText, NumberFormatInfo.InvariantInfo);// -1 means not initialized
                    float runCounter = Convert.ToSingle(RootNode["RunCounter"].InnerText, NumberFormatInfo.InvariantInfo);

                    int inCountWarning = 0;
                    string WarningString = "";
                    // A warning only when a threshold has been set above zero and the counter
                    // passes it. For example threshold 500 with counter 501 warns; counter 500
                    // does not; threshold -1 or 0 never warns.
                    if (runCounter > runCounterThreshold && runCounterThreshold > 0)
                    {
                        inCountWarning++;
                        WarningString += Resources.GetString("SMInjectCountWarning");
                    }
                    

                    // Called on every update, so an empty string is passed when no warning
                    // applies.
                    this.cpConsoleButton1.SetState(WarningString);

                    if (systemState == ERROR)
                        stateText.ConsoleFontStyle = FontStyleType.RunningConsoleState;
                    else
                        stateText.ConsoleFontStyle = FontStyleType.SystemState;

                    // An error with alarm text shows that text, records its type value for
                    // alarmHelp_Click and shows the help icon. An empty alarm text falls back to a
                    // generic error string with no icon, so help cannot open with nothing to show.
                    if (systemState == ERROR)
                    {
                        // Should not have an empty popup
                        if(LedAlarmNode["Text"].InnerText != "")
                        {
                            this.stateText.TruncatedText = LedAlarmNode["Text"].InnerText;
                            this.alarmID = Convert.ToInt16(LedAlarmNode["TypeValue"].InnerText);
                            this.alarmHelp.Visible = true;
                        }
                        else
                        {
                            // Add default text
                            this.stateText.TruncatedText = Resources.GetString("SMTopForm_SMError");
                            this.alarmHelp.Visible = false;
                        }
                        
                    }
                    // These ICS states display more verbose text for execution function and running
                    else if (systemState == GETTINGREADY || systemState == RUNNING)
                    {
                        // Since new ISF uses a different ICS, the enums no longer match...
                        // Putting the check here until a shared header file between Altus and ISF is available.
                        if (RootNode["Function"].InnerText != Resources.GetICSEnumeration("tFunction", "Fid_Inject_1001"))
                        {
                            this.stateText.TruncatedText = 
                                RootNode["Function"].InnerText + ": "
                                + RootNode["FunctionTextID"].InnerText;
                        }
                        else
                        {
                            this.stateText.TruncatedText = RootNode["FunctionTextID"].InnerText;
                        }
                        this.alarmHelp.Visible = false;
                    }
                    // If stuck in initializing, the user should know 
                    else if (systemState == INITIALIZING)
                    {
                        this.stateText.TruncatedText = RootNode["FunctionTextID"].InnerText;
                        this.alarmHelp.Visible = false;

                    }
                    else if (systemState == IDLE)
                    {
                        // Idle shows text only for the wait-door text id, as "function: text id".
                        // In every other idle case the state text is cleared.
                        if (RootNode["FunctionTextID"].InnerText == Resources.GetICSEnumeration("tFunctionTextID", "FidState_WaitDoor_10"))
                        {
                            this.stateText.TruncatedText =
                                RootNode["Function"].InnerText + ": "
                                + RootNode["FunctionTextID"].InnerText;
                        }
                        else
                            this.stateText.TruncatedText = "";
                        this.alarmHelp.Visible = false;
                    }

                    else
                    {
                        // Any state not matched above shows the raw State element text.
                        this.stateText.TruncatedText = RootNode["State"].InnerText;
                        this.alarmHelp.Visible = false;
                    }

                    // LedState text is mapped to an LED mode by the hidden LED instance.
                    statusLed.Mode = statusLEDResource.StringToMode(RootNode["LedState"].InnerText);
                }
                else
                {
                    // Reached when there is no interface or no status object. The LED is turned
                    // off, the panel is marked offline and the not-connected text is shown.
                    this.statusLed.Mode = LED.Mode.Disabled;
                    this.isOffline = true;
                    this.stateText.TruncatedText = Resources.GetString("SMControlPanel_NotConnected");
                }

                // With the icon showing, stateText stays in its designer spot beside it. With the
                // icon hidden, stateText moves left to the icon's X, keeping its own Y, and fills
                // the freed space.
                if (this.alarmHelp.Visible)
                    stateText.Location = new Point(this.origStateTextLocation.X, this.origStateTextLocation.Y);
                else
                    stateText.Location = new Point(this.origAlarmHelpLocation.X, this.origStateTextLocation.Y);

            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
            }
            // Set exclusive and offline in all controls in the control panel. 
            this.Invalidate(true);
            // Runs even after a logged parse failure, so child controls always get the latest
            // Offline value and the last known Exclusive value.
            foreach (Control con in this.Controls)
            {
                if (con is IConsoleControl)
                {
                    IConsoleControl ictrl = (IConsoleControl)con;
                    ictrl.Offline = this.isOffline;
                    ictrl.Exclusive = this.Exclusive;
                }
            }

        }

        private void primeSMMenu_Click(object sender, System.EventArgs e)
        {
            ShowPrimeSystem();
        }

        private void washNeedleMenu_Click(object sender, System.EventArgs e)
        {
            ShowWashNeedle();
        }

        private void resetMenu_Click(object sender, System.EventArgs e)
        {
            ResetInstrument();
        }

        private void sampleTempBox_Click(object sender, System.EventArgs e)
        {
            ShowSetSampleTemp();
        }

        private void columnTempBox_Click(object sender, System.EventArgs e)
        {
            ShowSetColumnTemp();
        }

        /// <summary>
        /// Shared by the panel and most child labels. Any right-button release opens the popup at
        /// the click point, mapped to screen coordinates from this panel's client space.
        /// </summary>
        private void SM_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                popup.TrackPopup(this.PointToScreen(new Point(e.X, e.Y)));
            }
        }

        private void MenuItemOnlineOffline(object sender, System.EventArgs e)
        {
            if (this.iRemoteSM != null)
                ((MenuCommand)sender).Enabled = this.iRemoteSM.IsAvailable;
            else
                ((MenuCommand)sender).Enabled = false;
        }

        private void PlateMenuItemOnlineOffline(object sender, System.EventArgs e)
        {
            if (this.iRemoteSM != null)
                ((MenuCommand)sender).Enabled = !this.isOffline;
            else
                ((MenuCommand)sender).Enabled = false;
        }

        private void MenuItemNotExclusive(object sender, System.EventArgs e)
        {
            if (this.iRemoteSM != null)
                ((MenuCommand)sender).Enabled = !this.iRemoteSM.IsExclusive;
            else
                ((MenuCommand)sender).Enabled = false;
        }

        private void helpMenu_Click(object sender, System.EventArgs e)
        {
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_ControlPanel");
            F1HelpFilter.ShowContextHelp();
        }

        /// <summary>
        /// Shows context help for the alarm last captured in the error state, then sets driver help
        /// back to the general alarms topic.
        /// </summary>
        private void alarmHelp_Click(object sender, System.EventArgs e)
        {
            if (this.alarmID == -1)
                return;
            F1HelpFilter.SetDriverAlarmHelp(Identity.Info(), this.alarmID);
            F1HelpFilter.ShowContextHelp();
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_Alarms");
        }

    }
}
