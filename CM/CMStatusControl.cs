using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using Talrelor.ACQUITY.Remote;
using static Talrelor.ACQUITY.Remote.ServerLibEnum;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Summary description for CMStatus.
    /// </summary>
    public class CMStatusControl : StatusControl, IStatusControl
    {
        /// <summary>
        /// Created only in CMStatusControl_Load, so UpdateControl needs Load to have run first.
        /// </summary>
        private RealtimeThread realtimeThread;

        private ConsoleLabel label16;
        private ConsoleLabel label30;
        private ConsoleLabel caption;

        private ConsoleLabel columnBox;
        private ConsoleLabel columnTempBox;

        private ConsoleLabel label34;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Written by the polling handler and read by the display handler on the next update.
        /// </summary>
        private bool isOffline = false;
        /// <summary>
        /// Cache for InstrumentID, filled lazily from iRemoteCM.Name.
        /// </summary>
        private string instrumentID = "";
        private IRemoteCM iRemoteCM = null;

        /// <summary>
        /// Root of the most recently parsed status XML. It stays null until the first display
        /// update, and until then MaintenanceThresholdExceededText returns an empty string.
        /// </summary>
        XmlNode cmRoot = null;
        private ConsoleLabel valvePosition;

        /// <summary>
        /// Set only by the two-argument constructor. With the parameterless constructor it stays
        /// false.
        /// </summary>
        private bool hasValves;
        /// <summary>
        /// Refreshed on every poll together with _IsAdvancedModeEnabled, and read by the display
        /// handler to decide which labels to show.
        /// </summary>
        private ColumnManagerTypes _ColumnManagerType;

        bool _IsAdvancedModeEnabled = false;


        public CMStatusControl()
        {
            // With this constructor iRemoteCM stays null. Any failure in InitializeComponent is
            // logged and then swallowed.
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                AutoScaleMode = AutoScaleMode.Font;
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

        /// <summary>
        /// This constructor can be used by Boom Form and CM case file editor
        /// </summary>
        /// <param name="iRemote"></param>
        /// <param name="useLongName"></param>
        public CMStatusControl(IRemoteCM iRemote, bool useLongName)
        {
            iRemoteCM = iRemote;
            // iRemote must be non-null. HasValves is read before any control exists.
            hasValves = iRemoteCM.HasValves;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            AutoScaleMode = AutoScaleMode.Font;

            // this is CM boom
            IInstrumentBase2 irBase2 = iRemoteCM;
            // An empty role name is replaced with the resource name, and the serial number is
            // appended when more than one role exists, e.g. "name [serial]". The caption is not
            // set in that branch, but the display handler copies RoleName into the caption on
            // every update.
            if (irBase2 == null || String.IsNullOrEmpty(irBase2.RoleName))
            {
                string cmName = Resources.GetString("ColumnManagerName");

                // need to append serial number
                if (irBase2.RoleCount > 1)
                    irBase2.RoleName = String.Format("{0} [{1}]", cmName, iRemoteCM.SerialNumber);
                else
                    irBase2.RoleName = cmName;
            }
            else
                caption.TruncatedText = irBase2.RoleName;

        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disable further events
            try
            {
                // Events are detached first so that no further updates reach labels that are being
                // disposed. The empty catch covers a control that never loaded, where
                // realtimeThread is null.
                realtimeThread.EnableUpdates = false;
                realtimeThread.RealTimeThreadEvent -=
                    new RealtimeThread.RealTimeThreadHandler(realtimeThread_RealTimeThreadEvent);
                realtimeThread.DisplayStatusDataEvent -=
                    new RealtimeThread.DisplayStatusDataHandler(realtimeThread_DisplayStatusDataEvent);
            }
            catch (Exception) { }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        public string InstrumentID
        {
            get
            {
                // Stays empty while no remote is attached or its name is empty, and is retried on
                // each read. Exceptions are ignored, so the getter returns whatever is cached.
                try
                {
                    if (String.IsNullOrEmpty(instrumentID))
                    {
                        if (iRemoteCM != null)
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
        /// Force demand driven updates to status window
        /// </summary>
        private void realtimeThread_DisplayStatusDataEvent(object statusObject)
        {
            try
            {
                // Any failure from here on is logged. Labels updated before the failing step keep
                // their new values and the later labels keep their old ones.
                string statusStr = (string)statusObject;

                // parse the status xml
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(statusStr);

                // cmRoot is replaced before any element is read, so the maintenance text reflects
                // the new document even if a later step throws.
                cmRoot = doc.DocumentElement;

                string off =
                    Resources.GetICSEnumeration("tPIDTempControlState", "PIDTempControlState_1");
                bool exclusivity = cmRoot["IsExclusive"].InnerText == "true";

                // The offline state is pushed on every update. Exclusive is only changed while
                // online, so it keeps its last online value while the instrument is offline.
                base.Offline = isOffline;
                if (string.IsNullOrEmpty(((IInstrumentBase2)iRemoteCM).RoleName))
                    this.caption.TruncatedText = Resources.GetString("ColumnManagerName");
                else
                    this.caption.TruncatedText = ((IInstrumentBase2)iRemoteCM).RoleName;
                if (!isOffline)
                    this.Exclusive = exclusivity;

                // advmode should not be bound to real time (.net) thread
                bool advMode = _IsAdvancedModeEnabled
                    || (_ColumnManagerType == ColumnManagerTypes.CM_3D && !hasValves);
                label34.Visible = !advMode;
                valvePosition.Visible = !advMode;

                bool disableTemps = false;

                valvePosition.Text = CMGlobals.GetLocalValvePosition(InstrumentID, cmRoot["ValveCurrentPosition"].InnerText);

                // Only OmniSensor managers can hide the temperature labels: they are hidden in
                // advanced mode or when the valve text matches one of these four enumerations.
                // Every other type always shows them.
                if (_ColumnManagerType == ColumnManagerTypes.CM_OmniSensor
                    && (_IsAdvancedModeEnabled || valvePosition.Text == Resources.GetICSEnumeration("tValvePosition", "ValvePosition_0")
                    || valvePosition.Text == Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-1")
                    || valvePosition.Text == Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-2")
                    || valvePosition.Text == Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-3")))
                    disableTemps = true;

                this.columnTempBox.Visible = !disableTemps;
                this.columnBox.Visible = !disableTemps;
                this.label16.Visible = !disableTemps;
                this.label30.Visible = !disableTemps;

                columnTempBox.Text = cmRoot["ColumnTemperature"].InnerText;

                // A current-culture parse. A setpoint of 0 shows the Off text and any other value
                // shows the raw XML text, e.g. "40.0" is shown as "40.0".
                if (Convert.ToDouble(cmRoot["ColumnTemperatureSetPoint"].InnerText) == 0)
                    columnBox.Text = ConsoleTextBox.OffText;
                else
                {
                    columnBox.Text = cmRoot["ColumnTemperatureSetPoint"].InnerText;
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

        /// <summary>
        /// Start a status data collection and supply with update
        /// </summary>
        private void realtimeThread_RealTimeThreadEvent(out object statusObject)
        {
            // Assigned before the try so that a failed poll hands back null rather than leaving
            // the out parameter unset.
            statusObject = null;
            try
            {
                isOffline = !InstrumentGlobals<IRemoteCM>.IsOnline(InstrumentID);
                statusObject = InstrumentGlobals<IRemoteCM>.StatusXml(InstrumentID);
                
                // this is included to get status immediately after setting adv. mode

                // get status on IsAdvanced mode
                if (iRemoteCM != null)
                {
                    _IsAdvancedModeEnabled = CMGlobals.Compat(iRemoteCM.Name).IsAdvancedModeEnabled;
                    _ColumnManagerType = CMGlobals.Compat(InstrumentID).ColumnManagerType;

                }
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

        private void columnTempBox_Click(object sender, EventArgs e)
        {
            ShowSetColumnTemp();
        }

        /// <summary>
        /// Returns true only when the instrument is online, the user presses OK and SetTemperature
        /// does not throw. When offline, no dialog opens and the result is false.
        /// </summary>
        public bool ShowSetColumnTemp()
        {
            bool retval = false;

			try
			{
				// pop up parameter form
				if (iRemoteCM.IsOnLine)
				{
					IdentityInfo identity = Identity.Info();
					ParameterForm parameterForm = new ParameterForm(
						identity, "Preparing_the_System/Column_Considerations/setting_the_column_temperature.htm");

					parameterForm.Prompt = Resources.GetString("CM_ColumnTemperature");
					parameterForm.OffIsZero = true;
					parameterForm.Units = Resources.GetString("CM_DegreeC");
					parameterForm.Minimum = CMGlobals.Compat(iRemoteCM.Name).MinColumnManagerTemp;
					parameterForm.Maximum = CMGlobals.Compat(iRemoteCM.Name).MaxColumnManagerTemp;

					string off =
						Resources.GetICSEnumeration("gBoolean", "BooleanOff_0B");

					// Otherwise the label text goes in unchanged, including the Off text the
					// display handler writes for a zero setpoint.
					if (columnBox.Text == Resources.GetString("CM_0point0"))
						parameterForm.Setting = off;
					else
						parameterForm.Setting = columnBox.Text;
					
					if (parameterForm.ShowDialog() == DialogResult.OK)
					{
						// A zero value is sent as the Off text instead of a number.
						if (parameterForm.SettingValue == 0)
							parameterForm.Setting = ConsoleTextBox.OffText;
						iRemoteCM.SetTemperature(parameterForm.Setting);
						retval = true;
					}
				}
			}
			catch (Exception e)
			{
                TraceLog.WriteException(e);
                retval = false;
			}
            return retval;
        }

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMStatusControl));
            this.label16 = new Talrelor.ACQUITY.ConsoleLabel();
            this.label30 = new Talrelor.ACQUITY.ConsoleLabel();
            this.caption = new Talrelor.ACQUITY.ConsoleLabel();
            this.columnBox = new Talrelor.ACQUITY.ConsoleLabel();
            this.columnTempBox = new Talrelor.ACQUITY.ConsoleLabel();
            this.label34 = new Talrelor.ACQUITY.ConsoleLabel();
            this.valvePosition = new Talrelor.ACQUITY.ConsoleLabel();
            ((System.ComponentModel.ISupportInitialize)(this.label16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.caption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnTempBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valvePosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label16.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Map;
            this.label16.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.LightMed;
            this.label16.DecimalPlaces = -1;
            this.label16.Exclusive = false;
            this.label16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.label16.Name = "label16";
            this.label16.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.SelectedFormat;
            this.label16.Offline = false;
            this.label16.WordWrap = false;
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label30.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Map;
            this.label30.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.LightSmall;
            this.label30.DecimalPlaces = -1;
            this.label30.Exclusive = false;
            this.label30.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.label30.Name = "label30";
            this.label30.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.SelectedFormat;
            this.label30.Offline = false;
            this.label30.WordWrap = false;
            // 
            // caption
            // 
            resources.ApplyResources(this.caption, "caption");
            this.caption.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.caption.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Map;
            this.caption.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Header;
            this.caption.DecimalPlaces = -1;
            this.caption.Exclusive = false;
            this.caption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.caption.Name = "caption";
            this.caption.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.SelectedFormat;
            this.caption.Offline = false;
            this.caption.WordWrap = false;
            // 
            // columnBox
            // 
            resources.ApplyResources(this.columnBox, "columnBox");
            this.columnBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.columnBox.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Map;
            this.columnBox.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.LightBold;
            this.columnBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.columnBox.DecimalPlaces = -1;
            this.columnBox.Exclusive = false;
            this.columnBox.ForeColor = System.Drawing.Color.Silver;
            this.columnBox.Name = "columnBox";
            this.columnBox.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.SelectedFormat;
            this.columnBox.Offline = true;
            this.columnBox.Tag = "Autosampler";
            this.columnBox.WordWrap = false;
            this.columnBox.Click += new System.EventHandler(this.columnTempBox_Click);
            // 
            // columnTempBox
            // 
            resources.ApplyResources(this.columnTempBox, "columnTempBox");
            this.columnTempBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.columnTempBox.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Map;
            this.columnTempBox.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Light;
            this.columnTempBox.DecimalPlaces = 1;
            this.columnTempBox.Exclusive = false;
            this.columnTempBox.ForeColor = System.Drawing.Color.Silver;
            this.columnTempBox.Name = "columnTempBox";
            this.columnTempBox.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.SelectedFormat;
            this.columnTempBox.Offline = true;
            this.columnTempBox.Tag = "Autosampler";
            this.columnTempBox.WordWrap = false;
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label34.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Map;
            this.label34.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.LightMed;
            this.label34.DecimalPlaces = -1;
            this.label34.Exclusive = false;
            this.label34.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.label34.Name = "label34";
            this.label34.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.SelectedFormat;
            this.label34.Offline = false;
            this.label34.WordWrap = false;
            // 
            // valvePosition
            // 
            resources.ApplyResources(this.valvePosition, "valvePosition");
            this.valvePosition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.valvePosition.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Map;
            this.valvePosition.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.LightBold;
            this.valvePosition.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.valvePosition.DecimalPlaces = -1;
            this.valvePosition.Exclusive = false;
            this.valvePosition.ForeColor = System.Drawing.Color.Silver;
            this.valvePosition.Name = "valvePosition";
            this.valvePosition.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.SelectedFormat;
            this.valvePosition.Offline = true;
            this.valvePosition.Tag = "Autosampler";
            this.valvePosition.WordWrap = false;
            this.valvePosition.Click += new System.EventHandler(this.SetValvePosition);
            // 
            // CMStatusControl
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.valvePosition);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.caption);
            this.Controls.Add(this.columnBox);
            this.Controls.Add(this.columnTempBox);
            this.Controls.Add(this.label34);
            this.Name = "CMStatusControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.CMStatusControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.label16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.caption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnTempBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valvePosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        #region IStatusControl interface member definitions

        /// <summary>
        /// Call to force controls to update
        /// </summary>
        public void UpdateControl()
        {
            realtimeThread.OneShotUpdate();
        }

        /// <summary>
        /// </summary>
        public string MaintenanceThresholdExceededText
        {
            // Adds one warning line per column whose injection count exceeds its threshold, plus
            // one line for valve cycles. Columns are read from the nodes eCord1 to eCordN, which
            // are numbered from 1. For example, a count of 1200 against a threshold of 1000 warns,
            // while a threshold of 0 never warns.
            get
            {
                string maintenanceText = String.Empty;
                if (cmRoot != null)
                {
                    int numColumns = CMGlobals.Compat(iRemoteCM.Name).NumColumns;

                    for (int i = 0; i < numColumns; i++)
                    {
                        XmlNode ec = cmRoot.SelectSingleNode(String.Format("eCord{0}/ColumnInjectionCount", i + 1));
                        XmlNode eth = cmRoot.SelectSingleNode(String.Format("eCord{0}/ColumnInjectionCountThreshold", i + 1));

                        if (ec != null && eth != null)
                        {
                            // The invariant culture is used because these values come from XML
                            // rather than from user input.
                            double columnchecks = Convert.ToDouble(ec.InnerText, NumberFormatInfo.InvariantInfo);
                            double threshold = Convert.ToDouble(eth.InnerText, NumberFormatInfo.InvariantInfo);

                            if (columnchecks > threshold && threshold > 0)
                            {
                                maintenanceText += Resources.GetString("CMInjectCountWarning") + "\n";
                            }
                        }
                    }

                    // These elements are read without a null check, so an exception here
                    // propagates to the caller.
                    double valveCount = Convert.ToDouble(cmRoot["ValveCyclesCounter"].InnerText, NumberFormatInfo.InvariantInfo);
                    double valveThreshold = Convert.ToDouble(cmRoot["ValveCyclesThreshold"].InnerText, NumberFormatInfo.InvariantInfo);

                    if (valveCount > valveThreshold && valveThreshold > 0)
                    {
                        maintenanceText += Resources.GetString("CMValveCyclesCountWarning") + "\n";
                    }
                }

                return maintenanceText;
            }
        }

        /// <summary>
        /// Always 0.
        /// </summary>
        public int SystemRank { get { return 0; } }

        /// <summary>
        /// Show the parameter form for the CM.
        /// </summary>
        /// <param name="name">The name of the item to configure.</param>
        /// <param name="inputXml">XML with current configuration</param>
        /// <param name="outputXml">XML with new configuration</param>
        public void ShowInstDialog(string name, string inputXml, out string outputXml)
        {
            // Default is no new config
            outputXml = null;

            // Parse original XML config
            // Note: no try/catch because error in data should cause boom to halt, which makes the bug obvious for developers.
            XmlDocument doc = new XmlDocument();
            // With null input the document stays empty and rootElement is null, so the
            // CMColumnTemperature case fails on its first read of rootElement.
            if (inputXml != null) doc.LoadXml(inputXml);
            XmlElement rootElement = doc.DocumentElement;

            string off = Resources.GetICSEnumeration("gBoolean", "BooleanOff_0B");

            // Only "CMColumnTemperature" is handled. Any other name returns with outputXml still
            // null.
            switch (name)
            {
                case "CMColumnTemperature":
                    ParameterForm columnTempForm = GetColumnTemperatureForm();
                    // Limits from the configuration XML replace the ones set by
                    // GetColumnTemperatureForm. If they cannot be read, those defaults stay in
                    // place.
                    try
                    {
                        // Use Min and Max temps from Configurations.xml CM settings
                        XmlDocument irdoc = new XmlDocument();
                        irdoc.LoadXml((iRemoteCM).ConfigurationXml);
                        XmlElement cmRootNode = irdoc.DocumentElement;
                        columnTempForm.Minimum = Convert.ToSingle(cmRootNode["minColumnManagerTempDegC"].InnerText);
                        columnTempForm.Maximum = Convert.ToSingle(cmRootNode["maxColumnManagerTempDegC"].InnerText);
                    }
                    catch (Exception e)
                    {
                        TraceLog.WriteException(e, "Could not set new Column temperatures.");
                    }
                    

                    // This version converts "0.0" to "Off"
                    string myTemp = rootElement["ColumnTemperature"].InnerText;

                    double val;

                    // A current-culture parse. "35.0" stays "35.0", while "0.0" and unparsable
                    // text both become the Off text.
                    if (Double.TryParse(myTemp, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out val))
                        columnTempForm.Setting = val == 0.0 ? off : myTemp;
                    else
                        columnTempForm.Setting = off;

                    // On cancel outputXml stays null, so the caller sees no change. On OK, 0 is
                    // written as the Off text and any other value in current culture, e.g. 45.5
                    // becomes "45.5".
                    if (columnTempForm.ShowDialog() == DialogResult.OK)
                    {
                        float newVal = columnTempForm.SettingValue;
                        rootElement["ColumnTemperature"].InnerText =
                            newVal == 0.0f ? off : Convert.ToString(newVal, NumberFormatInfo.CurrentInfo);
                        outputXml = doc.OuterXml;
                    }
                    break;
            }
        }

        #endregion

        #region Generate CM specific dialog windows
        /// <summary>
        /// Uses the same prompt, units and limits as ShowSetColumnTemp, but the caller shows the
        /// dialog and uses the value.
        /// </summary>
        internal ParameterForm GetColumnTemperatureForm()
        {
            IdentityInfo identity = Identity.Info();
            ParameterForm columnTempForm = new ParameterForm(identity, "Preparing_the_System/Column_Considerations/setting_the_column_temperature.htm");

            columnTempForm.Prompt = Resources.GetString("CM_ColumnTemperature");
            columnTempForm.OffIsZero = true;
            columnTempForm.Units = Resources.GetString("CM_DegreeC");
            columnTempForm.Minimum = CMGlobals.Compat(iRemoteCM.Name).MinColumnManagerTemp;
            columnTempForm.Maximum = CMGlobals.Compat(iRemoteCM.Name).MaxColumnManagerTemp;

            return columnTempForm;
        }
        #endregion

        #region CM Component definitions

        /// <summary>
        /// click on the valve position to change it
        /// </summary>
        private void SetValvePosition(object sender, EventArgs e)
        {
            // Opened modally and its result is not used here. Any change is made by the form
            // itself.
            CMValvePositionForm valvePosForm = new CMValvePositionForm(iRemoteCM, null);
            valvePosForm.ShowDialog();
        }
        #endregion

        private void CMStatusControl_Load(object sender, EventArgs e)
        {
            // Runs once per load. Dispose detaches the same two handlers.
            realtimeThread = new RealtimeThread(this);
            realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler(realtimeThread_RealTimeThreadEvent);
            realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(realtimeThread_DisplayStatusDataEvent);
        }
    }
}
