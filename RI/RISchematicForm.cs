/*
 * Shows one RI detector as a live schematic screen and lets the user change its valves, flow cell
 * temperature and autozero. The second constructor builds the controls, menu, toolbar and images,
 * then attaches two handlers to a RealtimeThread. GetStatusThread reads the status XML string from
 * IRemoteRI, and DisplayStatusData parses it into riRoot and updates labels, LEDs, toolbar buttons
 * and pictures. Activated turns polling on, and Deactivate turns it off and gives up interactive
 * control. The click handlers send commands through IRemoteRI and RIGlobals, and the power supply
 * popup and leak update read whatever riRoot the last successful parse left.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls; 
using Crownwood.DotNetMagic.Menus; 
using Talrelor.Console.PlotControl; 
using Talrelor.Console.CounterControl; 
using Talrelor.Console.Utilities; 
using Talrelor.ACQUITY.Remote;
using INSTRUMENTIFCLib;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// ComVisible(false) keeps this form out of COM type export even when the assembly as a whole
	/// is COM visible.
	/// </summary>
	[ComVisible(false)]
    public class RISchematicForm : ConsoleForm
	{
		/// <summary>
		/// Its EnableUpdates flag is switched on by Activated and off by Deactivate, so polling
		/// runs only while this screen is active.
		/// </summary>
		private RealtimeThread realtimeThread;
		private PictureBox pictureBox1;
        private ConsoleLabel uRIUSignal;
        private ConsolePanel ledPanel;
        private ConsoleLabel runState;
        private ConsoleLabel power;
        private ConsoleStatusLED powerLed;
        private ConsoleStatusLED runLED;
        private RIDetectorTopForm riTopForm;
        /// <summary>
        /// Root element of the last parsed status document. It is null until the first non-null
        /// status has been parsed, and later updates replace it.
        /// </summary>
        private XmlNode riRoot;
        private ConsoleLabel recycleValveState;
        private ConsoleLabel purgeValveState;
        private ConsoleLabel purgeValveLabel;
        private ConsoleLabel recycleValveLabel;
        private ConsoleLabel LampLabel;
        private ConsoleLabel flowCellTempSetpoint;
        private ConsoleLabel flowCellTemp;
        private ConsoleLabel flowCellTempLabel;
        private ConsoleLabel consoleLabel2;
        private ConsoleLabel consoleLabel1;
        private ConsoleLabel consoleLabel3;
        private ConsoleLabel consoleLabel4;
        private ConsoleLabel consoleLabel5;
        private ConsoleLabel wasteConsoleLabel;
        private ConsoleLabel consoleLabel6;
        private ConsoleLabel consoleLabel7;
        /// <summary>
        /// Detail popup, created on first use by ShowDetail and then reused for every later call.
        /// </summary>
        private ComponentInfo info = null;
        private PictureBox recycleValvePictureBox;
        private System.Drawing.Bitmap purgeModeBmp;
        private System.Drawing.Bitmap analyticalModeBmp;
        private System.Drawing.Bitmap noRecycleValveBmp;
        private System.Drawing.Bitmap recycleValveWasteBmp;
        private System.Drawing.Bitmap recycleValveRecycleBmp;
        /// <summary>
        /// The resource streams stay referenced by these fields for the life of the form, alongside
        /// the bitmaps built from them.
        /// </summary>
        private System.IO.Stream analyticalModeImageStream;
        private System.IO.Stream purgeModeImageStream;
        private System.IO.Stream noRecycleValveImageStream;
        private System.IO.Stream recycleValveWasteImageStream;
        private ConsoleLabel consoleLabel8;
        private ConsoleLabel consoleLabel9;
        private System.IO.Stream recycleValveRecycleImageStream;
		protected PictureBox leakDetector;
		protected PictureBox powerSupplyState;
        protected PictureBox powerSupplyDetail;
		private bool initialized = false;
        private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Left null by the parameterless constructor, so the status fetch and some handlers check
		/// it before use.
		/// </summary>
		private IRemoteRI iRemoteRI = null;
		private System.Drawing.Image leakSensorOkBm = null;
		private System.Drawing.Image leakSensorLeakDetectedBm = null;
		private System.Drawing.Image leakSensorDisabledBm = null;
		public ConsoleToolBar toolbar = null;
		private MenuControl topMenu = null;		
		/// <summary>
		/// Read once when the field is initialised. It feeds validIdentity and is passed to the
		/// purge valve dialog.
		/// </summary>
		private IdentityInfo identityInfo = Identity.Info();
		private bool validIdentity = false;
		/// <summary>
		/// Static, so every instance shares the help file and keyword captured here and restored on
		/// Deactivate.
		/// </summary>
		private static string helpFile = null;
		private static string helpKeyword = null;

		/// <summary>
		/// Builds only the designer controls. The remote, toolbar, menu, images and realtime thread
		/// stay unset, and any exception is logged rather than rethrown.
		/// </summary>
		public RISchematicForm()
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
				TraceLog.WriteException(e);
			}
		}


		/// <summary>
		/// All steps share one try block, so an exception at any step is logged and every later
		/// step is skipped, leaving those fields null.
		/// </summary>
		public RISchematicForm(IRemoteRI iRemote, RIDetectorTopForm parent)
		{
			try
			{				
				InitializeComponent();
				
				riTopForm = parent;
				iRemoteRI = iRemote;
				// validIdentity is true only when identity info exists and reports itself valid.
				validIdentity = identityInfo != null && identityInfo.IsValid;
                // Captures the current help IDs into the static fields before this screen changes
                // them.
                F1HelpFilter.GetHelpID(ref helpFile, ref helpKeyword);

				// The leading space separates the value from its unit, and
				// flowCellTempSetpoint_Click depends on that space.
				this.uRIUSignal.Units = " " + Resources.GetString("uRIUnits");
				this.flowCellTemp.Units = " " + Resources.GetString("DegreeC");
				this.flowCellTempSetpoint.Units = " " + Resources.GetString("DegreeC");
			
				// Starts as exclusive until the first status update works out the real value.
				this.Exclusive = true;
				
				// The parent form adds this screen's menu and returns it, and the control is
				// styled below.
				topMenu = parent.AddMenu(this);
				// AddToolbar places the toolbar on this form. DisplayStatusData later uses the
				// returned field for all button state.
				toolbar = AddToolbar(this);
				
				// Images come from resources embedded in this assembly. GetManifestResourceStream
				// returns null for a name it does not find.
				Assembly assemb = Assembly.GetExecutingAssembly ();
                analyticalModeImageStream = assemb.GetManifestResourceStream("Talrelor.ACQUITY.Images.RISchematic_AnalyticalMode.png");
                purgeModeImageStream = assemb.GetManifestResourceStream("Talrelor.ACQUITY.Images.RISchematic_PurgeMode.png");
                noRecycleValveImageStream = assemb.GetManifestResourceStream("Talrelor.ACQUITY.Images.RISchematic_NoRecycleValve.png");
                recycleValveWasteImageStream = assemb.GetManifestResourceStream("Talrelor.ACQUITY.Images.RISchematic_RecycleValveWaste.png");
                recycleValveRecycleImageStream = assemb.GetManifestResourceStream("Talrelor.ACQUITY.Images.RISchematic_RecycleValveRecycle.png");
                
                // A missing image resource leaves its bitmap null, so the matching picture box
                // shows nothing for that state.
                if (analyticalModeImageStream != null)
                    analyticalModeBmp = new Bitmap(analyticalModeImageStream);

                if (purgeModeImageStream != null)
                purgeModeBmp = new Bitmap(purgeModeImageStream);

                if (noRecycleValveImageStream != null)
                    noRecycleValveBmp = new Bitmap(noRecycleValveImageStream);

                if (recycleValveWasteImageStream != null)
                recycleValveWasteBmp = new Bitmap(recycleValveWasteImageStream);

                if (recycleValveRecycleImageStream != null)
                recycleValveRecycleBmp = new Bitmap (recycleValveRecycleImageStream); 

				// Unlike the valve images, these three resources are not null-checked. A null
				// stream makes the Bitmap constructor throw, and the catch then skips the styling
				// and realtime thread wiring below.
				System.IO.Stream temp = assemb.GetManifestResourceStream ("Talrelor.ACQUITY.Images.LeakDetector.gif");
				
				leakSensorOkBm = new Bitmap (temp);
                
				temp = assemb.GetManifestResourceStream("Talrelor.ACQUITY.Images.LeakDetectorError.gif"); 
				leakSensorLeakDetectedBm = new Bitmap (temp);

				temp = assemb.GetManifestResourceStream("Talrelor.ACQUITY.Images.LeakDetectorDisabled.gif"); 
				leakSensorDisabledBm = new Bitmap (temp);
 
				ConsoleStyles.ChangeBackground (this, BackgroundStyleType.AppScreenWorkArea);
				ConsoleStyles.ChangeBackground (topMenu, BackgroundStyleType.AppScreenWorkArea);
				
				ConsoleStyles.ChangeFont(topMenu, FontStyleType.MenuItemText);
				
		
				// Created after the toolbar and bitmaps, because its display handler uses both.
				realtimeThread = new RealtimeThread(this);
				// GetStatusThread sets the status object through its out parameter, and
				// DisplayStatusData is written to take that same object, a string or null.
				realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler (GetStatusThread);
				realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(DisplayStatusData);
				
			}
			catch(Exception e)
			{
				TraceLog.WriteException(e);
			}

		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. The bitmaps and streams held in fields
			// are not touched by this method.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RISchematicForm));

            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.leakDetector = new System.Windows.Forms.PictureBox();
            this.powerSupplyDetail = new System.Windows.Forms.PictureBox();
            this.uRIUSignal = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.powerSupplyState = new System.Windows.Forms.PictureBox();
            this.ledPanel = new Talrelor.Console.PlotControl.ConsolePanel();
            this.runState = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.power = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.powerLed = new Talrelor.Console.PlotControl.ConsoleStatusLED();
            this.runLED = new Talrelor.Console.PlotControl.ConsoleStatusLED();
            this.recycleValveState = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.purgeValveState = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.purgeValveLabel = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.recycleValveLabel = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.LampLabel = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.flowCellTempSetpoint = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.flowCellTemp = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.flowCellTempLabel = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.consoleLabel2 = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.consoleLabel1 = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.consoleLabel3 = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.consoleLabel4 = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.consoleLabel5 = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.wasteConsoleLabel = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.consoleLabel6 = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.consoleLabel7 = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.recycleValvePictureBox = new System.Windows.Forms.PictureBox();
            this.consoleLabel8 = new Talrelor.Console.PlotControl.ConsoleLabel();
            this.consoleLabel9 = new Talrelor.Console.PlotControl.ConsoleLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leakDetector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerSupplyDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uRIUSignal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerSupplyState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPanel)).BeginInit();
            this.ledPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.runState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.power)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.runLED)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recycleValveState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.purgeValveState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.purgeValveLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recycleValveLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LampLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowCellTempSetpoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowCellTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowCellTempLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wasteConsoleLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recycleValvePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // leakDetector
            // 
            this.leakDetector.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.leakDetector, "leakDetector");
            this.leakDetector.Name = "leakDetector";
            this.leakDetector.TabStop = false;
            // 
            // powerSupplyDetail
            // 
            this.powerSupplyDetail.BackColor = System.Drawing.Color.Transparent;
            this.powerSupplyDetail.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.powerSupplyDetail, "powerSupplyDetail");
            this.powerSupplyDetail.Name = "powerSupplyDetail";
            this.powerSupplyDetail.TabStop = false;
            this.powerSupplyDetail.Click += new System.EventHandler(this.powerSupplyDetail_Click);
            // 
            // uRIUSignal
            // 
            this.uRIUSignal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.uRIUSignal.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.LabelNumberReadOnly;
            this.uRIUSignal.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.NumberReadOnly;
            this.uRIUSignal.Cursor = System.Windows.Forms.Cursors.Default;
            this.uRIUSignal.DecimalPlaces = 3;
            this.uRIUSignal.Exclusive = false;
            resources.ApplyResources(this.uRIUSignal, "uRIUSignal");
            this.uRIUSignal.ForeColor = System.Drawing.Color.Navy;
            this.uRIUSignal.Name = "uRIUSignal";
            this.uRIUSignal.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.uRIUSignal.Offline = false;
            this.uRIUSignal.WordWrap = false;
            // 
            // powerSupplyState
            // 
            resources.ApplyResources(this.powerSupplyState, "powerSupplyState");
            this.powerSupplyState.Name = "powerSupplyState";
            this.powerSupplyState.TabStop = false;
            // 
            // ledPanel
            // 
            resources.ApplyResources(this.ledPanel, "ledPanel");
            this.ledPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.ledPanel.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.ledPanel.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.LabelText;
            this.ledPanel.Controls.Add(this.runState);
            this.ledPanel.Controls.Add(this.power);
            this.ledPanel.Controls.Add(this.powerLed);
            this.ledPanel.Controls.Add(this.runLED);
            this.ledPanel.Exclusive = false;
            this.ledPanel.ForeColor = System.Drawing.Color.Red;
            this.ledPanel.Name = "ledPanel";
            this.ledPanel.Offline = false;
            this.ledPanel.RoundedCorners = true;
            // 
            // runState
            // 
            this.runState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.runState.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.runState.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.PanelLabel;
            this.runState.DecimalPlaces = -1;
            this.runState.Exclusive = false;
            resources.ApplyResources(this.runState, "runState");
            this.runState.ForeColor = System.Drawing.Color.Navy;
            this.runState.Name = "runState";
            this.runState.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.runState.Offline = false;
            this.runState.WordWrap = false;
            // 
            // power
            // 
            this.power.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.power.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.power.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.PanelLabel;
            this.power.DecimalPlaces = -1;
            this.power.Exclusive = false;
            resources.ApplyResources(this.power, "power");
            this.power.ForeColor = System.Drawing.Color.Navy;
            this.power.Name = "power";
            this.power.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.power.Offline = false;
            this.power.WordWrap = false;
            // 
            // powerLed
            // 
            resources.ApplyResources(this.powerLed, "powerLed");
            this.powerLed.Mode = Talrelor.Console.PlotControl.LED.Mode.Off;
            this.powerLed.Name = "powerLed";
            // 
            // runLED
            // 
            resources.ApplyResources(this.runLED, "runLED");
            this.runLED.Mode = Talrelor.Console.PlotControl.LED.Mode.Off;
            this.runLED.Name = "runLED";
            // 
            // recycleValveState
            // 
            this.recycleValveState.BackColor = System.Drawing.Color.Transparent;
            this.recycleValveState.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.ConsoleLinkTextNormal;
            this.recycleValveState.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ConsoleLinkTextNormal;
            this.recycleValveState.Cursor = System.Windows.Forms.Cursors.Hand;
            this.recycleValveState.DecimalPlaces = -1;
            this.recycleValveState.Exclusive = false;
            resources.ApplyResources(this.recycleValveState, "recycleValveState");
            this.recycleValveState.ForeColor = System.Drawing.Color.Blue;
            this.recycleValveState.Name = "recycleValveState";
            this.recycleValveState.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.recycleValveState.Offline = false;
            this.recycleValveState.WordWrap = false;
            this.recycleValveState.Click += new System.EventHandler(this.recycleValveState_Click);
            // 
            // purgeValveState
            // 
            this.purgeValveState.BackColor = System.Drawing.Color.Transparent;
            this.purgeValveState.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.ConsoleLinkTextNormal;
            this.purgeValveState.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ConsoleLinkTextNormal;
            this.purgeValveState.Cursor = System.Windows.Forms.Cursors.Hand;
            this.purgeValveState.DecimalPlaces = -1;
            this.purgeValveState.Exclusive = false;
            resources.ApplyResources(this.purgeValveState, "purgeValveState");
            this.purgeValveState.ForeColor = System.Drawing.Color.Blue;
            this.purgeValveState.Name = "purgeValveState";
            this.purgeValveState.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.purgeValveState.Offline = false;
            this.purgeValveState.WordWrap = false;
            this.purgeValveState.Click += new System.EventHandler(this.purgeValveState_Click);
            // 
            // purgeValveLabel
            // 
            this.purgeValveLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.purgeValveLabel.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.purgeValveLabel.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.purgeValveLabel.DecimalPlaces = -1;
            this.purgeValveLabel.Exclusive = false;
            resources.ApplyResources(this.purgeValveLabel, "purgeValveLabel");
            this.purgeValveLabel.ForeColor = System.Drawing.Color.Navy;
            this.purgeValveLabel.Name = "purgeValveLabel";
            this.purgeValveLabel.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.purgeValveLabel.Offline = false;
            this.purgeValveLabel.WordWrap = false;
            // 
            // recycleValveLabel
            // 
            this.recycleValveLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.recycleValveLabel.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.recycleValveLabel.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.recycleValveLabel.DecimalPlaces = -1;
            this.recycleValveLabel.Exclusive = false;
            resources.ApplyResources(this.recycleValveLabel, "recycleValveLabel");
            this.recycleValveLabel.ForeColor = System.Drawing.Color.Navy;
            this.recycleValveLabel.Name = "recycleValveLabel";
            this.recycleValveLabel.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.recycleValveLabel.Offline = false;
            this.recycleValveLabel.WordWrap = false;
            // 
            // LampLabel
            // 
            this.LampLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.LampLabel.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.LampLabel.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.LampLabel.DecimalPlaces = -1;
            this.LampLabel.Exclusive = false;
            resources.ApplyResources(this.LampLabel, "LampLabel");
            this.LampLabel.ForeColor = System.Drawing.Color.Navy;
            this.LampLabel.Name = "LampLabel";
            this.LampLabel.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.LampLabel.Offline = false;
            this.LampLabel.WordWrap = false;
            // 
            // flowCellTempSetpoint
            // 
            this.flowCellTempSetpoint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.flowCellTempSetpoint.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.flowCellTempSetpoint.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ConsoleLinkTextNormal;
            this.flowCellTempSetpoint.Cursor = System.Windows.Forms.Cursors.Hand;
            this.flowCellTempSetpoint.DecimalPlaces = -1;
            this.flowCellTempSetpoint.Exclusive = false;
            resources.ApplyResources(this.flowCellTempSetpoint, "flowCellTempSetpoint");
            this.flowCellTempSetpoint.ForeColor = System.Drawing.Color.Blue;
            this.flowCellTempSetpoint.Name = "flowCellTempSetpoint";
            this.flowCellTempSetpoint.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.flowCellTempSetpoint.Offline = false;
            this.flowCellTempSetpoint.WordWrap = false;
            this.flowCellTempSetpoint.Click += new System.EventHandler(this.flowCellTempSetpoint_Click);
            // 
            // flowCellTemp
            // 
            this.flowCellTemp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            this.flowCellTemp.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.LabelNumberReadOnly;
            this.flowCellTemp.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.NumberReadOnly;
            this.flowCellTemp.DecimalPlaces = 1;
            this.flowCellTemp.Exclusive = false;
            resources.ApplyResources(this.flowCellTemp, "flowCellTemp");
            this.flowCellTemp.ForeColor = System.Drawing.Color.Navy;
            this.flowCellTemp.Name = "flowCellTemp";
            this.flowCellTemp.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.flowCellTemp.Offline = false;
            this.flowCellTemp.WordWrap = false;
            // 
            // flowCellTempLabel
            // 
            this.flowCellTempLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.flowCellTempLabel.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.flowCellTempLabel.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.flowCellTempLabel.DecimalPlaces = -1;
            this.flowCellTempLabel.Exclusive = false;
            resources.ApplyResources(this.flowCellTempLabel, "flowCellTempLabel");
            this.flowCellTempLabel.ForeColor = System.Drawing.Color.Navy;
            this.flowCellTempLabel.Name = "flowCellTempLabel";
            this.flowCellTempLabel.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.flowCellTempLabel.Offline = false;
            this.flowCellTempLabel.WordWrap = false;
            // 
            // consoleLabel2
            // 
            this.consoleLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel2.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.consoleLabel2.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.consoleLabel2.DecimalPlaces = -1;
            this.consoleLabel2.Exclusive = false;
            resources.ApplyResources(this.consoleLabel2, "consoleLabel2");
            this.consoleLabel2.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel2.Name = "consoleLabel2";
            this.consoleLabel2.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel2.Offline = false;
            this.consoleLabel2.WordWrap = false;
            // 
            // consoleLabel1
            // 
            this.consoleLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel1.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.consoleLabel1.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.consoleLabel1.DecimalPlaces = -1;
            this.consoleLabel1.Exclusive = false;
            resources.ApplyResources(this.consoleLabel1, "consoleLabel1");
            this.consoleLabel1.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel1.Name = "consoleLabel1";
            this.consoleLabel1.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel1.Offline = false;
            this.consoleLabel1.WordWrap = false;
            // 
            // consoleLabel3
            // 
            this.consoleLabel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel3.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.consoleLabel3.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.consoleLabel3.DecimalPlaces = -1;
            this.consoleLabel3.Exclusive = false;
            resources.ApplyResources(this.consoleLabel3, "consoleLabel3");
            this.consoleLabel3.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel3.Name = "consoleLabel3";
            this.consoleLabel3.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel3.Offline = false;
            this.consoleLabel3.WordWrap = false;
            // 
            // consoleLabel4
            // 
            this.consoleLabel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel4.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.consoleLabel4.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.consoleLabel4.DecimalPlaces = -1;
            this.consoleLabel4.Exclusive = false;
            resources.ApplyResources(this.consoleLabel4, "consoleLabel4");
            this.consoleLabel4.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel4.Name = "consoleLabel4";
            this.consoleLabel4.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel4.Offline = false;
            this.consoleLabel4.WordWrap = false;
            // 
            // consoleLabel5
            // 
            this.consoleLabel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel5.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.consoleLabel5.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.consoleLabel5.DecimalPlaces = -1;
            this.consoleLabel5.Exclusive = false;
            resources.ApplyResources(this.consoleLabel5, "consoleLabel5");
            this.consoleLabel5.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel5.Name = "consoleLabel5";
            this.consoleLabel5.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel5.Offline = false;
            this.consoleLabel5.WordWrap = false;
            // 
            // wasteConsoleLabel
            // 
            this.wasteConsoleLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.wasteConsoleLabel.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.wasteConsoleLabel.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.wasteConsoleLabel.DecimalPlaces = -1;
            this.wasteConsoleLabel.Exclusive = false;
            resources.ApplyResources(this.wasteConsoleLabel, "wasteConsoleLabel");
            this.wasteConsoleLabel.ForeColor = System.Drawing.Color.Navy;
            this.wasteConsoleLabel.Name = "wasteConsoleLabel";
            this.wasteConsoleLabel.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.wasteConsoleLabel.Offline = false;
            this.wasteConsoleLabel.WordWrap = false;
            // 
            // consoleLabel6
            // 
            this.consoleLabel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel6.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.consoleLabel6.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.consoleLabel6.DecimalPlaces = -1;
            this.consoleLabel6.Exclusive = false;
            resources.ApplyResources(this.consoleLabel6, "consoleLabel6");
            this.consoleLabel6.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel6.Name = "consoleLabel6";
            this.consoleLabel6.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel6.Offline = false;
            this.consoleLabel6.WordWrap = false;
            // 
            // consoleLabel7
            // 
            this.consoleLabel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel7.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.consoleLabel7.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.consoleLabel7.DecimalPlaces = -1;
            this.consoleLabel7.Exclusive = false;
            resources.ApplyResources(this.consoleLabel7, "consoleLabel7");
            this.consoleLabel7.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel7.Name = "consoleLabel7";
            this.consoleLabel7.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel7.Offline = false;
            this.consoleLabel7.WordWrap = false;
            // 
            // recycleValvePictureBox
            // 
            resources.ApplyResources(this.recycleValvePictureBox, "recycleValvePictureBox");
            this.recycleValvePictureBox.Name = "recycleValvePictureBox";
            this.recycleValvePictureBox.TabStop = false;
            // 
            // consoleLabel8
            // 
            this.consoleLabel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel8.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.consoleLabel8.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.consoleLabel8.DecimalPlaces = -1;
            this.consoleLabel8.Exclusive = false;
            resources.ApplyResources(this.consoleLabel8, "consoleLabel8");
            this.consoleLabel8.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel8.Name = "consoleLabel8";
            this.consoleLabel8.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel8.Offline = false;
            this.consoleLabel8.WordWrap = false;
            // 
            // consoleLabel9
            // 
            this.consoleLabel9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.consoleLabel9.ConsoleBackStyle = Talrelor.Console.PlotControl.BackgroundStyleType.AppScreenWorkArea;
            this.consoleLabel9.ConsoleFontStyle = Talrelor.Console.PlotControl.FontStyleType.ReadOnlyText;
            this.consoleLabel9.DecimalPlaces = -1;
            this.consoleLabel9.Exclusive = false;
            resources.ApplyResources(this.consoleLabel9, "consoleLabel9");
            this.consoleLabel9.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel9.Name = "consoleLabel9";
            this.consoleLabel9.NumericFormat = Talrelor.Console.PlotControl.ConsoleLabel.NumericFormatEnum.Float;
            this.consoleLabel9.Offline = false;
            this.consoleLabel9.WordWrap = false;
            // 
            // RISchematicForm
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.recycleValveLabel);
            this.Controls.Add(this.recycleValveState);
            this.Controls.Add(this.recycleValvePictureBox);
            this.Controls.Add(this.consoleLabel9);
            this.Controls.Add(this.wasteConsoleLabel);
            this.Controls.Add(this.consoleLabel8);
            this.Controls.Add(this.powerSupplyDetail);
            this.Controls.Add(this.consoleLabel7);
            this.Controls.Add(this.consoleLabel6);
            this.Controls.Add(this.consoleLabel5);
            this.Controls.Add(this.consoleLabel4);
            this.Controls.Add(this.consoleLabel3);
            this.Controls.Add(this.consoleLabel1);
            this.Controls.Add(this.consoleLabel2);
            this.Controls.Add(this.flowCellTempLabel);
            this.Controls.Add(this.flowCellTempSetpoint);
            this.Controls.Add(this.flowCellTemp);
            this.Controls.Add(this.LampLabel);
            this.Controls.Add(this.purgeValveLabel);
            this.Controls.Add(this.purgeValveState);
            this.Controls.Add(this.ledPanel);
            this.Controls.Add(this.powerSupplyState);
            this.Controls.Add(this.uRIUSignal);
            this.Controls.Add(this.leakDetector);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "RISchematicForm";
            this.Deactivate += new System.EventHandler(this.riSchematicForm_Deactivate);
            this.Load += new System.EventHandler(this.RISchematicForm_Load);
            this.Activated += new System.EventHandler(this.riSchematicForm_Activated);
            this.Resize += new System.EventHandler(this.riSchematicForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leakDetector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerSupplyDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uRIUSignal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerSupplyState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPanel)).EndInit();
            this.ledPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.runState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.power)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.runLED)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recycleValveState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.purgeValveState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.purgeValveLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recycleValveLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LampLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowCellTempSetpoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowCellTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowCellTempLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wasteConsoleLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recycleValvePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion


		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
		
		}

        /// <summary>
        /// Opens the add log entry dialog as a modal window.
        /// </summary>
        private void menuItem33_Click(object sender, System.EventArgs e)
        {
            AddLogEntry addLogEntry = new AddLogEntry();
            // The log entry is preselected with the detector name only when a remote detector
            // exists.
            if (iRemoteRI != null)
                addLogEntry.SelectedInstrument = iRemoteRI.Name;
            
			addLogEntry.ShowDialog ();
        }

        /// <summary>
        /// Reapplied on every resize so the borderless child form never shows caption buttons.
        /// </summary>
        private void riSchematicForm_Resize(object sender, System.EventArgs e)
		{
			ControlBox = false;
			MinimizeBox = false;
			MaximizeBox = false;
		}

		/// <summary>
		/// Only fetches the status string and touches no controls. The out value stays null when
		/// there is no remote or the call throws.
		/// </summary>
		private void GetStatusThread(out object statusObject)
		{
			// Set first so the out value is defined on every path, including when the remote read
			// throws.
			statusObject = null;

			try
			{
				if (iRemoteRI != null)
				{
					// Reading this property queries the remote detector, and a failure is logged
					// by the catch below.
					string riStatus = iRemoteRI.RIStatusXml;
					statusObject = riStatus;
				}
				
			}
			catch(Exception e)
			{
				TraceLog.WriteException(e);
			}
			
		}

		/// <summary>
		/// Applies one status snapshot to the screen. The string is parsed again on every call, and
		/// riRoot is replaced.
		/// </summary>
		private void DisplayStatusData(object oStatusXml)
		{
			try
			{
				// Defaults to true so that a missing remote counts as offline.
				bool doButtonUpdates = true;
		
				if (iRemoteRI != null)
					doButtonUpdates = !(iRemoteRI.IsOnLine);
		
				// True when there is no remote detector or it reports offline. The name
				// doButtonUpdates means offline throughout this method.
				this.Offline = doButtonUpdates;
		
				// A non-null status gets the full update, and null falls through to the LED-only
				// branch at the end.
				if (oStatusXml != null)
				{
					string statusXml = (string)oStatusXml;					

					XmlDocument m_xmlDoc = new XmlDocument ();
					// With no resolver, LoadXml does not fetch external DTDs or entities named in
					// the status text.
					m_xmlDoc.XmlResolver = null;

					m_xmlDoc.LoadXml(statusXml);

					// Kept so that powerSupplyDetail_Click and UpdateLeakDetectorState read the
					// most recently parsed status.
					this.riRoot = m_xmlDoc.DocumentElement;

					bool isExclusive = false;
					if(iRemoteRI != null)
						isExclusive = iRemoteRI.IsExclusive;

					// The localized initializing text is compared with the State element to decide
					// whether the SystemState button may be enabled.
					string state_Initializing = Resources.GetICSEnumeration("tSystemState", "SystemStateInitializing_0");
					// Every element read from riRoot must exist. A missing one throws a
					// NullReferenceException, and the catch below then skips the rest of this
					// update.
					bool isStateInitializing = riRoot["State"].InnerText == state_Initializing;
					
					// These label texts are set before the picture selection further down, which
					// compares against them.
					recycleValveState.TruncatedText  = riRoot["RecycleValveState"].InnerText;
					purgeValveState.TruncatedText = riRoot["PurgeValveState"].InnerText;
					flowCellTemp.TruncatedText  = riRoot["FlowCellTempCurrent"].InnerText;
					string boolOff = Resources.GetICSEnumeration("gBoolean", "BooleanOff_0B");
					bool enableFCT = false;
					// Any text other than true or false, in any case, leaves enableFCT false, so
					// the setpoint shows the Off string.
					Boolean.TryParse(riRoot["FlowCellTempEnable"].InnerText, out enableFCT);
					
					if (enableFCT)
						flowCellTempSetpoint.TruncatedText = riRoot["FlowCellTempSetpoint"].InnerText;
					else
						flowCellTempSetpoint.TruncatedText = boolOff;

					// The toolbar's "ri" offline state follows the detector's offline and
					// exclusive flags from this update.
					toolbar.SetOffline("ri", doButtonUpdates, isExclusive);

					// Kept separate so that a failure reading the flow state does not skip the
					// rest of the status update.
					try
					{
						bool hasFlow = Globals.HasSystemFlow;
						toolbar.EnableButton(ConsoleToolBar.ToolButton.StopFlow, hasFlow);
					}
					catch
					{
					}

					if(isExclusive)
					{
						// When the detector is exclusive, the screen's Exclusive flag is the
						// inverse of the system's. For example, a system holding exclusive control
						// gives false.
						this.Exclusive = !Globals.s_IRemote.RemoteSystem.IsExclusive;
				
						toolbar.EnableButton (ConsoleToolBar.ToolButton.SystemState, (!isStateInitializing && Globals.s_IRemote.RemoteSystem.IsExclusive));
					}
					else
					{
						this.Exclusive = true;

						toolbar.EnableButton(ConsoleToolBar.ToolButton.SystemState, !isStateInitializing);
					}


					// The parent form sets both LEDs from the whole parsed document, not from
					// riRoot alone.
					riTopForm.SetRILeds (this,  m_xmlDoc, powerLed, runLED);

					string boolOn = Resources.GetICSEnumeration("gBoolean", "BooleanOn_1B");
					string boolOffText = Resources.GetICSEnumeration("gBoolean", "BooleanOff_0B");

					string instName = "";
					if (iRemoteRI != null)
						instName = iRemoteRI.Name;
					// Autozero is enabled only while the detector is online and either the system
					// holds interactive control or the detector is not exclusive.
					bool enYes = !doButtonUpdates && (Globals.s_IRemote.RemoteSystem.IsInteractive || !isExclusive);

					// The ResetSchedule button serves as the Autozero button, as set up in
					// AddToolbar.
					toolbar.EnableButton(ConsoleToolBar.ToolButton.ResetSchedule, enYes);

					// Image index 1 shows the system holding exclusive control, and index 0 shows
					// it does not.
					toolbar.SetButtonImage(ConsoleToolBar.ToolButton.SystemState, (Globals.s_IRemote.RemoteSystem.IsExclusive? 1 : 0));
				
					// This block repeats the exclusive and SystemState update above but also
					// requires the screen to be online, and its values are the ones left in
					// effect.
					if(isExclusive)
					{
				
						this.Exclusive = !Globals.s_IRemote.RemoteSystem.IsExclusive;
				
						toolbar.EnableButton (	ConsoleToolBar.ToolButton.SystemState, (!Offline && !isStateInitializing && Globals.s_IRemote.RemoteSystem.IsExclusive));
					}
					else
					{
						this.Exclusive = true;

						toolbar.EnableButton(ConsoleToolBar.ToolButton.SystemState, 					(!Offline && !isStateInitializing));
				
					}
					string sn = Resources.GetString("RISchematic_SerialNumber");
					// Must run after riRoot is assigned above, because the leak update reads
					// LeakDetectorState and LeakDetectorConfig from it.
					UpdateLeakDetectorState();

					uRIUSignal.TruncatedText =  riRoot["RIUSignal"].InnerText;
					// Text that matches none of the enumerations leaves the previous picture in
					// place. The recycle valve picture below works the same way.
					if (purgeValveState.TruncatedText == Resources.GetICSEnumeration("tPurgeValveState", "PurgeValveState_2"))
						pictureBox1.Image = this.purgeModeBmp;
					else if (purgeValveState.TruncatedText ==  Resources.GetICSEnumeration("tPurgeValveState", "PurgeValveState_1"))
						pictureBox1.Image = this.analyticalModeBmp;
					if (recycleValveState.TruncatedText == Resources.GetICSEnumeration("tRecycleValveState", "RecycleValveState_0"))
						recycleValvePictureBox.Image = noRecycleValveBmp;
					else if (recycleValveState.TruncatedText == Resources.GetICSEnumeration("tRecycleValveState", "RecycleValveState_1"))
						recycleValvePictureBox.Image = recycleValveRecycleBmp;							
					else if (recycleValveState.TruncatedText == Resources.GetICSEnumeration("tRecycleValveState", "RecycleValveState_2"))
						recycleValvePictureBox.Image = recycleValveWasteBmp;


					// Runs last, so any exception earlier in the update leaves the power supply
					// icons as they were.
					UpdatePowerSupplyState();
				}
				else
				{
					// A null status, either from no remote or from a failed fetch, still updates
					// the LEDs, with no document.
					riTopForm.SetRILeds (this,  null, powerLed, runLED);
				}
		
		
			}
			catch(Exception e)
			{
				// Any exception, including a missing status element, is logged and ends this
				// update with the remaining controls unchanged.
				TraceLog.WriteException(e);
			}


		}

		/// <summary>
		/// Help IDs are read before the driver help is set, so that Deactivate can restore the
		/// previous help.
		/// </summary>
		private void riSchematicForm_Activated(object sender, System.EventArgs e)
		{
			if(!initialized)
			{
				initialized = true;
			}

			// Resumes status polling each time the screen becomes active.
			realtimeThread.EnableUpdates = true;
			F1HelpFilter.GetHelpID(ref helpFile, ref helpKeyword);
			// Switches F1 help to this screen's interactive control topic.
			F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_interactive_control");
		}

		/// <summary>
		/// Leaving the screen stops polling and always gives up interactive control, resetting the
		/// detector if it was held.
		/// </summary>
		private void riSchematicForm_Deactivate(object sender, System.EventArgs e)
		{
			// Polling stops before control is released, so no status update runs during the
			// release and reset.
			realtimeThread.EnableUpdates = false;
			ReleaseAndReset();
		    // Restores the help IDs that Activated captured.
		    F1HelpFilter.SetPreviousHelpID(helpFile, helpKeyword);
        }

		/// <summary>
		/// The ResetSchedule button is used as the Autozero button. SetButtonText finds it by the
		/// tag set just before.
		/// </summary>
		private ConsoleToolBar AddToolbar(System.Windows.Forms.Form f)
		{
			// Buttons are laid out in this order: StopFlow, separator, ResetSchedule (Autozero),
			// separator, SystemState, ReturnHome. The form's current Size is passed in.
			ConsoleToolBar toolbar
				= new ConsoleToolBar (
				Size,
				ConsoleToolBar.ToolButton.StopFlow, 
				ConsoleToolBar.ToolButton.Separator, 
				ConsoleToolBar.ToolButton.ResetSchedule, 
				ConsoleToolBar.ToolButton.Separator, 
				ConsoleToolBar.ToolButton.SystemState, 
				ConsoleToolBar.ToolButton.ReturnHome);
			// The toolbar is made as tall as the form.
			toolbar.Size = new Size (toolbar.Width, this.Height);
			// Added to the form passed in, while the height above is taken from this form.
			f.Controls.Add (toolbar);

			// Stop flow and return home use shared handlers in Globals, and the other two buttons
			// use this form's methods.
			toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.StopFlow, new ConsoleToolBar.ToolButtonDelegate(Globals.StopFlow_click));
			toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.ReturnHome, new ConsoleToolBar.ToolButtonDelegate(Globals.ReturnHome_Click));
			toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.ResetSchedule, new ConsoleToolBar.ToolButtonDelegate(OnAutoZero));
			toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.SystemState, new ConsoleToolBar.ToolButtonDelegate(ActivateSchematic_Click));
			toolbar.SetButtonTooltip (ConsoleToolBar.ToolButton.ResetSchedule, Resources.GetString("ToolBar_AutoZeroTooltip")); 

			string autoZeroTag = "Autozero";
			toolbar.SetButtonTag (ConsoleToolBar.ToolButton.ResetSchedule, autoZeroTag);
			toolbar.SetButtonText (autoZeroTag, Resources.GetString("ToolBar_AutoZeroButtonText"));

			return toolbar;
		}

		/// <summary>
		/// Control is released before the detector is reset, and the prompt comes last. Nothing
		/// happens unless the system is interactive.
		/// </summary>
		private void ReleaseAndReset()
		{
			if(Globals.s_IRemote.RemoteSystem.IsInteractive)
			{
				Globals.s_IRemote.RemoteSystem.ReleaseInteractive();

				// The reset runs only after interactive control has been released.
				iRemoteRI.ResetRI();

				AcquityMessageBox.Show(Resources.GetString("RISchematic_ExitPrompt"),
					Resources.GetString("RISchematic_ExitCaption"), MessageBoxButtons.OK, AcquityMessageBox.MessageType.Information);
			}
		}

		/// <summary>
		/// Toggles interactive control, and releasing it also resets the detector.
		/// </summary>
		private void ActivateSchematic_Click(object sender,System.EventArgs e)
		{
			// Both paths act on the system-wide remote, not on this detector's IRemoteRI.
			if(Globals.s_IRemote.RemoteSystem.IsInteractive)
				ReleaseAndReset();
			else
				Globals.s_IRemote.RemoteSystem.RequestInteractive();
		}

		
		/// <summary>
		/// Shows the sending menu command only in service mode. The sender must be a MenuCommand,
		/// or the cast throws.
		/// </summary>
		private void serviceModeOnly_Visable(object sender, System.EventArgs e)
		{
			((MenuCommand)sender).Visible = Globals.isServiceMode;
		}
		
		
		/// <summary>
		/// Handler for the Autozero (ResetSchedule) toolbar button, passing the stored remote to
		/// RIGlobals.
		/// </summary>
		public void OnAutoZero(object sender, System.EventArgs e)
		{
			RIGlobals.AutoZero(iRemoteRI);
		}

		private void RISchematicForm_Load(object sender, System.EventArgs e)
		{
		}

		private void recycleValveState_Click(object sender, System.EventArgs e)
		{
      
			// Passes whether the label currently shows the recycle position.
			bool recycle = recycleValveState.Text == Resources.GetString("RISchematic_Recycle");

			// RIGlobals is given the current position flag and the help ID for any dialog it
			// opens.
			RIGlobals.SetRecycle(iRemoteRI, recycle, "HelpID_interactive_control");
		}

		private void purgeValveState_Click(object sender, System.EventArgs e)
		{
            // The current help IDs are saved in locals and restored at the end, after the dialog
            // has changed them.
            string help = null;
            string keyword = null;

            F1HelpFilter.GetHelpID(ref help, ref keyword);
            // The purge valve choice is a two-option dialog, where option 1 is normal and option 2
            // is purge.
            RadioParameterForm rparameter = new RadioParameterForm(identityInfo, "HelpID_interactive_control");

            rparameter.AutoScaleMode = AutoScaleMode.Font;
			rparameter.Text = Resources.GetString("RISchematic_PurgeValve");
			rparameter.Prompt = Resources.GetString("RISchematic_ValvePosition");
			rparameter.Option1 = Resources.GetString("RISchematic_Normal");
			rparameter.Option2 = Resources.GetString("RISchematic_Purge");

			// Setting 1 means purge and 0 means normal. Only OK sends a command, so Cancel leaves
			// the valve unchanged.
			if (purgeValveState.Text == Resources.GetString("RISchematic_Purge"))
				rparameter.Setting = 1;
			else
				rparameter.Setting = 0;
			
			if (rparameter.ShowDialog() == DialogResult.OK)
				iRemoteRI.SetPurgeValve(rparameter.Setting == 1);

            F1HelpFilter.SetPreviousHelpID(help, keyword);
		}

		/// <summary>
		/// The popup is created once, and any later size argument is ignored. Centring on the mouse
		/// offsets by half its size: a 200 by 100 popup at mouse (500, 400) is placed at (400,
		/// 350).
		/// </summary>
		private void ShowDetail(bool doShow, int size, string detail)
		{
			
			// The size argument counts only on this first call that creates the popup.
			if (info == null)
				info = new ComponentInfo (true, size);
			
			// Hidden first so a popup left open from an earlier call is not left in its old place.
			if (info.Visible)
				info.Hide();

			// Called with doShow false, the method only hides the popup.
			if (doShow)
			{				
				Point tp = new Point (MousePosition.X,MousePosition.Y);
				tp.Offset (-info.Width/2, -info.Height/2);
				info.Location = tp;

				info.SetText (detail);
				info.Display (true);
			}
		}

		/// <summary>
		/// Needs riRoot from an earlier status update. If it is null or a voltage element is
		/// missing, the exception is swallowed and nothing is shown.
		/// </summary>
		private void powerSupplyDetail_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Builds three lines, each made of a resource label, the voltage text, a space,
				// the volts unit and a newline. For example, a P24VDC value of 24.1 becomes the 24
				// V label, then "24.1 ", then the unit.
				System.Text.StringBuilder psDetail = new System.Text.StringBuilder ();
				
				psDetail.Append (Resources.GetString("RISchematicForm_Plus24Volts"));
				psDetail.Append (riRoot["P24VDC"].InnerText);
				psDetail.Append (" ");
				psDetail.Append (Resources.GetString("Volts"));
				psDetail.Append ("\n");

				psDetail.Append (Resources.GetString("RISchematicForm_Plus15Volts"));
				psDetail.Append (riRoot["P15VDC"].InnerText);
				psDetail.Append (" ");
				psDetail.Append (Resources.GetString("Volts"));
				psDetail.Append ("\n");

				psDetail.Append (Resources.GetString("RISchematicForm_Minus15Volts"));
				psDetail.Append (riRoot["N15VDC"].InnerText);
				psDetail.Append (" ");
				psDetail.Append (Resources.GetString("Volts"));
				psDetail.Append ("\n");

				// Size 0 matters only if this is the popup's first use.
				ShowDetail (true, 0, psDetail.ToString ());
			}
			catch
			{
			}
		}

		private void flowCellTempSetpoint_Click(object sender, System.EventArgs e)
		{
			// idx is -1 when the degree unit is absent from the label text.
			int idx = this.flowCellTempSetpoint.Text.IndexOf(Resources.GetString("DegreeC"));
			if (idx > -1)
			{
                // The setpoint label's Units is a space plus the degree string, so the cut stops
                // one character before the unit and drops that space. For "35.0 U" with the unit
                // at index 5, Substring(0, 4) gives "35.0".
                RIGlobals.ShowSetFlowCellTemp(iRemoteRI, this.flowCellTempSetpoint.Text.Substring(0, idx - 1), "HelpID_interactive_control");
			}
			else
			{
                // No unit in the text (for example when the setpoint shows the Off string), so the
                // whole label text is passed on.
                RIGlobals.ShowSetFlowCellTemp(iRemoteRI, this.flowCellTempSetpoint.Text, "HelpID_interactive_control");
			}			
		}
		
		/// <summary>
		/// The sensor is hidden while its state is _3 or _4. The disabled image takes precedence
		/// over leak, and leak over OK.
		/// </summary>
		protected virtual void  UpdateLeakDetectorState()
		{
			// Called from DisplayStatusData after riRoot has been assigned. A missing element
			// throws into that method's catch.
			string leakDetectorState = riRoot["LeakDetectorState"].InnerText;
						
			bool isReady = (leakDetectorState != Resources.GetICSEnumeration("tLeakDetectorState", "LeakDetectorState_3")) 
						   && (leakDetectorState != Resources.GetICSEnumeration("tLeakDetectorState", "LeakDetectorState_4"));
			
            // Only the LeakDetectorState_1 enumeration counts as a detected leak.
            bool isLeakDetected = (leakDetectorState == Resources.GetICSEnumeration("tLeakDetectorState", "LeakDetectorState_1"));

			// The detector counts as enabled only when its config text equals the
			// LeakDetectorConfig_1 enumeration.
			bool isLeakDetectorEnabled = (riRoot["LeakDetectorConfig"].InnerText == Resources.GetICSEnumeration("tLeakDetectorConfig", "LeakDetectorConfig_1"));
						
			if (!isLeakDetectorEnabled) 
				leakDetector.Image = leakSensorDisabledBm; 
			else if (isLeakDetected) 
				leakDetector.Image = leakSensorLeakDetectedBm;
			else
				leakDetector.Image = leakSensorOkBm;
						
				
			// Visibility is set apart from the image choice, so the image is still updated while
			// the sensor is hidden.
			leakDetector.Visible = isReady;
		}
		
		/// <summary>
		/// Virtual, so a derived screen can override it, and DisplayStatusData calls it after every
		/// parsed status.
		/// </summary>
		protected virtual void UpdatePowerSupplyState()
		{
			// The power supply icons show only in service mode.
			powerSupplyState.Visible = Globals.isServiceMode;
			powerSupplyDetail.Visible = Globals.isServiceMode;
        }
	}
}
