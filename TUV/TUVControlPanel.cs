/*
 * Shows live status for one detector in a Windows Forms panel and sends the user's commands to it
 * through the remote interface `iRemoteTUV`. `ConstructTUVControlPanel` builds the controls, the
 * popup menu, the lamp bitmaps and the `RealtimeThread`. `ConnectToServer` or `SetConfig` then
 * fills `iRemoteTUV`. Once `ConnectToServer` turns on `EnableUpdates`,
 * `realtimeThread_RealTimeThreadEvent` fetches a status XML string and
 * `realtimeThread_DisplayStatusDataEvent` parses it into labels, the LED, the lamp button and
 * online/exclusive flags. Clicks on the wavelength boxes, the lamp button and the menu read fresh
 * status and send commands through `iRemoteTUV` or `TUVGlobals.Compat`. The lamp flags,
 * `isOffline` and `Exclusive` are shared state, rewritten on every status update.
 */
namespace Talrelor.ACQUITY
{
  using System;
  using System.Diagnostics;
  using System.Drawing;
  using System.Globalization;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;
  using System.Xml;
  using Talrelor.Console.CommonForms;
  using Talrelor.Console.Utilities;

  /// <summary>
  /// Control panel for the TUV detector.
  /// </summary>
  public class TUVControlPanel : UserControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Lamp button images loaded once in the constructor; SetLampControl picks one of the three for
    /// lampButton on each status update.
    /// </summary>
    private System.Drawing.Bitmap lampError;
    private System.Drawing.Bitmap lampOff;
    private System.Drawing.Bitmap lampOn;
    /// <summary>
    /// Region cut from the idle-mode LED bitmap and assigned to statusLed once, so the LED is
    /// clipped to that shape from the start.
    /// </summary>
    private System.Drawing.Region maskLEDRegion;
    private System.Drawing.Bitmap maskBmp;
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
    private ConsoleStatusLED statusLed;
    private ConsoleLabel stateText;
    /// <summary>
    /// Null until ConnectToServer or SetConfig succeeds; every status and command method checks it
    /// first and does nothing, or returns false, while it is null.
    /// </summary>
    private Talrelor.ACQUITY.Remote.IRemoteTUV iRemoteTUV;
    /// <summary>
    /// Raises the fetch event and the display event wired at the end of the constructor; updates
    /// begin only after ConnectToServer sets EnableUpdates.
    /// </summary>
    private RealtimeThread realtimeThread;
    private System.Windows.Forms.ImageList lampImageList;
    private Crownwood.DotNetMagic.Controls.ButtonWithStyle lampButton;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ToolTip toolTip1;
    private ConsoleStatusLED statusLEDResource;
    /// <summary>
    /// Set by the id constructor or by SetConfig; the display handler uses it for its first online
    /// check.
    /// </summary>
    private string configID;
    private ConsoleLabel shutterLabel;
    private ConsoleLabel shutterPosition;
    private Crownwood.DotNetMagic.Menus.PopupMenu popup;
    /// <summary>
    /// Original state-text geometry and alarm icon position, captured after InitializeComponent so
    /// the display handler can switch between the two state-text layouts.
    /// </summary>
    private System.Drawing.Point origStateTextLocation;
    private System.Drawing.Size origStateTextSize;
    private System.Windows.Forms.PictureBox alarmHelp;
    private System.Drawing.Point origAlarmHelpLocation;
    /// <summary>
    /// Horizontal gap from the alarm icon's left edge to the state text's left edge; when the icon
    /// is hidden the text is widened by this amount.
    /// </summary>
    private int stateTextShiftX;

    /// <summary>
    /// COM registration hooks that mark the control as safe for scripting when the assembly is
    /// registered or unregistered.
    /// </summary>
    [ComRegisterFunction]
    public static void RegisterFunction( Type t )
    {
      ComHelper.RegisterSafeForScripting( t );
    }

    [ComUnregisterFunction]
    public static void UnregisterFunction( Type t )
    {
      ComHelper.UnregisterSafeForScripting( t );
    }

