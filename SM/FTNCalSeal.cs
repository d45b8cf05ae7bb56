/*
 * Runs the needle-seal calibration as a diagnostic dialog built on DiagDialogBaseClass, whose
 * overrides here act as its hooks. Start asks the remote autosampler interface to calibrate,
 * GetStatusAndData polls autosampler status, GetResults fetches the results XML, and
 * DisplayResults fills the results panel. DisplayResults stores the results XML in xmlResult, and
 * the print button turns it into a report through XmlToText. The constructor that takes the remote
 * interface is the one that gives working instrument calls, since the parameterless one leaves
 * iRemoteSM null. Activation and deactivation swap the F1 help context in and out.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using Talrelor.ACQUITY;
using Talrelor.Controls;
using Talrelor.ACQUITY.Remote;
using System.Runtime.InteropServices;
using Microsoft.Samples;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Diagnostic dialog that calibrates the needle seal.
	/// </summary>
	[ComVisible(false)]
	public class FTNCalSeal : DiagDialogBaseClass
	{
		private System.ComponentModel.Container components = null;
		private ConsoleButton startStopButton;
		private CounterControl runtimeCounter;
		private ConsoleLabel label15;
		private ConsoleButton closeButton;
        /// <summary>
        /// Every instrument call in this dialog goes through this interface; only the second
        /// constructor assigns it.
        /// </summary>
        private IRemoteSM iRemoteSM = null;
        private ConsolePanel resultsPanel;
		string YES, NO;
		private ConsoleLabel consoleLabel2;
		protected ConsoleLabel pressureLabel;
		protected ConsoleLabel passedLabel;
		private ConsoleLabel functionState;
		protected ConsoleLabel distanceToSealUnits;
		protected ConsoleLabel distanceToSealLabel;
		protected ConsoleLabel testPassed;
		protected ConsoleLabel pressure;
        private ConsoleButton printButton;
		protected ConsoleLabel distanceToSeal;
		protected ConsoleLabel pressureUnits;
		private ConsoleButton resultsButton;
		protected ConsoleLabel footOffsetUnits;
		protected ConsoleLabel footOffsetLabel;
		protected ConsoleLabel footOffset;
		protected ConsoleLabel sealConstantUnits;
		protected ConsoleLabel sealConstantLabel;
		protected ConsoleLabel sealConstant;
		string xmlResult;
		/// <summary>
		/// Help file and keyword that were current before this dialog activated, saved by the
		/// Activated handler and handed back by the Deactivate handler.
		/// </summary>
		string filename, keyword;
        private LocalizationFilter localizationFilter1;

        /// <summary>
        /// Builds only the designer controls, with no instrument hookup, localized text or result
        /// visibility setup.
        /// </summary>
        public FTNCalSeal()
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
			}
			catch(System.Exception ex)
			{
				// The failure is written to the trace log and construction still completes.
				TraceLog.WriteException(ex);
			}
		}

		/// <summary>
		/// Constructor - init and pass in the remote sample manager interface
		/// </summary>
		/// <param name="iRemote"></param>
		public FTNCalSeal(Talrelor.ACQUITY.Remote.IRemoteSM iRemote)
		{
			try
			{
				// Required for Windows Form Designer support
				InitializeComponent();

				//Set up runtime counter
				runtimeCounter.Units = Resources.GetString("Units_Minutes");

				// Must be stored before AutosamplerName is read below, since that read goes
				// through this field.
				iRemoteSM = iRemote;

				//set the pressure units
				pressureUnits.Text = Globals.PressureUnits;

				/***** Hook controls to class members *****/
				// Set StartStopButton to localized control
				this.StartStopButton = (Button)startStopButton;
				// Set CloseButton to localized control
				this.CloseButton = (Button)closeButton;
				// Set the FunctionStateLabel to the localized control
				this.FunctionStateLabel = functionState;
				// Set the RuntimeCounter to the localized control
				this.RuntimeCounter = runtimeCounter;
				// Set the BottomControl to the localized control
				this.BottomControl = resultsPanel;
				// Set the ResultsButton to the localized control
				this.ResultsButton = resultsButton;
				// Set the Instrument Name
				this.InstrIdentifier = iRemoteSM.AutosamplerName;
				// Localized yes/no text is read once here and reused for every result display.
				YES = Resources.GetICSEnumeration("gBoolean","BooleanYes_1A");
				NO = Resources.GetICSEnumeration("gBoolean","BooleanNo_0A");  
				/***** Set class members *****/
				// Set the Function Name to write log with 
				this.FunctionNameToLog = Resources.GetString("CharacNeedleSealLog");
				// Set the formal function name
				this.FunctionName = Resources.GetICSEnumeration("tFunction", 
					"Fid_CalibrateSeal_1038");   

				// Called last so that every control exists before its visibility is set.
				SetupResultsVisibility();
			}
			catch(System.Exception)
			{
			}
		}

		/// <summary>
		/// Designer layout: the pressure fields start hidden, the print button starts disabled, and
		/// the close button is also the form's cancel button, returning DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FTNCalSeal));
			this.startStopButton = new Talrelor.Controls.ConsoleButton();
			this.closeButton = new Talrelor.Controls.ConsoleButton();
			this.runtimeCounter = new Talrelor.Controls.CounterControl();
			this.label15 = new Talrelor.Controls.ConsoleLabel();
			this.resultsPanel = new Talrelor.Controls.ConsolePanel();
			this.sealConstant = new Talrelor.Controls.ConsoleLabel();
			this.sealConstantUnits = new Talrelor.Controls.ConsoleLabel();
			this.sealConstantLabel = new Talrelor.Controls.ConsoleLabel();
			this.footOffset = new Talrelor.Controls.ConsoleLabel();
			this.footOffsetUnits = new Talrelor.Controls.ConsoleLabel();
			this.footOffsetLabel = new Talrelor.Controls.ConsoleLabel();
			this.distanceToSealUnits = new Talrelor.Controls.ConsoleLabel();
			this.distanceToSealLabel = new Talrelor.Controls.ConsoleLabel();
			this.distanceToSeal = new Talrelor.Controls.ConsoleLabel();
			this.pressureUnits = new Talrelor.Controls.ConsoleLabel();
			this.consoleLabel2 = new Talrelor.Controls.ConsoleLabel();
			this.passedLabel = new Talrelor.Controls.ConsoleLabel();
			this.testPassed = new Talrelor.Controls.ConsoleLabel();
			this.pressureLabel = new Talrelor.Controls.ConsoleLabel();
			this.pressure = new Talrelor.Controls.ConsoleLabel();
			this.printButton = new Talrelor.Controls.ConsoleButton();
			this.functionState = new Talrelor.Controls.ConsoleLabel();
			this.resultsButton = new Talrelor.Controls.ConsoleButton();
			this.localizationFilter1 = new Microsoft.Samples.LocalizationFilter();
			((System.ComponentModel.ISupportInitialize)(this.startStopButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closeButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.runtimeCounter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.resultsPanel)).BeginInit();
			this.resultsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sealConstant)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sealConstantUnits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sealConstantLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.footOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.footOffsetUnits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.footOffsetLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.distanceToSealUnits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.distanceToSealLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.distanceToSeal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pressureUnits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.passedLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.testPassed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pressureLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pressure)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.printButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.functionState)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.resultsButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// startStopButton
			// 
			this.startStopButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.startStopButton.BackColor = System.Drawing.Color.GreenYellow;
			this.startStopButton.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eTransparent;
			this.startStopButton.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlButtonStyle;
			this.startStopButton.Exclusive = false;
			this.startStopButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.startStopButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.startStopButton.ForeColor = System.Drawing.Color.Black;
			this.startStopButton.HasError = false;
			this.startStopButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.startStopButton, "startStopButton");
			this.startStopButton.Name = "startStopButton";
			this.startStopButton.Offline = false;
			this.startStopButton.TabIndex = 5;
			this.startStopButton.ToolTip = "";
			this.startStopButton.UseVisualStyleBackColor = false;
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.closeButton.BackColor = System.Drawing.Color.GreenYellow;
			this.closeButton.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eTransparent;
			this.closeButton.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlButtonStyle;
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Exclusive = false;
			this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.closeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.closeButton.ForeColor = System.Drawing.Color.Black;
			this.closeButton.HasError = false;
			this.closeButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.closeButton, "closeButton");
			this.closeButton.Name = "closeButton";
			this.closeButton.Offline = false;
			this.closeButton.TabIndex = 4;
			this.closeButton.ToolTip = "";
			this.closeButton.UseVisualStyleBackColor = false;
			// 
			// runtimeCounter
			// 
			this.runtimeCounter.AboveSetPointFillColor = System.Drawing.Color.Green;
			this.runtimeCounter.AboveWarningPointFillColor = System.Drawing.Color.Green;
			this.runtimeCounter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.runtimeCounter.BackFillColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.runtimeCounter.BelowSetFillColor = System.Drawing.Color.Green;
			this.runtimeCounter.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eSolid;
			this.runtimeCounter.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlLabelStyle;
			this.runtimeCounter.CounterHeight = 20;
			this.runtimeCounter.CounterY = 1;
			this.runtimeCounter.DecimalPlaces = 1;
			this.runtimeCounter.EnableThumbDragging = true;
			this.runtimeCounter.EnableWarningPoint = false;
			this.runtimeCounter.Exclusive = false;
			this.runtimeCounter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.runtimeCounter.ForeColor = System.Drawing.Color.Navy;
			resources.ApplyResources(this.runtimeCounter, "runtimeCounter");
			this.runtimeCounter.Maximum = 100;
			this.runtimeCounter.Minimum = 0;
			this.runtimeCounter.Name = "runtimeCounter";
			this.runtimeCounter.Offline = false;
			this.runtimeCounter.SetPoint = 100;
			this.runtimeCounter.ShowExtents = true;
			this.runtimeCounter.ShowMaximum = true;
			this.runtimeCounter.ShowSetPointLine = true;
			this.runtimeCounter.ShowTickMarks = false;
			this.runtimeCounter.ShowWarningPointLine = false;
			this.runtimeCounter.TabIndex = 5;
			this.runtimeCounter.Text = null;
			this.runtimeCounter.Unbounded = true;
			this.runtimeCounter.Value = 0;
			this.runtimeCounter.WarningPoint = 90;
			// 
			// label15
			// 
			this.label15.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.label15.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eSolid;
			this.label15.ConsoleFontStyle = Talrelor.Controls.FontStyleType.GroupStyle;
			this.label15.DecimalPlaces = -1;
			this.label15.Exclusive = false;
			this.label15.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.label15.ForeColor = System.Drawing.Color.SlateGray;
			this.label15.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			this.label15.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.label15.Offline = false;
			this.label15.TabIndex = 6;
			this.label15.WordWrap = false;
			// 
			// resultsPanel
			// 
			this.resultsPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.resultsPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.resultsPanel.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.resultsPanel.ConsoleFontStyle = Talrelor.Controls.FontStyleType.NotSet;
			this.resultsPanel.Controls.Add(this.sealConstant);
			this.resultsPanel.Controls.Add(this.sealConstantUnits);
			this.resultsPanel.Controls.Add(this.sealConstantLabel);
			this.resultsPanel.Controls.Add(this.footOffset);
			this.resultsPanel.Controls.Add(this.footOffsetUnits);
			this.resultsPanel.Controls.Add(this.footOffsetLabel);
			this.resultsPanel.Controls.Add(this.distanceToSealUnits);
			this.resultsPanel.Controls.Add(this.distanceToSealLabel);
			this.resultsPanel.Controls.Add(this.distanceToSeal);
			this.resultsPanel.Controls.Add(this.pressureUnits);
			this.resultsPanel.Controls.Add(this.consoleLabel2);
			this.resultsPanel.Controls.Add(this.passedLabel);
			this.resultsPanel.Controls.Add(this.testPassed);
			this.resultsPanel.Controls.Add(this.pressureLabel);
			this.resultsPanel.Controls.Add(this.pressure);
			this.resultsPanel.Controls.Add(this.printButton);
			this.resultsPanel.Exclusive = false;
			this.resultsPanel.Font = new System.Drawing.Font("Courier New", 12F);
			this.resultsPanel.ForeColor = System.Drawing.Color.Red;
			resources.ApplyResources(this.resultsPanel, "resultsPanel");
			this.resultsPanel.Name = "resultsPanel";
			this.resultsPanel.Offline = false;
			this.resultsPanel.RoundedCorners = true;
			this.resultsPanel.TabIndex = 8;
			// 
			// sealConstant
			// 
			this.sealConstant.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.sealConstant.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.sealConstant.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlValueStyle;
			this.sealConstant.DecimalPlaces = 2;
			this.sealConstant.Exclusive = false;
			this.sealConstant.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold);
			this.sealConstant.ForeColor = System.Drawing.Color.Navy;
			this.sealConstant.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.sealConstant, "sealConstant");
			this.sealConstant.Name = "sealConstant";
			this.sealConstant.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.sealConstant.Offline = false;
			this.sealConstant.TabIndex = 34;
			this.sealConstant.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.sealConstant.WordWrap = false;
			// 
			// sealConstantUnits
			// 
			this.sealConstantUnits.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.sealConstantUnits.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.sealConstantUnits.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlTextStyle_3;
			this.sealConstantUnits.DecimalPlaces = -1;
			this.sealConstantUnits.Exclusive = false;
			this.sealConstantUnits.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.sealConstantUnits.ForeColor = System.Drawing.Color.SlateGray;
			this.sealConstantUnits.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.sealConstantUnits, "sealConstantUnits");
			this.sealConstantUnits.Name = "sealConstantUnits";
			this.sealConstantUnits.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.sealConstantUnits.Offline = false;
			this.sealConstantUnits.TabIndex = 33;
			this.sealConstantUnits.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.sealConstantUnits.WordWrap = false;
			// 
			// sealConstantLabel
			// 
			this.sealConstantLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.sealConstantLabel.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.sealConstantLabel.ConsoleFontStyle = Talrelor.Controls.FontStyleType.GroupStyle;
			this.sealConstantLabel.DecimalPlaces = -1;
			this.sealConstantLabel.Exclusive = false;
			this.sealConstantLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.sealConstantLabel.ForeColor = System.Drawing.Color.SlateGray;
			this.sealConstantLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.sealConstantLabel, "sealConstantLabel");
			this.sealConstantLabel.Name = "sealConstantLabel";
			this.sealConstantLabel.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.sealConstantLabel.Offline = false;
			this.sealConstantLabel.TabIndex = 32;
			this.sealConstantLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.sealConstantLabel.WordWrap = false;
			// 
			// footOffset
			// 
			this.footOffset.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.footOffset.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.footOffset.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlValueStyle;
			this.footOffset.DecimalPlaces = 1;
			this.footOffset.Exclusive = false;
			this.footOffset.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold);
			this.footOffset.ForeColor = System.Drawing.Color.Navy;
			this.footOffset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.footOffset, "footOffset");
			this.footOffset.Name = "footOffset";
			this.footOffset.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.footOffset.Offline = false;
			this.footOffset.TabIndex = 31;
			this.footOffset.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.footOffset.WordWrap = false;
			// 
			// footOffsetUnits
			// 
			this.footOffsetUnits.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.footOffsetUnits.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.footOffsetUnits.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlTextStyle_3;
			this.footOffsetUnits.DecimalPlaces = -1;
			this.footOffsetUnits.Exclusive = false;
			this.footOffsetUnits.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.footOffsetUnits.ForeColor = System.Drawing.Color.SlateGray;
			this.footOffsetUnits.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.footOffsetUnits, "footOffsetUnits");
			this.footOffsetUnits.Name = "footOffsetUnits";
			this.footOffsetUnits.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.footOffsetUnits.Offline = false;
			this.footOffsetUnits.TabIndex = 30;
			this.footOffsetUnits.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.footOffsetUnits.UseCompatibleTextRendering = true;
			this.footOffsetUnits.WordWrap = false;
			// 
			// footOffsetLabel
			// 
			this.footOffsetLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.footOffsetLabel.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.footOffsetLabel.ConsoleFontStyle = Talrelor.Controls.FontStyleType.GroupStyle;
			this.footOffsetLabel.DecimalPlaces = -1;
			this.footOffsetLabel.Exclusive = false;
			this.footOffsetLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.footOffsetLabel.ForeColor = System.Drawing.Color.SlateGray;
			this.footOffsetLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.footOffsetLabel, "footOffsetLabel");
			this.footOffsetLabel.Name = "footOffsetLabel";
			this.footOffsetLabel.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.footOffsetLabel.Offline = false;
			this.footOffsetLabel.TabIndex = 29;
			this.footOffsetLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.footOffsetLabel.WordWrap = false;
			// 
			// distanceToSealUnits
			// 
			this.distanceToSealUnits.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.distanceToSealUnits.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.distanceToSealUnits.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlTextStyle_3;
			this.distanceToSealUnits.DecimalPlaces = -1;
			this.distanceToSealUnits.Exclusive = false;
			this.distanceToSealUnits.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.distanceToSealUnits.ForeColor = System.Drawing.Color.SlateGray;
			this.distanceToSealUnits.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.distanceToSealUnits, "distanceToSealUnits");
			this.distanceToSealUnits.Name = "distanceToSealUnits";
			this.distanceToSealUnits.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.distanceToSealUnits.Offline = false;
			this.distanceToSealUnits.TabIndex = 28;
			this.distanceToSealUnits.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.distanceToSealUnits.WordWrap = false;
			// 
			// distanceToSealLabel
			// 
			this.distanceToSealLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.distanceToSealLabel.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.distanceToSealLabel.ConsoleFontStyle = Talrelor.Controls.FontStyleType.GroupStyle;
			this.distanceToSealLabel.DecimalPlaces = -1;
			this.distanceToSealLabel.Exclusive = false;
			this.distanceToSealLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.distanceToSealLabel.ForeColor = System.Drawing.Color.SlateGray;
			this.distanceToSealLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.distanceToSealLabel, "distanceToSealLabel");
			this.distanceToSealLabel.Name = "distanceToSealLabel";
			this.distanceToSealLabel.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.distanceToSealLabel.Offline = false;
			this.distanceToSealLabel.TabIndex = 27;
			this.distanceToSealLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.distanceToSealLabel.WordWrap = false;
			// 
			// distanceToSeal
			// 
			this.distanceToSeal.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.distanceToSeal.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.distanceToSeal.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlValueStyle;
			this.distanceToSeal.DecimalPlaces = 1;
			this.distanceToSeal.Exclusive = false;
			this.distanceToSeal.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold);
			this.distanceToSeal.ForeColor = System.Drawing.Color.Navy;
			this.distanceToSeal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.distanceToSeal, "distanceToSeal");
			this.distanceToSeal.Name = "distanceToSeal";
			this.distanceToSeal.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.distanceToSeal.Offline = false;
			this.distanceToSeal.TabIndex = 26;
			this.distanceToSeal.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.distanceToSeal.WordWrap = false;
			// 
			// pressureUnits
			// 
			this.pressureUnits.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.pressureUnits.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.pressureUnits.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlTextStyle_3;
			this.pressureUnits.DecimalPlaces = -1;
			this.pressureUnits.Exclusive = false;
			this.pressureUnits.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.pressureUnits.ForeColor = System.Drawing.Color.SlateGray;
			this.pressureUnits.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.pressureUnits, "pressureUnits");
			this.pressureUnits.Name = "pressureUnits";
			this.pressureUnits.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.pressureUnits.Offline = false;
			this.pressureUnits.TabIndex = 25;
			this.pressureUnits.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.pressureUnits.Visible = false;
			this.pressureUnits.WordWrap = false;
			// 
			// consoleLabel2
			// 
			this.consoleLabel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.consoleLabel2.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.consoleLabel2.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlCheckboxStyle;
			this.consoleLabel2.DecimalPlaces = -1;
			this.consoleLabel2.Exclusive = false;
			this.consoleLabel2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.consoleLabel2.ForeColor = System.Drawing.Color.SlateGray;
			this.consoleLabel2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.consoleLabel2, "consoleLabel2");
			this.consoleLabel2.Name = "consoleLabel2";
			this.consoleLabel2.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel2.Offline = false;
			this.consoleLabel2.TabIndex = 0;
			this.consoleLabel2.WordWrap = false;
			// 
			// passedLabel
			// 
			this.passedLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.passedLabel.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.passedLabel.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlCheckboxStyle;
			this.passedLabel.DecimalPlaces = -1;
			this.passedLabel.Exclusive = false;
			this.passedLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.passedLabel.ForeColor = System.Drawing.Color.SlateGray;
			this.passedLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.passedLabel, "passedLabel");
			this.passedLabel.Name = "passedLabel";
			this.passedLabel.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.passedLabel.Offline = false;
			this.passedLabel.TabIndex = 24;
			this.passedLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.passedLabel.WordWrap = false;
			// 
			// testPassed
			// 
			this.testPassed.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.testPassed.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.testPassed.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlValueStyle;
			this.testPassed.DecimalPlaces = -1;
			this.testPassed.Exclusive = false;
			this.testPassed.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold);
			this.testPassed.ForeColor = System.Drawing.Color.Navy;
			this.testPassed.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.testPassed, "testPassed");
			this.testPassed.Name = "testPassed";
			this.testPassed.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.testPassed.Offline = false;
			this.testPassed.TabIndex = 23;
			this.testPassed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.testPassed.WordWrap = false;
			// 
			// pressureLabel
			// 
			this.pressureLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.pressureLabel.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.pressureLabel.ConsoleFontStyle = Talrelor.Controls.FontStyleType.GroupStyle;
			this.pressureLabel.DecimalPlaces = -1;
			this.pressureLabel.Exclusive = false;
			this.pressureLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.pressureLabel.ForeColor = System.Drawing.Color.SlateGray;
			this.pressureLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.pressureLabel, "pressureLabel");
			this.pressureLabel.Name = "pressureLabel";
			this.pressureLabel.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.pressureLabel.Offline = false;
			this.pressureLabel.TabIndex = 21;
			this.pressureLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.pressureLabel.Visible = false;
			this.pressureLabel.WordWrap = false;
			// 
			// pressure
			// 
			this.pressure.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(234)), ((System.Byte)(243)));
			this.pressure.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eConsole;
			this.pressure.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlValueStyle;
			this.pressure.DecimalPlaces = 0;
			this.pressure.Exclusive = false;
			this.pressure.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold);
			this.pressure.ForeColor = System.Drawing.Color.Navy;
			this.pressure.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.pressure, "pressure");
			this.pressure.Name = "pressure";
			this.pressure.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.pressure.Offline = false;
			this.pressure.TabIndex = 20;
			this.pressure.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.pressure.Visible = false;
			this.pressure.WordWrap = false;
			// 
			// printButton
			// 
			this.printButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.printButton.BackColor = System.Drawing.Color.GreenYellow;
			this.printButton.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eTransparent;
			this.printButton.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlButtonStyle;
			this.printButton.Enabled = false;
			this.printButton.Exclusive = false;
			this.printButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.printButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.printButton.ForeColor = System.Drawing.Color.Black;
			this.printButton.HasError = false;
			this.printButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.printButton, "printButton");
			this.printButton.Name = "printButton";
			this.printButton.Offline = false;
			this.printButton.TabIndex = 4;
			this.printButton.ToolTip = "";
			this.printButton.UseVisualStyleBackColor = false;
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
			// 
			// functionState
			// 
			this.functionState.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.functionState.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eSolid;
			this.functionState.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlValueStyle;
			this.functionState.DecimalPlaces = -1;
			this.functionState.Exclusive = false;
			this.functionState.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold);
			this.functionState.ForeColor = System.Drawing.Color.Navy;
			this.functionState.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.functionState, "functionState");
			this.functionState.Name = "functionState";
			this.functionState.NumericFormat = Talrelor.Controls.ConsoleLabel.NumericFormatEnum.General;
			this.functionState.Offline = false;
			this.functionState.TabIndex = 23;
			this.functionState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.functionState.WordWrap = false;
			// 
			// resultsButton
			// 
			this.resultsButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.resultsButton.BackColor = System.Drawing.Color.GreenYellow;
			this.resultsButton.ConsoleBackStyle = Talrelor.Controls.BackgroundStyleType.eTransparent;
			this.resultsButton.ConsoleFontStyle = Talrelor.Controls.FontStyleType.ControlButtonStyle;
			this.resultsButton.Exclusive = false;
			this.resultsButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.resultsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.resultsButton.ForeColor = System.Drawing.Color.Black;
			this.resultsButton.HasError = false;
			this.resultsButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			resources.ApplyResources(this.resultsButton, "resultsButton");
			this.resultsButton.Name = "resultsButton";
			this.resultsButton.Offline = false;
			this.resultsButton.TabIndex = 24;
			this.resultsButton.ToolTip = "";
			this.resultsButton.UseVisualStyleBackColor = false;
			// 
			// FTNCalSeal
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(474, 156);
			this.Controls.Add(this.resultsButton);
			this.Controls.Add(this.functionState);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.runtimeCounter);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.startStopButton);
			this.Controls.Add(this.resultsPanel);
			this.Name = "FTNCalSeal";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			resources.ApplyResources(this, "$this");
			this.Deactivate += new System.EventHandler(this.SMCalSeal_Deactivate);
			this.Activated += new System.EventHandler(this.SMCalSeal_Activated);
			((System.ComponentModel.ISupportInitialize)(this.startStopButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closeButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.runtimeCounter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.resultsPanel)).EndInit();
			this.resultsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sealConstant)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sealConstantUnits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sealConstantLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.footOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.footOffsetUnits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.footOffsetLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.distanceToSealUnits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.distanceToSealLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.distanceToSeal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pressureUnits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.passedLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.testPassed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pressureLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pressure)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.printButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.functionState)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.resultsButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not during finalization; the
			// base class gets its call either way.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

	
		/// <summary>
		/// Blanks only the value labels; captions, units, the print button state and the stored
		/// xmlResult are left as they were.
		/// </summary>
		protected override void ClearResults()
		{
	
			testPassed.Text = "";
			sealConstant.Text = "";
			distanceToSeal.Text = "";
			footOffset.Text = "";
            pressure.Text = "";
		}

        /// <summary>
        /// get the results
        /// </summary>
        /// <param name="resultsXml"></param>
        /// <param name="xmlResults"></param>
        protected override void GetResults(out string resultsXml, out bool xmlResults)
        {
            // Whatever string the instrument returns is passed on unchanged; no parsing or
            // checking happens here.
            iRemoteSM.GetCalibrateSealResults(out resultsXml);
            // The results string is always treated as XML, which DisplayResults relies on.
            xmlResults = true;
        }
        

       /// <summary>
       /// Start the test
       /// </summary>
       /// <returns></returns>
        protected override bool Start()
        {
            printButton.Enabled = false;
            // Returns the instrument's answer on whether the calibration was accepted.
            return iRemoteSM.CalibrateSeal();
        }


        /// <summary>
        /// abort the test
        /// </summary>
        protected override void InstrumentAbort()
        {
            // Aborting resets the whole autosampler instead of stopping only this calibration.
            iRemoteSM.ResetAutosampler();
        }


         /// <summary>
        /// Collect the first data and status from the Autosampler
        /// </summary>
        /// <param name="asRoot"></param>
        protected override void FirstStatus(XmlNode asRoot)
        {
            
        }


		/// <summary>
		/// display the results
		/// </summary>
		/// <param name="resultsRoot"></param>
		protected override void DisplayResults(XmlNode resultsRoot)
		{
			// The raw XML is kept so the print button can rebuild the report from the last
			// displayed results; printing before any results leaves it null, which XmlToText
			// catches and returns as is.
			xmlResult = resultsRoot.OuterXml;
			// Only the exact lowercase text "true" counts as a pass; any other value, including
			// "True" or an empty element, shows NO. A missing element throws here.
			if(resultsRoot["PassCalSeal"].InnerText == "true")
				testPassed.Text = YES;
			else 
				testPassed.Text = NO;
			// Each value is shown as raw element text, with no parsing or unit conversion, and
			// each of these three elements must be present or the lookup yields null and the
			// display throws.
			sealConstant.Text = resultsRoot["SealConstant_NperMM"].InnerText;
			distanceToSeal.Text = resultsRoot["DistanceToSeal_MM"].InnerText;
			footOffset.Text = resultsRoot["FootOffset_MM"].InnerText;
			// Printing becomes possible only after results are shown, and Start disables it again
			// so an old report cannot be printed during a new run.
			printButton.Enabled = true;
		}


		/// <summary>
		/// A fresh queue is built on every call, so nothing from an earlier poll carries over.
		/// </summary>
		protected override Queue GetStatusAndData()
		{

			Queue q = new Queue();
            // Only the autosampler status is queued; this calibration polls no separate data
            // stream.
            q.Enqueue(iRemoteSM.AutosamplerStatusXml);

            return q;
		}

		/// <summary>
		/// Print receives the formatted report, or the raw XML string when XmlToText could not
		/// format it.
		/// </summary>
		private void printButton_Click(object sender, System.EventArgs e)
		{
			string strPrint = XmlToText(xmlResult);
			Print(strPrint);
		}

		private void SMCalSeal_Activated(object sender, System.EventArgs e)
		{
			// The current help file and keyword are saved before this dialog's help ID replaces
			// them, so Deactivate can put them back.
			F1HelpFilter.GetHelpID(ref filename, ref keyword);
			F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_CalibrateSeal");
		}

		private void SMCalSeal_Deactivate(object sender, System.EventArgs e)
		{
			// Restores the help context saved on activation; if the dialog was never activated
			// both values are still null.
			F1HelpFilter.SetPreviousHelpID(filename, keyword);
		}

		/// <summary>
		/// Builds the printed report from the results XML. On any failure, such as malformed XML or
		/// a missing element, the exception is logged and the input string is returned unchanged,
		/// so the caller always gets some text.
		/// </summary>
		public static string XmlToText(string xmlIn)
		{
			try
			{
				// The log name fills the placeholder in the heading template, so the report names
				// the same function the run is logged under.
				string logName = Resources.GetString("CharacNeedleSealLog");

				// Load the XML string
				XmlDocument doc = new XmlDocument();
				// LoadXml throws on null or malformed input, which sends control straight to the
				// catch below.
				doc.LoadXml(xmlIn);
				XmlNode root = doc.DocumentElement;

				System.Text.StringBuilder rtn = new System.Text.StringBuilder();
				// Each line comes from a resource format string with one placeholder; the lines
				// are joined in order with no separator added here, so any line breaks must come
				// from the templates.
				rtn.AppendFormat(Resources.GetString("SMTest_Results"), logName);
				string result;
				// Uses the same exact "true" test as DisplayResults so the screen and the report
				// agree on pass or fail.
				if(root["PassCalSeal"].InnerText == "true")
					result = Resources.GetString("Passed");
				else 
					result = Resources.GetString("Failed");
				
				// For example, a result whose pass element reads "true" puts the localized Passed
				// text into this line's placeholder, and any other value puts Failed there.
				rtn.AppendFormat(Resources.GetString("SMCal_Test"), result);
				// The three values are copied as raw element text, matching what DisplayResults
				// shows on screen; a missing element throws and ends in the catch.
				rtn.AppendFormat(Resources.GetString("SMCalSeal_SealConstant"), root["SealConstant_NperMM"].InnerText);
				rtn.AppendFormat(Resources.GetString("SMCalSeal_DistanceToSeal"), root["DistanceToSeal_MM"].InnerText);
				rtn.AppendFormat(Resources.GetString("SMCalSeal_FootOffset"), root["FootOffset_MM"].InnerText);

				return rtn.ToString();
			}
			catch(Exception ex)
			{
				TraceLog.WriteException(ex);
				// Returning the input means a failed format still prints the raw XML, and null
				// input comes back as null.
				return xmlIn;
			}
		}

		protected override void OnDiagResultsAvailable()
		{
			// Opens the results panel automatically when results arrive, unless it is already
			// showing, so the toggle is not flipped closed.
			if (!bShowResults)
				resultsButton_Click(this, new EventArgs());
		}

		/// <summary>
		/// Pressure is hidden because this calibration reports no pressure; virtual so a derived
		/// dialog can show a different set of result fields.
		/// </summary>
		protected virtual void SetupResultsVisibility()
		{
			passedLabel.Visible = true;
			testPassed.Visible = true;
			sealConstantLabel.Visible = true;
			sealConstant.Visible = true;
			sealConstantUnits.Visible = true;
			distanceToSealLabel.Visible = true;
			distanceToSeal.Visible = true;
			distanceToSealUnits.Visible = true;
			footOffsetLabel.Visible = true;
			footOffset.Visible = true;
			footOffsetUnits.Visible = true;
			// These three stay hidden, matching their designer defaults, so only the pass result,
			// seal constant, distance to seal and foot offset rows show.
			pressureLabel.Visible = false;
			pressure.Visible = false;
			pressureUnits.Visible = false;
		}
    }
}
