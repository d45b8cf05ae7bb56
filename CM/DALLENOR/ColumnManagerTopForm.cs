/*
 * Shows the live status of one column manager module and lets the operator change its settings. A
 * realtime thread calls GetStatusThread, which fetches the status XML and copies remote and compat
 * flags into the underscore fields. The thread then passes the XML to DisplayStatusData, which
 * sets the LEDs, state and alarm text, valve labels, column numbers and zone temperatures from the
 * XML and those cached values. The compat object that CMGlobals.Compat returns for iRemoteCM.Name
 * is shared state: Activated sets its RedrawModule flag and the display pass clears it, while each
 * poll sets CheckValveVisibility and SetValveVisibility clears it. Only the constructor that takes
 * the remote object wires the thread events, menu and toolbar; Activated then turns plot and
 * polling on, and Deactivate and Dispose turn them off. Menu items, toolbar buttons and label
 * clicks open dialogs whose results go back to the module through the remote object or the compat
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;
using System.Xml;
using System.Reflection;
using System.Runtime.InteropServices;
using Talrelor.Console.Plot;
using Crownwood.DotNetMagic.Menus;
using Talrelor.Console.Utilities;
using static Talrelor.ACQUITY.Remote.ServerLibEnum;
using Talrelor.ACQUITY;
using ConsoleLabel = Talrelor.Console.Utilities.ConsoleLabel;
using ConsolePanel = Talrelor.Console.Utilities.ConsolePanel;
using ConsoleStatusLED = Talrelor.Console.Utilities.ConsoleStatusLED;
using ConsoleForm = Talrelor.Console.Utilities.ConsoleForm;
using LED = Talrelor.Console.Utilities.LED;
using BackgroundStyleType = Talrelor.Console.Utilities.BackgroundStyleType;
using FontStyleType = Talrelor.Console.Utilities.FontStyleType;
using ConsoleTextBox = Talrelor.Console.Utilities.ConsoleTextBox;

namespace Talrelor.DALLENOR
{
    /// <summary>
    /// The form derives from ConsoleForm and takes Offline, Exclusive and the AddMenu and ToolBar
    /// overrides from that base. ComVisible(false) keeps this class out of the COM type library
    /// even when the assembly is COM-visible.
    /// </summary>
    [ComVisible(false)]
    public class ColumnManagerTopForm : Talrelor.Console.Utilities.ConsoleForm
    {
        #region members    
        /// <summary>
        /// Remote handle for the module this form shows. It stays null under the designer
        /// constructor, and most handlers below read it directly, so they rely on the form having
        /// been built with the constructor that takes a remote object.
        /// </summary>
        private IRemoteCM iRemoteCM = null;
        /// <summary>
        /// Set on the first Activated, so the plot is initialized and subscribed to zoom events
        /// only once per form instance.
        /// </summary>
        private bool initialized = false;
        /// <summary>
        /// Created by AddToolbar in the remote constructor and exposed through the ToolBar
        /// override. DisplayStatusData and cmPlot_ZoomChanged update its buttons on every pass, so
        /// it must exist before polling starts.
        /// </summary>
        public ConsoleToolBar toolbar = null;
        /// <summary>
        /// Read by MenuItemAvailable, which keeps items disabled while it is true.
        /// DisplayStatusData sets it to false on every pass that receives a non-empty status
        /// document.
        /// </summary>
        private bool isInitializing = false;
        /// <summary>
        /// -1 means no alarm ID has been read. Otherwise it holds the TypeValue of the last error
        /// alarm.
        /// </summary>
        private int alarmID = -1;

        /// <summary>
        /// Identity captured when the form is created. alarmHelp_Click builds the help file and
        /// anchor names from it.
        /// </summary>
        private IdentityInfo identityInfo = Identity.Info();

        /// <summary>
        /// Module type cached by GetStatusThread from the compat object. DisplayStatusData uses it
        /// to choose between the 20_8 standard layout, the single-zone layout of the 100 and HT
        /// types, and no temperature display for the old type.
        /// </summary>
        private Talrelor.ACQUITY.Remote.ServerLibEnum.ColumnManagerTypes _ColumnManagerType;

        /// <summary>
        /// Signature for the parameterless getters that AsyncRemotePropertyGetter binds by name. A
        /// getter can only bind to it when it takes no arguments and returns a reference type,
        /// since the delegate returns object.
        /// </summary>
        public delegate object ObjectDelegate();

        #region Populated values
        /// <summary>
        /// The next flags are snapshots written by GetStatusThread on each poll. The display pass
        /// reads the snapshot instead of calling the remote object again from the UI side.
        /// </summary>
        bool _IsOnline = false;
        bool _IsExclusive = false;
        bool _HasValves = false;
        /// <summary>
        /// Chooses between standard mode, where the right valve label is the column selection and
        /// the active column carries a "*", and advanced mode, where each valve is shown on its
        /// own.
        /// </summary>
        bool _IsAdvancedModeEnabled = false;
        /// <summary>
        /// Snapshot of the compat RedrawModule flag. DisplayStatusData acts on this copy and then
        /// clears the shared flag, so one Activated gives one rebuild.
        /// </summary>
        bool _RedrawModule = false;
        /// <summary>
        /// Column number per display slot. A value of 0 means the slot is empty, and null means the
        /// map has not been read yet.
        /// </summary>
        int[] _columnsMap = null;
        /// <summary>
        /// Column count copied from the compat object on every poll.
        /// </summary>
        int _numColumns = 0;
        #endregion
        /// <summary>
        /// Localized position text from the latest display pass. It is compared with
        /// lastValvePosition to decide whether the column layout must be rebuilt.
        /// </summary>
        private string valveCurrentPosition;
        /// <summary>
        /// Backing field of InstrumentID. An empty value means the name has not been read yet.
        /// </summary>
        private string instrumentID = "";
        #endregion

        /// <summary>
        /// Designer constructor. It tries to load the plot assembly and call its static DemandLoad
        /// through reflection. A missing assembly, type or method is skipped or logged, and the
        /// form is still built.
        /// </summary>
        public ColumnManagerTopForm()
        {
            // used by visual studio
            try
            {
                // Controls are built first, so the form is usable for layout even if the plot
                // assembly cannot be found; a throw here still skips the rest of the block and
                // goes to the log.
                InitializeComponent();
                AssemblyName myAssemblyName = new AssemblyName();
                // Loaded by simple name only. Assembly.Load throws FileNotFoundException when no
                // such assembly can be resolved, and the catch below logs it.
                myAssemblyName.Name = "Talrelor.DALLENOR.PlotControl";
                Assembly assembly = Assembly.Load(myAssemblyName);
                if (assembly != null)
                {
                    // GetType with an unqualified name finds only a type declared with no
                    // namespace. When it returns null, the DemandLoad call is skipped.
                    System.Type _type = assembly.GetType("PlotControl");
                    if (_type != null)
                    {
                        // GetMethod looks up a public method by name and throws
                        // AmbiguousMatchException if there are overloads. Invoke with a null
                        // target and null arguments calls it as a static parameterless method.
                        MethodInfo _method = _type.GetMethod("DemandLoad");
                        if (_method != null)
                            _method.Invoke(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the reflection chain is logged, and the form is still returned to
                // the caller.
                TraceLog.WriteException(ex);
            }
        }

        /// <summary>
        /// Order matters. The remote object must be assigned before AddMenu and
        /// DrawInstrumentImage, because both read iRemoteCM (the image through InstrumentID). The
        /// LED helper is created first because SetCMLeds uses it to convert LED text.
        /// </summary>
        public ColumnManagerTopForm(Talrelor.ACQUITY.Remote.IRemoteCM iRemote)
        {
            try
            {
                long ticks = System.DateTime.Now.Ticks;
                // statusLEDResource is never added to the form's controls. It only converts
                // LedState text into an LED mode in SetCMLeds.
                statusLEDResource = new Talrelor.Console.Utilities.ConsoleStatusLED();
                InitializeComponent();
                iRemoteCM = iRemote;
                // The thread receives the form. Its RealTimeThreadEvent asks GetStatusThread for a
                // status object, and its DisplayStatusDataEvent hands that object to
                // DisplayStatusData.
                realtimeThread = new RealtimeThread(this);
                realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler(GetStatusThread);
                realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(DisplayStatusData);
                // AddMenu adds the menu to this form's controls as well as returning it. Its
                // Update handlers read iRemoteCM, which is why the assignment comes before this
                // call.
                topMenu = this.AddMenu(this);
                // AddToolbar adds the toolbar to the form and returns it, and the field is set
                // from the return value.
                toolbar = AddToolbar(this);
                CMGlobals.DrawInstrumentImage(InstrumentID, mainModule_pictureBox, topAux, bottomAux);
                // Background and font styles are applied after InitializeComponent, so they
                // replace the colors that the layout code assigned.
                ConsoleStyles.ChangeBackground(this, BackgroundStyleType.Container);
                ConsoleStyles.ChangeBackground(cmPlot, BackgroundStyleType.GroupContainer);
                ConsoleStyles.ChangeBackground(topMenu, BackgroundStyleType.Container);
                ConsoleStyles.ChangeFont(topMenu, FontStyleType.MenuControl);

                // The form manager for this module is passed with an "as" cast, so a manager that
                // does not implement ICompatibility gives the plot a null compatibility object.
                cmPlot.SetCompatibility(iRemoteCM.Name, Globals.GetFormManager(iRemoteCM.Name) as Compatibility.ICompatibility);
            }
            catch (Exception ex)
            {
                // A throw at any step is logged and the steps after it are not run, so the form
                // can be left without a menu, toolbar or plot compatibility.
                TraceLog.WriteException(ex);
                
            }
        }

        /// <summary>
        /// Updates are stopped and the handlers removed before the controls are disposed, so a late
        /// poll does not write to disposed controls. Removing handlers with new delegate instances
        /// works because delegates compare by target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Plot and thread updates are turned off first, so no poll writes to controls that
                // are about to be disposed.
                cmPlot.EnableUpdates = false;
                realtimeThread.EnableUpdates = false;

                // Removing the display handler before the fetch handler mirrors the order in which
                // they were added in the constructor.
                realtimeThread.DisplayStatusDataEvent -= new RealtimeThread.DisplayStatusDataHandler(DisplayStatusData);
                realtimeThread.RealTimeThreadEvent -= new RealtimeThread.RealTimeThreadHandler(GetStatusThread);

                // components is disposed only on an explicit Dispose, not on finalization, as in
                // the usual Windows Forms pattern.
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // base.Dispose releases the child controls, including the plot, LEDs and labels.
                base.Dispose(disposing);
            }
            catch (Exception ex3)
            {
            }
        }


        /// <summary>
        /// Designer layout. Set point labels are wired to the zone click handlers, and valve
        /// position labels to SetValvePosition. Plot updates start off and are enabled in
        /// Activated. The plot's SampleInterval is 100 ms expressed in minutes: 0.1 s / 60 =
        /// 0.001666667.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnManagerTopForm));
            this.label1 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.LeakDetectedLabel = new Talrelor.Console.Utilities.ConsoleLabel();
            this.panel3 = new Talrelor.Console.Utilities.ConsolePanel();
            this.tempLabel = new Talrelor.Console.Utilities.ConsoleLabel();
            this.readback3 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.setpoint5 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.setpoint6 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.setpoint3 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.setpoint4 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.readback6 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.readback5 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.readback4 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.setpoint1 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.setpoint2 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.degree1 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.readback1 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.readback2 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.num8 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.num7 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.num6 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.num5 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.num4 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.num3 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.num2 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.num1 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.degree6 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.degree5 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.degree4 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.degree3 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.degree2 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.mainModule_pictureBox = new System.Windows.Forms.PictureBox();
            this.bottomAux = new System.Windows.Forms.PictureBox();
            this.topAux = new System.Windows.Forms.PictureBox();
            this.label9 = new Talrelor.Console.Utilities.ConsoleLabel();
            this.externalValve3Position = new Talrelor.Console.Utilities.ConsoleLabel();
            this.externalValve3Label = new Talrelor.Console.Utilities.ConsoleLabel();
            this.externalValve2Position = new Talrelor.Console.Utilities.ConsoleLabel();
            this.externalValve2Label = new Talrelor.Console.Utilities.ConsoleLabel();
            this.externalValve1Position = new Talrelor.Console.Utilities.ConsoleLabel();
            this.externalValve1Label = new Talrelor.Console.Utilities.ConsoleLabel();
            this.rightValvePosition = new Talrelor.Console.Utilities.ConsoleLabel();
            this.rightValveLabel = new Talrelor.Console.Utilities.ConsoleLabel();
            this.leftValvePosition = new Talrelor.Console.Utilities.ConsoleLabel();
            this.leftValveLabel = new Talrelor.Console.Utilities.ConsoleLabel();
            this.cmPlot = new Talrelor.DALLENOR.StatusPlot();
            this.powerLed = new Talrelor.Console.Utilities.ConsoleStatusLED();
            this.statusLed = new Talrelor.Console.Utilities.ConsoleStatusLED();
            this.power = new Talrelor.Console.Utilities.ConsoleLabel();
            this.cmState = new Talrelor.Console.Utilities.ConsoleLabel();
            this.ledPanel = new Talrelor.Console.Utilities.ConsolePanel();
            this.alarmText = new Talrelor.Console.Utilities.ConsoleLabel();
            this.stateText = new Talrelor.Console.Utilities.ConsoleLabel();
            this.alarmHelp = new System.Windows.Forms.PictureBox();
            this.consolePanel1 = new Talrelor.Console.Utilities.ConsolePanel();
            this.consoleLabel1 = new Talrelor.Console.Utilities.ConsoleLabel();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeakDetectedLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel3)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tempLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpoint5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpoint6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpoint3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpoint4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpoint1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpoint2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.degree1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.degree6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.degree5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.degree4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.degree3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.degree2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainModule_pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomAux)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topAux)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve3Position)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve3Label)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve2Position)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve2Label)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve1Position)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve1Label)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightValvePosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightValveLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftValvePosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftValveLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.power)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPanel)).BeginInit();
            this.ledPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alarmText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alarmHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consolePanel1)).BeginInit();
            this.consolePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.GreenYellow;
            this.label1.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Default;
            this.label1.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Default;
            this.label1.DecimalPlaces = -1;
            this.label1.Exclusive = false;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Name = "label1";
            this.label1.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.label1.Offline = false;
            this.label1.WordWrap = false;
            // 
            // LeakDetectedLabel
            // 
            this.LeakDetectedLabel.BackColor = System.Drawing.Color.GreenYellow;
            this.LeakDetectedLabel.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Default;
            this.LeakDetectedLabel.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Default;
            this.LeakDetectedLabel.DecimalPlaces = -1;
            this.LeakDetectedLabel.Exclusive = false;
            resources.ApplyResources(this.LeakDetectedLabel, "LeakDetectedLabel");
            this.LeakDetectedLabel.ForeColor = System.Drawing.Color.Red;
            this.LeakDetectedLabel.Name = "LeakDetectedLabel";
            this.LeakDetectedLabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.LeakDetectedLabel.Offline = false;
            this.LeakDetectedLabel.WordWrap = false;
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.panel3.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.panel3.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Default;
            this.panel3.Controls.Add(this.tempLabel);
            this.panel3.Controls.Add(this.readback3);
            this.panel3.Controls.Add(this.setpoint5);
            this.panel3.Controls.Add(this.setpoint6);
            this.panel3.Controls.Add(this.setpoint3);
            this.panel3.Controls.Add(this.setpoint4);
            this.panel3.Controls.Add(this.readback6);
            this.panel3.Controls.Add(this.readback5);
            this.panel3.Controls.Add(this.readback4);
            this.panel3.Controls.Add(this.setpoint1);
            this.panel3.Controls.Add(this.setpoint2);
            this.panel3.Controls.Add(this.degree1);
            this.panel3.Controls.Add(this.readback1);
            this.panel3.Controls.Add(this.readback2);
            this.panel3.Controls.Add(this.num8);
            this.panel3.Controls.Add(this.num7);
            this.panel3.Controls.Add(this.num6);
            this.panel3.Controls.Add(this.num5);
            this.panel3.Controls.Add(this.num4);
            this.panel3.Controls.Add(this.num3);
            this.panel3.Controls.Add(this.num2);
            this.panel3.Controls.Add(this.num1);
            this.panel3.Controls.Add(this.degree6);
            this.panel3.Controls.Add(this.degree5);
            this.panel3.Controls.Add(this.degree4);
            this.panel3.Controls.Add(this.degree3);
            this.panel3.Controls.Add(this.degree2);
            this.panel3.Controls.Add(this.mainModule_pictureBox);
            this.panel3.Controls.Add(this.bottomAux);
            this.panel3.Controls.Add(this.topAux);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Exclusive = false;
            this.panel3.ForeColor = System.Drawing.Color.Red;
            this.panel3.Name = "panel3";
            this.panel3.Offline = false;
            this.panel3.RoundedCorners = true;
            // 
            // tempLabel
            // 
            this.tempLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.tempLabel.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.tempLabel.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.tempLabel.DecimalPlaces = -1;
            this.tempLabel.Exclusive = false;
            resources.ApplyResources(this.tempLabel, "tempLabel");
            this.tempLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.tempLabel.Name = "tempLabel";
            this.tempLabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.tempLabel.Offline = false;
            this.tempLabel.WordWrap = false;
            // 
            // readback3
            // 
            this.readback3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback3.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.readback3.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArial;
            this.readback3.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback3.DecimalPlaces = 1;
            this.readback3.Exclusive = false;
            resources.ApplyResources(this.readback3, "readback3");
            this.readback3.ForeColor = System.Drawing.Color.Silver;
            this.readback3.Name = "readback3";
            this.readback3.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.readback3.Offline = true;
            this.readback3.WordWrap = false;
            // 
            // setpoint5
            // 
            this.setpoint5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.setpoint5.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.setpoint5.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArialHiLight;
            this.setpoint5.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.setpoint5.DecimalPlaces = 1;
            this.setpoint5.Exclusive = false;
            resources.ApplyResources(this.setpoint5, "setpoint5");
            this.setpoint5.ForeColor = System.Drawing.Color.Silver;
            this.setpoint5.Name = "setpoint5";
            this.setpoint5.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.setpoint5.Offline = true;
            this.setpoint5.WordWrap = false;
            this.setpoint5.Click += new System.EventHandler(this.zone5Temp_Click);
            // 
            // setpoint6
            // 
            this.setpoint6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.setpoint6.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.setpoint6.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArialHiLight;
            this.setpoint6.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.setpoint6.DecimalPlaces = 1;
            this.setpoint6.Exclusive = false;
            resources.ApplyResources(this.setpoint6, "setpoint6");
            this.setpoint6.ForeColor = System.Drawing.Color.Silver;
            this.setpoint6.Name = "setpoint6";
            this.setpoint6.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.setpoint6.Offline = true;
            this.setpoint6.WordWrap = false;
            this.setpoint6.Click += new System.EventHandler(this.zone6Temp_Click);
            // 
            // setpoint3
            // 
            this.setpoint3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.setpoint3.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.setpoint3.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArialHiLight;
            this.setpoint3.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.setpoint3.DecimalPlaces = 1;
            this.setpoint3.Exclusive = false;
            resources.ApplyResources(this.setpoint3, "setpoint3");
            this.setpoint3.ForeColor = System.Drawing.Color.Silver;
            this.setpoint3.Name = "setpoint3";
            this.setpoint3.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.setpoint3.Offline = true;
            this.setpoint3.WordWrap = false;
            this.setpoint3.Click += new System.EventHandler(this.zone3Temp_Click);
            // 
            // setpoint4
            // 
            this.setpoint4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.setpoint4.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.setpoint4.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArialHiLight;
            this.setpoint4.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.setpoint4.DecimalPlaces = 1;
            this.setpoint4.Exclusive = false;
            resources.ApplyResources(this.setpoint4, "setpoint4");
            this.setpoint4.ForeColor = System.Drawing.Color.Silver;
            this.setpoint4.Name = "setpoint4";
            this.setpoint4.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.setpoint4.Offline = true;
            this.setpoint4.WordWrap = false;
            this.setpoint4.Click += new System.EventHandler(this.zone4Temp_Click);
            // 
            // readback6
            // 
            this.readback6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback6.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.readback6.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArial;
            this.readback6.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback6.DecimalPlaces = 1;
            this.readback6.Exclusive = false;
            resources.ApplyResources(this.readback6, "readback6");
            this.readback6.ForeColor = System.Drawing.Color.Silver;
            this.readback6.Name = "readback6";
            this.readback6.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.readback6.Offline = true;
            this.readback6.WordWrap = false;
            // 
            // readback5
            // 
            this.readback5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback5.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.readback5.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArial;
            this.readback5.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback5.DecimalPlaces = 1;
            this.readback5.Exclusive = false;
            resources.ApplyResources(this.readback5, "readback5");
            this.readback5.ForeColor = System.Drawing.Color.Silver;
            this.readback5.Name = "readback5";
            this.readback5.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.readback5.Offline = true;
            this.readback5.WordWrap = false;
            // 
            // readback4
            // 
            this.readback4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback4.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.readback4.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArial;
            this.readback4.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback4.DecimalPlaces = 1;
            this.readback4.Exclusive = false;
            resources.ApplyResources(this.readback4, "readback4");
            this.readback4.ForeColor = System.Drawing.Color.Silver;
            this.readback4.Name = "readback4";
            this.readback4.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.readback4.Offline = true;
            this.readback4.WordWrap = false;
            // 
            // setpoint1
            // 
            this.setpoint1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.setpoint1.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.setpoint1.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArialHiLight;
            this.setpoint1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.setpoint1.DecimalPlaces = 1;
            this.setpoint1.Exclusive = false;
            resources.ApplyResources(this.setpoint1, "setpoint1");
            this.setpoint1.ForeColor = System.Drawing.Color.Silver;
            this.setpoint1.Name = "setpoint1";
            this.setpoint1.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.setpoint1.Offline = true;
            this.setpoint1.WordWrap = false;
            this.setpoint1.Click += new System.EventHandler(this.zone1Temp_Click);
            // 
            // setpoint2
            // 
            this.setpoint2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.setpoint2.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.setpoint2.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArialHiLight;
            this.setpoint2.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.setpoint2.DecimalPlaces = 1;
            this.setpoint2.Exclusive = false;
            resources.ApplyResources(this.setpoint2, "setpoint2");
            this.setpoint2.ForeColor = System.Drawing.Color.Silver;
            this.setpoint2.Name = "setpoint2";
            this.setpoint2.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.setpoint2.Offline = true;
            this.setpoint2.WordWrap = false;
            this.setpoint2.Click += new System.EventHandler(this.zone2Temp_Click);
            // 
            // degree1
            // 
            this.degree1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.degree1.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.degree1.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.degree1.DecimalPlaces = -1;
            this.degree1.Exclusive = false;
            resources.ApplyResources(this.degree1, "degree1");
            this.degree1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.degree1.Name = "degree1";
            this.degree1.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.degree1.Offline = false;
            this.degree1.WordWrap = false;
            // 
            // readback1
            // 
            this.readback1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback1.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.readback1.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArial;
            this.readback1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback1.DecimalPlaces = 1;
            this.readback1.Exclusive = false;
            resources.ApplyResources(this.readback1, "readback1");
            this.readback1.ForeColor = System.Drawing.Color.Silver;
            this.readback1.Name = "readback1";
            this.readback1.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.readback1.Offline = true;
            this.readback1.WordWrap = false;
            // 
            // readback2
            // 
            this.readback2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback2.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.readback2.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArial;
            this.readback2.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback2.DecimalPlaces = 1;
            this.readback2.Exclusive = false;
            resources.ApplyResources(this.readback2, "readback2");
            this.readback2.ForeColor = System.Drawing.Color.Silver;
            this.readback2.Name = "readback2";
            this.readback2.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.readback2.Offline = true;
            this.readback2.WordWrap = false;
            // 
            // num8
            // 
            this.num8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num8.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.num8.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.num8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num8.DecimalPlaces = 0;
            this.num8.Exclusive = false;
            resources.ApplyResources(this.num8, "num8");
            this.num8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num8.Name = "num8";
            this.num8.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.num8.Offline = false;
            this.num8.WordWrap = false;
            // 
            // num7
            // 
            this.num7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num7.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.num7.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.num7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num7.DecimalPlaces = 0;
            this.num7.Exclusive = false;
            resources.ApplyResources(this.num7, "num7");
            this.num7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num7.Name = "num7";
            this.num7.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.num7.Offline = false;
            this.num7.WordWrap = false;
            // 
            // num6
            // 
            this.num6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num6.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.num6.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.num6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num6.DecimalPlaces = 0;
            this.num6.Exclusive = false;
            resources.ApplyResources(this.num6, "num6");
            this.num6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num6.Name = "num6";
            this.num6.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.num6.Offline = false;
            this.num6.WordWrap = false;
            // 
            // num5
            // 
            this.num5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num5.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.num5.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.num5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num5.DecimalPlaces = 0;
            this.num5.Exclusive = false;
            resources.ApplyResources(this.num5, "num5");
            this.num5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num5.Name = "num5";
            this.num5.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.num5.Offline = false;
            this.num5.WordWrap = false;
            // 
            // num4
            // 
            this.num4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num4.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.num4.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.num4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num4.DecimalPlaces = 0;
            this.num4.Exclusive = false;
            resources.ApplyResources(this.num4, "num4");
            this.num4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num4.Name = "num4";
            this.num4.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.num4.Offline = false;
            this.num4.WordWrap = false;
            // 
            // num3
            // 
            this.num3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num3.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.num3.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.num3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num3.DecimalPlaces = 0;
            this.num3.Exclusive = false;
            resources.ApplyResources(this.num3, "num3");
            this.num3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num3.Name = "num3";
            this.num3.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.num3.Offline = false;
            this.num3.WordWrap = false;
            // 
            // num2
            // 
            this.num2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num2.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.num2.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.num2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num2.DecimalPlaces = 0;
            this.num2.Exclusive = false;
            resources.ApplyResources(this.num2, "num2");
            this.num2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num2.Name = "num2";
            this.num2.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.num2.Offline = false;
            this.num2.WordWrap = false;
            // 
            // num1
            // 
            this.num1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num1.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.num1.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.num1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num1.DecimalPlaces = 0;
            this.num1.Exclusive = false;
            resources.ApplyResources(this.num1, "num1");
            this.num1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num1.Name = "num1";
            this.num1.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.num1.Offline = false;
            this.num1.WordWrap = false;
            // 
            // degree6
            // 
            this.degree6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.degree6.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.degree6.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.degree6.DecimalPlaces = -1;
            this.degree6.Exclusive = false;
            resources.ApplyResources(this.degree6, "degree6");
            this.degree6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.degree6.Name = "degree6";
            this.degree6.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.degree6.Offline = false;
            this.degree6.WordWrap = false;
            // 
            // degree5
            // 
            this.degree5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.degree5.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.degree5.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.degree5.DecimalPlaces = -1;
            this.degree5.Exclusive = false;
            resources.ApplyResources(this.degree5, "degree5");
            this.degree5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.degree5.Name = "degree5";
            this.degree5.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.degree5.Offline = false;
            this.degree5.WordWrap = false;
            // 
            // degree4
            // 
            this.degree4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.degree4.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.degree4.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.degree4.DecimalPlaces = -1;
            this.degree4.Exclusive = false;
            resources.ApplyResources(this.degree4, "degree4");
            this.degree4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.degree4.Name = "degree4";
            this.degree4.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.degree4.Offline = false;
            this.degree4.WordWrap = false;
            // 
            // degree3
            // 
            this.degree3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.degree3.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.degree3.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.degree3.DecimalPlaces = -1;
            this.degree3.Exclusive = false;
            resources.ApplyResources(this.degree3, "degree3");
            this.degree3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.degree3.Name = "degree3";
            this.degree3.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.degree3.Offline = false;
            this.degree3.WordWrap = false;
            // 
            // degree2
            // 
            this.degree2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.degree2.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.degree2.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.degree2.DecimalPlaces = -1;
            this.degree2.Exclusive = false;
            resources.ApplyResources(this.degree2, "degree2");
            this.degree2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.degree2.Name = "degree2";
            this.degree2.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.degree2.Offline = false;
            this.degree2.WordWrap = false;
            // 
            // mainModule_pictureBox
            // 
            resources.ApplyResources(this.mainModule_pictureBox, "mainModule_pictureBox");
            this.mainModule_pictureBox.Name = "mainModule_pictureBox";
            this.mainModule_pictureBox.TabStop = false;
            // 
            // bottomAux
            // 
            resources.ApplyResources(this.bottomAux, "bottomAux");
            this.bottomAux.Name = "bottomAux";
            this.bottomAux.TabStop = false;
            // 
            // topAux
            // 
            resources.ApplyResources(this.topAux, "topAux");
            this.topAux.Name = "topAux";
            this.topAux.TabStop = false;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label9.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.label9.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.GroupBox;
            this.label9.DecimalPlaces = -1;
            this.label9.Exclusive = false;
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.label9.Name = "label9";
            this.label9.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.label9.Offline = false;
            this.label9.WordWrap = false;
            // 
            // externalValve3Position
            // 
            resources.ApplyResources(this.externalValve3Position, "externalValve3Position");
            this.externalValve3Position.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.externalValve3Position.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.externalValve3Position.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArialHiLight;
            this.externalValve3Position.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.externalValve3Position.DecimalPlaces = 1;
            this.externalValve3Position.Exclusive = false;
            this.externalValve3Position.ForeColor = System.Drawing.Color.Silver;
            this.externalValve3Position.Name = "externalValve3Position";
            this.externalValve3Position.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.externalValve3Position.Offline = true;
            this.externalValve3Position.Tag = "Autosampler";
            this.externalValve3Position.WordWrap = false;
            this.externalValve3Position.Click += new System.EventHandler(this.SetValvePosition);
            // 
            // externalValve3Label
            // 
            this.externalValve3Label.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.externalValve3Label.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.externalValve3Label.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.externalValve3Label.DecimalPlaces = -1;
            this.externalValve3Label.Exclusive = false;
            resources.ApplyResources(this.externalValve3Label, "externalValve3Label");
            this.externalValve3Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.externalValve3Label.Name = "externalValve3Label";
            this.externalValve3Label.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.externalValve3Label.Offline = false;
            this.externalValve3Label.WordWrap = false;
            // 
            // externalValve2Position
            // 
            resources.ApplyResources(this.externalValve2Position, "externalValve2Position");
            this.externalValve2Position.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.externalValve2Position.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.externalValve2Position.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArialHiLight;
            this.externalValve2Position.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.externalValve2Position.DecimalPlaces = 1;
            this.externalValve2Position.Exclusive = false;
            this.externalValve2Position.ForeColor = System.Drawing.Color.Silver;
            this.externalValve2Position.Name = "externalValve2Position";
            this.externalValve2Position.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.externalValve2Position.Offline = true;
            this.externalValve2Position.Tag = "Autosampler";
            this.externalValve2Position.WordWrap = false;
            this.externalValve2Position.Click += new System.EventHandler(this.SetValvePosition);
            // 
            // externalValve2Label
            // 
            this.externalValve2Label.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.externalValve2Label.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.externalValve2Label.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.externalValve2Label.DecimalPlaces = -1;
            this.externalValve2Label.Exclusive = false;
            resources.ApplyResources(this.externalValve2Label, "externalValve2Label");
            this.externalValve2Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.externalValve2Label.Name = "externalValve2Label";
            this.externalValve2Label.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.externalValve2Label.Offline = false;
            this.externalValve2Label.WordWrap = false;
            // 
            // externalValve1Position
            // 
            resources.ApplyResources(this.externalValve1Position, "externalValve1Position");
            this.externalValve1Position.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.externalValve1Position.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.externalValve1Position.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArialHiLight;
            this.externalValve1Position.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.externalValve1Position.DecimalPlaces = 1;
            this.externalValve1Position.Exclusive = false;
            this.externalValve1Position.ForeColor = System.Drawing.Color.Silver;
            this.externalValve1Position.Name = "externalValve1Position";
            this.externalValve1Position.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.externalValve1Position.Offline = true;
            this.externalValve1Position.Tag = "Autosampler";
            this.externalValve1Position.WordWrap = false;
            this.externalValve1Position.Click += new System.EventHandler(this.SetValvePosition);
            // 
            // externalValve1Label
            // 
            this.externalValve1Label.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.externalValve1Label.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.externalValve1Label.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.externalValve1Label.DecimalPlaces = -1;
            this.externalValve1Label.Exclusive = false;
            resources.ApplyResources(this.externalValve1Label, "externalValve1Label");
            this.externalValve1Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.externalValve1Label.Name = "externalValve1Label";
            this.externalValve1Label.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.externalValve1Label.Offline = false;
            this.externalValve1Label.WordWrap = false;
            // 
            // rightValvePosition
            // 
            resources.ApplyResources(this.rightValvePosition, "rightValvePosition");
            this.rightValvePosition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.rightValvePosition.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.rightValvePosition.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArialHiLight;
            this.rightValvePosition.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.rightValvePosition.DecimalPlaces = 1;
            this.rightValvePosition.Exclusive = false;
            this.rightValvePosition.ForeColor = System.Drawing.Color.Silver;
            this.rightValvePosition.Name = "rightValvePosition";
            this.rightValvePosition.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.rightValvePosition.Offline = true;
            this.rightValvePosition.Tag = "Autosampler";
            this.rightValvePosition.WordWrap = false;
            this.rightValvePosition.Click += new System.EventHandler(this.SetValvePosition);
            // 
            // rightValveLabel
            // 
            this.rightValveLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.rightValveLabel.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.rightValveLabel.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.rightValveLabel.DecimalPlaces = -1;
            this.rightValveLabel.Exclusive = false;
            resources.ApplyResources(this.rightValveLabel, "rightValveLabel");
            this.rightValveLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.rightValveLabel.Name = "rightValveLabel";
            this.rightValveLabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.rightValveLabel.Offline = false;
            this.rightValveLabel.WordWrap = false;
            // 
            // leftValvePosition
            // 
            resources.ApplyResources(this.leftValvePosition, "leftValvePosition");
            this.leftValvePosition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.leftValvePosition.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.leftValvePosition.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.EditableArialHiLight;
            this.leftValvePosition.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.leftValvePosition.DecimalPlaces = 1;
            this.leftValvePosition.Exclusive = false;
            this.leftValvePosition.ForeColor = System.Drawing.Color.Silver;
            this.leftValvePosition.Name = "leftValvePosition";
            this.leftValvePosition.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.leftValvePosition.Offline = true;
            this.leftValvePosition.Tag = "Autosampler";
            this.leftValvePosition.WordWrap = false;
            this.leftValvePosition.Click += new System.EventHandler(this.SetValvePosition);
            // 
            // leftValveLabel
            // 
            this.leftValveLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.leftValveLabel.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.leftValveLabel.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.RadioLabel;
            this.leftValveLabel.DecimalPlaces = -1;
            this.leftValveLabel.Exclusive = false;
            resources.ApplyResources(this.leftValveLabel, "leftValveLabel");
            this.leftValveLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.leftValveLabel.Name = "leftValveLabel";
            this.leftValveLabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.leftValveLabel.Offline = false;
            this.leftValveLabel.WordWrap = false;
            // 
            // cmPlot
            // 
            resources.ApplyResources(this.cmPlot, "cmPlot");
            this.cmPlot.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.cmPlot.ChannelsToShowOnInit = null;
            this.cmPlot.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmPlot.EnableUpdates = false;
            this.cmPlot.FullMenu = true;
            this.cmPlot.GridLinesPerMinorTick = false;
            this.cmPlot.GridLineStyle = "NONE";
            this.cmPlot.HoverTimePause = 5000;
            this.cmPlot.HoverTimeStart = 1500;
            this.cmPlot.InitialXml = null;
            this.cmPlot.InWindowForm = true;
            this.cmPlot.MaxPoints = 2000;
            this.cmPlot.Name = "cmPlot";
            this.cmPlot.PenDataLine1 = System.Drawing.Color.Blue;
            this.cmPlot.PenDataLine10 = System.Drawing.Color.Blue;
            this.cmPlot.PenDataLine2 = System.Drawing.Color.Blue;
            this.cmPlot.PenDataLine3 = System.Drawing.Color.Blue;
            this.cmPlot.PenDataLine4 = System.Drawing.Color.Blue;
            this.cmPlot.PenDataLine5 = System.Drawing.Color.Blue;
            this.cmPlot.PenDataLine6 = System.Drawing.Color.Blue;
            this.cmPlot.PenDataLine7 = System.Drawing.Color.Blue;
            this.cmPlot.PenDataLine8 = System.Drawing.Color.Blue;
            this.cmPlot.PenDataLine9 = System.Drawing.Color.Blue;
            this.cmPlot.PlotId = null;
            this.cmPlot.PlotImagePath = null;
            this.cmPlot.PlotLabel = "";
            this.cmPlot.PropPage = null;
            this.cmPlot.SampleInterval = 0.001666667F;
            this.cmPlot.SampleIntervalMs = 100;
            this.cmPlot.SelectedGrobId = "";
            this.cmPlot.SessionId = null;
            this.cmPlot.StartTime = 0F;
            this.cmPlot.StoreDrawDefInIso = true;
            this.cmPlot.SystemName = null;
            this.cmPlot.UseScrollBars = false;
            this.cmPlot.VisibleChromatogramsXml = "";
            this.cmPlot.WindowMinutes = 10;
            // 
            // powerLed
            // 
            resources.ApplyResources(this.powerLed, "powerLed");
            this.powerLed.Mode = Talrelor.Console.Utilities.LED.Mode.Off;
            this.powerLed.Name = "powerLed";
            // 
            // statusLed
            // 
            resources.ApplyResources(this.statusLed, "statusLed");
            this.statusLed.Mode = Talrelor.Console.Utilities.LED.Mode.Off;
            this.statusLed.Name = "statusLed";
            // 
            // power
            // 
            this.power.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.power.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Container;
            this.power.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.DialogLabels;
            this.power.DecimalPlaces = -1;
            this.power.Exclusive = false;
            resources.ApplyResources(this.power, "power");
            this.power.ForeColor = System.Drawing.Color.Navy;
            this.power.Name = "power";
            this.power.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.power.Offline = false;
            this.power.WordWrap = false;
            // 
            // cmState
            // 
            this.cmState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.cmState.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Container;
            this.cmState.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.DialogLabels;
            this.cmState.DecimalPlaces = -1;
            this.cmState.Exclusive = false;
            resources.ApplyResources(this.cmState, "cmState");
            this.cmState.ForeColor = System.Drawing.Color.Navy;
            this.cmState.Name = "cmState";
            this.cmState.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.cmState.Offline = false;
            this.cmState.WordWrap = false;
            // 
            // ledPanel
            // 
            resources.ApplyResources(this.ledPanel, "ledPanel");
            this.ledPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.ledPanel.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Container;
            this.ledPanel.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Default;
            this.ledPanel.Controls.Add(this.power);
            this.ledPanel.Controls.Add(this.statusLed);
            this.ledPanel.Controls.Add(this.powerLed);
            this.ledPanel.Controls.Add(this.cmState);
            this.ledPanel.Exclusive = false;
            this.ledPanel.ForeColor = System.Drawing.Color.Red;
            this.ledPanel.Name = "ledPanel";
            this.ledPanel.Offline = false;
            this.ledPanel.RoundedCorners = true;
            // 
            // alarmText
            // 
            this.alarmText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.alarmText.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Container;
            this.alarmText.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.DialogAlarmTextBox;
            this.alarmText.DecimalPlaces = -1;
            this.alarmText.Exclusive = false;
            resources.ApplyResources(this.alarmText, "alarmText");
            this.alarmText.ForeColor = System.Drawing.Color.Red;
            this.alarmText.Name = "alarmText";
            this.alarmText.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.alarmText.Offline = false;
            this.alarmText.WordWrap = false;
            // 
            // stateText
            // 
            this.stateText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.stateText.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Container;
            this.stateText.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.DialogTextBox;
            this.stateText.DecimalPlaces = -1;
            this.stateText.Exclusive = false;
            resources.ApplyResources(this.stateText, "stateText");
            this.stateText.ForeColor = System.Drawing.Color.Navy;
            this.stateText.Name = "stateText";
            this.stateText.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.stateText.Offline = false;
            this.stateText.WordWrap = false;
            // 
            // alarmHelp
            // 
            this.alarmHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.alarmHelp, "alarmHelp");
            this.alarmHelp.Name = "alarmHelp";
            this.alarmHelp.TabStop = false;
            this.alarmHelp.Click += new System.EventHandler(this.alarmHelp_Click);
            // 
            // consolePanel1
            // 
            this.consolePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.consolePanel1.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.consolePanel1.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Default;
            this.consolePanel1.Controls.Add(this.externalValve3Position);
            this.consolePanel1.Controls.Add(this.consoleLabel1);
            this.consolePanel1.Controls.Add(this.externalValve3Label);
            this.consolePanel1.Controls.Add(this.externalValve1Label);
            this.consolePanel1.Controls.Add(this.externalValve2Position);
            this.consolePanel1.Controls.Add(this.leftValveLabel);
            this.consolePanel1.Controls.Add(this.externalValve2Label);
            this.consolePanel1.Controls.Add(this.leftValvePosition);
            this.consolePanel1.Controls.Add(this.rightValveLabel);
            this.consolePanel1.Controls.Add(this.rightValvePosition);
            this.consolePanel1.Controls.Add(this.externalValve1Position);
            this.consolePanel1.Exclusive = false;
            resources.ApplyResources(this.consolePanel1, "consolePanel1");
            this.consolePanel1.ForeColor = System.Drawing.Color.Red;
            this.consolePanel1.Name = "consolePanel1";
            this.consolePanel1.Offline = false;
            this.consolePanel1.RoundedCorners = true;
            // 
            // consoleLabel1
            // 
            this.consoleLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.consoleLabel1.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.GroupContainer;
            this.consoleLabel1.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.GroupBox;
            this.consoleLabel1.DecimalPlaces = -1;
            this.consoleLabel1.Exclusive = false;
            resources.ApplyResources(this.consoleLabel1, "consoleLabel1");
            this.consoleLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.consoleLabel1.Name = "consoleLabel1";
            this.consoleLabel1.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Default;
            this.consoleLabel1.Offline = false;
            this.consoleLabel1.WordWrap = false;
            // 
            // ColumnManagerTopForm
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.consolePanel1);
            this.Controls.Add(this.alarmHelp);
            this.Controls.Add(this.alarmText);
            this.Controls.Add(this.stateText);
            this.Controls.Add(this.cmPlot);
            this.Controls.Add(this.ledPanel);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColumnManagerTopForm";
            this.Tag = "Detector";
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.ColumnManagerTopForm_Deactivate);
            this.Activated += new System.EventHandler(this.ColumnManagerTopForm_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeakDetectedLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel3)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tempLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpoint5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpoint6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpoint3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpoint4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpoint1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setpoint2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.degree1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.degree6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.degree5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.degree4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.degree3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.degree2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainModule_pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomAux)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topAux)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve3Position)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve3Label)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve2Position)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve2Label)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve1Position)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve1Label)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightValvePosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightValveLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftValvePosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftValveLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.powerLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.power)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPanel)).EndInit();
            this.ledPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.alarmText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alarmHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consolePanel1)).EndInit();
            this.consolePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private void SetLeakDetected(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Stops polling and plotting while the form is inactive. Activated turns both on again.
        /// </summary>
        private void ColumnManagerTopForm_Deactivate(object sender, System.EventArgs e)
        {
            realtimeThread.EnableUpdates = false;
            cmPlot.EnableUpdates = false;
            // Points F1 help back at the default topic while another window has focus. Activated
            // sets the summary page topic again.
            F1HelpFilter.SetDefaultHelpID();
        }

        /// <summary>
        /// The first activation does the one-time plot setup. The plot is initialized only when
        /// both the global and the module remote objects exist. Later activations only refresh the
        /// pressure units, which may have changed while the form was inactive.
        /// </summary>
        private void ColumnManagerTopForm_Activated(object sender, System.EventArgs e)
        {
            if (!initialized)
            {
                initialized = true;                
                // Starts as the identity's instrument type. When both remote objects exist it is
                // replaced by the column manager name and used as the single channel the plot
                // shows.
                string instrumentType = Identity.Info().InstrumentType;
                if (Globals.s_IRemote != null && iRemoteCM != null )
                {
                    instrumentType = iRemoteCM.ColumnManagerName;
                    // The reduced plot menu is used because the form's own Configure and
                    // Troubleshoot menus carry the plot properties, save and print items.
                    cmPlot.FullMenu = false;
                    // The plot takes the global remote object, a one-element channel array, and
                    // the current pressure units and conversion factor.
                    cmPlot.Initialize(Globals.s_IRemote, new string[] {instrumentType}, Globals.PressureUnits, Globals.PressureConversionFactor);
                    // Zoom changes from the plot drive the enabled state of the ZoomFull and
                    // ZoomOut toolbar buttons.
                    cmPlot.ZoomChanged += new StatusPlot.ZoomChangedEventHandler(cmPlot_ZoomChanged);
                    // Called once by hand so the zoom buttons match the plot's starting zoom depth
                    // before any zoom event arrives.
                    cmPlot_ZoomChanged(cmPlot, EventArgs.Empty);
                }
            }
            else
            {
                // On later activations only the pressure units and factor are passed again. The
                // channel list and compatibility stay as they were set on the first activation.
                cmPlot.SetPressureConversion(Globals.PressureUnits, Globals.PressureConversionFactor);
            }
            // Enable the main plot.  Doing this here rather than in the session ID
            // set method because that method is called prior to the form being shown.
            // This kills initial performance.
            cmPlot.EnableUpdates = true;
            // Updates are turned on again every time the form is activated, so turning them off
            // with the toolbar toggle lasts only until the next activation.
            realtimeThread.EnableUpdates = true;
            // These localized valve names are also compared with the valve IDs in the status XML
            // and passed as the valve name to CMValvePositionForm, so label text and XML IDs must
            // use the same enumeration text.
            leftValveLabel.Text = Resources.GetICSEnumeration("tValve", "ValveLeft_1");
            externalValve1Label.Text = Resources.GetICSEnumeration("tValve", "ValveExternal_4");
            externalValve2Label.Text = Resources.GetICSEnumeration("tValve", "ValveExternal_5");
            externalValve3Label.Text = Resources.GetICSEnumeration("tValve", "ValveExternal_6");

            // Records panel3's size each time the form is activated.
            panelSize = panel3.Size;

            // Forces DisplayStatusData to rebuild the column layout on its next pass.
            CMGlobals.Compat(iRemoteCM.Name).RedrawModule = true;
            // F1 on this form opens the summary page topic while it is active.
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_SummaryPage");
        }

        /// <summary>
        /// Reads several properties of a remote object in parallel by starting each getter with
        /// BeginInvoke, then waits until all have finished. Every name must match a public
        /// parameterless instance getter whose return type is a reference type, or CreateDelegate
        /// throws before any call starts. A "get_" prefix is optional. An empty array returns an
        /// empty dictionary at once. Two names for the same property (for example "Name" and
        /// "get_Name") give the same key, so the second Add throws.
        /// </summary>
        public static Dictionary<string, object> AsyncRemotePropertyGetter(Object remoteObj, string[] PropertyNames)
        {
            string type = remoteObj.GetType().Name;

            Dictionary<string, object> returnValue = new Dictionary<string, object>();
            // Each pending call is keyed by its IAsyncResult, so the finished result can be
            // matched back to the delegate that started it.
            Dictionary<IAsyncResult, ObjectDelegate> lst = new Dictionary<IAsyncResult, ObjectDelegate>(PropertyNames.Length);

            foreach (string propName in PropertyNames)
            {
                // Example: "Temperature" becomes "get_Temperature", while "get_Temperature" is
                // kept as it is.
                string funcName = propName.StartsWith("get_") ? propName : "get_" + propName;

                // CreateDelegate binds the named instance method on remoteObj and throws
                // ArgumentException when no compatible method exists. Calls already started by
                // earlier names keep running when that happens.
                ObjectDelegate delFunc = Delegate.CreateDelegate(typeof(ObjectDelegate), remoteObj, funcName) as ObjectDelegate;
                // The getter runs on a thread-pool thread with no callback, and remoteObj is
                // passed as the AsyncState of the result.
                IAsyncResult aresult = delFunc.BeginInvoke(null, remoteObj);
                // IAsyncResult objects are distinct per call, so this Add does not fail for
                // duplicate property names; the duplicate check comes later on the key Add.
                lst.Add(aresult, delFunc);
            }

            // Wait for all to finish
            bool finished = false;
            // Polls every 10 ms. When a result is still running, the scan stops and starts again
            // from the first key after the sleep, so the loop ends only after one full pass finds
            // every call complete.
            while (!finished)
            {
                finished = true;
                foreach (IAsyncResult aresult in lst.Keys)
                {
                    if (!aresult.IsCompleted)
                    {
                        finished = false;
                        System.Threading.Thread.Sleep(10);
                        break;
                    }
                }
            }
            foreach (IAsyncResult aresult in lst.Keys)
            {
                // EndInvoke rethrows any exception raised by the remote getter, so one failing
                // property aborts the whole read and no partial dictionary is returned.
                object value = lst[aresult].EndInvoke(aresult);
                // Every "get_" in the method name is removed, not only the prefix.
                // "get_Temperature" becomes the key "Temperature".
                string key = lst[aresult].Method.Name.Replace("get_", "");
                // The key is taken from the bound method's name, so the dictionary holds the
                // property name without its prefix.
                returnValue.Add(key, value);
            }
            // The dictionary holds one entry per name in PropertyNames, in whatever order the keys
            // came back from the pending-call map.
            return returnValue;
        }

        #region Real-Time functions
        /// <summary>
        /// Handler for the realtime thread's poll. It copies the remote flags and the compat
        /// settings into the underscore fields, so DisplayStatusData can work from these cached
        /// values instead of querying the remote object again. If a later line throws, statusObject
        /// may already hold the status XML while some cached fields still hold the previous poll's
        /// values.
        /// </summary>
        private void GetStatusThread(out object statusObject)
        {
            // The out parameter is set before the try, so the catch path also returns a value, and
            // a null reaches DisplayStatusData, which then switches both LEDs off.
            statusObject = null;
            try
            {
                // With no remote object nothing is fetched, and the cached fields keep their
                // previous values.
                if ( iRemoteCM != null )
                {
                    // The status XML is fetched by the cached InstrumentID, which reads the remote
                    // name only the first time.
                    string statusString = InstrumentGlobals<IRemoteCM>.StatusXml(InstrumentID);
                    statusObject = statusString;

                    // Each Compat call looks up the module's compat object by name again. A throw
                    // here leaves the remaining fields with the previous poll's values.
                    _ColumnManagerType = CMGlobals.Compat(iRemoteCM.Name).ColumnManagerType;
                    _IsOnline = iRemoteCM.IsOnLine;
                    _IsExclusive = iRemoteCM.IsExclusive;
                    _HasValves = iRemoteCM.HasValves;
                    _IsAdvancedModeEnabled = CMGlobals.Compat(iRemoteCM.Name).IsAdvancedModeEnabled;
                    _RedrawModule = CMGlobals.Compat(iRemoteCM.Name).RedrawModule;
                    // The column map is refreshed only for CM_20_8_STANDARD modules. For other
                    // types _columnsMap keeps whatever it held before, which is null unless it was
                    // loaded lazily elsewhere.
                    if (_ColumnManagerType == ColumnManagerTypes.CM_20_8_STANDARD)
                        _columnsMap = CMGlobals.Compat(iRemoteCM.Name).ColumnsMap;
                    // The column count is copied for every module type, unlike the column map.
                    _numColumns = CMGlobals.Compat(iRemoteCM.Name).NumColumns;
                    // Set on every poll so SetValveVisibility runs again on the next display pass.
                    // SetValveVisibility clears the flag, and this line sets it again each time.
                    CMGlobals.Compat(iRemoteCM.Name).CheckValveVisibility = true;

                }
            }
            catch (Exception ex)
            {
                // Exceptions stay inside the poll and are only logged, so one failed fetch does
                // not stop later polls.
                TraceLog.WriteException(ex);
            }
        }

        /// <summary>
        /// Applies one poll result to the controls. Offline must be assigned before SetCMLeds,
        /// because the power LED reads f.Offline. Any missing XML element throws a
        /// NullReferenceException. The catch below logs it, and the rest of that pass is skipped.
        /// </summary>
        private void DisplayStatusData(Object statusObject)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // Flow buttons on the toolbar are updated on every pass, before the status XML is
                // read.
                Talrelor.DALLENOR.Globals.ManageFlowButtons(this, toolbar);

                // Online state is read through InstrumentGlobals by instrument ID, not from the
                // cached _IsOnline field.
                bool offline = !InstrumentGlobals<IRemoteCM>.IsOnline(InstrumentID);
                Offline = offline;
                // Image index 1 shows updates on and 0 shows them off, so the button tracks both
                // the toolbar toggle and the automatic re-enable in Activated.
                toolbar.SetButtonImage(ConsoleToolBar.ToolButton.ToggleUpdate, cmPlot.EnableUpdates ? 1 : 0);
                // The toggle is disabled while the module is offline.
                toolbar.EnableButton(ConsoleToolBar.ToolButton.ToggleUpdate, !Offline);


                // Redraws the column layout once, then clears the shared flag so later polls read
                // false. Activated sets the flag so the layout is rebuilt each time the form is
                // shown.
                if (_RedrawModule)
                {
                    // Only the 20_8 standard type has a column layout to rebuild. For other types
                    // the flag is just cleared.
                    if (_ColumnManagerType == ColumnManagerTypes.CM_20_8_STANDARD)
                        DisplayModuleConfiguration();
                    CMGlobals.Compat(iRemoteCM.Name).RedrawModule = false;
                }


                // A null or empty status string falls through to the else branch, which switches
                // both LEDs off.
                string cmStatus = statusObject as string;
                if (!string.IsNullOrEmpty(cmStatus))
                {
                    XmlDocument cm = new XmlDocument();
                    // Malformed XML makes LoadXml throw XmlException. The outer catch logs it and
                    // the whole pass is skipped, with LEDs and labels left as they were.
                    cm.LoadXml(cmStatus);
                    XmlNode cmNode = cm.DocumentElement;
                    // The alarm element is read only in the error-state branch below, where its
                    // Text and TypeValue children must exist.
                    XmlNode alarmNode = cmNode["LedAlarm"];

                    // The toolbar gets the offline flag and the exclusive flag for the "CM" module
                    // on every pass.
                    toolbar.SetOffline("CM", offline, InstrumentGlobals<IRemoteCM>.IsExclusive(InstrumentID));
                    // While offline, Exclusive keeps the last value it had while the module was
                    // online.
                    if (!offline)
                        Exclusive = InstrumentGlobals<IRemoteCM>.IsExclusive(InstrumentID);

                    SetCMLeds(this, cm, powerLed, statusLed);
                    // Cleared on every pass that has status data. MenuItemAvailable reads this
                    // flag.
                    isInitializing = false;
                    try
                    {
                        // Order matters here. SetValveVisibility first hides all external valves,
                        // and the valve loop below shows again only those that are detected. If
                        // the two steps were swapped, detected external valves would be hidden
                        // every pass.
                        if (CMGlobals.Compat(iRemoteCM.Name).CheckValveVisibility) SetValveVisibility();
                       
                    }
                    catch
                    {
                    }

                    // The 20_8 standard type shows up to six zones from the column map, and the
                    // 100 and HT types show only the shared zone 3 controls.
                    if (_ColumnManagerType == ColumnManagerTypes.CM_20_8_STANDARD)
                    {
                        if ( !_IsAdvancedModeEnabled )
                        {
                            // In standard mode the right position label shows the column
                            // selection, not a valve position.
                            valveCurrentPosition = CMGlobals.GetLocalValvePosition(InstrumentID, cmNode["ValveCurrentPosition"].InnerText);

                            rightValvePosition.Text = valveCurrentPosition;

                            // The active-column marker depends on this position, so the layout is
                            // rebuilt only when the text changes. lastValvePosition starts as
                            // null, so the first position received always triggers a rebuild.
                            if (valveCurrentPosition != lastValvePosition)
                            {
                                DisplayModuleConfiguration();
                                lastValvePosition = valveCurrentPosition;
                            }
                        }

                        // Readbacks and set points are refreshed on every pass, whatever the valve
                        // position.
                        DisplayTempValues();
                        DisplayTempSetPointValues();

                    }
                    else if (_ColumnManagerType == ColumnManagerTypes.CM_100_STANDARD || _ColumnManagerType == ColumnManagerTypes.CM_HT)
                    {
                        // For these types the right valve label always shows ValveCurrentPosition,
                        // whatever the advanced mode setting.
                        valveCurrentPosition = CMGlobals.GetLocalValvePosition(InstrumentID, cmNode["ValveCurrentPosition"].InnerText);

                        rightValvePosition.Text = valveCurrentPosition;
                        // Zone 3 controls are shown on every pass because these types have a
                        // single temperature zone, and zone 3 holds it.
                        readback3.Visible = true;
                        degree3.Visible = true;
                        setpoint3.Visible = true;
                        tempLabel.Visible = true;

                        // The readback is shown as the raw XML text, with no number conversion.
                        readback3.Text = cmNode["ColumnTemperature"].InnerText;

                        if (Convert.ToDouble(cmNode["ColumnTemperatureSetPoint"].InnerText) == 0)
                            setpoint3.Text = ConsoleTextBox.OffText;
                        else
                            setpoint3.Text = cmNode["ColumnTemperatureSetPoint"].InnerText;
                    }
                    else if (_ColumnManagerType == ColumnManagerTypes.CM_CMOLD)
                    {
                    }

                    // The localized names are looked up again on each pass and compared with each
                    // valve's ID text.
                    string ValveLeft_1 = Resources.GetICSEnumeration("tValve", "ValveLeft_1");
                    string ValveRight_2 = Resources.GetICSEnumeration("tValve", "ValveRight_2");
                    string ValveExternal_4 = Resources.GetICSEnumeration("tValve", "ValveExternal_4");
                    string ValveExternal_5 = Resources.GetICSEnumeration("tValve", "ValveExternal_5");
                    string ValveExternal_6 = Resources.GetICSEnumeration("tValve", "ValveExternal_6");
                    
                    // Counts the Valve nodes examined, and so indexes into the Valves2 list.
                    int nValveCount = 0;

                    // SelectSingleNode returns null when an element is absent, and the checks
                    // below treat that as not detected.
                    XmlNode extValve1 = cmNode.SelectSingleNode("ExtValve1Detected");
                    XmlNode extValve2 = cmNode.SelectSingleNode("ExtValve2Detected");
                    XmlNode extValve3 = cmNode.SelectSingleNode("ExtValve3Detected");
                    
                    // At most five Valve nodes under Valves2 are examined. The loop stops at the
                    // first missing index, so a gap in the list hides every valve after it.
                    while (nValveCount < 5)
                    {
                        // The XmlNodeList indexer returns null past the last node, which ends the
                        // loop. Example: three Valve nodes are read at indexes 0, 1 and 2, and
                        // index 3 gives null.
                        XmlNodeList valveNodes = cmNode.SelectNodes("Valves2/Valve");
                        XmlNode valveNode = valveNodes[nValveCount];
                        
                        if (valveNode == null)
                            break;

                        // ID and NumPositions must both exist, and NumPositions must be an
                        // integer, or the conversion throws and the rest of the pass, including
                        // the state text, is skipped.
                        string valveId = valveNode["ID"].InnerText;
                        int numPositions = Convert.ToInt32(valveNode["NumPositions"].InnerText);

                        // The left and right valves take their position from this list only in
                        // advanced mode. In standard mode the right label was already set from
                        // ValveCurrentPosition above.
                        if (_IsAdvancedModeEnabled && valveId == ValveLeft_1)
                            leftValvePosition.Text = string.Format(Resources.GetString("TopForm_Position"), valveNode["CurrentPosition"].InnerText);
                        else if (_IsAdvancedModeEnabled && valveId == ValveRight_2)
                            rightValvePosition.Text = string.Format(Resources.GetString("TopForm_Position"), valveNode["CurrentPosition"].InnerText);
                        else if (valveId == ValveExternal_4 && extValve1 != null && extValve1.InnerText == "true")
                        {
                            // An external valve is shown only when its ExtValveNDetected element
                            // exists and its text is exactly "true". The comparison is
                            // case-sensitive.
                            externalValve1Position.Text = string.Format(Resources.GetString("TopForm_Position"), valveNode["CurrentPosition"].InnerText);
                            // A detected valve is shown again on every pass, after
                            // SetValveVisibility has hidden it.
                            externalValve1Label.Visible = true;
                            externalValve1Position.Visible = true;
                        }
                        else if (valveId == ValveExternal_5  && extValve2 != null && extValve2.InnerText == "true")
                        {
                            externalValve2Position.Text = string.Format(Resources.GetString("TopForm_Position"), valveNode["CurrentPosition"].InnerText);
                            externalValve2Label.Visible = true;
                            externalValve2Position.Visible = true;
                        }
                        else if (valveId == ValveExternal_6 && extValve3 != null &&extValve3.InnerText == "true")
                        {
                            externalValve3Position.Text = string.Format(Resources.GetString("TopForm_Position"), valveNode["CurrentPosition"].InnerText);
                            externalValve3Label.Visible = true;
                            externalValve3Position.Visible = true;
                        }


                        // The counter advances for every valve node, matched or not, so unknown
                        // IDs do not stop the loop.
                        nValveCount++;
                    }
                    
                    // State must be present in the status XML, or the state and alarm text are not
                    // updated on this pass.
                    string systemState = cmNode["State"].InnerText;

                    // State names are localized enumeration texts, compared with the State text
                    // below.
                    string SystemStateError = Resources.GetICSEnumeration("tSystemState", "SystemStateError_5");
                    string SystemStateGettingReady = Resources.GetICSEnumeration("tSystemState", "SystemStateGettingReady_2");
                    string SystemStateRunning = Resources.GetICSEnumeration("tSystemState", "SystemStateRunning_4");
                    string SystemStateInitializing = Resources.GetICSEnumeration("tSystemState", "SystemStateInitializing_0");
                    string SystemStateIdle = Resources.GetICSEnumeration("tSystemState", "SystemStateIdle_1");
                                    
                    // Function and FunctionTextID must both exist for every state, even for states
                    // that do not use them.
                    string Function = cmNode["Function"].InnerText;
                    string functionTextId = cmNode["FunctionTextID"].InnerText;

                    // The branches below are chosen by comparing the state text with localized
                    // enumeration strings. The XML must carry the same localized text for any
                    // branch to match.
                    if (systemState == SystemStateError)
                    {
                        // In the error state the label shows the state name itself, and the alarm
                        // line explains it.
                        stateText.TruncatedText = systemState;

                        if (alarmNode["Text"].InnerText != "")
                        {
                            alarmText.TruncatedText = alarmNode["Text"].InnerText;
                            // TypeValue must fit in a 16-bit integer, or the conversion throws and
                            // the rest of this pass is skipped. alarmID keeps this value after the
                            // alarm clears; only the help icon is hidden.
                            alarmID = Convert.ToInt16(alarmNode["TypeValue"].InnerText);
                            alarmHelp.Visible = true;
                        }
                        else
                        {
                            // With no alarm text from the module, a generic error text is shown
                            // and no help topic is offered.
                            alarmText.TruncatedText = Resources.GetICSEnumeration("tSystemState", "SystemStateError_5");
                            alarmHelp.Visible = false;
                        }
                    }
                    else
                    {
                        // Getting ready and running share one display. While the function is not a
                        // run, a positive equilibration countdown shows the function text.
                        // Otherwise valve moves get a fixed "moving" text.
                        if (systemState == SystemStateGettingReady || systemState == SystemStateRunning)
                        {
                            // The function is compared with the localized run function text.
                            // During a run the state name is shown instead of the function text.
                            if (Function != Resources.GetICSEnumeration("tFunction", "Fid_Run_5") )
                            {
                                //checking timer
                                string equilTimeCountdownTimer = cmNode["EquilTimeCountdownTimer"].InnerText;

                                double dblParsed;
                                // The countdown is parsed with the invariant culture, so "1.5" is
                                // read the same on every locale. Text that cannot be parsed counts
                                // as no countdown.
                                if (double.TryParse(equilTimeCountdownTimer, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out dblParsed) && dblParsed > 0)
                                    stateText.TruncatedText = functionTextId;
                                else  if (functionTextId == Resources.GetICSEnumeration("tFunctionTextID", "FidState_MoveLeftValve_9") ||
                                         functionTextId == Resources.GetICSEnumeration("tFunctionTextID", "FidState_MoveRightValve_10"))
                                        stateText.Text = Resources.GetString("CMValveMoving");
                                else
                                    stateText.TruncatedText = functionTextId;
                            }
                            else
                            {
                                // During a run the label shows the state name, such as running,
                                // instead of the function text.
                                stateText.TruncatedText = systemState;
                            }
                            // Alarm text and the help icon are cleared in the getting-ready and
                            // running states.
                            alarmText.TruncatedText = "";
                            alarmHelp.Visible = false;
                        }
                        else if (systemState == SystemStateInitializing)
                        {
                            // While initializing, homing either valve shows a homing text and
                            // moving either valve shows the moving text, and any other function
                            // text is shown as it is.
                            if (functionTextId == Resources.GetICSEnumeration("tFunctionTextID", "FidState_HomeLeftValve_1") ||
                                functionTextId == Resources.GetICSEnumeration("tFunctionTextID", "FidState_HomeRightValve_2"))
                                stateText.Text = Resources.GetString("CMValveHoming");
                            else if (functionTextId == Resources.GetICSEnumeration("tFunctionTextID", "FidState_MoveLeftValve_9") ||
                                     functionTextId == Resources.GetICSEnumeration("tFunctionTextID", "FidState_MoveRightValve_10"))
                                stateText.Text = Resources.GetString("CMValveMoving");
                            else
                                stateText.TruncatedText = functionTextId;
                            alarmText.TruncatedText = "";
                            alarmHelp.Visible = false;
                        }
                        else if (systemState == SystemStateIdle)
                        {
                            // Idle clears both lines and hides the alarm help icon.
                            stateText.TruncatedText = "";
                            alarmText.TruncatedText = "";
                            alarmHelp.Visible = false;
                        }
                        else
                        {
                            // For a state not listed above, only the state text changes, and the
                            // alarm text and help icon keep their last values.
                            stateText.TruncatedText = systemState;
                        }
                    }
                    // A "not active" function text is replaced by a single space, so nothing
                    // visible is shown for it.
                    if (stateText.TruncatedText == Resources.GetICSEnumeration("tFunctionTextID", "FidState_NotActive_0"))
                        stateText.TruncatedText = " ";
                   
                }
                else
                    SetCMLeds(this, null, powerLed, statusLed);

            }
            catch (Exception ex)
            {
                // Any exception in the pass is logged. Controls already updated keep their new
                // values and the rest keep the old ones.
                TraceLog.WriteException(ex);
            }
        }

        #endregion

        #region Controls Callbacks
        private void OnCalLeakDetector(object sender, System.EventArgs e)
        {
            
        }

        private void OnHelpAbout(object sender, System.EventArgs e)
        {
            // The about dialog is shown modally and blocks this form until it closes.
            AboutForm aboutForm = new AboutForm();

            aboutForm.ShowDialog();
        }

        private void statusLed_Click(object sender, System.EventArgs e)
        {
        }

        private void configLeakDetector_Click(object sender, System.EventArgs e)
        {
            
        }

        #endregion

        #region Menu callback functions
        /// <summary>
        /// Menu Item Configuration - Enabled when remote object exists
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemConfig(Object sender, System.EventArgs e)
        {
            ((MenuCommand)sender).Enabled = iRemoteCM.IsOnLine && !iRemoteCM.IsExclusive;
        }

        /// <summary>
        /// Menu Item allowed when not exclusive
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemNotExclusive(Object sender, System.EventArgs e)
        {
            ((MenuCommand)sender).Enabled = !iRemoteCM.IsExclusive;
        }

        /// <summary>
        /// Menu Item for not changing to Online/Offline while initializing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemAvailable(Object sender, System.EventArgs e)
        {
            ((MenuCommand)sender).Enabled = iRemoteCM.IsAvailable && !isInitializing;
        }

        /// <summary>
        /// Menu Item for hiding Online/Offline while not allowed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemOnlineOffline(Object sender, System.EventArgs e)
        {
            ((MenuCommand)sender).Enabled = iRemoteCM.IsOnLine;
        }

        #endregion

        /// <summary>
        /// Shows or hides the eight column numbers and the six temperature zones from the column
        /// map. Entry i of the map feeds label num(i+1), and a value of 0 hides that slot. Zones 1,
        /// 2, 5 and 6 follow map entries 0, 1, 6 and 7. Zone 3 is shared by entries 2 and 3, and
        /// zone 4 by entries 4 and 5. The map must have at least eight entries.
        /// </summary>
        private void DisplayModuleConfiguration()
        {
            // Holds the marker text added next to the active column number, and stays empty in
            // advanced mode.
            string offline = string.Empty;
            // The "*" marks the active column only in standard mode. In advanced mode the marker
            // is empty, so no column is marked.
            if (!_IsAdvancedModeEnabled)
                offline = "*";

            // GetActiveColumn is zero-based, while map values are 1-based column numbers, hence
            // the +1.
            int activeColumn = CMGlobals.GetActiveColumn(InstrumentID) + 1;

            // The map is loaded lazily when the server supports it. If it is still null, the
            // layout is left unchanged.
            if (_columnsMap == null && CMGlobals.Compat(iRemoteCM.Name).IsServer145(true))
                _columnsMap = CMGlobals.Compat(iRemoteCM.Name).ColumnsMap;

            // Without a map no label is shown or hidden, so the layout from the last successful
            // rebuild stays on screen.
            if (_columnsMap == null)
                return;

            // A local reference to the map is used, so all eight slots are read from the same
            // array during this rebuild.
            int[] colMap = _columnsMap;
            // Slot 0 owns zone 1 by itself, so an empty slot hides its number along with its
            // degree, readback and set point labels.
            if (colMap[0] == 0)
            {
                num1.Visible = false;
                // The null checks guard against labels that InitializeComponent did not create.
                if (degree1 != null) degree1.Visible = false;
                if (readback1 != null) readback1.Visible = false;
                if (setpoint1 != null) setpoint1.Visible = false;
            }
            else
            {
                num1.Visible = true;
                if (degree1 != null) degree1.Visible = true;
                if (readback1 != null) readback1.Visible = true;
                if (setpoint1 != null) setpoint1.Visible = true;
                
                // Example: map[0] = 1 and active index 0 give activeColumn 1, so num1 shows "*1"
                // in standard mode and "1" in advanced mode.
                if (activeColumn == colMap[0])
                    num1.Text = offline + Convert.ToString(colMap[0]);
                else
                    num1.Text = Convert.ToString(colMap[0]);
            }

            if (colMap[1] == 0)
            {
                num2.Visible = false;
                if (degree2 != null) degree2.Visible = false;
                if (readback2 != null) readback2.Visible = false;
                if (setpoint2 != null) setpoint2.Visible = false;
            }
            else
            {
                num2.Visible = true;
                if (degree2 != null) degree2.Visible = true;
                if (readback2 != null) readback2.Visible = true;
                if (setpoint2 != null) setpoint2.Visible = true;
                // The same rule as num1: the marker goes in front of the number when this slot
                // holds the active column.
                if (activeColumn == colMap[1])
                    num2.Text = offline + Convert.ToString(colMap[1]);
                else
                    num2.Text = Convert.ToString(colMap[1]);
            }

            if (colMap[2] == 0)
            {
                num3.Visible = false;
            }
            else
            {
                // Unlike the zone 1 and 2 slots, num3 and num4 change only their number labels;
                // the zone 3 controls follow the combined check further down.
                num3.Visible = true;
                // For num3 and num6 the marker follows the number. Example: map {1,2,3,0,5,6,7,8}
                // with active index 2 gives activeColumn 3, num3 shows "3*", num4 is hidden, and
                // zone 3 stays visible through num3.
                if (activeColumn == colMap[2])
                    num3.Text = Convert.ToString(colMap[2]) + offline;
                else
                    num3.Text = Convert.ToString(colMap[2]);
            }

            if (colMap[3] == 0)
            {
                num4.Visible = false;
            }
            else
            {
                num4.Visible = true;
                // num4 puts the marker in front of the number, while num3 places it after.
                if (activeColumn == colMap[3])
                    num4.Text = offline + Convert.ToString(colMap[3]);
                else
                    num4.Text = Convert.ToString(colMap[3]);
            }

            // A shared zone stays visible while either of its two columns is present, and is
            // hidden only when both map entries are 0.
            if (num3.Visible || num4.Visible)
            {
                if (degree3 != null) degree3.Visible = true;
                if (readback3 != null) readback3.Visible = true;
                if (setpoint3 != null) setpoint3.Visible = true;
            } 
            else 
            {
                if (degree3 != null) degree3.Visible = false;
                if (readback3 != null) readback3.Visible = false;
                if (setpoint3 != null) setpoint3.Visible = false;
            }

            if (colMap[4] == 0)
            {
                num5.Visible = false;
            }
            else
            {
                num5.Visible = true;
                // Example: map {1,2,3,4,5,6,7,8} with active index 4 gives activeColumn 5, so num5
                // shows "*5".
                if (activeColumn == colMap[4])
                    num5.Text = offline + Convert.ToString(colMap[4]);
                else
                    num5.Text = Convert.ToString(colMap[4]);
            }

            if (colMap[5] == 0)
            {
                num6.Visible = false;
            }
            else
            {
                num6.Visible = true;
                if (activeColumn == colMap[5])
                    num6.Text = Convert.ToString(colMap[5]) + offline;
                else
                    num6.Text = Convert.ToString(colMap[5]);
            }

            // Zone 4 stays visible while either slot 4 or slot 5 holds a column, and is hidden
            // only when both are 0.
            if (num5.Visible || num6.Visible)
            {
                if (degree4 != null) degree4.Visible = true;
                if (readback4 != null) readback4.Visible = true;
                if (setpoint4 != null) setpoint4.Visible = true;
            } 
            else 
            {
                if (degree4 != null) degree4.Visible = false;
                if (readback4 != null) readback4.Visible = false;
                if (setpoint4 != null) setpoint4.Visible = false;
            }

            // Slot 6 owns zone 5 by itself, like slot 0 owns zone 1.
            if (colMap[6] == 0)
            {
                num7.Visible = false;
                if (degree5 != null) degree5.Visible = false;
                if (readback5 != null) readback5.Visible = false;
                if (setpoint5 != null) setpoint5.Visible = false;
            }
            else
            {
                num7.Visible = true;
                if (degree5 != null) degree5.Visible = true;
                if (readback5 != null) readback5.Visible = true;
                if (setpoint5 != null) setpoint5.Visible = true;

                if (activeColumn == colMap[6])
                    num7.Text = offline + Convert.ToString(colMap[6]);
                else
                    num7.Text = Convert.ToString(colMap[6]);
            }

            // Slot 7 owns zone 6, the last of the eight slots, so the map must have at least eight
            // entries or this read throws.
            if (colMap[7] == 0)
            {
                num8.Visible = false;
                if (degree6 != null) degree6.Visible = false;
                if (readback6 != null) readback6.Visible = false;
                if (setpoint6 != null) setpoint6.Visible = false;
            }
            else
            {
                num8.Visible = true;
                if (degree6 != null) degree6.Visible = true;
                if (readback6 != null) readback6.Visible = true;
                if (setpoint6 != null) setpoint6.Visible = true;
                if (activeColumn == colMap[7])
                    num8.Text = offline + Convert.ToString(colMap[7]);
                else
                    num8.Text = Convert.ToString(colMap[7]);
            }
        }

        #region controls

        #region Controls

       
        private ConsoleLabel label1;
        private ConsoleLabel LeakDetectedLabel;
        /// <summary>
        /// Created only by the constructor that takes a remote object. Activated and Deactivate
        /// toggle its EnableUpdates, and realtimeUpdate_Click does not change it.
        /// </summary>
        private RealtimeThread realtimeThread;
        private ConsolePanel panel3;
        private ConsoleLabel label9;
        /// <summary>
        /// Set from AddMenu in the constructor and styled there.
        /// </summary>
        private MenuControl topMenu;
        private StatusPlot cmPlot;
        /// <summary>
        /// Conversion helper for LED text. It is created before InitializeComponent and is never
        /// shown.
        /// </summary>
        private ConsoleStatusLED statusLEDResource;

        /// <summary>
        /// Last column-selection text shown. The layout is rebuilt only when the position differs
        /// from this value.
        /// </summary>
        private string lastValvePosition;

        #endregion

        #region ToolBar Buttons

        private ConsoleToolBar AddToolbar(Form f)
        {
            // The toolbar is built from the form's current size.
            Size size = this.Size;

            // Six buttons in display order. Delegates are set below for five of them.
            Talrelor.Console.Utilities.ConsoleToolBar.ToolButton[] buttons = new ConsoleToolBar.ToolButton[]
            {
                ConsoleToolBar.ToolButton.StopFlow, 
                ConsoleToolBar.ToolButton.ReturnHome, 
                ConsoleToolBar.ToolButton.StartStop, 
                ConsoleToolBar.ToolButton.ToggleUpdate, 
                ConsoleToolBar.ToolButton.ZoomFull, 
                ConsoleToolBar.ToolButton.ZoomOut
            };

            // This local has the same name as the field. The constructor stores the returned
            // toolbar in the field.
            Talrelor.Console.Utilities.ConsoleToolBar toolbar = new ConsoleToolBar(size, buttons);
            // The toolbar takes the form's height so it spans the side of the window.
            toolbar.Size = new System.Drawing.Size(toolbar.Width, base.Height);
            // The toolbar is added directly to the passed form's controls.
            f.Controls.Add(toolbar);

            // Stop flow and return home go to shared handlers in Globals, not to methods of this
            // form.
            toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.StopFlow, new ConsoleToolBar.ToolButtonDelegate(Globals.StopFlow_click));
            toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.ReturnHome, new ConsoleToolBar.ToolButtonDelegate(Globals.ReturnHome_Click));
            // The toggle changes only the plot's updates; see realtimeUpdate_Click.
            toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.ToggleUpdate, new ConsoleToolBar.ToolButtonDelegate(realtimeUpdate_Click));
            toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.ZoomFull, new ConsoleToolBar.ToolButtonDelegate(fullView_Click));
            // ZoomFull and ZoomOut start enabled here, and cmPlot_ZoomChanged later enables them
            // only when the zoom depth is above 0.
            toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.ZoomOut, new ConsoleToolBar.ToolButtonDelegate(zoomOut_Click));

            return toolbar;
        }

        #endregion

        #region Menu Items

        /// <summary>
        /// Builds the menu once, so items that depend on module type, advanced mode or server
        /// version are fixed at build time. Enablement is recomputed through each item's Update
        /// handler.
        /// </summary>
        public override Crownwood.DotNetMagic.Menus.MenuControl AddMenu(Form f)
        {
            // The menu comes from a shared factory and takes the host form's background color.
            Crownwood.DotNetMagic.Menus.MenuControl topMenu = Globals.CreateMenu();
            topMenu.BackColor = f.BackColor;

            // The top-level entry and its single item use the same resource text.
            MenuCommand topAdvancedMenu = new MenuCommand(Resources.GetString("Menu_ResetCM"));
           
            topMenu.MenuCommands.Add(topAdvancedMenu);
            MenuCommandCollection a = topAdvancedMenu.MenuCommands;
            MenuCommand mi1 = new MenuCommand(Resources.GetString("Menu_ResetCM"), new System.EventHandler(OnMenuResetCM));
            a.AddRange(new MenuCommand[] { mi1 });

            // Update handlers run when the menu refreshes the item, so enablement follows the
            // remote state at that moment, not at build time.
            mi1.Update += new System.EventHandler(MenuItemNotExclusive);

            // Configure

            MenuCommand topControlMenu = new MenuCommand(Resources.GetString("Menu_Configure"));
            topMenu.MenuCommands.Add(topControlMenu);

            // These start as null so the checks further down can tell which optional items were
            // created for this module type.
            MenuCommand mc2 = null, mc3 = null, mc4 = null, mcPreheater = null, columnTempControl = null;
            MenuCommand mc12 = null;
            MenuCommand mc13 = null;

            // The full configuration and plot items are added only when the host form is this one.
            // Any other form gets only module information and the eCord preferences.
            if (f.Name == "ColumnManagerTopForm")
            {
                // Module configuration exists only for the 20_8 standard type.
                if (CMGlobals.Compat(iRemoteCM.Name).ColumnManagerType == ColumnManagerTypes.CM_20_8_STANDARD)
                    topControlMenu.MenuCommands.Add(mc3 = new MenuCommand(Resources.GetString("Menu_ModuleConfiguration"), new System.EventHandler(moduleConfig_Click)));

                // Both label texts open the same configuration handler, and only the resource text
                // differs by brand.
                if (CompanyBrand.HasCMAdvancedMode)
                    topControlMenu.MenuCommands.Add(mc2 = new MenuCommand(Resources.GetString("Menu_ValvesConfiguration"), new System.EventHandler(valveConfig_Click)));
                else
                    topControlMenu.MenuCommands.Add(mc2 = new MenuCommand(Resources.GetString("Menu_ValvesConfiguration2"), new System.EventHandler(valveConfig_Click)));

                // Preheater configuration is offered for every module type except the old, 100 and
                // HT types.
                if (CMGlobals.Compat(iRemoteCM.Name).ColumnManagerType != ColumnManagerTypes.CM_CMOLD && 
                    CMGlobals.Compat(iRemoteCM.Name).ColumnManagerType != ColumnManagerTypes.CM_100_STANDARD &&
                    CMGlobals.Compat(iRemoteCM.Name).ColumnManagerType != ColumnManagerTypes.CM_HT)
                    topControlMenu.MenuCommands.Add(mcPreheater = new MenuCommand(Resources.GetString("Preheater"), new System.EventHandler(preheater_Click)));
                // A "-" text makes a separator entry.
                topControlMenu.MenuCommands.Add(new MenuCommand("-"));
                // Zone temperature control is offered only on the 20_8 standard type when advanced
                // mode is off.
                if (CMGlobals.Compat(iRemoteCM.Name).ColumnManagerType == ColumnManagerTypes.CM_20_8_STANDARD && !CMGlobals.Compat(iRemoteCM.Name).IsAdvancedModeEnabled)
                    topControlMenu.MenuCommands.Add(columnTempControl = new MenuCommand(Resources.GetString("Menu_TempControl"), new System.EventHandler(tempControl_Click)));

                // The eCord preference item is added in both branches, so it is present on every
                // host form.
                topControlMenu.MenuCommands.Add(mc12 = new MenuCommand(Resources.GetString("ColumnMenu_eCord"), new System.EventHandler(preferences_Click)));
                topControlMenu.MenuCommands.Add(new MenuCommand("-"));
                topControlMenu.MenuCommands.Add(mc4 = new MenuCommand(Resources.GetString("Menu_ViewModuleInformation"), new System.EventHandler(OnMenuShowInfo)));
                // Plot properties call into the plot directly, so this item needs cmPlot to exist
                // when the menu is built.
                topControlMenu.MenuCommands.Add(mc13 = new MenuCommand(Resources.GetString("Menu_PlotProperties"), new EventHandler(cmPlot.MenuClickPlotProperties)));

                // Module information is enabled only while the module is online.
                mc4.Update += new System.EventHandler(MenuItemOnlineOffline);
                // Handlers are attached only to items that were created, hence the null checks.
                if (columnTempControl != null)
                {
                    columnTempControl.Update += new System.EventHandler(MenuItemOnlineOffline);
                    columnTempControl.Update += new System.EventHandler(MenuItemNotExclusive);
                }
                if (mc3 != null)
                {
                    mc3.Update += new System.EventHandler(MenuItemOnlineOffline);
                    mc3.Update += new System.EventHandler(MenuItemAvailable);
                }
                if (mcPreheater != null)
                {
                    mcPreheater.Update += new System.EventHandler(MenuItemOnlineOffline);
                    mcPreheater.Update += new System.EventHandler(MenuItemAvailable);
                }
                if (mc2 != null)
                {
                    mc2.Update += new System.EventHandler(MenuItemOnlineOffline);
                    mc2.Update += new System.EventHandler(MenuItemAvailable);
                    mc2.Update += new System.EventHandler(MenuItemNotExclusive);
                }
            }
            else
            {
                // On any other host form only module information and the eCord preferences are
                // offered.
                topControlMenu.MenuCommands.AddRange(new MenuCommand[] {
                    mc4 = new MenuCommand(Resources.GetString("Menu_ViewModuleInformation"), 
                    new System.EventHandler(OnMenuShowInfo)),
                    mc12 = new MenuCommand(Resources.GetString("ColumnMenu_eCord"), 
                    new System.EventHandler(preferences_Click))
                });
            }


            // Maintain

            MenuCommand mc8 = new MenuCommand(Resources.GetString("Menu_Maintain"));
            // The Maintain menu is added for every host form.
            topMenu.MenuCommands.Add(mc8);
            MenuCommand mcm1,  mc10, mcm3;
            MenuCommandCollection maintenanceMenu = mc8.MenuCommands;
            // Resetting valve cycles and creating a log entry are always present. The maintenance
            // summary may be appended below.
            maintenanceMenu.AddRange(new MenuCommand[] {
                mcm1 = new MenuCommand(Resources.GetString("CMTopForm_MenuResetValveCyclesCount"), new EventHandler(ResetValveCycles)), 
                
                mcm3 = new MenuCommand(Resources.GetString("Menu_CreateLogEntry"), new EventHandler(OnAddLogEntry))});

            // The maintenance summary needs an original module or a server software version that
            // converts to 1050 or more.
            if (CMGlobals.Compat(iRemoteCM.Name).IsOriginalCM ||
                Globals.VersionStringToInt(iRemoteCM.SoftwareVersion, 2) >= 1050)
            {
                // The summary item has no constructor handler and gets its Click handler attached
                // right after it is added.
                mc10 = new MenuCommand(Resources.GetString("TopForm_MaintenanceSummary"));
                mc8.MenuCommands.Add(mc10);
                mc10.Click += new System.EventHandler(maintenanceSummary_Click);
            }
            // Resetting valve cycles is enabled only while the module is online.
            mcm1.Update += new System.EventHandler(MenuItemOnlineOffline);

            // Troubleshoot
            MenuCommand mc11 = new MenuCommand(Resources.GetString("Menu_Troubleshoot"));
            // The reset memory item is created for every form, but it is placed in the
            // Troubleshoot menu only when the host is this form.
            MenuCommand troubleshootResetNVRam = new MenuCommand(Resources.GetString("Menu_ResetNVRam"), new System.EventHandler(troubleshootResetNVRam_Click));
            topMenu.MenuCommands.Add(mc11);
            // The save and print items are created only for this form, where cmPlot exists.
            MenuCommand saveplot, printplot;
            
            if (f.Name == "ColumnManagerTopForm")
            {
                MenuCommandCollection mc11m1 = mc11.MenuCommands;
                // Order in the Troubleshoot menu: reset memory, separator, save plot, print plot,
                // separator, followed by the service items added below.
                mc11m1.AddRange(new MenuCommand[] {
                    troubleshootResetNVRam, 
                    new MenuCommand("-"),
                    saveplot = new MenuCommand(Resources.GetString("Menu_SavePlotFile"), new EventHandler(cmPlot.MenuClickSaveAs)),
                    printplot = new MenuCommand(Resources.GetString("Menu_PrintPlot"), new EventHandler(print_Click)),
                    new MenuCommand("-")
            });
            }
                        
            // Reset memory is visible only in service mode, and it is enabled only when the module
            // is available.
            troubleshootResetNVRam.Update += new System.EventHandler(serviceModeOnly_Visable);
            troubleshootResetNVRam.Update += new System.EventHandler(MenuItemAvailable);

            // Service items are appended to the Troubleshoot menu for every host form.
            Globals.AddServiceMenuItems(mc11);

            // The help menu is added last, so it is the rightmost top-level entry.
            Globals.AddHelpMenu(topMenu);
            // The menu is added to the passed form's controls, and the constructor also stores the
            // returned menu.
            f.Controls.Add(topMenu);
            return topMenu;
        }

        private void maintenanceSummary_Click(object sender, System.EventArgs e)
        {
            string XmlData = string.Empty;
            // When the form manager does not implement IMaintenanceReport, the "as" cast gives
            // null and the click does nothing.
            Talrelor.DALLENOR.IMaintenanceReport i = Globals.GetFormManager(iRemoteCM.Name) as Talrelor.DALLENOR.IMaintenanceReport;
            if ( i != null)
            {
                SummaryForm summaryForm = new SummaryForm();
                summaryForm.SetInstrumentCaption(iRemoteCM.Name);
                // The summary form shows the report detail XML from the form manager, under this
                // module's name as caption.
                summaryForm.SetData(i.DetailXml);

                summaryForm.ShowDialog();
            }
            
        }
        #endregion   
        #endregion
        protected void OnMenuResetCM(object sender, System.EventArgs e)
        {
            // The reset is sent at once, with no confirmation prompt. The menu item is enabled
            // only when the module is not exclusive.
            iRemoteCM.ResetColumnManager();
        }

        #region Menu Item Callbacks

        protected void OnMenuSetValvePosition(Object sender, System.EventArgs e)
        {
            
        }

        protected void OnMenuSetTemperature(Object sender, System.EventArgs e)
        {
           
        }

        protected void OnMenuShowInfo(Object sender, System.EventArgs e)
        {
            // Blank defaults are passed to the information dialog when no configuration is
            // available.
            string serialNumber = "";
            string firmwareVersion = "";
            string CheckSum = "";
            string icsVersion = "";
            // An empty or null configuration leaves serial number, firmware version, checksum and
            // version all blank. An OK result sends the serial number entered in the dialog to the
            // module.
            string InstrumentConfigXml = iRemoteCM.ColumnManagerConfig;
            // Verify satisfies the required condition.
            if (InstrumentConfigXml != null && InstrumentConfigXml != "")
            {
                XmlDocument instrumentDoc = new XmlDocument();
                // Each of the four elements must exist in the configuration XML, or a
                // NullReferenceException leaves this handler, since nothing here catches it.
                instrumentDoc.LoadXml(InstrumentConfigXml);
                XmlNode instrumentNode = instrumentDoc.DocumentElement;
                serialNumber = instrumentNode["SerialNumber"].InnerText;
                firmwareVersion = instrumentNode["FirmwareVersion"].InnerText;
                CheckSum = instrumentNode["Checksum"].InnerText;
                icsVersion = instrumentNode["IcsVersion"].InnerText;
            }

            string serverVersion = CMGlobals.Compat(iRemoteCM.Name).ClientVersion;
            string clientVersion = CMGlobals.Compat(iRemoteCM.Name).ServerVersion;

            // The dialog receives the serial number, firmware version, checksum and two version
            // strings in that order.
            ModuleInformation moduleInformation = new ModuleInformation (serialNumber, firmwareVersion, CheckSum, serverVersion, clientVersion);
            // The caption comes from resources, not from the module.
            moduleInformation.Text = Resources.GetString("ModuleInfo_Caption");

            if (moduleInformation.ShowDialog() == DialogResult.OK)
            {
                iRemoteCM.SetSerialNumber(moduleInformation.NewSerialNumber);
            }
        }

        protected void OnAddLogEntry(Object sender, System.EventArgs e)
        {
            // The log entry dialog opens with this module preselected as the instrument.
            AddLogEntry addLogEntryForm = new AddLogEntry();
            addLogEntryForm.SelectedInstrument = iRemoteCM.Name;

            addLogEntryForm.ShowDialog();
        }

        /// <summary>
        /// Resets the valve cycle counter to 0 only after a Yes answer. The help ID is set back to
        /// the summary page either way.
        /// </summary>
        protected void ResetValveCycles(Object sender, System.EventArgs e)
        {
            if (iRemoteCM != null)
            {
                string reset_cycles = Resources.GetString("CMTopForm_ResetValveCyclesPrompt");
                // The prompt uses the reset counters help topic while it is open.
                if (DallenorMessageBox.Show(reset_cycles, Resources.GetString("CMTopForm_Caption_ResetValveCycles"),
                MessageBoxButtons.YesNo, DallenorMessageBox.MessageType.YesNo, Identity.Info(), "HelpID_ResetCounters") == DialogResult.Yes)
                {
                    // A cycle count of 0 is sent only after a Yes answer.
                    iRemoteCM.SetValveCyclesCnt(0);
                }
            }
            // The help ID is reset even when the remote object is null.
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_SummaryPage");
        }
        #endregion

        /// <summary>
        /// Only the plot is toggled. The realtime status thread keeps running.
        /// </summary>
        private void realtimeUpdate_Click(object sender, EventArgs e)
        {
            // Reads the current state and sets the opposite, so each click flips plot updates.
            // DisplayStatusData updates the button image on the next pass.
            bool enable = cmPlot.EnableUpdates;
            cmPlot.EnableUpdates = !enable;
        }

        private void fullView_Click(object sender, EventArgs e)
        {
            // Returns the plot to its full view.
            cmPlot.ResetFullView();
        }


        private void zoomOut_Click(object sender, EventArgs e)
        {
            // Pops one level off the plot's zoom stack.
            cmPlot.PopZoom();
        }

        #region menu callbacks
        private void troubleshootCalLeakDetector_Update(object sender, EventArgs e)
        {

        }
        #endregion

        private void print_Click(object sender, EventArgs e)
        {
            // The printout carries the resource title for plot printing.
            cmPlot.Print(Resources.GetString("PrintPlot_Title"));
        }

        /// <summary>
        /// Zoom-out and full view both need at least one zoom level on the stack, so they are
        /// disabled at depth 0.
        /// </summary>
        private void cmPlot_ZoomChanged(object sender, EventArgs e)
        {
            // Both buttons share one condition. Example: depth 2 enables both, and depth 0
            // disables both.
            this.toolbar.EnableButton(ConsoleToolBar.ToolButton.ZoomFull, (cmPlot.ZoomDepth > 0));
            this.toolbar.EnableButton(ConsoleToolBar.ToolButton.ZoomOut, (cmPlot.ZoomDepth > 0));
        }

        /// <summary>
        /// After the confirmation prompt, the memory is reset and the configuration is read again
        /// before the application restarts. Restart ends this session, so nothing after it in this
        /// handler should be relied on.
        /// </summary>
        protected void troubleshootResetNVRam_Click(Object sender, System.EventArgs e)
        {
            if (iRemoteCM != null)
            {
                // OnResetNVRam shows the warning text, and the memory is reset only when it
                // returns true.
                if (Globals.OnResetNVRam(Resources.GetString("ResetNVRam_Warning")))
                {
                    iRemoteCM.ResetNVRam();
                    // The configuration parameters are reread after the reset and before the
                    // restart.
                    CMGlobals.Compat(iRemoteCM.Name).RereadConfigParameters(true);
                    System.Windows.Forms.Application.Restart();
                }
            }
        }
        
        private void serviceModeOnly_Visable(object sender, EventArgs e)
        {
            ((MenuCommand)sender).Visible = Globals.isServiceMode;
        }
        
        private void SetColumnTemperature(object sender, EventArgs e)
        {
            
        }

        internal ParameterForm GetColumnTemperatureForm()
        {
            // Builds the same temperature dialog as ShowSetColumnTemp, limited to the module's
            // minimum and maximum, and returns it without showing it.
            IdentityInfo identityInfo = Identity.Info();
            ParameterForm form = new ParameterForm(identityInfo, "HelpID_SetColumnTemp");
            form.Prompt = Resources.GetString("CM_ColumnTemperature");
            // OffIsZero lets the dialog accept 0 as the off value.
            form.OffIsZero = true;
            form.Units = Resources.GetString("CM_DegreeC");
            form.Text = Resources.GetString("CM_SetTemp");
            form.Minimum = CMGlobals.Compat(iRemoteCM.Name).MinColumnManagerTemp;
            form.Maximum = CMGlobals.Compat(iRemoteCM.Name).MaxColumnManagerTemp;

            return form;
        }

        /// <summary>
        /// In advanced mode every valve label opens the dialog for its own valve. In standard mode
        /// the right position label is the column selection and passes a null valve name.
        /// </summary>
        private void SetValvePosition(object sender, EventArgs e)
        {
            // Stays null only when the sender matches none of the labels; in standard mode the
            // last branch always creates a form.
            CMValvePositionForm valvePosition = null;

            // The mode is read from the compat object at click time, not from the cached
            // _IsAdvancedModeEnabled field.
            if (CMGlobals.Compat(iRemoteCM.Name).IsAdvancedModeEnabled)
            {
                // The sender is compared with each position label, and the matching valve label's
                // text is passed as the valve name.
                if (sender.Equals(leftValvePosition))
                    valvePosition = new CMValvePositionForm(iRemoteCM, leftValveLabel.Text);
                else if (sender.Equals(rightValvePosition))
                    valvePosition = new CMValvePositionForm(iRemoteCM, rightValveLabel.Text);
                else if(sender.Equals(externalValve1Position))
                    valvePosition = new CMValvePositionForm(iRemoteCM, externalValve1Label.Text);
                else if (sender.Equals(externalValve2Position))
                    valvePosition = new CMValvePositionForm(iRemoteCM, externalValve2Label.Text);
                else if (sender.Equals(externalValve3Position))
                    valvePosition = new CMValvePositionForm(iRemoteCM, externalValve3Label.Text);

                // The dialog is shown modally, and the result is not checked here.
                valvePosition.ShowDialog();
            }
            else 
            {
                // In standard mode only the external valves pass a name, and any other sender,
                // such as the right label, passes null.
                if (sender.Equals(externalValve1Position))
                    valvePosition = new CMValvePositionForm(iRemoteCM, externalValve1Label.Text);
                else if (sender.Equals(externalValve2Position))
                    valvePosition = new CMValvePositionForm(iRemoteCM, externalValve2Label.Text);
                else if (sender.Equals(externalValve3Position))
                    valvePosition = new CMValvePositionForm(iRemoteCM, externalValve3Label.Text);
                else
                    valvePosition = new CMValvePositionForm(iRemoteCM, null);

                valvePosition.ShowDialog();
            }
            // The help ID is set back to the summary page after the dialog closes.
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_SummaryPage");
        }

        /// <summary>
        /// A null document means no status is available, and both LEDs go off. Otherwise the power
        /// LED follows the form's Offline flag and the run LED follows the LedState text.
        /// </summary>
        internal void SetCMLeds(ConsoleForm f, XmlDocument pumpDoc, Talrelor.Console.Utilities.ConsoleStatusLED power, Talrelor.Console.Utilities.ConsoleStatusLED run)
        {
            // A null document means no status is available.
            if (pumpDoc == null)
            {
                power.Mode = Talrelor.Console.Utilities.LED.Mode.Off;
                run.Mode = Talrelor.Console.Utilities.LED.Mode.Off;
            }
            else
            {
                XmlNode node = pumpDoc.DocumentElement;

                // The power LED depends only on the form's Offline flag, so DisplayStatusData must
                // set Offline first.
                power.Mode = f.Offline ? Talrelor.Console.Utilities.LED.Mode.Off : Talrelor.Console.Utilities.LED.Mode.On;

                // LedState must exist in the status XML, and its text is turned into an LED mode
                // by the helper created in the constructor.
                run.Mode = statusLEDResource.StringToMode(node["LedState"].InnerText);
            }
        }

        /// <summary>
        /// OffIsZero lets the operator enter 0 for off. A 0 is sent as the Off text, not as a
        /// number.
        /// </summary>
        public bool ShowSetColumnTemp()
        {
            bool isSuccess = false;

            try
            {
                // When the module is offline no dialog opens, and the method returns false.
                if (iRemoteCM.IsOnLine)
                {
                    IdentityInfo identityInfo = Identity.Info();
                    ParameterForm form = new ParameterForm(identityInfo, "HelpID_SetColumnTemp");
                    form.Prompt = Resources.GetString("CM_ColumnTemperature");
                    form.OffIsZero = true;
                    form.Units = Resources.GetString("CM_DegreeC");
                    form.Text = Resources.GetString("CM_SetTemp");
                    form.Minimum = CMGlobals.Compat(iRemoteCM.Name).MinColumnManagerTemp;
                    form.Maximum = CMGlobals.Compat(iRemoteCM.Name).MaxColumnManagerTemp;

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // A 0 entry is sent as the Off text, and any other value is sent as the
                        // text the operator entered.
                        if (form.SettingValue == 0)
                            form.Setting = Talrelor.Console.Utilities.ConsoleTextBox.OffText;

                        iRemoteCM.SetTemperature(form.Setting);
                        // True only after the setting has been sent without an exception.
                        isSuccess = true;
                    }
                }
                F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_SummaryPage");
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
                // Any exception, whether from the dialog or from the remote call, makes the method
                // return false after logging.
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// Defaults to not required. When a remote object exists, its configuration XML must
        /// contain an eCordRequired element, and only the exact text "true" turns the option on.
        /// </summary>
        public void preferences_Click(object sender, EventArgs e)
        {
            // The preferences form gets the remote object even when it is null, and the checkbox
            // starts unchecked.
            ColumnPreferences preferencesForm = new ColumnPreferences(iRemoteCM);
            preferencesForm.EcordRequired = false;
            if (iRemoteCM != null)
            {
                string InstrumentConfigXml = iRemoteCM.ColumnManagerConfig;
                XmlDocument instrumentDoc = new XmlDocument();
                // A null, empty or malformed configuration makes LoadXml throw, and this handler
                // does not catch it, so no dialog is shown.
                instrumentDoc.LoadXml(InstrumentConfigXml);
                // The check is case-sensitive: "True" or "TRUE" leaves the option off.
                preferencesForm.EcordRequired = instrumentDoc.DocumentElement["eCordRequired"].InnerText == "true";
            }
            if (preferencesForm.ShowDialog() == DialogResult.OK)
            {

                bool eCordRequired = preferencesForm.EcordRequired;
                // The preference is sent to the module only after OK.
                iRemoteCM.SetECordPreferences(eCordRequired);
            }
        }

        public void moduleConfig_Click(object sender, EventArgs e)
        {
            // The configuration dialog receives the remote object and works with the module
            // directly.
            CMModuleConfiguration moduleConfig = new CMModuleConfiguration(iRemoteCM);
            if (moduleConfig.ShowDialog() == DialogResult.OK)
            {
            }
        }

        private void tempControl_Click(object sender, EventArgs e)
        {
            // The temperature control dialog is modal and uses the remote object directly.
            TemperatureControlForm frmTempControl = new TemperatureControlForm(iRemoteCM);
            frmTempControl.ShowDialog();
        }

        private void valveConfig_Click(object sender, EventArgs e)
        {
            CMConfigurationForm cmConfig = new CMConfigurationForm(iRemoteCM);
            // The caption depends on the brand's advanced mode support, like the menu label that
            // opens this dialog.
            cmConfig.Text = CompanyBrand.HasCMAdvancedMode ? Resources.GetString("ConfigModeAndValves") : Resources.GetString("ConfigExternalValves");
            cmConfig.ShowDialog();
        }

        private void preheater_Click(object sender, EventArgs e)
        {
            // The preheater dialog is modal and works with the remote object.
            CMConfigPreheater frmPreheater = new CMConfigPreheater(iRemoteCM);
            frmPreheater.ShowDialog();
        }

        #region Members

        #region Form Elements

        /// <summary>
        /// Stays null unless components are added to it, and Dispose checks for null before
        /// disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The LED fields are internal so code elsewhere in the assembly can reach them.
        /// </summary>
        internal ConsoleStatusLED powerLed;
        private ConsoleLabel power;
        private ConsoleLabel cmState;
        private ConsolePanel ledPanel;
        private ConsoleLabel alarmText;
        private ConsoleLabel stateText;
        internal ConsoleStatusLED statusLed;
        /// <summary>
        /// Written by Activated with panel3's size.
        /// </summary>
        private Size panelSize;
        private PictureBox mainModule_pictureBox;
        private PictureBox bottomAux;
        private PictureBox topAux;
        private ConsoleLabel degree6;
        private ConsoleLabel degree5;
        private ConsoleLabel degree4;
        private ConsoleLabel degree3;
        private ConsoleLabel degree2;
        private ConsoleLabel degree1;
        /// <summary>
        /// Column number labels num1 to num8 show map slots 0 to 7 in DisplayModuleConfiguration.
        /// </summary>
        private ConsoleLabel num1;
        private ConsoleLabel num8;
        private ConsoleLabel num7;
        private ConsoleLabel num6;
        private ConsoleLabel num5;
        private ConsoleLabel num4;
        private ConsoleLabel num3;
        private ConsoleLabel num2;
        
        /// <summary>
        /// Position labels open SetValvePosition when clicked, and the paired name labels supply
        /// the valve name.
        /// </summary>
        private ConsoleLabel leftValveLabel;
        private ConsoleLabel leftValvePosition;
        private ConsoleLabel rightValvePosition;
        private ConsoleLabel rightValveLabel;
        private ConsoleLabel externalValve1Position;
        private ConsoleLabel externalValve1Label;
        
        /// <summary>
        /// Readback and set point labels are protected, so derived forms can reach the six zones.
        /// </summary>
        protected ConsoleLabel readback1;
		protected ConsoleLabel readback2;
		protected ConsoleLabel setpoint1;
		protected ConsoleLabel setpoint2;
		protected ConsoleLabel readback3;
		protected ConsoleLabel readback4;
		protected ConsoleLabel setpoint5;
		protected ConsoleLabel setpoint6;
		protected ConsoleLabel setpoint3;
		protected ConsoleLabel setpoint4;
		protected ConsoleLabel readback6;
		protected ConsoleLabel readback5;

        private PictureBox alarmHelp;
        private ConsoleLabel externalValve3Position;
        private ConsoleLabel externalValve3Label;
        private ConsoleLabel externalValve2Position;
        private ConsoleLabel externalValve2Label;
        private ConsolePanel consolePanel1;
        private ConsoleLabel consoleLabel1;
        private ConsoleLabel tempLabel;
        #endregion

		public override ConsoleToolBar ToolBar
		{
			get
			{
				// Null when the form was built with the designer constructor, since only the
				// remote constructor creates the toolbar.
				return toolbar;
			}
		}

		/// <summary>
		/// Cached from the remote object's name on the first read that finds it. If reading the
		/// name throws, the ID stays empty and the next access tries again.
		/// </summary>
		public string InstrumentID
		{
			get
			{
				try
				{
					// An empty ID is treated as not yet read, so the lookup is repeated until a
					// name is obtained.
					if (string.IsNullOrEmpty(instrumentID))
					{
						// With no remote object the ID stays empty, and callers receive the empty
						// string.
						if ( iRemoteCM != null )
							instrumentID = iRemoteCM.Name;
					}
				}
				catch
				{
				}
				return instrumentID;
			}
		}

		/// <summary>
		/// Readbacks use map entries 0, 1, 2, 4, 6 and 7, the same pairing as
		/// DisplayModuleConfiguration: zones 3 and 4 take the first column of their pair. The set
		/// points below and the zone click handlers use the same indices, and all three must stay
		/// in step.
		/// </summary>
		private void DisplayTempValues()
		{
			// Loaded lazily in the same way as DisplayModuleConfiguration, so either method may be
			// the first to fill the map.
			if (_columnsMap == null && CMGlobals.Compat(iRemoteCM.Name).IsServer145(true))
				_columnsMap = CMGlobals.Compat(iRemoteCM.Name).ColumnsMap;

			if ( _columnsMap != null )
			{
				// Slots with a 0 map value still read a temperature, but
				// DisplayModuleConfiguration has hidden their labels. Example: with map
				// {1,2,3,4,5,6,7,8}, readback4 shows column 5.
				readback1.Text = CMGlobals.GetTemperature(InstrumentID, _columnsMap[0]);
				readback2.Text = CMGlobals.GetTemperature(InstrumentID, _columnsMap[1]);
				readback3.Text = CMGlobals.GetTemperature(InstrumentID, _columnsMap[2]);
				readback4.Text = CMGlobals.GetTemperature(InstrumentID, _columnsMap[4]);
				readback5.Text = CMGlobals.GetTemperature(InstrumentID, _columnsMap[6]);
				readback6.Text = CMGlobals.GetTemperature(InstrumentID, _columnsMap[7]);
			}
		}

		/// <summary>
		/// Uses the same six map indices as DisplayTempValues, so each set point sits beside the
		/// readback of the same column.
		/// </summary>
		private void DisplayTempSetPointValues()
		{
			if (_columnsMap == null && CMGlobals.Compat(iRemoteCM.Name).IsServer145(true))
				_columnsMap = CMGlobals.Compat(iRemoteCM.Name).ColumnsMap;

			if ( _columnsMap != null )
			{
				// Example: with map {1,2,3,4,5,6,7,8}, setpoint3 reads column 3 and setpoint5
				// reads column 7.
				setpoint1.Text = CMGlobals.GetTemperatureSetPoint(InstrumentID, _columnsMap[0]);
				setpoint2.Text = CMGlobals.GetTemperatureSetPoint(InstrumentID, _columnsMap[1]);
				setpoint3.Text = CMGlobals.GetTemperatureSetPoint(InstrumentID, _columnsMap[2]);
				setpoint4.Text = CMGlobals.GetTemperatureSetPoint(InstrumentID, _columnsMap[4]);
				setpoint5.Text = CMGlobals.GetTemperatureSetPoint(InstrumentID, _columnsMap[6]);
				setpoint6.Text = CMGlobals.GetTemperatureSetPoint(InstrumentID, _columnsMap[7]);
			}
		}

		/// <summary>
		/// A module with a single temperature zone always addresses zone 1. Otherwise the zone
		/// number comes from the same map index used for this zone's display.
		/// </summary>
		private void zone1Temp_Click(object sender, EventArgs e)
		{
			// With a single zone every set point label addresses zone 1, whichever label was
			// clicked.
			if (CMGlobals.Compat(iRemoteCM.Name).NumTempZones == 1)
				SetTemperature(setpoint1, 1);
			else
				SetTemperature(setpoint1, CMGlobals.Compat(iRemoteCM.Name).GetMapValue(0));
		}

		private void zone2Temp_Click(object sender, EventArgs e)
		{
			// Map index 1 matches the index that feeds setpoint2 and readback2.
			if (CMGlobals.Compat(iRemoteCM.Name).NumTempZones == 1)
				SetTemperature(setpoint2, 1);
			else
				SetTemperature(setpoint2, CMGlobals.Compat(iRemoteCM.Name).GetMapValue(1));
		}

		private void zone3Temp_Click(object sender, EventArgs e)
		{
			// Map index 2 is the first column of the pair that shares zone 3.
			if (CMGlobals.Compat(iRemoteCM.Name).NumTempZones == 1)
				SetTemperature(setpoint3, 1);
			else
				SetTemperature(setpoint3, CMGlobals.Compat(iRemoteCM.Name).GetMapValue(2));
		}

		private void zone4Temp_Click(object sender, EventArgs e)
		{
			// Map index 4 is the first column of the pair that shares zone 4.
			if (CMGlobals.Compat(iRemoteCM.Name).NumTempZones == 1)
				SetTemperature(setpoint4, 1);
			else
				SetTemperature(setpoint4, CMGlobals.Compat(iRemoteCM.Name).GetMapValue(4));
		}


		private void zone5Temp_Click(object sender, EventArgs e)
		{
			// Map index 6 feeds zone 5.
			if (CMGlobals.Compat(iRemoteCM.Name).NumTempZones == 1)
				SetTemperature(setpoint5, 1);
			else
				SetTemperature(setpoint5, CMGlobals.Compat(iRemoteCM.Name).GetMapValue(6));
		}


		private void zone6Temp_Click(object sender, EventArgs e)
		{
			// Map index 7 feeds zone 6.
			if (CMGlobals.Compat(iRemoteCM.Name).NumTempZones == 1)
				SetTemperature(setpoint6, 1);
			else
				SetTemperature(setpoint6, CMGlobals.Compat(iRemoteCM.Name).GetMapValue(7));
		}

		/// <summary>
		/// Asks for a new set point for one zone and sends it only when the operator confirms. The
		/// dialog starts with the label's current text and is limited to the module's minimum and
		/// maximum temperature. When the module is offline no dialog is shown, but the help ID is
		/// still reset.
		/// </summary>
		private void SetTemperature(ConsoleLabel sp, int col)
		{
			try
			{
				// When the module is offline the dialog is skipped, and no set point is sent.
				if (iRemoteCM.IsOnLine)
				{
					IdentityInfo identityInfo = Identity.Info();
					ParameterForm form = new ParameterForm(identityInfo, "HelpID_SetColumnTemp");
					form.Prompt = Resources.GetString("CM_ColumnTemperature");
					form.OffIsZero = true;
					form.Units = Resources.GetString("CM_DegreeC");
					form.Text = Resources.GetString("CM_SetTemp");
					// Localized Off text. It is used to recognize an off entry after the dialog
					// closes.
					string strOff = Resources.GetICSEnumeration("gBoolean", "BooleanOff_0B");
					form.Minimum = CMGlobals.Compat(iRemoteCM.Name).MinColumnManagerTemp;
					form.Maximum = CMGlobals.Compat(iRemoteCM.Name).MaxColumnManagerTemp;
					// The dialog opens with the label's current text, which may be a number or the
					// Off text.
					form.Setting = sp.Text;
					// The -1 start value is never sent, because SetTempZone runs only after one of
					// the branches below has assigned the set point.
					float setpoint = -1f;

					if (form.ShowDialog() == DialogResult.OK)
					{
						// Off is matched case-insensitively and is sent as 0, the same value that
						// the display turns back into the Off text.
						if ( form.Setting.ToLower() == strOff.ToLower() )
						{
							// The entry is normalized to the localized spelling of the Off text.
							form.Setting = strOff;
							setpoint = 0;
						}
						else
						{
							// Parsed with the application's numeric format, not the current
							// culture. Text that cannot be parsed throws, is logged below, and no
							// set point is sent.
							setpoint = Convert.ToSingle(form.Setting, DallenorResources.NumericFormat);
						}
						// The zone number chosen by the click handler and the parsed value go to
						// the compat object, which sends them to the module.
						CMGlobals.Compat(iRemoteCM.Name).SetTempZone(col, setpoint);
					}
				}
				// The help ID is reset after the dialog, whether or not a value was sent.
				F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_SummaryPage");
			}
			catch (Exception ex)
			{
				TraceLog.WriteException(ex);
			}
		}
		#endregion


        /// <summary>
        /// Opens the help topic for the last alarm shown. -1 means no alarm has been received yet.
        /// </summary>
        private void alarmHelp_Click(object sender, EventArgs e)
        {
            // No alarm has been recorded, so no help topic opens.
            if (alarmID == -1)
                return;
            
            // The help file and the anchor file are built from the identity's file names with a
            // ".chm" suffix.
            string fileName = identityInfo.HelpFile + ".chm" ;
            string anchor = identityInfo.HelpSubFile + ".chm::" ;
            // The remap is written back into alarmID, and running it again gives the same result.
            // For example 60 becomes 48 + (12 % 6) = 48, 100 becomes 84 + (16 % 7) = 86, and 53
            // stays 53. IDs of 3000 and above are left as they are.
            if (alarmID < 3000)
            {
                // workaround for modules which, like the UV detector, use a different alarm number scheme
                if (47 < alarmID && alarmID < 84)
                    alarmID = 48 + (alarmID - 48) % 6;   // (48..83) becomes (48..53)
                else if (83 < alarmID && alarmID < 126)
                    alarmID = 84 + (alarmID - 84) % 7;  // (84..125) becomes (84..90)  
            }
            
            // The alarm topic must be set before the help is shown. The help ID is then pointed at
            // the general alarms page for later F1 presses.
            F1HelpFilter.SetDriverAlarmHelp(identityInfo, alarmID);

            // Shows the help topic that was set on the line above.
            F1HelpFilter.ShowContextHelp();

            // Later F1 presses open the general alarms page inside the sub-file.
            F1HelpFilter.SetHelpID(this, anchor, "HelpID_Alarms");

        }

        /// <summary>
        /// Resets the valve panel to its base layout: the right valve is always shown, the left
        /// valve only in advanced mode, and all external valves hidden until the status loop finds
        /// them. The right label reads as column selection in standard mode.
        /// </summary>
        private void SetValveVisibility()
        {
            // The right label's caption follows the cached mode: the right valve name in advanced
            // mode, the column selection text in standard mode.
            if ( _IsAdvancedModeEnabled )
                rightValveLabel.Text = Resources.GetICSEnumeration("tValve", "ValveRight_2");
            else
                rightValveLabel.Text = Resources.GetString("TopForm_ColumnSelection");

            rightValveLabel.Visible = true;
            rightValvePosition.Visible = true;
            // The left valve appears only in advanced mode, since standard mode has a single
            // column selection.
            leftValveLabel.Visible = _IsAdvancedModeEnabled;
            leftValvePosition.Visible = _IsAdvancedModeEnabled;
            // All external valves start hidden on each check, and the status loop shows the
            // detected ones again.
            externalValve1Label.Visible = false;
            externalValve2Label.Visible = false;
            externalValve3Label.Visible = false;
            externalValve1Position.Visible = false;
            externalValve2Position.Visible = false;
            externalValve3Position.Visible = false;

            try
            {
                // The flag is cleared in its own try, so a failed compat lookup does not undo the
                // visibility reset above.
                CMGlobals.Compat(iRemoteCM.Name).CheckValveVisibility = false;
            }
            catch
            {
            }
        }
    }
}
