/*
 * A borderless, top-most console form shows the live state of one TUV detector: power and lamp
 * LEDs, absorbance and wavelength for channels A and B, lamp hours, state and alarm text, and a
 * status plot. The remote-aware constructor connects a RealtimeThread whose fetch event runs
 * GetStatusThread to read status XML by instrument name, and whose display event passes that XML
 * to DisplayStatusData. DisplayStatusData updates the controls and the toolbar, and it also caches
 * fields such as isLampOn, isDualMode, isInitializing, currentFilterMode and alarmID. Menu Update
 * handlers and command handlers read those cached fields, so they follow the last status pass.
 * Activated turns polling and plotting on, and Deactivate turns them off; commands go to the
 * remote object directly or through the TUVGlobals helpers, keyed on the detector name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.CommonForms;
using Talrelor.Console.CounterControl;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Summary description for TUVDetectorTopForm.
	/// </summary>
	[ComVisible(false)]
	public class TUVDetectorTopForm : ConsoleForm
	{
		private ConsoleLabel			label1;
		private ConsoleLabel			LeakDetectedLabel;
		/// <summary>
		/// Created only in the remote-aware constructor. Its EnableUpdates flag gates the fetch and
		/// display cycle, and only the Activated handler sets it true.
		/// </summary>
		private RealtimeThread			realtimeThread;
		private ConsolePanel			ledPanel;
		private ConsoleLabel			power;
		private ConsoleLabel			lampState;
		private ConsolePanel			panel3;
		private ConsoleLabel			label13;
		private ConsoleLabel			label10;
		private ConsoleLabel			label9;
		private ConsoleLabel			channelBAbsorbance;
		private ConsoleLabel			consoleLabel3;
		private ConsoleLabel			waveBoxA;
		private ConsoleLabel			waveBoxB;
		private ConsoleLabel			label27;
		private ConsolePanel			consolePanel1;
		private Crownwood.DotNetMagic.Menus.MenuControl			topMenu;
		private ConsoleLabel			channelAAULabel;
		private ConsoleLabel			channelBAULabel;
		private ConsoleLabel			alarmText;
		private ConsoleLabel			stateText;
		private ConsoleLabel			consoleLabel2;
		private StatusPlot			tuvPlot;
		/// <summary>
		/// SetTUVLeds sets the mode of this LED from the form's Offline flag alone.
		/// </summary>
		internal ConsoleStatusLED   powerLed;
		private TUVLampCounterControl lampCounter;
		/// <summary>
		/// SetTUVLeds sets the mode of this LED from the LedState text in each status document.
		/// </summary>
		internal ConsoleStatusLED   lampLed;
		private ConsoleStatusLED    statusLEDResource;
		private ConsoleLabel		shutterPosition;
		private ConsoleLabel		shutterLabel;
		private ConsoleLabel		channelAAbsorbance;
		private System.Windows.Forms.PictureBox alarmHelp;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		// object member to retain a reference to the remote object
		private IRemoteTUV iRemoteTUV = null;		
		/// <summary>
		/// This is set on the first activation so the plot is initialized only once.
		/// </summary>
		private bool initialized = false;

        /// <summary>
        /// AddToolbar builds this in the constructor, and the ToolBar property returns it.
        /// DisplayStatusData and tuvPlot_ZoomChanged change its buttons, so it must exist before
        /// the first status pass or the first activation.
        /// </summary>
        public ConsoleToolBar	toolbar = null;
		/// <summary>
		/// Only DisplayStatusData writes this flag. It is true after a pass that reported
		/// Initializing and false after any other parsed pass, and MenuItemAvailable and
		/// troubleshootMinimizeInit_Update read it.
		/// </summary>
		private bool isInitializing = false;					
		/// <summary>
		/// This holds the raw FilterPosition text from the last status. It is compared with the
		/// localized shutter enumeration and handed to the optical filter dialog as its starting
		/// mode.
		/// </summary>
		private string currentFilterMode = "";
		/// <summary>
		/// This is read by OnSetLamp and by both channel visibility methods, so it must be
		/// refreshed before those methods run in a status pass.
		/// </summary>
		private bool isLampOn = false;
		/// <summary>
		/// When the lamp is not fully on, the absorbance labels show this text in place of a
		/// number.
		/// </summary>
		private string lampStateText = "";
		/// <summary>
		/// This comes from DataMode in the last status. It drives the channel B fields, the
		/// wavelength mode button image, and the flags handed to the wavelength mode and auto-zero
		/// offset commands.
		/// </summary>
		private bool isDualMode = false;
		/// <summary>
		/// The identity is captured once, when the form is built. The wavelength dialogs and the
		/// wavelength mode helper use it, and its InstrumentType is the plot's fallback name.
		/// </summary>
		private IdentityInfo identityInfo = Identity.Info();
		private bool validIdentity = false;
        /// <summary>
        /// -1 means there is no alarm help topic to show.
        /// </summary>
        private int alarmID = -1;
        /// <summary>
        /// This is refreshed from each status pass and controls the flow cell configuration menu
        /// item.
        /// </summary>
        private bool flowCellMemDeviceCurrentlyAccessible = false;
		/// <summary>
		/// Filled from the remote object's Name in the constructor. It stays empty on an instance
		/// built with the parameterless constructor.
		/// </summary>
		private string instrumentID = "";

		/// <summary>
		/// This constructor builds only the designer controls. The remote object, realtime thread,
		/// menu and toolbar are never created here, so the fields the status and menu handlers
		/// depend on stay null.
		/// </summary>
		public TUVDetectorTopForm()
		{
			try
			{
				// Required for Win Form Designer support
				InitializeComponent();
			}
			catch(Exception ex)
			{
				// Here the exception is logged and swallowed, whereas the remote-aware constructor
				// logs it and then rethrows.
				TraceLog.WriteException(ex);
			}
		}

		/// <summary>
		/// Order matters in this constructor. The controls must exist before the lamp counter gets
		/// the remote object, and the thread's handlers are attached before the menu and toolbar
		/// are added and styled.
		/// </summary>
		public TUVDetectorTopForm(IRemoteTUV iRemote)
		{
			//
			// Required for Win Form Designer support
			//
			try
			{
				InitializeComponent();

                // This instance is used only for its StringToMode conversion in SetTUVLeds.
                statusLEDResource = new ConsoleStatusLED();

				// The remote object is kept for the form's lifetime. Every command, dialog and
				// menu Update handler reaches the detector through it.
				iRemoteTUV	= iRemote;
				// The name is cached, and all status, online and exclusive lookups key on it.
				instrumentID = iRemoteTUV.Name;

				validIdentity = (identityInfo != null && identityInfo.IsValid);

                // The lamp counter control gets the same remote object, so it addresses the same
                // detector.
                lampCounter.RemoteTUV = iRemoteTUV;

				// The thread receives this form. GetStatusThread fills its fetch step and
				// DisplayStatusData consumes the result.
				realtimeThread = new RealtimeThread(this);
				realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler(GetStatusThread);
				realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(DisplayStatusData);

				// AddMenu copies the form's current BackColor, so topMenu is restyled explicitly
				// below, after the form's own style is applied.
				topMenu = AddMenu(this);
				// AddToolbar adds the toolbar to this form's controls, sized to the form's current
				// Size and Height.
				toolbar = AddToolbar(this);

				ConsoleStyles.ChangeBackground(topMenu, BackgroundStyleType.Light);
				ConsoleStyles.ChangeBackground(tuvPlot, BackgroundStyleType.Medium);
				ConsoleStyles.ChangeFont(topMenu, FontStyleType.ContextMenu);
				ConsoleStyles.ChangeBackground(lampCounter, BackgroundStyleType.Medium);

				ConsoleStyles.ChangeBackground(this, BackgroundStyleType.Light);
				ConsoleStyles.ChangeFont(this, FontStyleType.ContextMenu);
			}
			catch(Exception ex)
			{
				TraceLog.WriteException(ex);
				// The exception is rethrown after logging, so the caller never receives a
				// half-built form without being told.
				throw;
			}
		}

		/// <summary>
		///Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) 
		{
			// Updates are disabled and handlers detached before the base disposes the controls, so
			// no status callback reaches a disposed label. Exceptions during teardown are
			// swallowed.
			try
			{
				tuvPlot.EnableUpdates = false;

				realtimeThread.EnableUpdates = false;
				realtimeThread.DisplayStatusDataEvent -= new RealtimeThread.DisplayStatusDataHandler(DisplayStatusData);
				realtimeThread.RealTimeThreadEvent -= new RealtimeThread.RealTimeThreadHandler(GetStatusThread);

				// The container is disposed only on an explicit dispose. The thread and plot
				// updates above are switched off in both cases.
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}

				base.Dispose( disposing );
			}
			catch(Exception)
			{
			}
		}

		#region Windows Form Designer generated code


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TUVDetectorTopForm));
			this.label1 = new ConsoleLabel();
			this.LeakDetectedLabel = new ConsoleLabel();
			this.ledPanel = new ConsolePanel();
			this.lampState = new ConsoleLabel();
			this.power = new ConsoleLabel();
			this.powerLed = new ConsoleStatusLED();
			this.lampLed = new ConsoleStatusLED();
			this.panel3 = new ConsolePanel();
			this.shutterPosition = new ConsoleLabel();
			this.shutterLabel = new ConsoleLabel();
			this.label13 = new ConsoleLabel();
			this.label10 = new ConsoleLabel();
			this.label9 = new ConsoleLabel();
			this.channelBAbsorbance = new ConsoleLabel();
			this.consoleLabel3 = new ConsoleLabel();
			this.channelAAULabel = new ConsoleLabel();
			this.channelAAbsorbance = new ConsoleLabel();
			this.waveBoxA = new ConsoleLabel();
			this.waveBoxB = new ConsoleLabel();
			this.channelBAULabel = new ConsoleLabel();
			this.label27 = new ConsoleLabel();
			this.consolePanel1 = new ConsolePanel();
			this.consoleLabel2 = new ConsoleLabel();
			this.lampCounter = new TUVLampCounterControl();
			this.alarmText = new ConsoleLabel();
			this.stateText = new ConsoleLabel();
			this.tuvPlot = new StatusPlot();
			this.alarmHelp = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeakDetectedLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ledPanel)).BeginInit();
			this.ledPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.lampState)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.power)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.powerLed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lampLed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panel3)).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.shutterPosition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.shutterLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.channelBAbsorbance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.consoleLabel3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.channelAAULabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.channelAAbsorbance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.waveBoxA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.waveBoxB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.channelBAULabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label27)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.consolePanel1)).BeginInit();
			this.consolePanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lampCounter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.alarmText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stateText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.alarmHelp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.GreenYellow;
			this.label1.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Dark;
			this.label1.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Plain;
			this.label1.DecimalPlaces = -1;
			this.label1.Exclusive = false;
			resources.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = System.Drawing.Color.Red;
			this.label1.Name = "label1";
			this.label1.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.label1.Offline = false;
			this.label1.WordWrap = false;
			// 
			// LeakDetectedLabel
			// 
			this.LeakDetectedLabel.BackColor = System.Drawing.Color.GreenYellow;
			this.LeakDetectedLabel.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Dark;
			this.LeakDetectedLabel.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Plain;
			this.LeakDetectedLabel.DecimalPlaces = -1;
			this.LeakDetectedLabel.Exclusive = false;
			resources.ApplyResources(this.LeakDetectedLabel, "LeakDetectedLabel");
			this.LeakDetectedLabel.ForeColor = System.Drawing.Color.Red;
			this.LeakDetectedLabel.Name = "LeakDetectedLabel";
			this.LeakDetectedLabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.LeakDetectedLabel.Offline = false;
			this.LeakDetectedLabel.WordWrap = false;
			// 
			// ledPanel
			// 
			resources.ApplyResources(this.ledPanel, "ledPanel");
			this.ledPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.ledPanel.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Light;
			this.ledPanel.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Plain;
			this.ledPanel.Controls.Add(this.lampState);
			this.ledPanel.Controls.Add(this.power);
			this.ledPanel.Controls.Add(this.powerLed);
			this.ledPanel.Controls.Add(this.lampLed);
			this.ledPanel.Exclusive = false;
			this.ledPanel.ForeColor = System.Drawing.Color.Red;
			this.ledPanel.Name = "ledPanel";
			this.ledPanel.Offline = false;
			this.ledPanel.RoundedCorners = true;
			// 
			// lampState
			// 
			this.lampState.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.lampState.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Light;
			this.lampState.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.LedLabel;
			this.lampState.DecimalPlaces = -1;
			this.lampState.Exclusive = false;
			resources.ApplyResources(this.lampState, "lampState");
			this.lampState.ForeColor = System.Drawing.Color.Navy;
			this.lampState.Name = "lampState";
			this.lampState.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.lampState.Offline = false;
			this.lampState.WordWrap = false;
			// 
			// power
			// 
			this.power.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.power.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Light;
			this.power.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.LedLabel;
			this.power.DecimalPlaces = -1;
			this.power.Exclusive = false;
			resources.ApplyResources(this.power, "power");
			this.power.ForeColor = System.Drawing.Color.Navy;
			this.power.Name = "power";
			this.power.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.power.Offline = false;
			this.power.WordWrap = false;
			// 
			// powerLed
			// 
			resources.ApplyResources(this.powerLed, "powerLed");
			this.powerLed.Mode = Talrelor.Color_LED.LED.Mode.Standby;
			this.powerLed.Name = "powerLed";
			// 
			// lampLed
			// 
			resources.ApplyResources(this.lampLed, "lampLed");
			this.lampLed.Mode = Talrelor.Color_LED.LED.Mode.Standby;
			this.lampLed.Name = "lampLed";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.panel3.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.panel3.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Plain;
			this.panel3.Controls.Add(this.shutterPosition);
			this.panel3.Controls.Add(this.shutterLabel);
			this.panel3.Controls.Add(this.label13);
			this.panel3.Controls.Add(this.label10);
			this.panel3.Controls.Add(this.label9);
			this.panel3.Controls.Add(this.channelBAbsorbance);
			this.panel3.Controls.Add(this.consoleLabel3);
			this.panel3.Controls.Add(this.channelAAULabel);
			this.panel3.Controls.Add(this.channelAAbsorbance);
			this.panel3.Controls.Add(this.waveBoxA);
			this.panel3.Controls.Add(this.waveBoxB);
			this.panel3.Controls.Add(this.channelBAULabel);
			this.panel3.Controls.Add(this.label27);
			this.panel3.Exclusive = false;
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.ForeColor = System.Drawing.Color.Red;
			this.panel3.Name = "panel3";
			this.panel3.Offline = false;
			this.panel3.RoundedCorners = true;
			// 
			// shutterPosition
			// 
			this.shutterPosition.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.shutterPosition.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.shutterPosition.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Bold | Talrelor.Console.Utilities.FontStyleType.Italic | Talrelor.Console.Utilities.FontStyleType.MiddleAlign;
			this.shutterPosition.DecimalPlaces = -1;
			this.shutterPosition.Exclusive = false;
			resources.ApplyResources(this.shutterPosition, "shutterPosition");
			this.shutterPosition.ForeColor = System.Drawing.Color.Navy;
			this.shutterPosition.Name = "shutterPosition";
			this.shutterPosition.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.shutterPosition.Offline = false;
			this.shutterPosition.WordWrap = false;
			// 
			// shutterLabel
			// 
			this.shutterLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.shutterLabel.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.shutterLabel.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Italic | Talrelor.Console.Utilities.FontStyleType.RightAlign;
			this.shutterLabel.DecimalPlaces = -1;
			this.shutterLabel.Exclusive = false;
			resources.ApplyResources(this.shutterLabel, "shutterLabel");
			this.shutterLabel.ForeColor = System.Drawing.Color.SlateGray;
			this.shutterLabel.Name = "shutterLabel";
			this.shutterLabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.shutterLabel.Offline = false;
			this.shutterLabel.WordWrap = false;
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.label13.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.label13.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.UnitsLabel;
			this.label13.DecimalPlaces = -1;
			this.label13.Exclusive = false;
			resources.ApplyResources(this.label13, "label13");
			this.label13.ForeColor = System.Drawing.Color.SlateGray;
			this.label13.Name = "label13";
			this.label13.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.label13.Offline = false;
			this.label13.WordWrap = false;
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.label10.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.label10.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Italic | Talrelor.Console.Utilities.FontStyleType.RightAlign;
			this.label10.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label10.DecimalPlaces = -1;
			this.label10.Exclusive = false;
			resources.ApplyResources(this.label10, "label10");
			this.label10.ForeColor = System.Drawing.Color.SlateGray;
			this.label10.Name = "label10";
			this.label10.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.label10.Offline = false;
			this.label10.WordWrap = false;
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.label9.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.label9.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Heading;
			this.label9.DecimalPlaces = -1;
			this.label9.Exclusive = false;
			resources.ApplyResources(this.label9, "label9");
			this.label9.ForeColor = System.Drawing.Color.SlateGray;
			this.label9.Name = "label9";
			this.label9.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.label9.Offline = false;
			this.label9.WordWrap = false;
			// 
			// channelBAbsorbance
			// 
			this.channelBAbsorbance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.channelBAbsorbance.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.channelBAbsorbance.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Bold | Talrelor.Console.Utilities.FontStyleType.RightAlign;
			this.channelBAbsorbance.DecimalPlaces = 4;
			this.channelBAbsorbance.Exclusive = false;
			resources.ApplyResources(this.channelBAbsorbance, "channelBAbsorbance");
			this.channelBAbsorbance.ForeColor = System.Drawing.Color.Silver;
			this.channelBAbsorbance.Name = "channelBAbsorbance";
			this.channelBAbsorbance.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.channelBAbsorbance.Offline = true;
			this.channelBAbsorbance.WordWrap = false;
			// 
			// consoleLabel3
			// 
			this.consoleLabel3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.consoleLabel3.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.consoleLabel3.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.UnitsLabel;
			this.consoleLabel3.DecimalPlaces = -1;
			this.consoleLabel3.Exclusive = false;
			resources.ApplyResources(this.consoleLabel3, "consoleLabel3");
			this.consoleLabel3.ForeColor = System.Drawing.Color.SlateGray;
			this.consoleLabel3.Name = "consoleLabel3";
			this.consoleLabel3.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.consoleLabel3.Offline = false;
			this.consoleLabel3.WordWrap = false;
			// 
			// channelAAULabel
			// 
			this.channelAAULabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.channelAAULabel.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.channelAAULabel.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.UnitsLabel;
			this.channelAAULabel.DecimalPlaces = -1;
			this.channelAAULabel.Exclusive = false;
			resources.ApplyResources(this.channelAAULabel, "channelAAULabel");
			this.channelAAULabel.ForeColor = System.Drawing.Color.SlateGray;
			this.channelAAULabel.Name = "channelAAULabel";
			this.channelAAULabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.channelAAULabel.Offline = false;
			this.channelAAULabel.WordWrap = false;
			// 
			// channelAAbsorbance
			// 
			this.channelAAbsorbance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.channelAAbsorbance.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.channelAAbsorbance.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Bold | Talrelor.Console.Utilities.FontStyleType.RightAlign;
			this.channelAAbsorbance.DecimalPlaces = 4;
			this.channelAAbsorbance.Exclusive = false;
			resources.ApplyResources(this.channelAAbsorbance, "channelAAbsorbance");
			this.channelAAbsorbance.ForeColor = System.Drawing.Color.Silver;
			this.channelAAbsorbance.Name = "channelAAbsorbance";
			this.channelAAbsorbance.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.channelAAbsorbance.Offline = true;
			this.channelAAbsorbance.WordWrap = false;
			// 
			// waveBoxA
			// 
			this.waveBoxA.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.waveBoxA.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.waveBoxA.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.BoldItalicDividerLine | Talrelor.Console.Utilities.FontStyleType.RightAlign;
			this.waveBoxA.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.waveBoxA.DecimalPlaces = 0;
			this.waveBoxA.Exclusive = false;
			resources.ApplyResources(this.waveBoxA, "waveBoxA");
			this.waveBoxA.ForeColor = System.Drawing.Color.Silver;
			this.waveBoxA.Name = "waveBoxA";
			this.waveBoxA.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.waveBoxA.Offline = true;
			this.waveBoxA.WordWrap = false;
			this.waveBoxA.Click += new System.EventHandler(this.SetWavelengthA);
			// 
			// waveBoxB
			// 
			this.waveBoxB.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.waveBoxB.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.waveBoxB.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.BoldItalicDividerLine | Talrelor.Console.Utilities.FontStyleType.RightAlign;
			this.waveBoxB.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.waveBoxB.DecimalPlaces = 0;
			this.waveBoxB.Exclusive = false;
			resources.ApplyResources(this.waveBoxB, "waveBoxB");
			this.waveBoxB.ForeColor = System.Drawing.Color.Silver;
			this.waveBoxB.Name = "waveBoxB";
			this.waveBoxB.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.waveBoxB.Offline = true;
			this.waveBoxB.WordWrap = false;
			this.waveBoxB.Click += new System.EventHandler(this.SetWavelengthB);
			// 
			// channelBAULabel
			// 
			this.channelBAULabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.channelBAULabel.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.channelBAULabel.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.UnitsLabel;
			this.channelBAULabel.DecimalPlaces = -1;
			this.channelBAULabel.Exclusive = false;
			resources.ApplyResources(this.channelBAULabel, "channelBAULabel");
			this.channelBAULabel.ForeColor = System.Drawing.Color.SlateGray;
			this.channelBAULabel.Name = "channelBAULabel";
			this.channelBAULabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.channelBAULabel.Offline = false;
			this.channelBAULabel.WordWrap = false;
			// 
			// label27
			// 
			this.label27.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.label27.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.label27.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Italic | Talrelor.Console.Utilities.FontStyleType.RightAlign;
			this.label27.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label27.DecimalPlaces = -1;
			this.label27.Exclusive = false;
			resources.ApplyResources(this.label27, "label27");
			this.label27.ForeColor = System.Drawing.Color.SlateGray;
			this.label27.Name = "label27";
			this.label27.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.label27.Offline = false;
			this.label27.WordWrap = false;
			// 
			// consolePanel1
			// 
			this.consolePanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.consolePanel1.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.consolePanel1.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Plain;
			this.consolePanel1.Controls.Add(this.consoleLabel2);
			this.consolePanel1.Controls.Add(this.lampCounter);
			this.consolePanel1.Exclusive = false;
			resources.ApplyResources(this.consolePanel1, "consolePanel1");
			this.consolePanel1.ForeColor = System.Drawing.Color.Red;
			this.consolePanel1.Name = "consolePanel1";
			this.consolePanel1.Offline = false;
			this.consolePanel1.RoundedCorners = true;
			// 
			// consoleLabel2
			// 
			this.consoleLabel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.consoleLabel2.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Medium;
			this.consoleLabel2.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Heading;
			this.consoleLabel2.DecimalPlaces = -1;
			this.consoleLabel2.Exclusive = false;
			resources.ApplyResources(this.consoleLabel2, "consoleLabel2");
			this.consoleLabel2.ForeColor = System.Drawing.Color.SlateGray;
			this.consoleLabel2.Name = "consoleLabel2";
			this.consoleLabel2.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.consoleLabel2.Offline = false;
			this.consoleLabel2.WordWrap = false;
			// 
			// lampCounter
			// 
			this.lampCounter.BackColor = System.Drawing.Color.GreenYellow;
			this.lampCounter.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Dark;
			this.lampCounter.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Plain;
			this.lampCounter.CounterValue = 11;
			this.lampCounter.Exclusive = false;
			resources.ApplyResources(this.lampCounter, "lampCounter");
			this.lampCounter.ForeColor = System.Drawing.Color.Red;
			this.lampCounter.Name = "lampCounter";
			this.lampCounter.Offline = false;
			this.lampCounter.RemoteTUV = null;
			this.lampCounter.Threshold = 0;
			// 
			// alarmText
			// 
			this.alarmText.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.alarmText.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Light;
			this.alarmText.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Bold | Talrelor.Console.Utilities.FontStyleType.MiddleAlign;
			this.alarmText.DecimalPlaces = -1;
			this.alarmText.Exclusive = false;
			resources.ApplyResources(this.alarmText, "alarmText");
			this.alarmText.ForeColor = System.Drawing.Color.Red;
			this.alarmText.Name = "alarmText";
			this.alarmText.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.alarmText.Offline = false;
			this.alarmText.WordWrap = false;
			// 
			// stateText
			// 
			this.stateText.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.stateText.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Light;
			this.stateText.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Bold | Talrelor.Console.Utilities.FontStyleType.Italic | Talrelor.Console.Utilities.FontStyleType.MiddleAlign;
			this.stateText.DecimalPlaces = -1;
			this.stateText.Exclusive = false;
			resources.ApplyResources(this.stateText, "stateText");
			this.stateText.ForeColor = System.Drawing.Color.Navy;
			this.stateText.Name = "stateText";
			this.stateText.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.CommaInteger;
			this.stateText.Offline = false;
			this.stateText.WordWrap = false;
			// 
			// tuvPlot
			// 
			resources.ApplyResources(this.tuvPlot, "tuvPlot");
			this.tuvPlot.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.tuvPlot.EnableUpdates = false;
			this.tuvPlot.FullMenu = true;
			this.tuvPlot.GridLinesPerMinorTick = false;
			this.tuvPlot.GridLineStyle = "NONE";
			this.tuvPlot.HoverTimePause = 5000;
			this.tuvPlot.HoverTimeStart = 1500;
			this.tuvPlot.InitialXml = null;
			this.tuvPlot.InWindowForm = true;
			this.tuvPlot.MaxPoints = 2000;
			this.tuvPlot.Name = "tuvPlot";
			this.tuvPlot.PenDataLine1 = System.Drawing.Color.Blue;
			this.tuvPlot.PenDataLine10 = System.Drawing.Color.Blue;
			this.tuvPlot.PenDataLine2 = System.Drawing.Color.Blue;
			this.tuvPlot.PenDataLine3 = System.Drawing.Color.Blue;
			this.tuvPlot.PenDataLine4 = System.Drawing.Color.Blue;
			this.tuvPlot.PenDataLine5 = System.Drawing.Color.Blue;
			this.tuvPlot.PenDataLine6 = System.Drawing.Color.Blue;
			this.tuvPlot.PenDataLine7 = System.Drawing.Color.Blue;
			this.tuvPlot.PenDataLine8 = System.Drawing.Color.Blue;
			this.tuvPlot.PenDataLine9 = System.Drawing.Color.Blue;
			this.tuvPlot.PlotId = null;
			this.tuvPlot.PlotImagePath = null;
			this.tuvPlot.PlotLabel = "";
			this.tuvPlot.PropPage = null;
			this.tuvPlot.SampleInterval = 0.001666667f;
			this.tuvPlot.SampleIntervalMs = 100;
			this.tuvPlot.SelectedGrobId = "";
			this.tuvPlot.SessionId = null;
			this.tuvPlot.StoreDrawDefInIso = true;
			this.tuvPlot.SystemName = null;
			this.tuvPlot.UseScrollBars = false;
			this.tuvPlot.VisibleChromatogramsXml = "";
			this.tuvPlot.WindowMinutes = 10;
			// 
			// alarmHelp
			// 
			this.alarmHelp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.alarmHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.alarmHelp, "alarmHelp");
			this.alarmHelp.Name = "alarmHelp";
			this.alarmHelp.TabStop = false;
			this.alarmHelp.Click += new System.EventHandler(this.alarmHelp_Click);
			// 
			// TUVDetectorTopForm
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.Controls.Add(this.alarmHelp);
			this.Controls.Add(this.tuvPlot);
			this.Controls.Add(this.alarmText);
			this.Controls.Add(this.stateText);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.ledPanel);
			this.Controls.Add(this.consolePanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TUVDetectorTopForm";
			this.Tag = "Detector";
			this.TopMost = true;
			this.Deactivate += new System.EventHandler(this.TUVDetectorTopForm_Deactivate);
			this.Activated += new System.EventHandler(this.TUVDetectorTopForm_Activated);
			((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LeakDetectedLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ledPanel)).EndInit();
			this.ledPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.lampState)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.power)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.powerLed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lampLed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panel3)).EndInit();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.shutterPosition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.shutterLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.channelBAbsorbance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.consoleLabel3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.channelAAULabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.channelAAbsorbance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.waveBoxA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.waveBoxB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.channelBAULabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label27)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.consolePanel1)).EndInit();
			this.consolePanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lampCounter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.alarmText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stateText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.alarmHelp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void SetLeakDetected(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// Polling stops whenever the form loses activation, so a hidden or unfocused panel does
		/// not keep fetching status.
		/// </summary>
		private void TUVDetectorTopForm_Deactivate(object sender, System.EventArgs e)
		{
			// Both flags are cleared, so no fetch, display or plot redraw runs until the next
			// activation turns them back on.
			realtimeThread.EnableUpdates = false;
			tuvPlot.EnableUpdates = false;
			// The F1 help topic goes back to the default while this form is inactive.
			F1HelpFilter.SetDefaultHelpID();
		}

		private void TUVDetectorTopForm_Activated(object sender, System.EventArgs e)
		{
			// Plot setup happens once, on the first activation. Later activations only reapply the
			// pressure units and factor, since Globals may have changed them.
			if(!initialized)
			{
				// The flag is set before the remote objects are checked. A first activation
				// without them therefore never repeats the plot setup.
				initialized = true;

				// The instrument type is the fallback name. It is replaced by the TUV name only
				// when both remote objects exist; otherwise the plot stays uninitialized.
				string[] chrom = { identityInfo.InstrumentType };
				if(Globals.s_IRemote != null && iRemoteTUV != null)
				{
					chrom[0] = iRemoteTUV.TuvName;

					// This form's menu wires tuvPlot's own properties, save-as and print handlers,
					// so the plot's full menu is switched off.
					tuvPlot.FullMenu = false;
					// The plot is set up against the global remote object with one series name,
					// either the TUV name or the instrument type, and the current pressure units
					// and factor.
					tuvPlot.Initialize(Globals.s_IRemote, chrom, Globals.PressureUnits, Globals.PressureConversionFactor);

					// The zoom handler is attached only once, within the one-time setup, so zoom
					// events do not fire it more than once.
					tuvPlot.ZoomChanged += new StatusPlot.ZoomChangedEventHandler(tuvPlot_ZoomChanged);

					// This call sets FullView and ZoomOut to match the initial zoom depth before
					// any zoom event has fired.
					tuvPlot_ZoomChanged(tuvPlot, System.EventArgs.Empty);
				}
			}
			else
			{
				tuvPlot.SetPressureConversion(Globals.PressureUnits, Globals.PressureConversionFactor);
			}

			// Polling and plotting run only while the form is active. The Deactivate handler turns
			// both off again.
			tuvPlot.EnableUpdates = true;
			// The realtime thread is enabled after the plot. Its status passes then refresh the
			// toolbar button that mirrors the plot's update flag.
			realtimeThread.EnableUpdates = true;

			// Select Help ID
			F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_TopForm");
		}

		/// <summary>
		/// This runs on the realtime thread. On failure the exception is logged and statusObject
		/// stays null, which DisplayStatusData treats as no data.
		/// </summary>
		private void GetStatusThread(out object statusObject)
		{
			// The out value is set to null first, so a throwing fetch still returns a defined
			// value.
			statusObject = null;

			try
			{
				// Status is looked up by the cached instrument name rather than through
				// iRemoteTUV.
				statusObject = InstrumentGlobals<IRemoteTUV>.StatusXml(instrumentID);
			}
			catch(Exception e)
			{
				TraceLog.WriteException(e);
			}
		}

		/// <summary>
		/// The shared console frame gets this form's own toolbar through this override.
		/// </summary>
		public override ConsoleToolBar ToolBar
		{
			get { return toolbar; }
		}

		/// <summary>
		/// This runs once per status pass with the XML string from GetStatusThread, or with null.
		/// It works out the online state first, then parses the document and updates the cached
		/// fields before the visibility and text steps that read them.
		/// </summary>
		private void DisplayStatusData(object oStatusXml)
		{
			// Any exception in this method skips the remaining steps. Controls already updated in
			// the pass keep their new values, and the rest keep their old ones.
			try
			{
				// ICS terms
				string stateInit	= Resources.GetICSEnumeration("tSystemState", "SystemStateInitializing_0");
				// Each state check below is an exact string comparison against these localized
				// enumeration texts. The status XML must therefore carry the same text for a
				// branch to match.
				string stateIdle	= Resources.GetICSEnumeration("tSystemState", "SystemStateIdle_1");
				string stateGRdy	= Resources.GetICSEnumeration("tSystemState", "SystemStateGettingReady_2");
				string stateRun		= Resources.GetICSEnumeration("tSystemState", "SystemStateRunning_4");
				string stateErr		= Resources.GetICSEnumeration("tSystemState", "SystemStateError_5");
				// This plain resource string, not an enumeration, is used as the alarm text when
				// the error state carries no alarm text.
				string stateTUVErro = Resources.GetString("Error_TUVError");

				string lampStateOff	= Resources.GetICSEnumeration("tLampState", "LampOff_0");
				string lampStateLght = Resources.GetICSEnumeration("tLampState", "LampLighting_1");
				string lampStateWarm = Resources.GetICSEnumeration("tLampState", "LampWarmup_2");
				string lampStateOn	= Resources.GetICSEnumeration("tLampState", "LampOn_3");

				// Localized State_...-Strings
				string delim		= Resources.GetString("State_Delimiter");

				// ICS terms
				string bTrue		= Resources.GetICSEnumeration("gBoolean", "BooleanTrue_1C");
				// These function IDs pick the text format in the Running branch and mark
				// calibration, which hides all fields.
				string fidLC        = Resources.GetICSEnumeration("tFunction", "Fid_LcChromatogram_1001");
				string fidDiag      = Resources.GetICSEnumeration("tFunction", "Fid_Diagnostic_1");
				string fidCalibrate = Resources.GetICSEnumeration("tFunction", "Fid_Calibrate_1004");
				// This value comes from the function text ID enumeration, not the function
				// enumeration, because it is compared with FunctionTextID.
				string fidNoiseNull = Resources.GetICSEnumeration("tFunctionTextID", "FidState_NoiseNull_140_0");

				// Online state is checked on every pass, including passes where the status fetch
				// failed.
				bool offline = !InstrumentGlobals<IRemoteTUV>.IsOnline(instrumentID);

				// Offline must be set before SetTUVLeds, which reads f.Offline to choose the power
				// LED mode.
				Offline = offline;

                // The button image follows the plot's own update flag, which realtimeUpdate_Click
                // toggles independently of polling.
                toolbar.SetButtonImage(ConsoleToolBar.ToolButton.RealTimeUpdate, tuvPlot.EnableUpdates ? 1 : 0);
				// The real-time toggle is usable only while online. The image above is set either
				// way.
				toolbar.EnableButton(ConsoleToolBar.ToolButton.RealTimeUpdate, !Offline);

				// A null status comes from a failed fetch in GetStatusThread. Only the LEDs drop
				// to standby, and all labels keep their last values.
				if(oStatusXml != null)
				{
					// load xml doc
					string status		= (string) oStatusXml;
					XmlDocument xmlDoc  = new XmlDocument();
					// XML that cannot be parsed throws here. The outer catch then leaves every
					// label and both LEDs unchanged, unlike the null case, which drops the LEDs to
					// standby.
					xmlDoc.LoadXml(status);
					XmlNode rootNode	= xmlDoc.DocumentElement;

                    // This XML tag may be missing; we'll tolerate the exception
                    // which should only be thrown when the tag does not exist
                    try
                    {
                        bool bTuvSupportsFlowCellMemDevice = false;

                        // Support for the flow cell memory device is checked per detector name,
                        // through the compatibility helper.
                        bTuvSupportsFlowCellMemDevice = TUVGlobals.Compat(iRemoteTUV.Name).SupportsFlowCellMemDevice;

                        // Convert.ToBoolean accepts "True" or "False" in any letter case. Any
                        // other text throws a FormatException, which the catch turns into false,
                        // and that hides the flow cell menu item.
                        if (bTuvSupportsFlowCellMemDevice)
	                        flowCellMemDeviceCurrentlyAccessible = System.Convert.ToBoolean(rootNode["HasFlowCellID"].InnerText);
                        else
                            flowCellMemDeviceCurrentlyAccessible = false;
                    }
                    catch
                    {
                        flowCellMemDeviceCurrentlyAccessible = false;
                    }

					// These tags are required. If one is missing the indexer returns null, and the
					// outer catch skips the rest of this update, leaving the labels as they were.
					string exclusive	= rootNode["IsExclusive"].InnerText;
					string state		= rootNode["State"].InnerText;
					string function		= rootNode["Function"].InnerText;
					string functionTID	= rootNode["FunctionTextID"].InnerText;
					// The noise-null function text is blanked so nothing is appended after the
					// delimiter in the state line.
					if(functionTID == fidNoiseNull)
						functionTID		= string.Empty;
					// These values are stored in fields because handlers outside the status pass
					// need them: OnOpticalFilter, the channel visibility methods and OnSetLamp.
					lampStateText		= rootNode["Lamp"].InnerText;
					currentFilterMode	= rootNode["FilterPosition"].InnerText;
					// Both values stay as text until they are parsed with the invariant culture
					// below.
					string hours		= rootNode["LampHours"].InnerText;
					string threshold	= rootNode["LampHoursThreshold"].InnerText;

					// The lamp counts as on only in the exact On state. Lighting and warmup count
					// as off, so the absorbance fields show the lamp state text instead of a
					// value.
					isLampOn			= (lampStateText == lampStateOn);
					// Exclusivity is decided by comparing with the localized boolean true text,
					// not by parsing a boolean.
					bool isExclusive	= (exclusive == bTrue);

					// The toolbar receives the online state and the exclusive flag parsed from the
					// status text.
					toolbar.SetOffline("TUV", offline, isExclusive);

					// update exclusive
					if(!offline)
						Exclusive = InstrumentGlobals<IRemoteTUV>.IsExclusive(instrumentID);			
					
					// LED states
					SetTUVLeds(this, xmlDoc, powerLed, lampLed);

					// Set the initial value for the lamp control
					TUVGlobals.SetLampControl(toolbar, offline, rootNode, instrumentID);
					// The filter position is compared against the localized enumeration text, as
					// are the other state strings above.
					bool shutterState	= (currentFilterMode == Resources.GetICSEnumeration("tFilterPosition", "FilterPositionShutter_3"));

					// Invariant culture keeps parsing of the status values independent of the
					// console's regional settings. For example, "1234.5" reads as 1234.5 hours
					// even where a comma is the decimal separator.
					lampCounter.CounterValue = Convert.ToDouble(hours, System.Globalization.NumberFormatInfo.InvariantInfo);
					// If LampHoursThreshold is empty, this throws a FormatException after
					// CounterValue has already been set. The counter then shows the new hours
					// while the threshold and all later fields keep their old values.
					double th = System.Convert.ToDouble(threshold, System.Globalization.NumberFormatInfo.InvariantInfo);
					lampCounter.Threshold = th;

					// During calibration every field is hidden, as during initialization.
					bool isCalibrate	= (function == fidCalibrate);
					bool hideAllFields = false;

					// isInitializing still holds the previous pass's result here, because it is
					// cleared further down and set again only when the state is Initializing.
					// Fields are therefore hidden on the pass after initializing is first
					// reported, and shown again one pass after it ends.
					if(isInitializing || isCalibrate)
						hideAllFields = true;

					// isLampOn was already updated above, so the AU label visibility uses the
					// current pass's lamp state. The shutter flag is negated because the method
					// expects an open shutter.
					SetChannelAVisibility(!shutterState, hideAllFields);

					// The shutter caption and position are shown only while the shutter is closed,
					// and never while fields are hidden.
					shutterLabel.Visible = hideAllFields ? false : shutterState;
					shutterPosition.Visible = hideAllFields ? false : shutterState;

					// Lighting and warmup count as not on, so the absorbance fields show the lamp
					// state text in those states too.
					bool lampStateIndicator = !isLampOn;

					// ChannelA
					XmlNode channelANode = rootNode["ChannelA"];
					// Italic marks the field as showing text rather than a reading.
					if(lampStateIndicator)
					{
						channelAAbsorbance.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Bold | Talrelor.Console.Utilities.FontStyleType.Italic | Talrelor.Console.Utilities.FontStyleType.RightAlign;
						channelAAbsorbance.Text = lampStateText;
					}
					else
					{
						channelAAbsorbance.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Bold | Talrelor.Console.Utilities.FontStyleType.RightAlign;
						// If the ChannelA node or its Absorbance child is missing, this throws and
						// the outer catch skips the rest of the pass.
						channelAAbsorbance.Text = channelANode["Absorbance"].InnerText;
					}
					// The wavelength is shown even when the lamp is off. Only the absorbance is
					// replaced by the lamp state.
					waveBoxA.Text = channelANode["Wavelength"].InnerText;

					// Dual/Single mode
					string dataMode	= rootNode["DataMode"].InnerText;
					// Any DataMode text other than the localized dual value means single mode.
					isDualMode		= (dataMode == Resources.GetICSEnumeration("tDataStatus", "DataDual_4"));
					// Image 1 marks dual mode and 0 single mode. AddToolbar starts at 0 until the
					// first status arrives.
					toolbar.SetButtonImage(ConsoleToolBar.ToolButton.WavelengthMode, isDualMode ? 1 : 0);

					// ChannelB
					if(isDualMode)
					{
						XmlNode channelBNode	= rootNode["ChannelB"];
						// SetChannelBVisibility, after this block, sets this same label again from
						// the shutter, lamp and hide inputs, so that call decides its final
						// visibility.
						channelBAULabel.Visible = !lampStateIndicator;
						if(lampStateIndicator)
						{
							channelBAbsorbance.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Bold | Talrelor.Console.Utilities.FontStyleType.Italic | Talrelor.Console.Utilities.FontStyleType.RightAlign;
							channelBAbsorbance.Text= lampStateText;
						}
						else
						{
							channelBAbsorbance.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Bold | Talrelor.Console.Utilities.FontStyleType.RightAlign;
							channelBAbsorbance.Text = channelBNode["Absorbance"].InnerText;
						}

						waveBoxB.Text = channelBNode["Wavelength"].InnerText;
					}

					// In single mode the channel B texts are not refreshed. They keep their last
					// values while this call hides them.
					SetChannelBVisibility(isDualMode, !shutterState, hideAllFields);
				
					// Needed to avoid command error trying to
					// set initial energy and offset values
					isInitializing		= false;

					// SerialState
					stateText.TruncatedText = "";
					alarmText.TruncatedText = "";

					// Both texts were cleared above, so each branch writes only what its state
					// shows. States are tested in the order Error, GettingReady, Running,
					// Initializing and Idle, and any other state text is shown as it is.
					if(state == stateErr) // Error
					{
						XmlNode ledAlarmNode = rootNode["LedAlarm"];
						// Empty alarm text falls back to the generic TUV error with no help icon.
						// alarmID keeps its previous value, but the icon that uses it is hidden.
						if(ledAlarmNode["Text"].InnerText != "")
						{
							// The alarm text comes from the LedAlarm node. If that node is
							// missing, the indexer above returns null and the pass stops there.
							alarmText.TruncatedText = ledAlarmNode["Text"].InnerText;
                            // Server 140 supplies no usable alarm ID, so -1 makes alarmHelp_Click
                            // do nothing. An ID that is not numeric throws here, and the outer
                            // catch skips the rest of this update.
                            alarmID = TUVGlobals.Compat(iRemoteTUV.Name).IsServer140 ? -1 : Convert.ToInt16(ledAlarmNode["ID"].InnerText);
                            alarmHelp.Visible = true;
						}
						else
						{
							alarmText.TruncatedText = stateTUVErro;
                            alarmHelp.Visible = false;
						}
						// In the error state the state line shows the bare state text, and the
						// alarm line carries the detail.
						stateText.TruncatedText = state;
					}
					else if(state == stateGRdy) // GettingReady
					{
						// The state is followed by the delimiter and the function text. When the
						// function text was the noise-null value, it was blanked earlier, so the
						// line ends with the delimiter.
						stateText.TruncatedText = state + delim + functionTID;
						alarmText.TruncatedText = "";
                        alarmHelp.Visible = false;
                    }
					else if(state == stateRun) // Running
					{
						// For an LC chromatogram run, the countdown decides whether the function
						// text is appended.
						if(function == fidLC)
						{
							// MbfCountdown is read only for LC runs. If the tag is missing, the
							// indexer returns null and the pass stops before any state text is
							// written.
							string mbfCount		= rootNode["MbfCountdown"].InnerText;
							double mbfCountDub;
                            // The state text gets the function text appended only when the
                            // countdown parses as a number greater than 0. Zero, or text that does
                            // not parse, shows the bare state.
                            if (double.TryParse(mbfCount, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out mbfCountDub) && mbfCountDub > 0)
							{
								stateText.TruncatedText	= state + delim + functionTID;
							}
							else
							{
								stateText.TruncatedText	= state;
							}
						}
						else if(function == fidDiag)
						{
							// Diagnostic functions show only their function text, without the
							// state.
							stateText.TruncatedText	= functionTID;
						}
						else
						{
							// Other running functions show the function ID text and the function
							// text, without the state.
							stateText.TruncatedText	= function + delim + functionTID;
						}
						alarmText.TruncatedText = "";
                        alarmHelp.Visible = false;
                    }
					else if(state == stateInit) // Initializing
					{
						// While initializing, only the function text is shown, with no state
						// prefix.
						stateText.TruncatedText = functionTID;
						alarmText.TruncatedText = "";
						alarmHelp.Visible = false;
						// This flag disables most menu items through MenuItemAvailable and enables
						// Minimize Initialization through troubleshootMinimizeInit_Update.
						isInitializing = true;
					}
					else if(state == stateIdle) // Idle (Standby)
					{
						// Idle shows the function text alone, the same as Initializing.
						stateText.TruncatedText = functionTID;
						alarmText.TruncatedText = "";
						alarmHelp.Visible = false;
					}
					else
					{
						// An unrecognized state text is shown as it is, with no alarm.
						stateText.TruncatedText = state;
						alarmText.TruncatedText = "";
                        alarmHelp.Visible = false;
                    }
				}
				else
					SetTUVLeds(this, null, powerLed, lampLed);
			}
			catch(Exception ex)
			{
				// The failure is only logged. The next pass starts again from fresh status.
				TraceLog.WriteException(ex);
			}
		}

		/// <summary>
		/// This opens a modal dialog seeded with the wavelength currently shown for channel A, and
		/// then sends the chosen value to channel A through the compatibility helper for this
		/// detector.
		/// </summary>
		private void SetWavelengthA(object sender, System.EventArgs e)
		{
			ParameterForm configParams = new ParameterForm(identityInfo, "HelpID_SetWavelength");
			configParams.Text = iRemoteTUV.ProductName;
			configParams.Instrument = Resources.GetString("SetWavelengthA_Instrument");
			configParams.Prompt     = Resources.GetString("SetWavelengthA_Prompt");
			configParams.Units      = Resources.GetString("Wavelength_Units");
			configParams.DecimalPlaces = 0;
			// The dialog starts from the displayed label text, which is the wavelength from the
			// last status pass.
			configParams.Setting    = waveBoxA.Text;
			// Entries are limited to 190–700 in the wavelength units shown. A value is sent only
			// when the dialog returns OK.
			configParams.SetRange(190, 700);

			if(configParams.ShowDialog() == DialogResult.OK)
				TUVGlobals.Compat(iRemoteTUV.Name).SetWavelength(ServerLibEnum.TUVChannel.ChannelA, configParams.SettingValue);
		}

		/// <summary>
		/// Wavelength B was clicked, invoke the dialog box to set the wavelength
		/// </summary>
		private void SetWavelengthB(object sender, System.EventArgs e)
		{
			// Identical to SetWavelengthA except for the resource strings, the seeded label and
			// the target channel.
			ParameterForm configParams = new ParameterForm(identityInfo, "HelpID_SetWavelength");
			configParams.Text = iRemoteTUV.ProductName;
			configParams.Instrument = Resources.GetString("SetWavelengthB_Instrument");
			configParams.Prompt     = Resources.GetString("SetWavelengthB_Prompt");
			configParams.Units      = Resources.GetString("Wavelength_Units");
			configParams.DecimalPlaces = 0;
			configParams.Setting    = waveBoxB.Text;
			// Channel B uses the same 190–700 range as channel A.
			configParams.SetRange(190, 700);

			if(configParams.ShowDialog() == DialogResult.OK)
				TUVGlobals.Compat(iRemoteTUV.Name).SetWavelength(ServerLibEnum.TUVChannel.ChannelB, configParams.SettingValue);
		}
		            
		private void statusLed_Click(object sender, System.EventArgs e)
		{	
		}

		/// <summary>
		/// Example: with fields not hidden, the shutter open and the lamp warming up, the
		/// absorbance label is visible and shows the lamp text, the AU label is hidden, and the
		/// wavelength and its caption stay visible.
		/// </summary>
		private void SetChannelAVisibility(bool shutterOpen, bool hideAllFields)
		{
			label10.Visible = !hideAllFields;

			channelAAbsorbance.Visible		= hideAllFields ? false : shutterOpen;
			// The AU units label needs the lamp on as well as an open shutter. With the lamp off,
			// the absorbance label shows lamp state text, and units would be meaningless.
			channelAAULabel.Visible			= hideAllFields ? false : !isLampOn ? false : shutterOpen;							
			// The wavelength and its units stay visible when the shutter is closed, and hide only
			// when all fields are hidden.
			waveBoxA.Visible				= !hideAllFields;
			consoleLabel3.Visible			= !hideAllFields;
		}

		/// <summary>
		/// Example: in dual mode with the shutter closed and the lamp on, the caption, wavelength
		/// and units label are visible, while the absorbance and AU labels are hidden because the
		/// shutter is not open.
		/// </summary>
		private void SetChannelBVisibility(bool dual, bool shutterOpen, bool hideAllFields)
		{
			label27.Visible			= hideAllFields ? false : dual;

			// In single mode every channel B field is hidden, regardless of shutter or lamp state.
			channelBAbsorbance.Visible		= dual && (hideAllFields ? false : shutterOpen);
			channelBAULabel.Visible			= dual && (hideAllFields ? false : !isLampOn ? false : shutterOpen);
			waveBoxB.Visible				= hideAllFields ? false : dual;
			label13.Visible					= hideAllFields ? false : dual;
		}

		/// <summary>
		/// This enables the item only when the detector is online and not held exclusively.
		/// </summary>
		private void MenuItemConfig(object sender, System.EventArgs e)
		{
			((MenuCommand) sender).Enabled = iRemoteTUV.IsOnLine && !iRemoteTUV.IsExclusive;
		}

		/// <summary>
		/// The Reset TUV item uses this handler, so it is blocked only while the detector is held
		/// exclusively.
		/// </summary>
		private void MenuItemNotExclusive(object sender, System.EventArgs e)
		{
			((MenuCommand) sender).Enabled = !iRemoteTUV.IsExclusive;
		}

		/// <summary>
		/// This blocks commands while the detector is unavailable or the last status reported
		/// initializing.
		/// </summary>
		private void MenuItemAvailable(object sender, System.EventArgs e)
		{
			((MenuCommand) sender).Enabled = iRemoteTUV.IsAvailable && !isInitializing;
		}

		/// <summary>
		/// View Module Information uses this handler and is enabled whenever the detector is
		/// online.
		/// </summary>
		private void MenuItemOnlineOffline(object sender, System.EventArgs e)
		{
			((MenuCommand) sender).Enabled = iRemoteTUV.IsOnLine;
		}

		/// <summary>
		/// This is attached after MenuItemAvailable on the Minimize Initialization item, so its
		/// value is the one that stays.
		/// </summary>
		private void troubleshootMinimizeInit_Update(object sender, System.EventArgs e)
		{
			((MenuCommand) sender).Enabled = isInitializing;
		}

		/// <summary>
		/// The toolbar is built from this form's Size and Height rather than from f's, and it is
		/// added to f. Buttons are wired to handlers before the initial wavelength mode image is
		/// set.
		/// </summary>
		private ConsoleToolBar AddToolbar(Form f)
		{
			// The button order here sets the toolbar layout.
			ConsoleToolBar toolbar = new ConsoleToolBar(this.Size, new ConsoleToolBar.ToolButton[]	
			{
				ConsoleToolBar.ToolButton.Stop,
				ConsoleToolBar.ToolButton.None,
				ConsoleToolBar.ToolButton.LampIgniteAnalog, 
				ConsoleToolBar.ToolButton.AutoZero,
				ConsoleToolBar.ToolButton.WavelengthMode,
				ConsoleToolBar.ToolButton.None,
				ConsoleToolBar.ToolButton.Home,
				ConsoleToolBar.ToolButton.None,
				ConsoleToolBar.ToolButton.RealTimeUpdate, 
				ConsoleToolBar.ToolButton.FullView,
				ConsoleToolBar.ToolButton.ZoomOut
			} );

			// The toolbar is sized to the full height of the form.
			toolbar.Size			  = new Size(toolbar.Width, this.Height);

			// Added to f before the delegates are set, so the buttons are live once this method
			// returns.
			f.Controls.Add(toolbar);

			// Stop and Home go to shared global handlers; the remaining buttons act on this
			// detector.
			toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.Stop, new ConsoleToolBar.ToolButtonDelegate(Globals.StopFlow_click));
			toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.Home, new ConsoleToolBar.ToolButtonDelegate(Globals.ReturnHome_Click));
			toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.RealTimeUpdate, new ConsoleToolBar.ToolButtonDelegate(this.realtimeUpdate_Click));
			toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.FullView,new ConsoleToolBar.ToolButtonDelegate(this.fullView_Click));
			toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.ZoomOut,new ConsoleToolBar.ToolButtonDelegate(this.zoomOut_Click));
			// The lamp button and the Set Lamp menu item share OnSetLamp, so both toggle from the
			// last reported lamp state.
			toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.LampIgniteAnalog, new ConsoleToolBar.ToolButtonDelegate(this.OnSetLamp));
			toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.AutoZero, new ConsoleToolBar.ToolButtonDelegate(this.OnAutoZero));
			toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.WavelengthMode, new ConsoleToolBar.ToolButtonDelegate(this.OnWavelengthMode));	
			toolbar.SetButtonImage(ConsoleToolBar.ToolButton.WavelengthMode, 0);

			return toolbar;
		}

		/// <summary>
		/// This builds the Control, Configure, Maintain and Troubleshoot menus, then the service
		/// items and the help menu. Most items get Update handlers that enable or show them from
		/// the remote object's state or from fields cached by the status pass.
		/// </summary>
		public Crownwood.DotNetMagic.Menus.MenuControl AddMenu(Form f)
		{			
			// The locals are assigned inside the array initializers, so Update and Click handlers
			// can be attached after each item is placed.
			MenuCommand Menu_SetLamp, Menu_Scan, Menu_ResetTuv, Menu_Preferences, Menu_ConfigFlowCell, Menu_ViewModuleInformation,
				Menu_ChangeLamp, Menu_Calibrate, Menu_AddLogEntry, Menu_RearPanel, Menu_EnergiesOffsets, Menu_NoiseAndDrift,
				Menu_MinimizeInitMenuItem, Menu_SavePlotFile;

			Crownwood.DotNetMagic.Menus.MenuControl mainMenu =  Globals.CreateMenu();
			mainMenu.BackColor = f.BackColor;		
			MenuCommand menuItem = new MenuCommand(Resources.GetString("Menu_Control"));
			mainMenu.MenuCommands.Add(menuItem);

			menuItem.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] { 
				Menu_SetLamp = new Crownwood.DotNetMagic.Menus.MenuCommand(Resources.GetString("Menu_SetLamp"),new EventHandler(this.OnSetLamp)),
				Menu_Scan = new Crownwood.DotNetMagic.Menus.MenuCommand(Resources.GetString("Menu_ScanWavelengths"),new EventHandler(this.OnMenuScan)),
				new Crownwood.DotNetMagic.Menus.MenuCommand("-"),															  
				Menu_ResetTuv = new Crownwood.DotNetMagic.Menus.MenuCommand(Resources.GetString("Menu_ResetTUV"), new EventHandler(this.OnMenuResetTuv)),
				} );

			// Set Lamp and Scan are blocked while the detector is unavailable or initializing.
			Menu_SetLamp.Update += new EventHandler(this.MenuItemAvailable);
            Menu_Scan.Update += new EventHandler(this.MenuItemAvailable);
            Menu_ResetTuv.Update += new EventHandler(this.MenuItemNotExclusive);
            
			// The Configure menu's contents depend on the host form's Name, as in the Troubleshoot
			// menu below.
			MenuCommand confMenu = new MenuCommand(Resources.GetString("Menu_Configure"));
			mainMenu.MenuCommands.Add(confMenu);

			// Plot properties, save and print items are added only when the hosting form's Name
			// matches. Any other form gets the reduced menus without plot entries.
			if (f.Name == "TUVDetectorTopForm")
			{
				confMenu.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] {
																							  Menu_Preferences = new MenuCommand(Resources.GetString("Menu_Preferences"), new EventHandler(this.preferences_Click)),
																							  Menu_ConfigFlowCell = new MenuCommand(Resources.GetString("Menu_ConfigFlowCell"),new EventHandler(this.configFlowCell_Click)),
																							  new Crownwood.DotNetMagic.Menus.MenuCommand("-"),															  
																							  Menu_ViewModuleInformation = new MenuCommand(Resources.GetString("Menu_ViewModuleInformation"), new EventHandler(this.OnMenuShowInfo)),
																							  new Crownwood.DotNetMagic.Menus.MenuCommand(Resources.GetString("Menu_PlotProperties"), new EventHandler(this.tuvPlot.MenuClickPlotProperties)),
																							  
																						  }  );
			}
			else
			{
				confMenu.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] {
																							  Menu_Preferences = new MenuCommand(Resources.GetString("Menu_Preferences"), new EventHandler(this.preferences_Click)),
																							  Menu_ConfigFlowCell = new MenuCommand(Resources.GetString("Menu_ConfigFlowCell"),new EventHandler(this.configFlowCell_Click)),
																							  new Crownwood.DotNetMagic.Menus.MenuCommand("-"),															  
																							  Menu_ViewModuleInformation = new MenuCommand(Resources.GetString("Menu_ViewModuleInformation"), new EventHandler(this.OnMenuShowInfo)),
																						  } );
			}
		
			// The flow cell configuration item is visible only in service mode, and only when the
			// last status reported the memory device as accessible.
			Menu_ConfigFlowCell.Update += new EventHandler(flowCellMemAccessibility_Visible);
			// Module information needs the detector online, because its handler reads the
			// configuration from the remote object.
			Menu_ViewModuleInformation.Update += new EventHandler(this.MenuItemOnlineOffline);
			MenuCommand maintenance = new MenuCommand(Resources.GetString("Menu_Maintain"));
			mainMenu.MenuCommands.Add(maintenance);

			maintenance.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] {
																								 Menu_ChangeLamp = new Crownwood.DotNetMagic.Menus.MenuCommand(Resources.GetString("Menu_ChangeLamp"),new EventHandler (this.OnMaintainLamp)),
																								 Menu_Calibrate = new Crownwood.DotNetMagic.Menus.MenuCommand(Resources.GetString("Menu_CalibrateWavelength"), new EventHandler(this.OnCalibrate)),
																								 new Crownwood.DotNetMagic.Menus.MenuCommand("-"),															  
																								 Menu_AddLogEntry = new Crownwood.DotNetMagic.Menus.MenuCommand(Resources.GetString("Menu_CreateLogEntry"), new EventHandler(this.OnAddLogEntry)),
			} );

			// Lamp change and wavelength calibration follow the same availability rule as the
			// Control menu commands.
			Menu_ChangeLamp.Update += new EventHandler(this.MenuItemAvailable);
			Menu_Calibrate.Update += new EventHandler(this.MenuItemAvailable);

			MenuCommand troubleshootingMenuItem = new MenuCommand(Resources.GetString("Menu_Troubleshoot"));
			// This item is created before the branch so its handlers can be attached either way,
			// but only the TUVDetectorTopForm branch places it in the menu.
			MenuCommand troubleshootResetNVRam = new MenuCommand(Resources.GetString("Menu_ResetNVRam"), new EventHandler(this.troubleshootResetNVRam_Click));

			mainMenu.MenuCommands.Add(troubleshootingMenuItem);

			if(f.Name == "TUVDetectorTopForm")
			{
				troubleshootingMenuItem.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] 
				{		
					Menu_RearPanel = new MenuCommand(Resources.GetString("Menu_RearPanel")),
					Menu_EnergiesOffsets = new MenuCommand(Resources.GetString("Menu_AutoZeroOffsets")),
					Menu_NoiseAndDrift = new MenuCommand(Resources.GetString("Menu_NoiseAndDrift")),
					Menu_MinimizeInitMenuItem = new MenuCommand(Resources.GetString("Menu_MinimizeInitialization")),
					troubleshootResetNVRam, 																							  																							  
					new Crownwood.DotNetMagic.Menus.MenuCommand("-"),																																									   

					Menu_SavePlotFile = new MenuCommand(Resources.GetString("Menu_SavePlotFile"), new EventHandler(this.tuvPlot.MenuClickSaveAs)),
					new Crownwood.DotNetMagic.Menus.MenuCommand(Resources.GetString("Menu_PrintPlot"), new EventHandler(print_Click)),									   
					new Crownwood.DotNetMagic.Menus.MenuCommand("-"),
				} );
			}
			else
			{
				troubleshootingMenuItem.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] 
				{		
					Menu_RearPanel = new MenuCommand(Resources.GetString("Menu_RearPanel")),
					Menu_EnergiesOffsets = new MenuCommand(Resources.GetString("Menu_AutoZeroOffsets")),
					Menu_NoiseAndDrift = new MenuCommand(Resources.GetString("Menu_NoiseAndDrift")),
					Menu_MinimizeInitMenuItem = new MenuCommand(Resources.GetString("Menu_MinimizeInitialization")),
					new Crownwood.DotNetMagic.Menus.MenuCommand("-"),
				} );
			}

			// These items were built with text only, so their Click handlers are attached here.
			Menu_EnergiesOffsets.Click += new EventHandler(this.OnEnergiesAndOffsets);
			Menu_RearPanel.Click += new EventHandler(this.OnRearPanel);
			Menu_NoiseAndDrift.Click += new EventHandler(this.OnNoiseAndDrift);

			// All four troubleshooting dialogs are blocked while the detector is unavailable or
			// initializing.
			Menu_EnergiesOffsets.Update += new EventHandler(this.MenuItemAvailable);
			Menu_RearPanel.Update += new EventHandler(this.MenuItemAvailable);
			Menu_NoiseAndDrift.Update += new EventHandler(this.MenuItemAvailable);
			Menu_MinimizeInitMenuItem.Update += new EventHandler(this.MenuItemAvailable);
			// Update handlers run in the order they were added, so this one runs last and its
			// Enabled wins. The item is enabled only while initializing, whatever
			// MenuItemAvailable decided.
			Menu_MinimizeInitMenuItem.Update += new EventHandler(troubleshootMinimizeInit_Update);
			Menu_MinimizeInitMenuItem.Click += new EventHandler(troubleshootMinimizeInit_Click);
			// Visibility is tied to service mode. The next handler sets Enabled from availability,
			// so the two handlers do not overwrite each other.
			troubleshootResetNVRam.Update += new EventHandler(serviceModeOnly_Visible);
			troubleshootResetNVRam.Update += new EventHandler(MenuItemAvailable);

			// Globals adds the shared service items after this form's own troubleshooting items.
			Globals.AddServiceMenuItems(troubleshootingMenuItem);
			Globals.AddHelpMenu(mainMenu);

			// The menu is added to f's controls. The constructor then restyles it, because its
			// BackColor was copied from f above.
			f.Controls.Add(mainMenu);

			return mainMenu;
		}

		private void configure_Update(object sender, System.EventArgs e)
		{
			
		}
		
		/// <summary>
		/// The reset is sent at once, with no confirmation prompt.
		/// </summary>
		protected void OnMenuResetTuv(object sender, System.EventArgs e)
		{
			iRemoteTUV.ResetTuv();
		}
	
		protected void OnMenuScan(object sender, System.EventArgs e)
		{
			// Every scan opens a new modal dialog bound to this detector.
			TUVNewScan	n = new TUVNewScan(iRemoteTUV);
			n.ShowDialog();
		}

		/// <summary>
		/// The module information comes from the remote configuration XML. If any of the four
		/// elements is missing, the indexer returns null, reading InnerText throws, and no dialog
		/// opens.
		/// </summary>
		protected void OnMenuShowInfo(object sender, System.EventArgs e)
		{
			string serialNumber = "";
			string firmwareVersion = "";
			string checkSum = "";
			string icsVersion = "";

			string configString = iRemoteTUV.TuvConfig;

			// A null or empty configuration leaves serial number, firmware and checksum blank in
			// the dialog.
			if((configString != null) && (configString != ""))
			{
				XmlDocument xmlDoc			= new XmlDocument();	
				xmlDoc.LoadXml(configString);
				XmlNode rootNode			= xmlDoc.DocumentElement;

				serialNumber				= rootNode["SerialNumber"].InnerText;
				firmwareVersion				= rootNode["FirmwareVersion"].InnerText;
				checkSum					= rootNode["Checksum"].InnerText;
				icsVersion					= rootNode["IcsVersion"].InnerText;
			}

			// The client and server versions come from the compatibility helper, not from the
			// configuration XML.
			string clientVersion = TUVGlobals.Compat(iRemoteTUV.Name).ClientVersion;
			string serverVersion = TUVGlobals.Compat(iRemoteTUV.Name).ServerVersion;

			ModuleInformation mi		= new ModuleInformation(serialNumber, firmwareVersion, checkSum, clientVersion, serverVersion);
			mi.Text						= Resources.GetString("ModuleInfo_Caption");
			// OK writes whatever serial number the dialog returns back to the instrument.
			if(mi.ShowDialog() == DialogResult.OK)
			{
				iRemoteTUV.SetSerialNumber(mi.NewSerialNumber);
			}
		}

		/// <summary>
		/// The prompt names the action opposite to the current shutter idle mode. Answering Yes
		/// writes the inverted setting.
		/// </summary>
		protected void OnMenuShutterIdleMode(object sender, System.EventArgs e)
		{
			try
			{
				// The current mode is read from the remote object both to word the prompt and to
				// compute the new value.
				string mode			= iRemoteTUV.ShutterIdleEnabled ? Resources.GetString("ShutterIdleMode_Disable") : Resources.GetString("ShutterIdleMode_Enable");
				string formatStr	= Resources.GetString("ShutterIdleMode_Message");
				string caption		= string.Format(formatStr, mode);
				string message		= Resources.GetString("ShutterIdleMode_Caption");

				if(iRemoteTUV == null)
					return;

				if(AcquityMessageBox.Show(caption, message, System.Windows.Forms.MessageBoxButtons.YesNo, Talrelor.Console.CommonForms.AcquityMessageBox.MessageType.Question, Identity.Info(), "HelpID_ShutterIdle") == DialogResult.Yes)
				{
					iRemoteTUV.SetFilterConfig(!iRemoteTUV.ShutterIdleEnabled);
				}
			}
			catch(Exception ex)
			{
				TraceLog.WriteException(ex);
				return;
			}
		}

		/// <summary>
		/// The lamp change dialog is modal and bound to this detector.
		/// </summary>
		protected void OnMaintainLamp(object sender, System.EventArgs e)
		{
			TUVChangeLamp c = new TUVChangeLamp(iRemoteTUV);
			c.ShowDialog();
		}

		/// <summary>
		/// The calibration dialog is modal and bound to this detector.
		/// </summary>
		protected void OnCalibrate(object sender, System.EventArgs e)
		{
			TUVCalibrateWavelength	c = new TUVCalibrateWavelength(iRemoteTUV);
			c.ShowDialog();
		}

		/// <summary>
		/// The log entry dialog opens with this detector preselected by name.
		/// </summary>
		protected void OnAddLogEntry(object sender, System.EventArgs e)
		{
			AddLogEntry a = new AddLogEntry();
			a.SelectedInstrument = iRemoteTUV.Name;
			a.ShowDialog();
		}

		protected void OnEnergiesAndOffsets(object sender, System.EventArgs e)
		{
			// The dialog gets the dual-mode flag from the last status pass.
			TUVAutoZeroOffsets o = new TUVAutoZeroOffsets(iRemoteTUV, isDualMode);
			o.ShowDialog();
		}

		/// <summary>
		/// Which rear panel dialog opens is decided per detector by the compatibility helper.
		/// </summary>
		protected void OnRearPanel(object sender, System.EventArgs e)
		{
            // Detectors with reduced I/O get their own rear panel dialog.
            if (TUVGlobals.Compat(iRemoteTUV.Name).SupportsReducedIO)
            {
                TUVRearPanelReduced reduced = new TUVRearPanelReduced(iRemoteTUV);
                reduced.ShowDialog();
            }
            else
            {
                TUVRearPanel r = new TUVRearPanel(iRemoteTUV);
                r.ShowDialog();
            }
		}

		/// <summary>
		/// The noise and drift dialog is modal and bound to this detector.
		/// </summary>
		protected void OnNoiseAndDrift(object sender, System.EventArgs e)
		{			
			TUVAnalogNoiseAndDrift naa = new TUVAnalogNoiseAndDrift(iRemoteTUV);
			naa.ShowDialog();
		}

		protected void OnOpticalFilter(object sender, System.EventArgs e)
		{
			TUVOpticalFilterOverride oof = new TUVOpticalFilterOverride();
			// The dialog starts from the filter position reported in the last status pass.
			oof.SetMode(currentFilterMode);
			oof.ShowDialog();
		}

		protected void OnAdjustForMercuryLamp(object sender, System.EventArgs e)
		{
		}

            /// <summary>
            /// The menu item that opens this dialog is visible only in service mode when the last
            /// status reported the memory device as accessible.
            /// </summary>
            private void configFlowCell_Click(object sender, System.EventArgs e)
            {
                FlowCellData data = new FlowCellData(iRemoteTUV);
                data.ShowDialog();
                return;
            }

		/// <summary>
		/// Current settings are read from the detector into the dialog, and on OK written back. Any
		/// remote failure in either step is logged and ends the handler.
		/// </summary>
		private void preferences_Click(object sender, System.EventArgs e)
		{
			try
			{
				TUVPreferences p			= new TUVPreferences(iRemoteTUV);
				
				if(iRemoteTUV != null)
				{	
					bool success;
					int tempSetting;
					bool lampMemDevRequired;
					bool flowMemDevRequired;

					// Shutter mode
					p.ShutterIdleEnabled	= iRemoteTUV.ShutterIdleEnabled;
					
					// Optional settings are read only when this detector supports them. A failed
					// read leaves the dialog's own default.
					if(TUVGlobals.Compat(iRemoteTUV.Name).SupportsTempControl)
					{
						tempSetting		= -1;
						success			= TUVGlobals.Compat(iRemoteTUV.Name).GetTemperatureControllerSetting(out tempSetting);
						if(success)
							p.TemperatureControllerSetting = tempSetting;
					}

                    if (TUVGlobals.Compat(iRemoteTUV.Name).SupportsLampMemDevice)
                    {
                        lampMemDevRequired = false;
                        success = TUVGlobals.Compat(iRemoteTUV.Name).GetLampMemDevRequired(out lampMemDevRequired);
                        if (success)
                            p.RequireLampMemDevice = lampMemDevRequired;
                    }

                    if (TUVGlobals.Compat(iRemoteTUV.Name).SupportsFlowCellMemDevice)
                    {
                        flowMemDevRequired = false;
                        success = TUVGlobals.Compat(iRemoteTUV.Name).GetFlowCellMemDevRequired(out flowMemDevRequired);
                        if (success)
                            p.RequireFlowCellMemDevice = flowMemDevRequired;
                    }

					// Cancel writes nothing, even if some settings were read.
					if(p.ShowDialog() == DialogResult.OK)
					{
						// Shutter mode
                        bool set = p.ShutterIdleEnabled;
						// The shutter idle mode is written on every OK. The optional settings are
						// written only when supported, even if their read failed.
						iRemoteTUV.SetFilterConfig(set);

						if(TUVGlobals.Compat(iRemoteTUV.Name).SupportsTempControl)
						{
							tempSetting = p.TemperatureControllerSetting;
							TUVGlobals.Compat(iRemoteTUV.Name).SetTemperatureControllerSetting(tempSetting);
						}

                        if(TUVGlobals.Compat(iRemoteTUV.Name).SupportsLampMemDevice)
                        {
                            lampMemDevRequired = p.RequireLampMemDevice;
                            TUVGlobals.Compat(iRemoteTUV.Name).SetLampMemDevRequired(lampMemDevRequired);
                        }

                        if (TUVGlobals.Compat(iRemoteTUV.Name).SupportsFlowCellMemDevice)
                        {
                            flowMemDevRequired = p.RequireFlowCellMemDevice;
                            TUVGlobals.Compat(iRemoteTUV.Name).SetFlowCellMemDevRequired(flowMemDevRequired);
                        }
					}
				}
			}
			catch(Exception ex)
			{
				TraceLog.WriteException(ex);
			}
		}

		/// <summary>
		/// The command is sent only when the user answers Yes, and the first button is the default.
		/// </summary>
		private void troubleshootMinimizeInit_Click(object sender, System.EventArgs e)
		{
			if(iRemoteTUV == null)
				return;

			string msg;

			msg = Resources.GetString("MinimizeInit_Warning");

			if(AcquityMessageBox.Show(Talrelor.Console.CommonForms.AcquityMessageBox.MessageType.Question, msg, Resources.GetString("MinimizeInit_Caption"), System.Windows.Forms.MessageBoxButtons.YesNo, Talrelor.Console.CommonForms.AcquityMessageBox.Defbutton.Button1) == DialogResult.Yes)
				iRemoteTUV.MinimizeInitialization();
		}

		/// <summary>
		/// Clicking the button only flips the plot's flag; DisplayStatusData sets the image later.
		/// </summary>
		private void realtimeUpdate_Click(object sender, System.EventArgs e)
		{
			// This toggles plotting only. Status polling continues, and the next status pass
			// updates the button image.
			bool val = tuvPlot.EnableUpdates;
			tuvPlot.EnableUpdates = !val;
		}

		private void fullView_Click(object sender, System.EventArgs e)
		{
			// Full view drops every zoom level at once. Zoom out below removes one.
			tuvPlot.ResetFullView();
		}

		private void zoomOut_Click(object sender, System.EventArgs e)
		{
			tuvPlot.PopZoom();
		}

		/// <summary>
		/// In service mode this defers to MenuItemAvailable, so the item follows the detector's
		/// availability and the initializing flag.
		/// </summary>
		private void troubleshootCalLeakDetector_Update(object sender, System.EventArgs e)
		{
            // Outside service mode this item is always disabled.
            if (Globals.isServiceMode)
                MenuItemAvailable(sender, e);
            else
                ((MenuCommand) sender).Enabled = false;
		}

		private void print_Click(object sender, System.EventArgs e)
		{
			// The plot prints under the localized title.
			tuvPlot.Print(Resources.GetString("PrintPlot_Title"));
		}

		/// <summary>
		/// The first activation calls this directly, and the plot's ZoomChanged event calls it
		/// after that.
		/// </summary>
		private void tuvPlot_ZoomChanged(object sender, System.EventArgs e)
		{
			// Full view and zoom out are enabled only when there is a zoom level to undo.
			toolbar.EnableButton(ConsoleToolBar.ToolButton.FullView, (tuvPlot.ZoomDepth > 0));
			toolbar.EnableButton(ConsoleToolBar.ToolButton.ZoomOut, (tuvPlot.ZoomDepth > 0));
		}

		/// <summary>
		/// The power LED follows the form's Offline flag, which DisplayStatusData sets before
		/// calling this. The lamp LED mode is converted from text by the ConsoleStatusLED instance
		/// created in the constructor.
		/// </summary>
		internal void SetTUVLeds(ConsoleForm f, XmlDocument pumpDoc, ConsoleStatusLED power, ConsoleStatusLED lamp)
		{	
			// A null document means no status, so both LEDs show standby.
			if(pumpDoc == null)
			{
				power.Mode		= Talrelor.Color_LED.LED.Mode.Standby;
				lamp.Mode		= Talrelor.Color_LED.LED.Mode.Standby;
			}
			else
			{
				XmlNode leds		= pumpDoc.DocumentElement;
				// The power LED depends only on the online state. The lamp LED takes the mode
				// named by the LedState text.
				power.Mode          = f.Offline? Talrelor.Color_LED.LED.Mode.Standby : Talrelor.Color_LED.LED.Mode.On;
				// If the LedState tag is missing, the indexer returns null and this throws into
				// DisplayStatusData's catch, after the power LED has already been set.
				lamp.Mode           = statusLEDResource.StringToMode(leds["LedState"].InnerText);
			}
		}

		/// <summary>
		/// The reset is sent only when Globals.OnResetNVRam returns true for the given warning
		/// text.
		/// </summary>
		protected void troubleshootResetNVRam_Click(object sender, System.EventArgs e)
		{
			if(iRemoteTUV == null)
				return;

			if(Globals.OnResetNVRam(Resources.GetString("ResetNVRam_Warning")))
				iRemoteTUV.ResetNVRam();
		}

		/// <summary>
		/// Only visibility is set here; the item's next Update handler sets Enabled.
		/// </summary>
		private void serviceModeOnly_Visible(object sender, System.EventArgs e)
		{
			((MenuCommand)sender).Visible = Globals.isServiceMode;
		}

        /// <summary>
        /// The item shows only when service mode is on and the last status pass found the flow cell
        /// memory device accessible.
        /// </summary>
        private void flowCellMemAccessibility_Visible(object sender, System.EventArgs e)
        {
            ((MenuCommand) sender).Visible = (Globals.isServiceMode && flowCellMemDeviceCurrentlyAccessible ? true : false);
        }

		/// <summary>
		/// The auto-zero command goes through the TUVGlobals helper, which receives this detector's
		/// remote object.
		/// </summary>
		public void OnAutoZero(object sender, System.EventArgs e)
		{
			// AutoZero
			TUVGlobals.AutoZero(iRemoteTUV);
		}

		/// <summary>
		/// The helper receives the mode from the last status pass, so it acts from the currently
		/// reported mode.
		/// </summary>
		public void OnWavelengthMode(object sender, System.EventArgs e)
		{
			// Dual /Single channel selection
			TUVGlobals.WavelengthMode(iRemoteTUV, isDualMode, identityInfo);
		}

		public void OnSetLamp(object sender, System.EventArgs e)
		{
            // The lamp command is based on the last reported state, and lighting or warmup counts
            // as off.
            TUVGlobals.SetLamp(iRemoteTUV, isLampOn);
		}

        /// <summary>
        /// The check mark follows the remote object's current shutter idle setting each time the
        /// menu updates.
        /// </summary>
        private void ShutterIdleMode_Update(object sender, System.EventArgs e)
        {
            Crownwood.DotNetMagic.Menus.MenuCommand menuItem = sender as Crownwood.DotNetMagic.Menus.MenuCommand;
            menuItem.Checked = iRemoteTUV.ShutterIdleEnabled;
        }

        private void alarmHelp_Click(object sender, System.EventArgs e)
        {
            // -1 means no alarm help topic: it is the initial value, and it is also set for server
            // 140.
            if (alarmID == -1)
                return;

            // The help topic is pointed at the alarm ID cached by the last error pass, then shown.
            F1HelpFilter.SetDriverAlarmHelp(Identity.Info(), alarmID);
            F1HelpFilter.ShowContextHelp();

            // Afterward the F1 topic goes back to the general alarms page.
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_Alarms");
        }
	}
}
