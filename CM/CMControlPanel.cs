/*
 * A Windows Forms user control, exposed to COM, that shows a column manager's live status and lets
 * the user change its column temperature and valve position. ConnectToServer (or SetConfig, when a
 * remote already exists) binds the panel to a remote column manager interface and turns on a
 * RealtimeThread. The thread raises two events: the first handler produces an XML status string
 * and caches compatibility flags, and the second parses an XML string into the caption, LED, state
 * text, valve position, temperatures and maintenance warnings. Both handlers share iRemoteCM,
 * InstrumentID and the cached flags. The display handler ends by pushing the offline and exclusive
 * flags down to every console child control. A right-click popup menu and click handlers on the
 * value labels open dialogs or reset commands that act on the same remote interface.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using System.Resources;
using Microsoft.Win32;
using Talrelor.ACQUITY.Remote;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Menus;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// COM sees this control through a late-bound dispatch interface under this fixed class
	/// identifier.
	/// </summary>
	[Guid("7B3428E7-E195-4FD2-BC56-6BED901C323C")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class CMControlPanel : System.Windows.Forms.UserControl
    {
        #region ComRegistration
        #region COMRegistrationFunctions
        /// <summary>
        /// The runtime calls this during COM registration of the assembly, and ComHelper marks the
        /// type as safe for scripting.
        /// </summary>
        [ComRegisterFunctionAttribute()]
        public static void RegisterFunction(Type t) {
            ComHelper.RegisterSafeForScripting(t);
        }

        /// <summary>
        /// Counterpart run at unregistration; it removes the scripting-safe marking added by
        /// RegisterFunction.
        /// </summary>
        [ComUnregisterFunctionAttribute()]
        public static void UnregisterFunction(Type t) {
            ComHelper.UnregisterSafeForScripting(t);
        }
        #endregion
        #endregion

        #region class level references
        /// <summary>
        /// This container owns the two tooltips created in InitializeComponent, and Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PictureBox alarmHelp;
		private ConsoleStatusLED statusLed;
		private ConsoleLabel detail;
        private Panel parameters;

        /// <summary>
        /// The region is built once in the constructor from the blank LED bitmap, keyed on black,
        /// and assigned to statusLed so that only the LED shape is drawn.
        /// </summary>
        private Region maskLEDRegion = null;       // Mask to be applied on LED
        private Bitmap maskBmp;
        /// <summary>
        /// Created in the constructor, and again in ConnectToServer if it is still null. It
        /// supplies the launch-console menu handler, keeps the console argument string that
        /// ReconnectToServer reuses, and receives the maintenance warning text through SetState.
        /// </summary>
        private CPConsoleButton cpConsoleButton1 = null;
        /// <summary>
        /// Refreshed from the IsExclusive status node only while online, so it keeps its last value
        /// when the instrument goes offline. SetControlState copies it to the child controls.
        /// </summary>
        private bool Exclusive = false;
        /// <summary>
        /// Recomputed on every display update from InstrumentGlobals. It is forced to true when no
        /// status XML arrives.
        /// </summary>
        private bool isOffline = false;
        private bool useLongName=false;
        private bool roundedCorners = false;

        /// <summary>
        /// Stays true until ConnectToServer reads HasValves. A false value hides the column
        /// selection only when the type is CM_CO2.
        /// </summary>
        private bool hasColumnValves = true;

        private ConsoleLabel label10;
        private ConsoleLabel degreeLabel;
        private ConsoleLabel caption;
        private ConsoleLabel stateText;
        /// <summary>
        /// The value -1 means no alarm topic is available, and alarmHelp_Click returns at once for
        /// it. The error branch of the display handler sets the value from the alarm's TypeValue.
        /// </summary>
        private int alarmID = -1;
        /// <summary>
        /// Obtained lazily from Globals.s_IRemote in the display handler. It stays null when that
        /// remote does not implement IRemoteAutomation.
        /// </summary>
        private IRemoteAutomation iAutomation = null;
        private IdentityInfo identityInfo = Identity.Info();
        private bool validIdentity = false;

		/// <summary>
		/// Set by the id constructor or by SetConfig, or parsed from the console arguments in
		/// ConnectToServer. It is the key for GetControlPanelRemoteInterface and
		/// GetControlPanelMessage.
		/// </summary>
		string configID;				// Unment to which this CP is attached
		/// <summary>
		/// Most handlers test this for null before they use it. It stays null until a lookup
		/// succeeds.
		/// </summary>
		IRemoteCM iRemoteCM;			// Remote connection, if available	
        /// <summary>
        /// Created in the constructor with updates off. ConnectToServer enables the updates and
        /// Dispose disables them.
        /// </summary>
        RealtimeThread realtimeThread;

        private ToolTip valvePositionToolTip;
        private ToolTip maintenanceCounterToolTip;
		private ConsoleStatusLED statusLEDResource;
        private ConsoleLabel consoleLabel2;
        private ConsoleLabel columnTempSet;
        private ConsoleLabel columnSelectionLabel;
        private Label label2;
        private ConsoleLabel columnTempRead;

		/// <summary>
		/// The right-click menu is built once in the constructor and shown by
		/// consoleLabel1_MouseUp.
		/// </summary>
		private PopupMenu popup;
		private string helpKeyword;
		/// <summary>
		/// Both points are captured from the designer layout after InitializeComponent. stateText
		/// moves between its own X and the alarm icon's X, depending on whether the icon is
		/// visible.
		/// </summary>
		private Point origStateTextLocation;
		private Point origAlarmHelpLocation;
        /// <summary>
        /// Written by the status-fetch handler and read by the display handler, so the display step
        /// does not query the compatibility data itself.
        /// </summary>
        private bool _IsAdvancedModeEnabled = false;
		private ServerLibEnum.ColumnManagerTypes _ColumnManagerType;

		#endregion

		#region class construction and disposal
		/// <summary>
		/// The whole setup sits in one try block, so any failure is logged and not thrown to the
		/// hosting container. The control may then be only partly built.
		/// </summary>
		public CMControlPanel()
        {
            try
            {
                // Double-buffered user painting limits flicker, because every status update
                // redraws the whole control.
                SetStyle(ControlStyles.UserPaint|
                    ControlStyles.AllPaintingInWmPaint|
                    ControlStyles.DoubleBuffer,
                    true);

                // default log init, allows console log settings
                TraceLog.Initialize("AcquityConsoleLog.txt", true);

                // A ConsoleStatusLED that is never added to Controls. It serves only as a source
                // of LED bitmaps and of string-to-mode conversion.
                statusLEDResource = new ConsoleStatusLED();

                Utilities.DemandLoad();

                // Resources must be bound to this assembly and culture before the menu captions
                // and status strings below are looked up.
                Resources.Initialize( GetType().Assembly );
                AcquityResources.SetCulture();

                // Creates the child controls. The lines after it dereference stateText, alarmHelp
                // and statusLed, so it must run first.
                InitializeComponent();

                // Must exist before the menu is built, because the launch-console menu item takes
                // its handler from this object.
                cpConsoleButton1 = new CPConsoleButton(this, false);

                AutoScaleMode = AutoScaleMode.Font;

                // initialize invariant data
                origStateTextLocation = new Point(stateText.Location.X, stateText.Location.Y);
                // Captured once here so the display handler can reposition stateText from the
                // fixed designer values and not from its last moved position.
                origAlarmHelpLocation = new Point(alarmHelp.Location.X, alarmHelp.Location.Y);

                MenuCommand miLaunchConsole=new MenuCommand(Resources.GetString ("Menu_LaunchConsole"), cpConsoleButton1.LaunchConsoleMenuEvent);
                MenuCommand miResetColumnManager = new MenuCommand(Resources.GetString ("Menu_ResetColumnManager"), new EventHandler(resetMenu_Click));
                MenuCommand miHelpMenu = new MenuCommand(Resources.GetString("CMControlPanel_Help"), new EventHandler(helpMenu_Click));

                popup = new PopupMenu();
                // In standalone mode the menu has only reset and help. Otherwise launch-console
                // comes first.
                if (CPConsoleButton.IsStandaloneConsole)
                {
                    // Do not have access to the console interface when in stanadlone mode, so cannot Launch it.
                    popup.MenuCommands.AddRange(new MenuCommand[] {miResetColumnManager, miHelpMenu});
                }
                else
                {
                    popup.MenuCommands.AddRange(new MenuCommand[] { miLaunchConsole, miResetColumnManager, miHelpMenu});
                }

                // The reset item is re-evaluated through its Update event. It is enabled only when
                // connected and the column manager is not exclusive.
                miResetColumnManager.Update += new EventHandler(MenuItemNotExclusive);

                // mask for LED
                maskBmp = statusLEDResource.LEDBitmap(LED.Mode.Blank);
                // The blank LED bitmap serves only as the shape source for the clipping region.
                maskLEDRegion = ConsoleStyles.GetRegion(maskBmp, Color.Black, true);
                statusLed.Region        = maskLEDRegion;


                // The realtime thread starts with updates disabled. Status flows only after
                // ConnectToServer sets EnableUpdates.
                realtimeThread = new RealtimeThread(this);
                realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(realtimeThread_DisplayStatusDataEvent);
				realtimeThread.RealTimeThreadEvent			  += new RealtimeThread.RealTimeThreadHandler(realtimeThread_RealTimeThreadEvent);

				Color backColor=ConsoleStyles.GetColor(BackgroundStyleType.ChromeGreen);
				// Applies the ChromeGreen background style to the control.
				ConsoleStyles.ChangeBackground(this, BackgroundStyleType.ChromeGreen);

				helpKeyword = "HelpID_SetColumnTemp";

                // Reads the IsInfra150 value under the instrument type's key in
                // HKEY_LOCAL_MACHINE. rk is null when the key is absent, so the value is then
                // treated as missing.
                RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Talrelor\Instruments\" + identityInfo.InstrumentType);
                try
                {
                    object ob = rk == null ? null : rk.GetValue("IsInfra150");
                    // Only the exact string "true" adds the prefix to the designer caption. Any
                    // other value, or no value, leaves the caption as it is.
                    if (ob != null && (string)ob == "true")
                        caption.Text = "V150 " + caption.Text;
                }
                finally
                {
                    // The key is released in finally, so it is freed even if reading or casting
                    // the value throws.
                    if (rk != null)
                        rk.Dispose();
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

		/// <summary>
		/// Runs the full default constructor first, then records the configuration id and applies
		/// the ChromeGreen background style again.
		/// </summary>
		public CMControlPanel(string id) : this()
		{
			configID = id;

			Color backColor=ConsoleStyles.GetColor(BackgroundStyleType.ChromeGreen);
			ConsoleStyles.ChangeBackground(this, BackgroundStyleType.ChromeGreen);
		}

        /// <summary>
        /// The realtime thread is stopped and its handlers removed before disposal, so no status
        /// callback touches disposed children. Each stage catches its own exceptions, so base
        /// disposal still runs.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            try
            {
                try
                {
                    realtimeThread.EnableUpdates = false;          // let realtime thread finish
                    realtimeThread.DisplayStatusDataEvent -= new RealtimeThread.DisplayStatusDataHandler(realtimeThread_DisplayStatusDataEvent);
                    realtimeThread.RealTimeThreadEvent    -= new RealtimeThread.RealTimeThreadHandler(realtimeThread_RealTimeThreadEvent);
                }
                catch (Exception) { }

                // Only an explicit Dispose releases the components container and its tooltips. A
                // finalizer call skips it.
                if( disposing )
                {
                    if(components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( disposing );
            }
            catch (Exception) { }
        }
		#endregion

        #region Helper methods
        // use when config name not availble at time of construction
        public void SetConfig(string id)
		{
            // Nothing happens unless the control panel context is locked. Unlike ConnectToServer,
            // this method looks up the interface on the existing Globals.Remote and does not
            // enable updates or read HasValves.
            using (ControlPanelContext context = new ControlPanelContext())
            {
                if (context.IsLocked)
                {
                    configID = id;

                    bool ret = false;
                    // Get access to column manager
                    iRemoteCM = (IRemoteCM)Globals.Remote.GetControlPanelRemoteInterface(configID);
                    // The result is only logged. Callers see success only through iRemoteCM being
                    // non-null.
                    ret = (iRemoteCM == null) ? false : true;
                    TraceLog.Write(TraceLevel.Info, "ConnectToServer : " + ret.ToString(), "CM Control Panel");
                }
            }
		}

        /// <summary>
        /// Setting true copies the remote Name into the caption at once. Setting false does not
        /// restore the caption, and the display handler rewrites the caption from the role name on
        /// each connected update.
        /// </summary>
        public bool UseLongName
        {
            get { return useLongName; }
            set
            {
                useLongName = value;
                if (useLongName)
                    caption.Text = iRemoteCM.Name;
            }
        }

        /// <summary>
        /// OnLayout reads this value to decide whether to round the control's corners.
        /// </summary>
        public bool RoundedCorners
		{
			get { return roundedCorners; }
			set { roundedCorners = value; }
		}

		#endregion

        #region RealTime Update Methods

        /// <summary>
        /// The status object stays null when not connected or when a call throws. The display
        /// handler treats an empty status as not connected.
        /// </summary>
        private void realtimeThread_RealTimeThreadEvent(out object statusObject)
        {
            statusObject = null;

            try
            {
                if (iRemoteCM != null)
                {
                    // InstrumentID is the key for the status XML and for the compatibility lookups
                    // that follow.
                    string xml = InstrumentGlobals<IRemoteCM>.StatusXml(InstrumentID);
                    statusObject = xml;
                    _IsAdvancedModeEnabled = CMGlobals.Compat(InstrumentID).IsAdvancedModeEnabled;
                    _ColumnManagerType = CMGlobals.Compat(InstrumentID).ColumnManagerType;
                }
            }
            catch (Exception exc)
            {
                TraceLog.WriteException(exc);
            }
        }

        /// <summary>
        /// Returns true only when an active IAutomationServer2 gives a non-empty message for
        /// configID. The detail label then shows that message and the parameters panel is hidden.
        /// For example, an empty message hides the detail label and shows the parameters. Without
        /// an active server, detail visibility is left as it was.
        /// </summary>
        private bool ShowAutomationDetail()
        {
            string detailText = String.Empty;
            bool isAutoMessage = false;

            if (iAutomation != null)
            {
                IAutomationServer2 autom = iAutomation.AutomationServer as IAutomationServer2;
                if (autom != null && autom.IsActive)
                {
                    detailText = autom.GetControlPanelMessage(configID);
                    isAutoMessage = !String.IsNullOrEmpty(detailText);
                    detail.Visible = isAutoMessage;
                    detail.Text = detailText;
                }
            }

            parameters.Visible = !isAutoMessage;
            return isAutoMessage;
        }

        /// <summary>
        /// The remote Name is cached on the first read that finds the field empty. Once it is
        /// non-empty it is not re-read, so a later reconnect keeps the first name. Any exception is
        /// swallowed and the current value, possibly "", is returned.
        /// </summary>
        public string InstrumentID
        {
            get
            {
                try {
                    if (String.IsNullOrEmpty(instrumentID))
                    {
                        
                        if (iRemoteCM != null)
                            instrumentID = iRemoteCM.Name;

                    }
                }
                catch { }
                return instrumentID;
            }
        }
        /// <summary>
        /// Starts as "" so the IsNullOrEmpty test triggers the first lookup.
        /// </summary>
        private string instrumentID = "";

        /// <summary>
        /// Rebuilds the whole visible state from one XML status string. Every element read with an
        /// indexer is required. A missing element or malformed XML throws into the catch, which
        /// skips the rest of the update, including the final SetControlState pass.
        /// </summary>
        private void realtimeThread_DisplayStatusDataEvent(object oStatusXml)
		{
            try
            {
                if (iRemoteCM != null)
                {
                    // The caption shows the role name if one is set, and the localized default
                    // name otherwise.
                    isOffline = !InstrumentGlobals<IRemoteCM>.IsOnline(InstrumentID);

                    if (String.IsNullOrEmpty(iRemoteCM.RoleName))
                        caption.TruncatedText = Resources.GetString("ColumnManagerName");
                    else
                        caption.TruncatedText = iRemoteCM.RoleName;
                }

                // populate strings
                string isInitializing = Resources.GetString("State_Initializing");
                string isIdle = Resources.GetString("State_Idle");
                string isRunning = Resources.GetString("State_Running");
                string isError = Resources.GetString("State_Error");
                string strCmError = Resources.GetString("Error_CMError");
                string strNotConnected = Resources.GetString("CMControlPanel_NotConnected");
                string delimeter = Resources.GetString("State_Delimiter"); ;
                string booleanTrue = "true";

                // get link to automation server
                if (iAutomation == null)
                    iAutomation = Globals.s_IRemote as IRemoteAutomation;

                // is Automation server managing status messages
                bool isAutomation = ShowAutomationDetail();

                // An empty or non-string status means no data arrived, and the else branch shows
                // the panel as not connected.
                if (!String.IsNullOrEmpty(oStatusXml as string))
                {
                    string cmStatus = (string)oStatusXml;
                    XmlDocument xCmStatus = new XmlDocument();
                    xCmStatus.LoadXml(cmStatus);
                    XmlNode xDocRoot = xCmStatus.DocumentElement;

                    // grab Led Alarm Node
                    XmlNode xLedAlarm = xDocRoot["LedAlarm"];

                    // refresh online/offline status, exclusive status
                    if (!isOffline)
                        Exclusive = xDocRoot["IsExclusive"].InnerText == booleanTrue ? true : false;

                    // The column selection is hidden in advanced mode, or for a CM_CO2 manager
                    // without valves. For example, CM_CO2 with hasColumnValves false hides it,
                    // while CM_CO2 with valves shows it unless advanced mode is on.
                    bool isColumnSelectionInvisible = _IsAdvancedModeEnabled || (_ColumnManagerType == ServerLibEnum.ColumnManagerTypes.CM_CO2 && !hasColumnValves);
                    columnSelectionLabel.Visible = !isColumnSelectionInvisible;
                    label10.Visible = !isColumnSelectionInvisible;

                    // set column selection parameter
                    string ValvePosition = CMGlobals.GetLocalValvePosition(InstrumentID, xDocRoot["ValveCurrentPosition"].InnerText);
                    // The raw valve position is translated into its local display string. The same
                    // string is compared with enumeration values below and used later to choose
                    // the temperature zone.
                    columnSelectionLabel.Text = ValvePosition;

                    // While an automation message is shown, the parameters panel is hidden, so
                    // thermal visibility is left untouched.
                    if (!isAutomation)
                    {
                        bool isThermalInvisible = false;
                        // Temperatures are hidden only for CM_PUMP managers, when advanced mode is
                        // on or the valve position equals one of the four listed enumeration
                        // values.
                        if (_ColumnManagerType == ServerLibEnum.ColumnManagerTypes.CM_PUMP && 
                            (
                                _IsAdvancedModeEnabled || 
                                ValvePosition == Resources.GetICSEnumeration("tValvePosition", "ValvePosition_0") || 
                                ValvePosition == Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-1") ||
                                ValvePosition == Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-2") ||
                                ValvePosition == Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-3")
                            )
                        )
                            isThermalInvisible = true;

                        columnTempRead.Visible = !isThermalInvisible;
                        columnTempSet.Visible = !isThermalInvisible;
                        consoleLabel2.Visible = !isThermalInvisible;
                        degreeLabel.Visible = !isThermalInvisible;
                    }
                    string LedState = xDocRoot["LedState"].InnerText;
                    // The LED is set here and again from the same node after the state handling,
                    // so the two agree.
                    statusLed.Mode = statusLEDResource.StringToMode(LedState);

                    string booleanOff = Resources.GetICSEnumeration("gBoolean", "BooleanOff_0B");

                    // The active column index is increased by one to form the node name, so 0
                    // reads eCord1/ColumnName. A value of -1 gives the unavailable tooltip.
                    if (CMGlobals.GetActiveColumn(InstrumentID) != -1)
                    {
                        valvePositionToolTip.SetToolTip(columnSelectionLabel, xDocRoot.SelectSingleNode("eCord" + (CMGlobals.GetActiveColumn(InstrumentID) + 1).ToString() + "/ColumnName").InnerText);
                    }
                    else
                        valvePositionToolTip.SetToolTip(columnSelectionLabel, Resources.GetString("ColumnInfoUnavailable"));

                    // update column temperature
                    columnTempRead.Text = xDocRoot["ColumnTemperature"].InnerText;

                    // update column temp setting
                    if (Convert.ToDouble(xDocRoot["ColumnTemperatureSetPoint"].InnerText) == 0)
                        columnTempSet.Text = ConsoleTextBox.OffText;
                    else
                        columnTempSet.Text = xDocRoot["ColumnTemperatureSetPoint"].InnerText;

                    // examine state information for controlling State label
                    // is state in error?
                    string state = xDocRoot["State"].InnerText;
                    // The State node is compared with these enumeration strings. A state that
                    // matches none of them falls to the last branch and shows its raw text.
                    string errorState = Resources.GetICSEnumeration("tSystemState", "SystemStateError_5");
                    string gettingReadyState = Resources.GetICSEnumeration("tSystemState", "SystemStateGettingReady_2");
                    string runningState = Resources.GetICSEnumeration("tSystemState", "SystemStateRunning_4");
                    string initializingState = Resources.GetICSEnumeration("tSystemState", "SystemStateInitializing_0");
                    string idleState = Resources.GetICSEnumeration("tSystemState", "SystemStateIdle_1");
                    string function = xDocRoot["Function"].InnerText;
                    string functionTextNodeValue = xDocRoot["FunctionTextID"].InnerText;

                    // initial 'all is well' default for cm async msg event firing
                    int cmWarningEventCount = 0;
                    // initial blank comma delimited string of cm async msgs
                    string cmWarningEventDetail = string.Empty;

                    // Checks eCord1 to eCord6. A column lacking either node is skipped. A
                    // threshold of 0 disables the check. For example, a count of 1200 over a
                    // threshold of 1000 appends one warning, while the same count with threshold 0
                    // adds nothing.
                    for (int colNdx = 1; colNdx < 7; colNdx++)
                    {
                        XmlNode xColumnInjectionCount =
                            xDocRoot.SelectSingleNode(String.Format("eCord{0}/ColumnInjectionCount", colNdx));
                        XmlNode xColumnInjectionCountThreshold =
                            xDocRoot.SelectSingleNode(String.Format("eCord{0}/ColumnInjectionCountThreshold", colNdx));

                        if (xColumnInjectionCount != null && xColumnInjectionCountThreshold != null)
                        {
                            // Invariant parsing reads "1200.0" the same way whatever the user's
                            // locale is.
                            float injectionCount =
                                Convert.ToSingle(xColumnInjectionCount.InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
                            float injectionCountThreshold =
                                Convert.ToSingle(xColumnInjectionCountThreshold.InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
                            if ((injectionCount > injectionCountThreshold) && (injectionCountThreshold != 0))
                            {
                                //increment counter, set event message
                                cmWarningEventCount += 1;
                                // Warning texts are appended as they are, with no separator
                                // between them.
                                cmWarningEventDetail += Resources.GetString("CMInjectCountWarning");
                            }
                        }
                    }

                    // The valve cycle nodes are required, unlike the per-column nodes. The same
                    // rule applies: warn only when the count exceeds a non-zero threshold.
                    float valveCycleCount =
                        Convert.ToSingle(xDocRoot["ValveCyclesCounter"].InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
                    float valveCycleCountThreshold =
                        Convert.ToSingle(xDocRoot["ValveCyclesThreshold"].InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
                    if ((valveCycleCount > valveCycleCountThreshold) && (valveCycleCountThreshold != 0))
                    {
                        //increment counter, set event message
                        cmWarningEventCount += 1;
                        cmWarningEventDetail += Resources.GetString("CMValveCyclesCountWarning");
                    }

                    // Receives the concatenated warning text, which is empty when no counter is
                    // over its threshold.
                    cpConsoleButton1.SetState(cmWarningEventDetail);

                    bool isAutomationRunning = false;
                    if (iAutomation != null &&
                        iAutomation.AutomationServer.Enabled &&
                        iAutomation.AutomationServer.IsActive)
                    {
                        isAutomationRunning = true;
                    }


                    // set state bold back to default so 
                    // that system errors and warnings can be displayed
                    stateText.ConsoleFontStyle = FontStyleType.Regular;

                    // In the error state, a real alarm text (not empty and not the literal
                    // "string" in any case) is shown and its TypeValue is stored for help.
                    // Otherwise the generic error text is shown and the help icon is hidden.
                    if (state == errorState)
                    {
                        stateText.ConsoleFontStyle = FontStyleType.BoldError;
                        if (xLedAlarm["Text"].InnerText != "" && xLedAlarm["Text"].InnerText.ToLower() != "string")
                        {
                            stateText.TruncatedText = xLedAlarm["Text"].InnerText;
                            alarmID = Convert.ToInt16(xLedAlarm["TypeValue"].InnerText);
                            alarmHelp.Visible = true;
                        }
                        else
                        {
                            stateText.TruncatedText = Resources.GetString("Error_CMError");
                            alarmHelp.Visible = false;
                        }
                    }
                    else if (state == gettingReadyState || state == runningState)
                    {
                        // Outside the run function, a positive equilibration countdown shows the
                        // function text. With no countdown, the two valve-move ids are replaced by
                        // one moving message. During the run function the raw state is shown.
                        if (function != Resources.GetICSEnumeration("tFunction", "Fid_Run_5"))
                        {
                            string equilTime = xDocRoot["EquilTimeCountdownTimer"].InnerText;
                            // A countdown that is not numeric, or is 0, fails this test and falls
                            // to the valve-move check.
                            if (Double.TryParse(equilTime, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out double result) && result > 0.0)
                            {
                                stateText.TruncatedText = xDocRoot["FunctionTextID"].InnerText;
                            }
                            else
                            {
                                if (xDocRoot["FunctionTextID"].InnerText == Resources.GetICSEnumeration("tFunctionTextID", "FidState_MoveLeftValve_9") ||
                                    xDocRoot["FunctionTextID"].InnerText == Resources.GetICSEnumeration("tFunctionTextID", "FidState_MoveRightValve_10"))
                                {
                                    stateText.Text = Resources.GetString("CMValveMoving");
                                }
                                else
                                {
                                    stateText.TruncatedText = xDocRoot["FunctionTextID"].InnerText;
                                }
                            }
                        }
                        else
                        {
                            stateText.TruncatedText = xDocRoot["State"].InnerText;
                        }
                        alarmHelp.Visible = false;
                    }
                    else if (state == initializingState)
                    {
                        // While initializing, the two valve-homing ids share one homing message.
                        // Other function ids are shown as they are.
                        if (xDocRoot["FunctionTextID"].InnerText == Resources.GetICSEnumeration("tFunctionTextID", "FidState_HomeLeftValve_1") ||
                            xDocRoot["FunctionTextID"].InnerText == Resources.GetICSEnumeration("tFunctionTextID", "FidState_HomeRightValve_2"))
                        {
                            stateText.Text = Resources.GetString("CMValveHoming");
                        }
                        else
                            stateText.TruncatedText = xDocRoot["FunctionTextID"].InnerText;
                        alarmHelp.Visible = false;
                    }
                    else if (state == idleState)
                    {
                        // The idle state clears the state text and hides the alarm icon.
                        stateText.TruncatedText = "";
                        alarmHelp.Visible = false;
                    }
                    else
                    {
                        stateText.TruncatedText = xDocRoot["State"].InnerText;
                        alarmHelp.Visible = false;
                    }

                    statusLed.Mode = statusLEDResource.StringToMode(xDocRoot["LedState"].InnerText);

                }
                else
                {
                    // No status means the driver is unreachable. The LED shows Initializing and
                    // the panel is marked offline, while Exclusive keeps its last value.
                    statusLed.Mode = LED.Mode.Initializing;
                    // CM driver crashed or is no longer accessible/communication timed out
                    isOffline = true;
                    stateText.TruncatedText = Resources.GetString("CMControlPanel_NotConnected");

                }

                // If State is None change it to blank
                if (stateText.TruncatedText == Resources.GetICSEnumeration("tFunctionTextID", "FidState_NotActive_0"))
                    stateText.TruncatedText = " ";

                // With the alarm icon visible, the text stays at its own designed spot. Otherwise
                // it moves left to the icon's X and keeps its own Y.
                if (alarmHelp.Visible)
                    stateText.Location = new Point(origStateTextLocation.X, origStateTextLocation.Y);
                else
                    stateText.Location = new Point(origAlarmHelpLocation.X, origStateTextLocation.Y);

                // Redraw the control surface to get around the "bars left behind" problem
                this.Invalidate(true);

                // Synchronize offline and exclusive status across all controls
                // ** always call last in broadcast **
                foreach (Control childControl in this.Controls)
                    SetControlState(childControl);
            }
            catch (Exception exc)
            {
                // Logging here keeps an exception from escaping into the realtime thread's event
                // raise.
                TraceLog.WriteException(exc);
            }
        }

        #endregion

        #region Component Methods
        
        /// <summary>
        /// Recurses through containers and sets the flags only on leaf controls that implement
        /// IConsoleControl. For example, the parameters panel is not a leaf, so its six labels each
        /// get the flags, while a container that implements the interface itself is passed over.
        /// </summary>
        private void SetControlState(Control ctl)
        {
            if (ctl.Controls != null && ctl.Controls.Count > 0)
            {
                // drill until a class is found
                foreach (Control childControl in ctl.Controls)
                    SetControlState(childControl);
            }
            else if (ctl is IConsoleControl)
            {
                IConsoleControl cc = (IConsoleControl)ctl;
                cc.Offline = isOffline;
                cc.Exclusive = Exclusive;
            }
        }

        /// <summary>
        /// Position, size and text come from the resource file through ApplyResources. Clicking
        /// columnSelectionLabel opens the valve dialog, columnTempSet opens the temperature dialog,
        /// and alarmHelp opens alarm help. A right click on caption, stateText, label10,
        /// degreeLabel or the control opens the popup. The parameters panel groups the six value
        /// controls so ShowAutomationDetail can hide them together.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Talrelor.ACQUITY.CMControlPanel));
            this.label10 = new Talrelor.ACQUITY.ConsoleLabel();
            this.degreeLabel = new Talrelor.ACQUITY.ConsoleLabel();
            this.caption = new Talrelor.ACQUITY.ConsoleLabel();
            this.stateText = new Talrelor.ACQUITY.ConsoleLabel();
            this.valvePositionToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.maintenanceCounterToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.columnSelectionLabel = new Talrelor.ACQUITY.ConsoleLabel();
            this.consoleLabel2 = new Talrelor.ACQUITY.ConsoleLabel();
            this.columnTempSet = new Talrelor.ACQUITY.ConsoleLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.columnTempRead = new Talrelor.ACQUITY.ConsoleLabel();
            this.alarmHelp = new System.Windows.Forms.PictureBox();
            this.statusLed = new Talrelor.ACQUITY.ConsoleStatusLED();
            this.detail = new Talrelor.ACQUITY.ConsoleLabel();
            this.parameters = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.label10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.degreeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.caption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnSelectionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnTempSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnTempRead)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alarmHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detail)).BeginInit();
            this.parameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label10.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChromeGreen;
            this.label10.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Normal;
            this.label10.Cursor = System.Windows.Forms.Cursors.Default;
            this.label10.DecimalPlaces = -1;
            this.label10.Exclusive = false;
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.label10.Name = "label10";
            this.label10.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.UserDefined;
            this.label10.Offline = false;
            this.label10.WordWrap = false;
            this.label10.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // degreeLabel
            // 
            this.degreeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.degreeLabel.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChromeGreen;
            this.degreeLabel.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Normal;
            this.degreeLabel.DecimalPlaces = -1;
            this.degreeLabel.Exclusive = false;
            resources.ApplyResources(this.degreeLabel, "degreeLabel");
            this.degreeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.degreeLabel.Name = "degreeLabel";
            this.degreeLabel.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.UserDefined;
            this.degreeLabel.Offline = false;
            this.degreeLabel.WordWrap = false;
            this.degreeLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // caption
            // 
            this.caption.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.caption.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChromeGreen;
            this.caption.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Normal;
            this.caption.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.caption.DecimalPlaces = -1;
            this.caption.Exclusive = false;
            resources.ApplyResources(this.caption, "caption");
            this.caption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.caption.Name = "caption";
            this.caption.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.UserDefined;
            this.caption.Offline = false;
            this.caption.WordWrap = false;
            this.caption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // stateText
            // 
            this.stateText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.stateText.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChromeGreen;
            this.stateText.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Regular;
            this.stateText.DecimalPlaces = -1;
            this.stateText.Exclusive = false;
            resources.ApplyResources(this.stateText, "stateText");
            this.stateText.ForeColor = System.Drawing.Color.Navy;
            this.stateText.Name = "stateText";
            this.stateText.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.UserDefined;
            this.stateText.Offline = false;
            this.stateText.WordWrap = false;
            this.stateText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // valvePositionToolTip
            // 
            this.valvePositionToolTip.ShowAlways = true;
            // 
            // maintenanceCounterToolTip
            // 
            this.maintenanceCounterToolTip.ShowAlways = true;
            // 
            // columnSelectionLabel
            // 
            this.columnSelectionLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.columnSelectionLabel.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChromeGreen;
            this.columnSelectionLabel.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Data;
            this.columnSelectionLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.columnSelectionLabel.DecimalPlaces = -1;
            this.columnSelectionLabel.Exclusive = false;
            resources.ApplyResources(this.columnSelectionLabel, "columnSelectionLabel");
            this.columnSelectionLabel.ForeColor = System.Drawing.Color.Blue;
            this.columnSelectionLabel.Name = "columnSelectionLabel";
            this.columnSelectionLabel.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.UserDefined;
            this.columnSelectionLabel.Offline = false;
            this.columnSelectionLabel.WordWrap = false;
            this.columnSelectionLabel.Click += new System.EventHandler(this.columnSelectionBox_Click);
            // 
            // consoleLabel2
            // 
            this.consoleLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.consoleLabel2.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChromeGreen;
            this.consoleLabel2.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Normal;
            this.consoleLabel2.Cursor = System.Windows.Forms.Cursors.Default;
            this.consoleLabel2.DecimalPlaces = -1;
            this.consoleLabel2.Exclusive = false;
            resources.ApplyResources(this.consoleLabel2, "consoleLabel2");
            this.consoleLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.consoleLabel2.Name = "consoleLabel2";
            this.consoleLabel2.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.UserDefined;
            this.consoleLabel2.Offline = false;
            this.consoleLabel2.WordWrap = false;
            // 
            // columnTempSet
            // 
            this.columnTempSet.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.columnTempSet.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChromeGreen;
            this.columnTempSet.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Data;
            this.columnTempSet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.columnTempSet.DecimalPlaces = 1;
            this.columnTempSet.Exclusive = false;
            resources.ApplyResources(this.columnTempSet, "columnTempSet");
            this.columnTempSet.ForeColor = System.Drawing.Color.Blue;
            this.columnTempSet.Name = "columnTempSet";
            this.columnTempSet.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.UserDefined;
            this.columnTempSet.Offline = false;
            this.columnTempSet.WordWrap = false;
            this.columnTempSet.Click += new System.EventHandler(this.columnTempBox_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Name = "label2";
            // 
            // columnTempRead
            // 
            this.columnTempRead.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.columnTempRead.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChromeGreen;
            this.columnTempRead.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BoldData;
            this.columnTempRead.Cursor = System.Windows.Forms.Cursors.Hand;
            this.columnTempRead.DecimalPlaces = 1;
            this.columnTempRead.Exclusive = false;
            resources.ApplyResources(this.columnTempRead, "columnTempRead");
            this.columnTempRead.ForeColor = System.Drawing.Color.Navy;
            this.columnTempRead.Name = "columnTempRead";
            this.columnTempRead.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.UserDefined;
            this.columnTempRead.Offline = false;
            this.columnTempRead.WordWrap = false;
            // 
            // alarmHelp
            // 
            this.alarmHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.alarmHelp, "alarmHelp");
            this.alarmHelp.Name = "alarmHelp";
            this.alarmHelp.TabStop = false;
            this.alarmHelp.Click += new System.EventHandler(this.alarmHelp_Click);
            // 
            // statusLed
            // 
            resources.ApplyResources(this.statusLed, "statusLed");
            this.statusLed.Mode = Talrelor.ACQUITY.LED.Mode.Off;
            this.statusLed.Name = "statusLed";
            this.statusLed.TabStop = false;
            // 
            // detail
            // 
            this.detail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.detail.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.ChromeSolid;
            this.detail.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.UserFormat1;
            this.detail.DecimalPlaces = -1;
            this.detail.Exclusive = false;
            resources.ApplyResources(this.detail, "detail");
            this.detail.ForeColor = System.Drawing.Color.Navy;
            this.detail.Name = "detail";
            this.detail.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.UserDefined;
            this.detail.Offline = false;
            this.detail.WordWrap = true;
            // 
            // parameters
            // 
            this.parameters.Controls.Add(this.label10);
            this.parameters.Controls.Add(this.columnTempSet);
            this.parameters.Controls.Add(this.degreeLabel);
            this.parameters.Controls.Add(this.columnTempRead);
            this.parameters.Controls.Add(this.consoleLabel2);
            this.parameters.Controls.Add(this.columnSelectionLabel);
            resources.ApplyResources(this.parameters, "parameters");
            this.parameters.Name = "parameters";
            // 
            // CMControlPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.parameters);
            this.Controls.Add(this.statusLed);
            this.Controls.Add(this.alarmHelp);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.caption);
            this.Controls.Add(this.stateText);
            this.Controls.Add(this.detail);
            this.Name = "CMControlPanel";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.CMControlPanel_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.label10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.degreeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.caption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnSelectionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnTempSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnTempRead)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alarmHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detail)).EndInit();
            this.parameters.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		/// <summary>
		/// Reuses the console argument string that the last ConnectToServer call stored on
		/// cpConsoleButton1.
		/// </summary>
		private bool ReconnectToServer()
		{
			return ConnectToServer(cpConsoleButton1.ConsoleArgs);
		}

		/// <summary>
		/// Returns false and changes nothing unless the control panel context is locked. Otherwise
		/// it creates the remote system, publishes it in Globals.Remote, resolves the column
		/// manager for configID, enables realtime updates and, on success, sets up role names.
		/// </summary>
		public bool ConnectToServer(string consoleArgs)
		{
			bool ret = false;

            using (ControlPanelContext context = new ControlPanelContext())
            {
                if (context.IsLocked)
                {
                    // Covers a constructor whose try block failed before this button was created.
                    if (cpConsoleButton1 == null)
                        cpConsoleButton1 = new CPConsoleButton(this, false);

                    cpConsoleButton1.ConsoleArgs = consoleArgs;

                    Connection con = new Connection();

                    try
                    {
                        string controlPanelType = Identity.Info().InstrumentType;
                        // With no configuration id, the first argument entry containing "=" + type
                        // + "#" is used, taking everything after its first "=". For example, with
                        // instrument type T, the entry key=T#1 yields T#1.
                        if (string.IsNullOrEmpty(configID))
                        {
                            // No name in config ID
                            string[] configList = Connection.ConsoleArgList(consoleArgs);
                            foreach (string str in configList)
                            {
                                if (str.Contains("=" + controlPanelType + "#"))
                                {
                                    int index = str.IndexOf("=");
                                    configID = str.Substring(index + 1);
                                    break;
                                }
                            }
                        }
                        // The remote is published globally before any lookup, because SetConfig
                        // and SetRoles read it from Globals.Remote.
                        IRemote remote = con.CreateRemoteSystem(consoleArgs);
                        Globals.Remote = remote;
                        string serialXml = remote.RemoteSystem.SystemConfigXml;
                        IInstrumentBase pump = remote.RemoteSystem.Pump(0);
                        // When the condition tested in Globals holds, the instrument list replaces
                        // the system configuration XML as input to systemStyle.
                        if (Globals.MassLynxIsRunning())
                        {
                                serialXml = remote.RemoteSystem.InstrumentList;   
                        }

                        Globals.systemStyle.SetType(serialXml);

                        // Get access to column manager
                        iRemoteCM = (IRemoteCM)remote.GetControlPanelRemoteInterface(configID);
                        ret = (iRemoteCM == null) ? false : true;
                        // Valves are read only from a resolved interface. A failed lookup leaves
                        // hasColumnValves false.
                        hasColumnValves = ret ? iRemoteCM.HasValves : false;
                        TraceLog.Write(TraceLevel.Info, "ConnectToServer : " + ret.ToString(), "CM Control Panel");
                    }
                    catch (Exception e)
                    {
                        TraceLog.WriteException(e);
                        // Updates are still enabled after a failure. With no interface the fetch
                        // handler returns null, and the panel shows the not-connected state.
                        ret = false;
                    }

                    // Start Status Display Thread
                    realtimeThread.EnableUpdates = true;
                    // SetRoles looks up iRemoteCM again from Globals.Remote, replacing the
                    // interface fetched just above; only a connected panel has roles to set.
                    if (ret)
                        SetRoles();
                }
            }
			return ret;
		}

		/// <summary>
		/// True when the registry value is "true". Otherwise it depends on the loaded CommonForms
		/// assembly's version: major 1 with minor at most 51 gives true. For example, 1.51 yields
		/// true, while 1.52 or 2.0 yields false. An assembly that cannot be loaded gives false.
		/// </summary>
		private bool IsInfra150
		{
			get
			{
				using (RegistryKey driverRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( @"Software\Talrelor\Instruments\" + Identity.Info().InstrumentType ))
				{
                    object isInfra150 = driverRegKey.GetValue("IsInfra150");
                    if (isInfra150 != null && (string)isInfra150 == "true")
                        return true;
				}
                Assembly asmb = AcquitySettings.LoadWithPartialName("Talrelor.ACQUITY.CommonForms");
                if (asmb == null)
                    return false;
                AssemblyName an = new AssemblyName(asmb.FullName);
                Version v = an.Version;
                return v.Major == 1 && v.Minor <= 51;
            }
        }

		/// <summary>
		/// Returns true only when connected and the reset call returns without throwing.
		/// </summary>
		public bool ResetInstrument()
        {
			bool ret = false;
			try
			{
				if (iRemoteCM != null)
				{
					iRemoteCM.ResetColumnManager();
					ret = true;
				}
			}
            catch (Exception e)
			{
                TraceLog.WriteException(e);
				ret = false;
			}
			return ret;
		}

		#endregion

		#region UI Event Methods
		void resetMenu_Click(object sender, EventArgs e)
		{
			ResetInstrument();
		}

		/// <summary>
		/// Shared by the panel and its labels. Only the right button opens the popup.
		/// </summary>
		private void consoleLabel1_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// The PointToScreen method will translate the location relative to the form
				// into a screen value
				popup.TrackPopup(this.PointToScreen(new Point(e.X, e.Y)));
			}
		}


		/// <summary>
		/// Enables the sender while the remote reports itself available, and disables it when not
		/// connected. The sender must be a MenuCommand.
		/// </summary>
		private void MenuItemOnlineOffline(object sender, EventArgs e)
		{
			if (iRemoteCM != null)
				((MenuCommand)sender).Enabled = iRemoteCM.IsAvailable;
			else
				((MenuCommand)sender).Enabled = false;
		}

		/// <summary>
		/// The Update handler for the reset item: reset is allowed only when connected and not held
		/// exclusively.
		/// </summary>
		private void MenuItemNotExclusive(object sender, EventArgs e)
		{
			if (iRemoteCM != null)
				((MenuCommand)sender).Enabled = !iRemoteCM.IsExclusive;
			else
				((MenuCommand)sender).Enabled = false;
		}

		/// <summary>
		/// The help keyword is set again each time before the F1 filter is pointed at this panel.
		/// </summary>
		private void helpMenu_Click(object sender, EventArgs e)
		{
			helpKeyword = "HelpID_SetColumnTemp";

			F1HelpFilter.SetDriverHelp(Identity.Info(), this, helpKeyword);
			F1HelpFilter.ShowContextHelp();
		}

		private void columnTempBox_Click(object sender, EventArgs e)
		{
			ShowSetColumnTemp();
		}

		/// <summary>
		/// Returns true once the instrument is online, even if the user cancels the dialog. A null
		/// interface or a bad entry throws into the catch and returns false without sending
		/// anything.
		/// </summary>
		public bool ShowSetColumnTemp()
		{
			bool ret = false;
			try
			{
				if (iRemoteCM.IsOnLine)
				{
					IdentityInfo identityInfo = Identity.Info();

					ParameterForm setTempForm = new ParameterForm(identityInfo, "HelpID_SetColumnTemp");
					setTempForm.Prompt		= Resources.GetString("CM_ColumnTemperature");

					setTempForm.OffIsZero	= true;
					setTempForm.Units		= Resources.GetString("CM_DegreeC");
					setTempForm.Text	    = Resources.GetString("CM_SetTemp");

                    setTempForm.Minimum = CMGlobals.Compat(InstrumentID).MinColumnManagerTemp;
                    setTempForm.Maximum = CMGlobals.Compat(InstrumentID).MaxColumnManagerTemp;

					string booleanOff = Resources.GetICSEnumeration("gBoolean", "BooleanOff_0B");

					// The display shows OffText for a zero setpoint. Here, text equal to the
					// CM_0point0 resource is also pre-filled as Off.
					if (columnTempSet.Text == Resources.GetString("CM_0point0"))
						setTempForm.Setting = booleanOff;
					else
						setTempForm.Setting = columnTempSet.Text;

					float setTemp = -1;
					if (setTempForm.ShowDialog() == DialogResult.OK)
					{
						// Off is matched case-insensitively and sent as 0. Any other text is
						// parsed with the application's numeric format.
						if (setTempForm.Setting.ToLower() == booleanOff.ToLower())
						{
							setTempForm.Setting = booleanOff;
							setTemp = 0;
						}
						else
						{
                            setTemp = Convert.ToSingle(setTempForm.Setting, AcquityResources.NumericFormat);
						}

						// The zone follows the displayed column text: "Column 1" gives 1, "Column
						// 2" gives 2, and any other text, including hidden or translated text,
						// gives 0.
						int zone = 0;
						//0 - no zone
						//1 - left zone
						//2 - right zone
						switch (columnSelectionLabel.Text)
						{
							case "Column 1":
								//left
								zone = 1;
								break;
							case "Column 2":
								//right
								zone = 2;
								break;
						}

						iRemoteCM.SetTempZone(zone, setTemp);

					}

					ret = true;
				}
			}
			catch (Exception e)
			{
                TraceLog.WriteException(e);
				ret = false;
			}
			return ret;
		}

		private void columnSelectionBox_Click(object sender, EventArgs e)
		{
			ShowSetColumnSelection();
		}

		/// <summary>
		/// The valve dialog gets the live interface and sends any change itself. It opens only
		/// while online.
		/// </summary>
		public bool ShowSetColumnSelection()
		{
			bool ret = false;
			try
			{
				if (iRemoteCM.IsOnLine)
				{
					CMValvePositionForm valvePositionForm = new CMValvePositionForm(iRemoteCM, null);
					valvePositionForm.ShowDialog();
				}
			}
			catch (Exception e)
			{
                TraceLog.WriteException(e);
				ret = false;
			}
			return ret;
		}


		#endregion

		/// <summary>
		/// The corners are re-rounded on every layout, so they follow size changes.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			if (RoundedCorners)
				ConsoleStyles.MakeRoundedCorners(this);
			base.OnLayout (levent);
		}

		/// <summary>
		/// Does nothing until an error has supplied an alarm id. Ids below 3000 are folded: 48 to
		/// 83 map to 48 to 53 by modulo 6, and 84 to 125 map to 84 to 90 by modulo 7. For example,
		/// 60 becomes 48 and 100 becomes 86. The folded value is stored back, and folding it again
		/// leaves it unchanged.
		/// </summary>
		private void alarmHelp_Click(object sender, EventArgs e)
		{
			if (alarmID == -1)
				return;

			IdentityInfo identityInfo = Identity.Info();

            string hlpFile = identityInfo.HelpFile + ".chm";
            string subFile = identityInfo.HelpSubFile + ".chm::";

            if (alarmID < 3000)
            {
                if (alarmID > 47 && alarmID < 84)
                    alarmID = 48 + ((alarmID - 48) % 6);
                else if (alarmID > 83 && alarmID < 126)
                    alarmID = 84 + ((alarmID - 84) % 7);
            }

            F1HelpFilter.SetDriverAlarmHelp(identityInfo, alarmID);
            F1HelpFilter.ShowContextHelp();

            // Registers the panel's general help keyword again after the alarm topic is shown.
            helpKeyword = "HelpID_SetColumnTemp";

            F1HelpFilter.SetDriverHelp(Identity.Info(), this, helpKeyword);
        }

        /// <summary>
        /// Looks up the column manager again on Globals.Remote after reconciling roles. An empty
        /// role name gets a default, which includes the serial number when more than one instrument
        /// matches this type. For example, base B with serial S1 becomes "B [S1]". An existing role
        /// name goes into the caption.
        /// </summary>
        private void SetRoles()
        {
            // Synchronization between role descriptions in settings data
            // and actual remoted objects must happen before attempting
            // to access or set role names
            Globals.ReconcileRoles();

            bool ret = false;
            // Get access to column manager
            iRemoteCM = (IRemoteCM)Globals.Remote.GetControlPanelRemoteInterface(configID);
            ret = (iRemoteCM == null) ? false : true;
            TraceLog.Write(TraceLevel.Info, "ConnectToServer : " + ret.ToString(), "CM Control Panel");

            // there can be only one CM, but lets build a defualt role naming
            // pattern that matches the LYNXX paradigm of yore
            IInstrumentBase[] remoteInstruments = Globals.s_IRemote.RemoteInterfaces;
            // Counts instruments whose type contains this instrument type, so a type name that
            // merely contains it as a substring is also counted.
            int instrumentTypeCount = 0;
            foreach (IInstrumentBase instrument in remoteInstruments)
            {
                string lInstrumentType = instrument.InstrumentType;
                if (lInstrumentType.Contains(Identity.Info().InstrumentType))
                    instrumentTypeCount++;
            }

            // Whenever remote interfaces can interpret name patterns in
            // role names, or the interfaces no longer valididate instrument
            // types, the UI will makeup names/
            IInstrumentBase2 iIBInt2 = iRemoteCM as IInstrumentBase2;
            // A remote without role names has none to set.
            if (iIBInt2 == null)
                return;
            // The default name is written only to the remote. The caption picks it up on the next
            // display update.
            if (String.IsNullOrEmpty(iIBInt2.RoleName))
            {
                string baseName = Resources.GetString("ColumnManagerName");
                if (instrumentTypeCount > 1)
                    iIBInt2.RoleName = String.Format("{0} [{1}]", baseName, iRemoteCM.SerialNumber);
                else
                    iIBInt2.RoleName = baseName;
            }
            else // else use the name as in serslib
                caption.TruncatedText = iIBInt2.RoleName;
        }

        /// <summary>
        /// The Load handler is wired in InitializeComponent and does nothing.
        /// </summary>
        private void CMControlPanel_Load(object sender, EventArgs e)
        {

        }
    }
}