    /// <summary>
    /// Shared body of both constructors. Resources must be initialized before InitializeComponent
    /// and before any GetString call, and controls can only be styled after InitializeComponent has
    /// created them. The whole body sits in one try block, so a failure is only logged and leaves
    /// the panel partly built.
    /// </summary>
    private void ConstructTUVControlPanel()
    {
      try
      {
        SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
          ControlStyles.DoubleBuffer, true );
        // A missing identity counts as invalid, which later selects the Software system style and
        // keeps ConnectToServer from looking up a detector interface.
        validIdentity = ( identityInfo != null ) ? identityInfo.IsValid
                                                            : false;
        this.statusLEDResource = new ConsoleStatusLED();

        // Loads and initializes the resource tables used by every Resources.GetString call below.
        Utilities.DemandLoad();
        Talrelor.ACQUITY.Resources.Initialize( this.GetType().Assembly );
        Talrelor.ACQUITY.AcquityResources.SetCulture();

        InitializeComponent();
        // Created after InitializeComponent; it supplies the launch-console menu handler, keeps
        // the console arguments for reconnecting, and shows the lamp-hours warning.
        this.cpConsoleButton1 = new CPConsoleButton( this, false );
        AutoScaleMode = AutoScaleMode.Font;
        consoleLabel1.Text = Resources.GetString( "TUVName" );

        // The external definition of system style is mapped at system
        // startup; it defines the general fonts and other visual definitions
        // for instrument control panels. This is used to define the style
        // of the control panel. The console style should be inherited
        // inside the control panel.
        AcquitySettings.SystemTypes systemStyle = ( validIdentity == false ) ?
                                  AcquitySettings.SystemTypes.Software
                                  : identityInfo.DefaultSystemType;
        // Only the Dionex system type selects the Dionex font facade; every other type, including
        // Software, gets the Thales facade.
        Globals.systemStyle.Type = systemStyle;

        // Set the console style; the console style dictates the fonts used in
        // console controls. This is a property of the console control.
        ConsoleFontDef.Facade = ( systemStyle == AcquitySettings.SystemTypes.Dionex )
          ? ConsoleFacadeType.Dionex
          : ConsoleFacadeType.Thales;

        // Set the background of the control panel to the corresponding colors.
        BackColor = ConsoleStyles.GetColor( BackgroundStyleType.clGray );
        // Only ConsoleLabel controls directly in Controls get the gray background; other children
        // keep their designer colors.
        ConsoleStyles.ChangeBackground( this, BackgroundStyleType.clGray );
        foreach( Control ctrl in Controls )
        {
          if( ctrl is ConsoleLabel )
            ConsoleStyles.ChangeBackground( ctrl, BackgroundStyleType.clGray );
        }
        // Initialize the popup menu
        Crownwood.DotNetMagic.Menus.MenuCommand autozeroMenu =
          new Crownwood.DotNetMagic.Menus.MenuCommand(
          Resources.GetString( "TUVControlPanel_AutoZero" ),
          new EventHandler( this.autozeroMenu_Click ) );

        Crownwood.DotNetMagic.Menus.MenuCommand resetMenu =
          new Crownwood.DotNetMagic.Menus.MenuCommand(
          Resources.GetString( "Menu_ResetTUV" ),
          new EventHandler( this.resetMenu_Click ) );

        Crownwood.DotNetMagic.Menus.MenuCommand helpMenu =
          new Crownwood.DotNetMagic.Menus.MenuCommand(
          Resources.GetString( "TUVControlPanel_Help" ),
          new EventHandler( this.helpMenu_Click ) );

        popup = new Crownwood.DotNetMagic.Menus.PopupMenu();

        // Final menu order is Autozero, separator, an optional Launch Console item, Reset and
        // Help.
        popup.MenuCommands.AddRange( new Crownwood.DotNetMagic.Menus.MenuCommand[] {
          autozeroMenu,
          new Crownwood.DotNetMagic.Menus.MenuCommand("-") });

        // The Launch Console item is added only when the host process name does not begin with
        // ACQUITYConsole, compared case-insensitively.
        if (!Process.GetCurrentProcess().ProcessName.StartsWith("ACQUITYConsole",
          StringComparison.InvariantCultureIgnoreCase))
        {
          popup.MenuCommands.Add(new Crownwood.DotNetMagic.Menus.MenuCommand(
          Resources.GetString("Launch_Console"),
          new EventHandler(cpConsoleButton1.LaunchConsoleMenuEvent)));
        }

        popup.MenuCommands.AddRange( new Crownwood.DotNetMagic.Menus.MenuCommand[] {
          resetMenu,
          helpMenu });

        // Autozero is enabled only while the detector reports itself available, and Reset only
        // while it is not held exclusively; both handlers disable the item when there is no
        // connection.
        autozeroMenu.Update += new EventHandler( MenuItemOnlineOffline );
        resetMenu.Update += new EventHandler( MenuItemNotExclusive );

        // The bitmaps come from embedded resources in the named assembly.
        lampError = Crownwood.DotNetMagic.Common.ResourceHelper.LoadBitmap(
          "Talrelor.Console.CommonForms", "Talrelor.ACQUITY.Images.LampErrorTool_small.gif", new System.Drawing.Point( 0, 0 ) );
        lampOff = Crownwood.DotNetMagic.Common.ResourceHelper.LoadBitmap(
          "Talrelor.Console.CommonForms", "Talrelor.ACQUITY.Images.LampOffTool_small.gif", new System.Drawing.Point( 0, 0 ) );
        lampOn = Crownwood.DotNetMagic.Common.ResourceHelper.LoadBitmap(
          "Talrelor.Console.CommonForms", "Talrelor.ACQUITY.Images.LampOnTool_small.gif", new System.Drawing.Point( 0, 0 ) );

        TraceLog.Initialize("AcquityConsoleLog.txt", true);

        // Initialize the region for masking edge of status LED. This is created only once at the beginning.
        maskBmp = statusLEDResource.LEDBitmap( LED.Mode.StatusMacIdle );
        // The mask region is taken from the LED's idle-mode bitmap, with black as the key color
        // passed to GetRegion.
        maskLEDRegion = ConsoleStyles.GetRegion( maskBmp, Color.Black, true );

        // Since we start off sensing online, we need to make the LED off to avoid seeing lamping.
        statusLed.Region = maskLEDRegion;

        //get the original location of the alarm state text, alarm help icon and Location and Size of stateText
        origStateTextLocation = new Point( stateText.Location.X, stateText.Location.Y );
        // Copies the current positions as new values, so later moves of stateText do not change
        // these saved originals.
        origAlarmHelpLocation = new Point( alarmHelp.Location.X, alarmHelp.Location.Y );
        origStateTextSize = new Size( stateText.Size.Width, stateText.Size.Height );
        //calculate the state text  x-shift
        stateTextShiftX = stateText.Location.X - alarmHelp.Location.X;

        // initialize and start realtime status thread
        realtimeThread = new RealtimeThread( this );
        // The fetch handler returns the status object and the display handler receives it, so all
        // panel updates go through this pair.
        realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler( realtimeThread_DisplayStatusDataEvent );
        realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler( realtimeThread_RealTimeThreadEvent );
      }
      catch ( Exception ex ) { TraceLog.WriteException( ex ); }
    }

    /// <summary>
    /// Last exclusive flag seen while online; it is pushed to every IConsoleControl child on each
    /// update and kept unchanged while offline.
    /// </summary>
    bool Exclusive = false;
    CPConsoleButton cpConsoleButton1 = null;
    /// <summary>
    /// One flag per lamp state, recomputed from the status XML on each update; at most one is true,
    /// and all are false for an unrecognized lamp string.
    /// </summary>
    bool bLampOff = false;
    bool bLampLighting = false;
    bool bLampWarmup = false;
    bool bLampOn = false;
    bool bLampError = false;
    bool bLampAvailable = false;
    bool bDualMode = false;
    bool isOffline = false;
    bool useLongName = false;
    bool roundedCorners = false;
    /// <summary>
    /// Field initializers run before the constructor body, so identityInfo is already set when
    /// ConstructTUVControlPanel checks it.
    /// </summary>
    IdentityInfo identityInfo = Identity.Info();
    bool validIdentity = false;
    /// <summary>
    /// Help topic id of the current alarm; -1 means no help is available and the alarm icon click
    /// does nothing.
    /// </summary>
    int alarmID = -1;
    /// <summary>
    /// Cache for the InstrumentID property; it stays empty until a connected interface supplies a
    /// name.
    /// </summary>
    string instrumentID = "";

    /// <summary>
    /// Constructor.
    /// </summary>
    public TUVControlPanel()
    {
      // Leaves configID null; a later SetConfig call can supply it.
      ConstructTUVControlPanel();
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public TUVControlPanel( string id )
    {
      // configID is stored before construction, so it is already set when the first status update
      // runs.
      configID = id;
      ConstructTUVControlPanel();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Disposes the designer container, which owns the image list and the tooltip.
      if( disposing )
        if ( components != null )
          components.Dispose();
      base.Dispose( disposing );
    }


    //-------------------------------------------------------------------------------
    public void SetConfig( string id )
    //-------------------------------------------------------------------------------
    {
      // Acts only when the panel context is locked; otherwise the call is ignored and configID
      // stays unchanged.
      using( ControlPanelContext context = new ControlPanelContext() )
      {
        if (context.IsLocked)
        {
          configID = id;
          bool b = false;

          Talrelor.ACQUITY.Remote.IInstrumentBase iremoteBase = Globals.Remote.GetControlPanelRemoteInterface(configID);
          b = iremoteBase != null;
          // If the interface found for this id is not IRemoteTUV, or none is found, iRemoteTUV
          // becomes null and the panel behaves as disconnected.
          iRemoteTUV = iremoteBase as Talrelor.ACQUITY.Remote.IRemoteTUV;
        }
      }
    }


    //-------------------------------------------------------------------------------
    public bool UseLongName
    //-------------------------------------------------------------------------------
    {
      get
      {
        return useLongName;
      }

      // Turning the flag on with a connection shows the remote name at once; turning it off does
      // not restore the label text.
      set
      {
        useLongName = value;
        if( ( useLongName ) && ( iRemoteTUV != null ) )
        {
          consoleLabel1.Text = iRemoteTUV.Name;
        }
      }
    }

    //-------------------------------------------------------------------------------
    public bool RoundedCorners
    //-------------------------------------------------------------------------------
    {
      get
      {
        return roundedCorners;
      }

      set
      {
        roundedCorners=value;
      }
    }
    //-------------------------------------------------------------------------------
    protected override void OnLayout( LayoutEventArgs levent )
    //-------------------------------------------------------------------------------
     {
       // The corners are re-cut on every layout pass, so they follow size changes.
       if ( RoundedCorners ) ConsoleStyles.MakeRoundedCorners( this);
       base.OnLayout(levent);
     }

    //-------------------------------------------------------------------------------
    public string InstrumentID
    //-------------------------------------------------------------------------------
    {
      // Fills the cache with iRemoteTUV.Name on the first read that has a connection. Any
      // exception is swallowed and the current cached value, possibly empty, is returned.
      get
      {
        try
        {
          if ( string.IsNullOrEmpty( instrumentID ) )
          {
            if ( iRemoteTUV != null )
              instrumentID = iRemoteTUV.Name;
          }
        }
        catch
        {
        }
        return instrumentID;
      }
    }

    //-------------------------------------------------------------------------------
    private void realtimeThread_RealTimeThreadEvent(out object statusObject )
    //-------------------------------------------------------------------------------
    {
      // Starts as null so that, with no connection or on an exception, the display handler
      // receives null and shows the not-connected state.
      statusObject = null;
      try
      {
        if (iRemoteTUV != null)
        {
          // Status is requested by instrument name, so the InstrumentID cache must resolve before
          // any status arrives.
          string statusXml = InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteTUV>.StatusXml(InstrumentID);
          statusObject = statusXml;
        }
      }
      catch(Exception ex)
      {
        TraceLog.WriteException(ex);
      }
    }

    //-------------------------------------------------------------------------------
    private void realtimeThread_DisplayStatusDataEvent( object oStatusXml )
    //-------------------------------------------------------------------------------
    {
      // Turns one status XML string into the whole display. It reads the fields, derives the lamp
      // and visibility flags, sets the texts, the LED and the lamp button, lays out the state text
      // and pushes the offline and exclusive flags to the child controls. Any exception is logged
      // and leaves the rest of the update unapplied.
      try
      {
        if( iRemoteTUV != null )
        {
          // This first online check, by configID, is overwritten by the second check below, which
          // uses InstrumentID.
          isOffline = !InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteTUV>.IsOnline( configID );
          // Reads the cached instrumentID field, which the InstrumentID getter fills, to pick a
          // role name for the title; the generic name is shown when there is no role.
          if( string.IsNullOrEmpty( TUVGlobals.RoleName( instrumentID ) ) )
            consoleLabel1.TruncatedText = Resources.GetString( "TUVName" );
          else
            consoleLabel1.TruncatedText = TUVGlobals.RoleName( instrumentID );
        }
        // Localized enumeration texts. Status fields are matched against them by exact string
        // equality, so the XML must carry the same display strings.
        string initializingState = Resources.GetICSEnumeration( "tSystemState", "SystemStateInitializing_0" );
        string idleState = Resources.GetICSEnumeration( "tSystemState", "SystemStateIdle_1" );
        string warmupState = Resources.GetICSEnumeration( "tSystemState", "SystemStateGettingReady_2" );
        string runningState = Resources.GetICSEnumeration( "tSystemState", "SystemStateRunning_4" );
        string errorState = Resources.GetICSEnumeration( "tSystemState", "SystemStateError_5" );
        string tuvError = Resources.GetString( "Error_TUVError" );

        string notConnected = Resources.GetString( "TUVControlPanel_NotConnected" );
        string sprTextDelimiter = Resources.GetString("State_Delimiter");

        string lampOff = Resources.GetICSEnumeration( "tLampState", "LampOff_0" );
        string lampLighting = Resources.GetICSEnumeration( "tLampState", "LampLighting_1" );
        string lampWarmup = Resources.GetICSEnumeration( "tLampState", "LampWarmup_2" );
        string lampOn = Resources.GetICSEnumeration( "tLampState", "LampOn_3" );
        string lampError = Resources.GetICSEnumeration( "tLampState", "LampError_4" );
        string fidNoiseTest = Resources.GetICSEnumeration( "tFunction", "Fid_LcChromatogram_1001" );
        string fidDiagnosticTest = Resources.GetICSEnumeration( "tFunction", "Fid_Diagnostic_1" );
        string fidStateNoiseNull = Resources.GetICSEnumeration( "tFunctionTextID", "FidState_NoiseNull_140_0" );

        if( iRemoteTUV != null )
          isOffline = !InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteTUV>.IsOnline( InstrumentID );
        // Parsing requires both a connection and a fetched status; otherwise the else branch shows
        // not connected.
        if ( ( iRemoteTUV != null ) && ( oStatusXml != null ) )
        {
          // Get status info down from server
          string statusXml = (string)oStatusXml;

          // Parse the status XML
          XmlDocument docStatus = new XmlDocument();
          // No resolver, so LoadXml resolves no external entities or DTDs.
          docStatus.XmlResolver = null;
          docStatus.LoadXml( statusXml );
          XmlNode docElem = docStatus.DocumentElement;
          // A missing element makes the indexer return null, which throws here; the outer catch
          // then logs it and skips the rest of the update.
          string state = docElem[ "State" ].InnerText;
          string func = docElem[ "Function" ].InnerText;
          string funcTextID = docElem[ "FunctionTextID" ].InnerText;  
          if ( funcTextID == fidStateNoiseNull )
            funcTextID = string.Empty; // Do not show function text id when fid state is NoiseNull.
          string filterPosition = docElem[ "FilterPosition" ].InnerText;
          string lamp = docElem[ "Lamp" ].InnerText;
          string ledState = docElem[ "LedState" ].InnerText;
          bool exclusive = InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteTUV>.IsExclusive( InstrumentID );
          // While offline, the exclusive value from the server is still used for the lamp button
          // but not stored in Exclusive.
          if (!isOffline)
            Exclusive = exclusive;

          // Calculate Lamp Hours text.
          float lampHoursThreshold = System.Convert.ToSingle(docElem["LampHoursThreshold"].InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
          float lampHours = System.Convert.ToSingle(docElem["LampHours"].InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
          int warnCount = 0;
          string sLampHoursText = string.Empty;
          if ((lampHours > lampHoursThreshold) && lampHoursThreshold > 0)
          {
            warnCount++;
            // Maintanence required
            sLampHoursText += Resources.GetString("TUVLampHoursWarning");
          }
          // Called on every update, so an empty string clears an earlier warning.
          cpConsoleButton1.SetState(sLampHoursText);

          bLampOff = (lamp == lampOff);
          bLampLighting = (lamp == lampLighting);
          bLampWarmup = ( lamp == lampWarmup );
          bLampOn = (lamp == lampOn);
          bLampError = (lamp == lampError);

          // Only the Off and On lamp states count as stable; Lighting, Warmup, Error or any
          // unrecognized text disables the lamp button and shows the error image.
          bool canOn = ( bLampOff || bLampOn );
          // The button can be used only when online, not exclusive and not in a transitional lamp
          // state.
          bLampAvailable = ( !isOffline && !exclusive && !bLampLighting && !bLampWarmup );

          bool canOff = ( !bLampOn );

          // While initializing or collecting dark current, every channel field is hidden.
          bool isInitializing = ( docElem[ "State" ].InnerText == Resources.GetICSEnumeration( "tSystemState", "SystemStateInitializing_0" ) );
          bool isCollectingDark = ( docElem[ "DataMode" ].InnerText == Resources.GetICSEnumeration( "tDataStatus", "DataCalibrating_2" ) );
          bool conditionShutter = ( filterPosition == Resources.GetICSEnumeration( "tFilterPosition", "FilterPositionShutter_3" ) );
          bool hideAllFields = false;
          if ( ( isInitializing ) || ( isCollectingDark ) )
          {
            hideAllFields = true;
          }

          // With the filter at the shutter position, the absorbance readouts are hidden and the
          // shutter labels shown instead.
          SetChannelAVisibility( !conditionShutter, hideAllFields );

          shutterLabel.Visible = ( hideAllFields ) ? false : conditionShutter;
          shutterPosition.Visible = ( hideAllFields ) ? false : conditionShutter;

          // Update the channel A wavelength and absorbances
          XmlNode channelANode = docElem[ "ChannelA" ];

          // Set the font style and text for Lamp state, when the lamp is not on
          if( canOff )
          {
            channelAAbsorbance.ConsoleFontStyle = FontStyleType.clTUVStrikesLabel;
            // When the lamp is not on, the lamp state text replaces the absorbance number, drawn
            // in the label font style.
            channelAAbsorbance.TruncatedText = lamp;
          }
          else
          {
            // Set the absorbance for channel A
            channelAAbsorbance.ConsoleFontStyle = FontStyleType.clRealtimeValue;
            // Absorbance text is shown exactly as sent, without numeric reformatting here.
            channelAAbsorbance.Text = channelANode[ "Absorbance" ].InnerText;
          }

          // Set the wavelength for channel A
          waveBoxA.Text = channelANode[ "Wavelength" ].InnerText;

          // Dual mode is the only case where channel B fields are shown.
          bDualMode = ( docElem[ "DataMode" ].InnerText == Resources.GetICSEnumeration( "tDataStatus", "DataDual_4" ) );

          // Outside dual mode the channel B texts keep their last values but are hidden by
          // SetChannelBVisibility.
          if ( bDualMode )
          {
            // Update channel B stuff
            XmlNode channelBNode = docElem[ "ChannelB" ];

            // Set the font style and text for the Absorbance, when the lamp is not on
            if( canOff )
            {
              channelBAbsorbance.ConsoleFontStyle = FontStyleType.clTUVStrikesLabel;
              channelBAbsorbance.TruncatedText = lamp;
            }
            else
            {
              // Set the absorbance for channel B
              channelBAbsorbance.ConsoleFontStyle = FontStyleType.clRealtimeValue;
              channelBAbsorbance.Text = channelBNode[ "Absorbance" ].InnerText;
            }

            // Set the wavelength for channel B
            waveBoxB.Text = channelBNode[ "Wavelength" ].InnerText;
          }
          SetChannelBVisibility( bDualMode, !conditionShutter, hideAllFields );

          // canOn is passed as the stable-state flag, so any non-stable lamp state takes the error
          // path.
          SetLampControl( bLampOn, bLampAvailable, canOn );

          // The LED mode comes from the server's LedState string.
          statusLed.Mode = statusLEDResource.StringToMode( ledState );

          // State text and some control visibility
          if ( state == errorState )
            stateText.ConsoleFontStyle = FontStyleType.clAlarmTitleMessage;
          else
            stateText.ConsoleFontStyle = FontStyleType.clTUVStrikesLabel;

          // In error state the alarm text and help icon are shown when the alarm text is
          // non-empty; otherwise a generic error text is shown without the icon.
          if (state == errorState)
          {
            XmlNode alarmNode = docElem["LedAlarm"];
            if (alarmNode["Text"].InnerText != "")
            {
              stateText.TruncatedText = alarmNode["Text"].InnerText;
              // Alarm help is disabled (-1) when the compatibility layer reports IsServer140;
              // otherwise the alarm ID is parsed as a 16-bit integer.
              alarmID = TUVGlobals.Compat(iRemoteTUV.Name).IsServer140 == false ? System.Convert.ToInt16(alarmNode["ID"].InnerText) : -1;
              alarmHelp.Visible = true;
            }
            else
            {
              stateText.TruncatedText = tuvError;
              alarmHelp.Visible = false;
            }
          }
          else if (state == warmupState)
          {
            // For example, the getting-ready state text, the delimiter and the function text are
            // joined into one line.
            stateText.TruncatedText = state + sprTextDelimiter + funcTextID;
            alarmHelp.Visible = false;
          }
          else if (state == runningState)
          {
            // During the noise test the function text is appended only while the countdown parses
            // as a number greater than zero; a zero or unparsable countdown shows the state alone.
            if (func == fidNoiseTest)
            {
              string timeInSeconds = docElem["MbfCountdown"].InnerText;
              double dblTime;
              if (double.TryParse(timeInSeconds, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out dblTime) && (dblTime > 0)) // Start frequency
              {
                stateText.TruncatedText = state + sprTextDelimiter + funcTextID;
              }
              else
              {
                // TimeRemaining frequency
                stateText.TruncatedText = state;
              }
            }
            else if (func == fidDiagnosticTest)
            {
              // The diagnostic test shows only its function text, without the state.
              stateText.TruncatedText = funcTextID;
            }
            else
            {
              // Any other running function shows the function name, the delimiter and its text.
              stateText.TruncatedText = func + sprTextDelimiter + funcTextID;
            }
            alarmHelp.Visible = false;
          }
          else if (state == initializingState)
          {
            //For the state initializing, we want to show only the function text string.
            stateText.TruncatedText = funcTextID;
            alarmHelp.Visible = false; 
          }
          else if (state == idleState)
          {
            //For the state idle, we want to show only the function text string.
            stateText.TruncatedText = funcTextID;
            alarmHelp.Visible = false;
          }
          else
          {
            // Unknown states show the raw state text.
            stateText.TruncatedText = state;
            alarmHelp.Visible = false;
          }
        }
        else
        {
          // Set LED and state to "not connected"
          statusLed.Mode = LED.Mode.StatusMacNone;
          isOffline = true;
          stateText.TruncatedText = notConnected;
        }

        // With the icon visible, stateText goes back to its original place and size. Otherwise it
        // starts at the icon's X and gains stateTextShiftX in width; for example, text at X 40 and
        // icon at X 20 moves to X 20 and grows by 20.
        if ( alarmHelp.Visible ) 
        {
          stateText.Location = new System.Drawing.Point( origStateTextLocation.X, origStateTextLocation.Y );
          stateText.Size = new Size( origStateTextSize.Width, origStateTextSize.Height );
        }
        else
        {
          stateText.Location = new System.Drawing.Point( origAlarmHelpLocation.X, origStateTextLocation.Y );
          stateText.Size = new Size( origStateTextSize.Width + stateTextShiftX, origStateTextSize.Height );
        }

        // Invalidates the children too, so every relabeled control is repainted.
        this.Invalidate(true);

        // Do online offline for all controls that implement the IConsoleControl interface
        foreach (Control ctrl in this.Controls)
        {
          // Only direct children that implement IConsoleControl are updated; the plain Label and
          // the PictureBox are skipped.
          if( ctrl is IConsoleControl )
          {
            IConsoleControl ctl = ( IConsoleControl ) ctrl;
            ctl.Offline = isOffline;
            ctl.Exclusive = Exclusive;
          }
        }
      }
      catch ( Exception ex )
      {
        // A malformed or partial status leaves the display as the last successful update left it.
        TraceLog.WriteException( ex );
      }
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( TUVControlPanel ) );
      this.label13 = new ConsoleLabel();
      this.label10 = new ConsoleLabel();
      this.channelBAbsorbance = new ConsoleLabel();
      this.consoleLabel3 = new ConsoleLabel();
      this.channelAAULabel = new ConsoleLabel();
      this.channelAAbsorbance = new ConsoleLabel();
      this.waveBoxA = new ConsoleLabel();
      this.waveBoxB = new ConsoleLabel();
      this.channelBAULabel = new ConsoleLabel();
      this.label27 = new ConsoleLabel();
      this.consoleLabel1 = new ConsoleLabel();
      this.statusLed = new ConsoleStatusLED();
      this.stateText = new ConsoleLabel();
      this.lampImageList = new System.Windows.Forms.ImageList( this.components );
      this.lampButton = new Crownwood.DotNetMagic.Controls.ButtonWithStyle();
      this.label2 = new System.Windows.Forms.Label();
      this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
      this.shutterLabel = new ConsoleLabel();
      this.shutterPosition = new ConsoleLabel();
      this.alarmHelp = new System.Windows.Forms.PictureBox();
      ( (System.ComponentModel.ISupportInitialize)( this.label13 ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.label10 ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.channelBAbsorbance ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.consoleLabel3 ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.channelAAULabel ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.channelAAbsorbance ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.waveBoxA ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.waveBoxB ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.channelBAULabel ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.label27 ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.consoleLabel1 ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.statusLed ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.stateText ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.shutterLabel ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.shutterPosition ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.alarmHelp ) ).BeginInit();
      this.SuspendLayout();
      // 
      // label13
      // 
      this.label13.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.label13.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.label13.ConsoleFontStyle = FontStyleType.clLabel;
      this.label13.DecimalPlaces = -1;
      this.label13.Exclusive = false;
      resources.ApplyResources( this.label13, "label13" );
      this.label13.ForeColor = System.Drawing.Color.FromArgb( 80, 95, 110 );
      this.label13.Name = "label13";
      this.label13.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.label13.Offline = false;
      this.label13.WordWrap = false;
      this.label13.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      // 
      // label10
      // 
      this.label10.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.label10.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.label10.ConsoleFontStyle = FontStyleType.clLabel;
      this.label10.Cursor = System.Windows.Forms.Cursors.Hand;
      this.label10.DecimalPlaces = -1;
      this.label10.Exclusive = false;
      resources.ApplyResources( this.label10, "label10" );
      this.label10.ForeColor = System.Drawing.Color.FromArgb( 80, 95, 110 );
      this.label10.Name = "label10";
      this.label10.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.label10.Offline = false;
      this.label10.WordWrap = false;
      this.label10.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      // 
      // channelBAbsorbance
      // 
      this.channelBAbsorbance.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.channelBAbsorbance.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.channelBAbsorbance.ConsoleFontStyle = FontStyleType.clTUVAbsorbanceLabel;
      this.channelBAbsorbance.DecimalPlaces = -1;
      this.channelBAbsorbance.Exclusive = false;
      resources.ApplyResources( this.channelBAbsorbance, "channelBAbsorbance" );
      this.channelBAbsorbance.ForeColor = System.Drawing.Color.Silver;
      this.channelBAbsorbance.Name = "channelBAbsorbance";
      this.channelBAbsorbance.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.channelBAbsorbance.Offline = false;
      this.channelBAbsorbance.WordWrap = false;
      this.channelBAbsorbance.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      // 
      // consoleLabel3
      // 
      this.consoleLabel3.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.consoleLabel3.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.consoleLabel3.ConsoleFontStyle = FontStyleType.clLabel;
      this.consoleLabel3.DecimalPlaces = -1;
      this.consoleLabel3.Exclusive = false;
      resources.ApplyResources( this.consoleLabel3, "consoleLabel3" );
      this.consoleLabel3.ForeColor = System.Drawing.Color.FromArgb( 80, 95, 110 );
      this.consoleLabel3.Name = "consoleLabel3";
      this.consoleLabel3.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.consoleLabel3.Offline = false;
      this.consoleLabel3.WordWrap = false;
      this.consoleLabel3.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      // 
      // channelAAULabel
      // 
      this.channelAAULabel.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.channelAAULabel.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.channelAAULabel.ConsoleFontStyle = FontStyleType.clLabel;
      this.channelAAULabel.DecimalPlaces = -1;
      this.channelAAULabel.Exclusive = false;
      resources.ApplyResources( this.channelAAULabel, "channelAAULabel" );
      this.channelAAULabel.ForeColor = System.Drawing.Color.FromArgb( 80, 95, 110 );
      this.channelAAULabel.Name = "channelAAULabel";
      this.channelAAULabel.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.channelAAULabel.Offline = false;
      this.channelAAULabel.WordWrap = false;
      this.channelAAULabel.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      // 
      // channelAAbsorbance
      // 
      this.channelAAbsorbance.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.channelAAbsorbance.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.channelAAbsorbance.ConsoleFontStyle = FontStyleType.clTUVAbsorbanceLabel;
      this.channelAAbsorbance.DecimalPlaces = -1;
      this.channelAAbsorbance.Exclusive = false;
      resources.ApplyResources( this.channelAAbsorbance, "channelAAbsorbance" );
      this.channelAAbsorbance.ForeColor = System.Drawing.Color.Silver;
      this.channelAAbsorbance.Name = "channelAAbsorbance";
      this.channelAAbsorbance.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.channelAAbsorbance.Offline = false;
      this.channelAAbsorbance.WordWrap = false;
      this.channelAAbsorbance.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      // 
      // waveBoxA
      // 
      this.waveBoxA.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.waveBoxA.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.waveBoxA.ConsoleFontStyle = FontStyleType.clSetpointValue;
      this.waveBoxA.Cursor = System.Windows.Forms.Cursors.Hand;
      this.waveBoxA.DecimalPlaces = -1;
      this.waveBoxA.Exclusive = false;
      resources.ApplyResources( this.waveBoxA, "waveBoxA" );
      this.waveBoxA.ForeColor = System.Drawing.Color.Blue;
      this.waveBoxA.Name = "waveBoxA";
      this.waveBoxA.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.waveBoxA.Offline = false;
      this.waveBoxA.WordWrap = false;
      this.waveBoxA.Click += new System.EventHandler( this.waveBoxA_Click );
      // 
      // waveBoxB
      // 
      this.waveBoxB.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.waveBoxB.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.waveBoxB.ConsoleFontStyle = FontStyleType.clSetpointValue;
      this.waveBoxB.Cursor = System.Windows.Forms.Cursors.Hand;
      this.waveBoxB.DecimalPlaces = -1;
      this.waveBoxB.Exclusive = false;
      resources.ApplyResources( this.waveBoxB, "waveBoxB" );
      this.waveBoxB.ForeColor = System.Drawing.Color.Blue;
      this.waveBoxB.Name = "waveBoxB";
      this.waveBoxB.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.waveBoxB.Offline = false;
      this.waveBoxB.WordWrap = false;
      this.waveBoxB.Click += new System.EventHandler( this.waveBoxB_Click );
      // 
      // channelBAULabel
      // 
      this.channelBAULabel.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.channelBAULabel.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.channelBAULabel.ConsoleFontStyle = FontStyleType.clLabel;
      this.channelBAULabel.DecimalPlaces = -1;
      this.channelBAULabel.Exclusive = false;
      resources.ApplyResources( this.channelBAULabel, "channelBAULabel" );
      this.channelBAULabel.ForeColor = System.Drawing.Color.FromArgb( 80, 95, 110 );
      this.channelBAULabel.Name = "channelBAULabel";
      this.channelBAULabel.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.channelBAULabel.Offline = false;
      this.channelBAULabel.WordWrap = false;
      this.channelBAULabel.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      // 
      // label27
      // 
      this.label27.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.label27.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.label27.ConsoleFontStyle = FontStyleType.clLabel;
      this.label27.Cursor = System.Windows.Forms.Cursors.Hand;
      this.label27.DecimalPlaces = -1;
      this.label27.Exclusive = false;
      resources.ApplyResources( this.label27, "label27" );
      this.label27.ForeColor = System.Drawing.Color.FromArgb( 80, 95, 110 );
      this.label27.Name = "label27";
      this.label27.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.label27.Offline = false;
      this.label27.WordWrap = false;
      this.label27.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      // 
      // consoleLabel1
      // 
      this.consoleLabel1.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.consoleLabel1.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.consoleLabel1.ConsoleFontStyle = FontStyleType.clLabel;
      this.consoleLabel1.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.consoleLabel1.DecimalPlaces = -1;
      this.consoleLabel1.Exclusive = false;
      resources.ApplyResources( this.consoleLabel1, "consoleLabel1" );
      this.consoleLabel1.ForeColor = System.Drawing.Color.FromArgb( 80, 95, 110 );
      this.consoleLabel1.Name = "consoleLabel1";
      this.consoleLabel1.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.consoleLabel1.Offline = false;
      this.consoleLabel1.WordWrap = false;
      this.consoleLabel1.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      // 
      // statusLed
      // 
      resources.ApplyResources( this.statusLed, "statusLed" );
      this.statusLed.Mode = LED.Mode.Off;
      this.statusLed.Name = "statusLed";
      this.statusLed.TabStop = false;
      this.statusLed.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      // 
      // stateText
      // 
      this.stateText.AutoEllipsis = true;
      this.stateText.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.stateText.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.stateText.ConsoleFontStyle = FontStyleType.clTUVStrikesLabel;
      this.stateText.DecimalPlaces = -1;
      this.stateText.Exclusive = false;
      resources.ApplyResources( this.stateText, "stateText" );
      this.stateText.ForeColor = System.Drawing.Color.Navy;
      this.stateText.Name = "stateText";
      this.stateText.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.stateText.Offline = false;
      this.stateText.WordWrap = false;
      this.stateText.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      // 
      // lampImageList
      // 
      this.lampImageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "lampImageList.ImageStream" ) ) );
      this.lampImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.lampImageList.Images.SetKeyName( 0, "" );
      this.lampImageList.Images.SetKeyName( 1, "" );
      this.lampImageList.Images.SetKeyName( 2, "" );
      // 
      // lampButton
      // 
      this.lampButton.Image = ( (System.Drawing.Image)( resources.GetObject( "lampButton.Image" ) ) );
      resources.ApplyResources( this.lampButton, "lampButton" );
      this.lampButton.Name = "lampButton";
      this.toolTip1.SetToolTip( this.lampButton, resources.GetString( "lampButton.ToolTip" ) );
      this.lampButton.Click += new System.EventHandler( this.lampButton_Click );
      this.lampButton.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      // 
      // label2
      // 
      resources.ApplyResources( this.label2, "label2" );
      this.label2.ForeColor = System.Drawing.Color.Navy;
      this.label2.Name = "label2";
      // 
      // shutterLabel
      // 
      this.shutterLabel.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.shutterLabel.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.shutterLabel.ConsoleFontStyle = FontStyleType.clLabel;
      this.shutterLabel.DecimalPlaces = -1;
      this.shutterLabel.Exclusive = false;
      resources.ApplyResources( this.shutterLabel, "shutterLabel" );
      this.shutterLabel.ForeColor = System.Drawing.Color.FromArgb( 80, 95, 110 );
      this.shutterLabel.Name = "shutterLabel";
      this.shutterLabel.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.shutterLabel.Offline = false;
      this.shutterLabel.WordWrap = false;
      // 
      // shutterPosition
      // 
      this.shutterPosition.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.shutterPosition.ConsoleBackStyle = BackgroundStyleType.clGray;
      this.shutterPosition.ConsoleFontStyle = FontStyleType.clTUVStrikesLabel;
      this.shutterPosition.DecimalPlaces = -1;
      this.shutterPosition.Exclusive = false;
      resources.ApplyResources( this.shutterPosition, "shutterPosition" );
      this.shutterPosition.ForeColor = System.Drawing.Color.Navy;
      this.shutterPosition.Name = "shutterPosition";
      this.shutterPosition.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
      this.shutterPosition.Offline = false;
      this.shutterPosition.WordWrap = false;
      // 
      // alarmHelp
      // 
      this.alarmHelp.Cursor = System.Windows.Forms.Cursors.Hand;
      resources.ApplyResources( this.alarmHelp, "alarmHelp" );
      this.alarmHelp.Name = "alarmHelp";
      this.alarmHelp.TabStop = false;
      this.alarmHelp.Click += new System.EventHandler( this.alarmHelp_Click );
      // 
      // TUVControlPanel
      // 
      this.BackColor = System.Drawing.Color.FromArgb( 226, 234, 243 );
      this.Controls.Add( this.alarmHelp );
      this.Controls.Add( this.shutterPosition );
      this.Controls.Add( this.shutterLabel );
      this.Controls.Add( this.statusLed );
      this.Controls.Add( this.label2 );
      this.Controls.Add( this.lampButton );
      this.Controls.Add( this.label13 );
      this.Controls.Add( this.label10 );
      this.Controls.Add( this.channelBAbsorbance );
      this.Controls.Add( this.consoleLabel3 );
      this.Controls.Add( this.channelAAULabel );
      this.Controls.Add( this.channelAAbsorbance );
      this.Controls.Add( this.waveBoxA );
      this.Controls.Add( this.waveBoxB );
      this.Controls.Add( this.channelBAULabel );
      this.Controls.Add( this.label27 );
      this.Controls.Add( this.consoleLabel1 );
      this.Controls.Add( this.stateText );
      this.Name = "TUVControlPanel";
      resources.ApplyResources( this, "$this" );
      this.MouseUp += new System.Windows.Forms.MouseEventHandler( this.consoleLabel1_MouseUp );
      ( (System.ComponentModel.ISupportInitialize)( this.label13 ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.label10 ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.channelBAbsorbance ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.consoleLabel3 ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.channelAAULabel ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.channelAAbsorbance ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.waveBoxA ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.waveBoxB ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.channelBAULabel ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.label27 ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.consoleLabel1 ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.statusLed ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.stateText ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.shutterLabel ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.shutterPosition ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.alarmHelp ) ).EndInit();
      this.ResumeLayout( false );
    }
    #endregion

    /// <summary>
    /// Reconnects with the console arguments saved by the last ConnectToServer call.
    /// </summary>
    private bool ReconnectToServer()
    {
      return ConnectToServer( cpConsoleButton1.ConsoleArgs );
    }

    /// <summary>
    /// Works only when the panel context is locked; otherwise it returns false without enabling
    /// updates. The remote system is created once and stored globally for reuse, and the detector
    /// interface is looked up by the identity's instrument type.
    /// </summary>
    public bool ConnectToServer( string consoleArgs )
    {
      bool ret = false;
      using( ControlPanelContext context = new ControlPanelContext() )
      {
        if ( context.IsLocked )
        {
          cpConsoleButton1.ConsoleArgs = consoleArgs;
          Connection connect = new Connection();

          try
          {
            if ( Globals.Remote == null )
              Globals.Remote = connect.CreateRemoteSystem( consoleArgs );
            Talrelor.ACQUITY.Remote.IRemote remote = Globals.Remote;
            string sysConfig = remote.RemoteSystem.SystemConfigXml;

            // If pump 0 answers yes to the IsNanoPump command, the Software system style is
            // selected.
            Talrelor.ACQUITY.Remote.IInstrumentBase ipump = remote.RemoteSystem.Pump( 0 );
            if ( ( ipump != null ) && ( ipump.DoCommand( "<IsNanoPump/>" ) ) ) //is nano pump
              Globals.systemStyle.Type = AcquitySettings.SystemTypes.Software;

            //overwrite with system config returned by MassLynx if it is running
            if( Globals.MassLynxIsRunning() )
              sysConfig = remote.RemoteSystem.InstrumentList;
            // The system style is reset from the configuration XML, or from the instrument list
            // when MassLynx is running.
            Globals.systemStyle.SetType(sysConfig);
            // The explicit cast throws if the interface is not IRemoteTUV; the catch then logs it
            // and returns false.
            iRemoteTUV = ( validIdentity == true ) ? (Talrelor.ACQUITY.Remote.IRemoteTUV)remote.GetControlPanelRemoteInterface( identityInfo.InstrumentType ) : null;
            ret = iRemoteTUV != null;
            TraceLog.Write(TraceLevel.Info, "ConnectToServer : " + ret.ToString(), "TUV Control Panel");
          }
          catch (Exception e)
          {
            TraceLog.WriteException(e);
            ret = false;
          }
          // Updates are enabled even when the connection failed, so the display handler then shows
          // the not-connected state.
          realtimeThread.EnableUpdates = true;
        }
      }

      return ret;
    }

    /// <summary>
    /// Opens a dialog limited to 190 to 700 and prefilled with channel A's current wavelength from
    /// fresh status; on OK the value is sent through the compatibility layer. Returns true when
    /// connected, whether or not OK was pressed.
    /// </summary>
    public bool ShowWaveLengthA()
    {
      bool ret = false;

      try
      {
        ParameterForm pf = new ParameterForm( Identity.Info(), "HelpID_SetWavelength" );
        pf.Prompt = string.Format( Resources.GetString( "TUVControlPanel_WavelengthAPrompt" ), Convert.ToChar(955) );
        pf.Units = Resources.GetString( "Wavelength_Units" );
        pf.Text = Resources.GetString( "TUVControlPanel_SetWavelengthA" );
        pf.Minimum = 190;
        pf.Maximum = 700;

        if( iRemoteTUV != null )
        {
          // Get status info down from server
          string statusXml = iRemoteTUV.TuvStatusXml;

          // Parse the status XML
          XmlDocument docStatus = new XmlDocument();
          docStatus.XmlResolver = null;
          docStatus.LoadXml( statusXml );
          XmlNode docElem = docStatus.DocumentElement;

          XmlNode channelANode = docElem[ "ChannelA" ];
          // The dialog's value is set from the XML text as it is received.
          pf.SettingInvariant = channelANode[ "Wavelength" ].InnerText;

          if( pf.ShowDialog() == DialogResult.OK )
          {
            TUVGlobals.Compat( iRemoteTUV.Name ).SetWavelength( Talrelor.ACQUITY.Remote.ServerLibEnum.TUVChannel.ChannelA, pf.SettingValue );
          }
          ret = true;
        }
      }
      catch( Exception ex )
      {
        TraceLog.WriteException( ex );
        ret = false;
      }
      return ret;
    }

    /// <summary>
    /// Same as ShowWaveLengthA, but for channel B; it reads the ChannelB node, which may be absent
    /// outside dual mode, and sends to channel B.
    /// </summary>
    public bool ShowWaveLengthB()
    {
      bool ret = false;

      try
      {
        ParameterForm pf = new ParameterForm( Identity.Info(), "HelpID_SetWavelength");
        pf.Prompt = string.Format( Resources.GetString( "TUVControlPanel_WavelengthBPrompt" ), Convert.ToChar(955) );
        pf.Units = Resources.GetString( "Wavelength_Units" );
        pf.Text = Resources.GetString( "TUVControlPanel_SetWavelengthB" );
        pf.Minimum = 190;
        pf.Maximum = 700;

        if( iRemoteTUV != null )
        {
          // Get status info down from server
          string statusXml = iRemoteTUV.TuvStatusXml;

          // Parse the status XML
          XmlDocument docStatus = new XmlDocument();
          docStatus.XmlResolver = null;
          docStatus.LoadXml( statusXml );
          XmlNode docElem = docStatus.DocumentElement;

          XmlNode channelBNode = docElem[ "ChannelB" ];
          pf.SettingInvariant = channelBNode[ "Wavelength" ].InnerText;

          if( pf.ShowDialog() == DialogResult.OK )
          {
            TUVGlobals.Compat( iRemoteTUV.Name ).SetWavelength( Talrelor.ACQUITY.Remote.ServerLibEnum.TUVChannel.ChannelB, pf.SettingValue );
          }
          ret = true;
        }
      }
      catch( Exception ex )
      {
        TraceLog.WriteException( ex );
        ret = false;
      }
      return ret;
    }

    /// <summary>
    /// Reads the lamp state fresh, asks for confirmation naming the current state, then requests
    /// the opposite. Any state other than On, including Error or Warmup, is treated as off and
    /// leads to a request to turn the lamp on.
    /// </summary>
    public bool SetLamp()
    {
      bool ret = false;

      try
      {
        if( iRemoteTUV != null )
        {
          string deviceStatusDetailXml = iRemoteTUV.TuvStatusXml;

          // Parse the XML
          XmlDocument doc = new XmlDocument();
          doc.XmlResolver = null;
          doc.LoadXml( deviceStatusDetailXml );
          XmlNode root = doc.DocumentElement;
          string lamp = root["Lamp"].InnerText;
          bool lampOn = lamp == Resources.GetICSEnumeration("tLampState", "LampOn_3");

          if( AcquityMessageBox.Show(
            string.Format( Resources.GetString( "TUVControlPanel_SetLampCaption" ),
            ( lampOn ? Resources.GetString( "TUVControlPanel_SetLampOn" ) : Resources.GetString( "TUVControlPanel_SetLampOff" ) ) ),
            Resources.GetString( "TUVControlPanel_SetLampPrompt" ), MessageBoxButtons.YesNo,
            AcquityMessageBox.MessageType.Question,
            Identity.Info(), "HelpID_SetLamp" ) == DialogResult.Yes )
          {
            iRemoteTUV.SetLamp( !lampOn );
          }
          // True means only that a connection existed, not that the user answered Yes.
          ret = true;
        }
      }
      catch( Exception ex )
      {
        TraceLog.WriteException( ex );
        ret = false;
      }
      return ret;
    }

    /// <summary>
    /// Returns true only when connected and the reset call did not throw.
    /// </summary>
    public bool ResetInstrument()
    {
      bool ret = false;

      try
      {
        if( iRemoteTUV != null )
        {
          iRemoteTUV.ResetTuv();
          ret = true;
        }
      }
      catch( Exception ex )
      {
        TraceLog.WriteException( ex );
        ret = false;
      }
      return ret;
    }

    /// <summary>
    /// Returns true only when connected and the autozero call did not throw.
    /// </summary>
    public bool Autozero()
    {
      bool ret = false;

      try
      {
        if( iRemoteTUV != null )
        {
          iRemoteTUV.Autozero();
          ret = true;
        }
      }
      catch( Exception ex )
      {
        TraceLog.WriteException( ex );
        ret = false;
      }
      return ret;
    }

    private void resetMenu_Click(object sender, EventArgs e)
    {
      ResetInstrument();
    }

    private void autozeroMenu_Click(object sender, EventArgs e)
    {
      Autozero();
    }

    /// <summary>
    /// Reads the bLampOn field, so the display handler must update the lamp flags before calling
    /// this. For example, with the shutter open, the lamp on and fields not hidden, all channel A
    /// labels are visible; with the lamp off the AU label stays hidden.
    /// </summary>
    private void SetChannelAVisibility( bool shutterOpen, bool hideAllFields )
    {
      label10.Visible = !hideAllFields;
      channelAAbsorbance.Visible = ( hideAllFields ) ? false : shutterOpen;
      channelAAULabel.Visible = ( !hideAllFields && bLampOn ) ? shutterOpen : false;
      waveBoxA.Visible = !hideAllFields;
      consoleLabel3.Visible = !hideAllFields;
    }

    /// <summary>
    /// Like the channel A rule, but every field also requires dual mode, so all channel B fields
    /// are hidden in single mode.
    /// </summary>
    private void SetChannelBVisibility( bool dual, bool shutterOpen, bool hideAllFields )
    {
      label27.Visible = ( hideAllFields ) ? false : dual;
      channelBAbsorbance.Visible = dual && ( ( hideAllFields ) ? false : shutterOpen );
      channelBAULabel.Visible = dual && ( ( !hideAllFields && bLampOn ) ? shutterOpen : false );
      waveBoxB.Visible = ( hideAllFields ) ? false : dual;
      label13.Visible = ( hideAllFields ) ? false : dual;
    }

    /// <summary>
    /// An unstable lamp state overrides availability and forces the disabled error image; otherwise
    /// the button follows availability and shows the on or off image.
    /// </summary>
    private void SetLampControl( bool isLampOn, bool isLampAvailable, bool isLampInGoodStableState )
    {
      if ( !isLampInGoodStableState )
      {
        lampButton.Enabled = false;
        lampButton.Image = lampError;
      }
      else
      {
        lampButton.Enabled = isLampAvailable;
        lampButton.Image = ( isLampOn ) ? lampOn : lampOff;
      }
    }

    /// <summary>
    /// The panel and most labels route MouseUp here, so a right-click on any of them opens the
    /// popup menu.
    /// </summary>
    private void consoleLabel1_MouseUp(object sender, MouseEventArgs e)
    {
      if( e.Button == MouseButtons.Right )
      {
        // Show the popup menu
        popup.TrackPopup( PointToScreen( new Point( e.X, e.Y ) ) );
      }
    }

    private void waveBoxA_Click(object sender, EventArgs e)
    {
      ShowWaveLengthA();
    }

    private void waveBoxB_Click(object sender, EventArgs e)
    {
      ShowWaveLengthB();
    }

    private void lampButton_Click(object sender, EventArgs e)
    {
      SetLamp();
    }

    /// <summary>
    /// Sender must be the MenuCommand this handler was attached to, since it is cast directly.
    /// </summary>
    private void MenuItemOnlineOffline(object sender, EventArgs e)
    {
      if( iRemoteTUV != null )
        ( (Crownwood.DotNetMagic.Menus.MenuCommand)sender ).Enabled = iRemoteTUV.IsAvailable;
      else
        ( (Crownwood.DotNetMagic.Menus.MenuCommand)sender ).Enabled = false;
    }

    /// <summary>
    /// Sender must be the MenuCommand this handler was attached to, since it is cast directly.
    /// </summary>
    private void MenuItemNotExclusive(object sender, EventArgs e)
    {
      if( iRemoteTUV != null )
        ( (Crownwood.DotNetMagic.Menus.MenuCommand)sender ).Enabled = !iRemoteTUV.IsExclusive;
      else
        ( (Crownwood.DotNetMagic.Menus.MenuCommand)sender ).Enabled = false;
    }

    /// <summary>
    /// Points context help at the control-panel topic, then shows it.
    /// </summary>
    private void helpMenu_Click(object sender, EventArgs e)
    {
      F1HelpFilter.SetDriverHelp( Identity.Info(), this, "HelpID_ControlPanel" );
      F1HelpFilter.ShowContextHelp();
    }

    /// <summary>
    /// Does nothing while there is no alarm ID. After the alarm topic is shown, driver help is
    /// pointed back at the general alarms topic for later help requests.
    /// </summary>
    private void alarmHelp_Click( object sender, EventArgs e )
    {
      if ( alarmID == -1 ) return;
      F1HelpFilter.SetDriverAlarmHelp( Identity.Info(), alarmID );
      F1HelpFilter.ShowContextHelp();
      F1HelpFilter.SetDriverHelp( Identity.Info(), this, "HelpID_Alarms" );
    }
  }
}
