using System;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Plot;
using Talrelor.Console.Utilities;
using Talrelor.DALLENOR;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console pages of one column manager: its navigator node and page
    /// (ColumnManagerTopForm), its control panel, status tile, valve-cycle counter and picture;
    /// and the compatibility queries and settings the pages ask of it (CMGlobals.Compat), which
    /// answer from the module's remote object and the versions of the server and the console.
    /// </summary>
    public class CMFormManager : IFormManager, ICMFormManagerCompatibility, Talrelor.DALLENOR.IMaintenanceReport, Compatibility.ICompatibility
    {
        private IRemoteCM iRemoteCM;
        private string instrumentId = "";
        private Form parentForm;
        private EventHandler showSystem;
        private bool useLongName;
        private ColumnManagerTopForm topForm;
        private CMControlPanel controlPanel;
        private CMStatusControl statusControl;
        private ICounterControl[] counterControls;
        private InstrumentImage instrumentImage;
        private ConsoleStatusLED statusLEDResource = new ConsoleStatusLED();

        #region IFormManager

        /// <summary>
        /// Takes the column manager of this id from the remote system and keeps its console
        /// state (CMGlobals).
        /// </summary>
        public void Initialize(string instId, Form mdiParentForm, EventHandler showSystemHandler, EventHandler showPageHandler)
        {
            instrumentId = instId;
            parentForm = mdiParentForm;
            showSystem = showSystemHandler;
            iRemoteCM = (IRemoteCM)Globals.s_IRemote.GetRemoteInterface(instId);
            new CMGlobals(iRemoteCM);
        }

        /// <summary>
        /// Choosing the module's node (named by its id) shows its page.
        /// </summary>
        public void RegisterCallbacks(ConsoleTreeView navigatorTree)
        {
            navigatorTree.SetCallback(instrumentId, new ConsoleTreeView.TreeViewDelegate(ShowTopForm));
        }

        public TreeNode GetSubSystemNavigatorNode(string configuration)
        {
            TreeNode node = new TreeNode(TopFormNodeName);
            node.Name = instrumentId;
            return node;
        }

        /// <summary>
        /// Creates the page once, in the main window; its Home button shows the system.
        /// </summary>
        public void LoadForms()
        {
            if (topForm == null)
            {
                topForm = new ColumnManagerTopForm(iRemoteCM);
                topForm.MdiParent = parentForm;
                topForm.Dock = DockStyle.Fill;
                topForm.toolbar.ToolButtonClick += showSystem;
            }
        }

        public string TopFormNodeName
        {
            get
            {
                return useLongName ?
                    string.Format("{0} ({1})", Resources.GetString("ColumnManagerName"), iRemoteCM.SerialNumber) :
                    Resources.GetString("ColumnManagerName");
            }
        }

        public bool UseLongName
        {
            set { useLongName = value; }
        }

        public void ShowForm(string formName)
        {
            if (formName == TopFormNodeName)
                ShowTopForm();
        }

        public string[] AdditionalForms
        {
            get { return null; }
        }

        public void SetSystemToolBar(ConsoleToolBar toolBar)
        {
        }

        public void SetSystemMenu(MenuControl systemMenu)
        {
        }

        /// <summary>
        /// Sets the picture's LEDs from the module's status as the page sets its LEDs: power on
        /// while the module is online, status as the status's LedState; both off without a
        /// status. A picture with aux units shows the same on each unit's pair.
        /// </summary>
        public void UpdateSystemGui()
        {
            string status = InstrumentGlobals<IRemoteCM>.StatusXml(instrumentId);
            LED.Mode power = LED.Mode.Off;
            LED.Mode run = LED.Mode.Off;
            if (!string.IsNullOrEmpty(status))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(status);
                power = iRemoteCM.IsOnLine ? LED.Mode.On : LED.Mode.Off;
                run = statusLEDResource.StringToMode(doc.DocumentElement["LedState"].InnerText);
            }
            for (int led = 0; led < 6; led += 2)
            {
                Image.SetLed(led, power);
                Image.SetLed(led + 1, run);
            }
        }

        public bool XmlToText(string xmlIn, out string textOut)
        {
            textOut = "";
            return false;
        }

        /// <summary>
        /// The module's control panel, connected to the console's remote system with the
        /// console's arguments.
        /// </summary>
        public UserControl ControlPanel
        {
            get
            {
                if (controlPanel == null)
                {
                    controlPanel = new CMControlPanel(instrumentId);
                    controlPanel.ConnectToServer(Connection.ConsoleArguments(Environment.GetCommandLineArgs()));
                }
                return controlPanel;
            }
        }

        public UserControl StatusControl
        {
            get
            {
                if (statusControl == null)
                    statusControl = new CMStatusControl(iRemoteCM, useLongName);
                return statusControl;
            }
        }

        public ICounterControl[] CounterControls
        {
            get
            {
                if (counterControls == null)
                {
                    ValveCyclesCounterControl valveCycles = new ValveCyclesCounterControl();
                    valveCycles.RemoteCM = iRemoteCM;
                    counterControls = new ICounterControl[] { valveCycles };
                }
                return counterControls;
            }
        }

        public IInstrumentBase Instrument
        {
            get { return iRemoteCM; }
        }

        /// <summary>
        /// The module's picture: with its top and bottom aux units where both are present.
        /// </summary>
        public InstrumentImage Image
        {
            get
            {
                if (instrumentImage == null)
                {
                    string moduleName = string.Format("{0}_{1}", iRemoteCM.Name, TopFormNodeName);
                    if (iRemoteCM.HasTopAux && iRemoteCM.HasBottomAux)
                        instrumentImage = new CmBottomAuxInstrumentImage(moduleName);
                    else
                        instrumentImage = new CmInstrumentImage(moduleName);
                }
                return instrumentImage;
            }
        }

        public string InstrumentId
        {
            get { return instrumentId; }
        }

        #endregion

        #region ICMFormManagerCompatibility

        /// <summary>
        /// The server's version is that of the assembly of the remote object's class.
        /// </summary>
        public string ServerVersion
        {
            get { return iRemoteCM.GetType().Assembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// The console's version is that of its framework assembly.
        /// </summary>
        public string ClientVersion
        {
            get { return typeof(Globals).Assembly.GetName().Version.ToString(); }
        }

        public bool IsServer140
        {
            get { return IsServer(1040, false); }
        }

        public bool IsServer145(bool orLater)
        {
            return IsServer(1045, orLater);
        }

        public bool IsServer150(bool orLater)
        {
            return IsServer(1050, orLater);
        }

        public bool IsServer160(bool orLater)
        {
            return IsServer(1060, orLater);
        }

        /// <summary>
        /// True when the server's version (major and minor, as Globals.VersionStringToInt gives
        /// them) is this one, or with orLater this one or a later one.
        /// </summary>
        private bool IsServer(int version, bool orLater)
        {
            int server = Globals.VersionStringToInt(ServerVersion, 2);
            return orLater ? server >= version : server == version;
        }

        public int NumColumns { get { return iRemoteCM.NumColumns; } }
        public int NumTempZones { get { return iRemoteCM.NumTempZones; } }
        public bool IsOriginalCM { get { return iRemoteCM.IsOriginalCM; } }
        public bool IsAdvancedModeEnabled { get { return iRemoteCM.IsAdvancedModeEnabled; } }
        public int MainModuleNumColumns { get { return iRemoteCM.MainModuleNumColumns; } }
        public bool HasTopAux { get { return iRemoteCM.HasTopAux; } }
        public bool HasBottomAux { get { return iRemoteCM.HasBottomAux; } }
        public bool TopAuxEnabled { get { return iRemoteCM.TopAuxEnabled; } }
        public bool BottomAuxEnabled { get { return iRemoteCM.BottomAuxEnabled; } }
        public int[] ColumnsMap { get { return iRemoteCM.ColumnsMap; } }
        public int[] LogicalToPhysicalMap { get { return iRemoteCM.LogicalToPhysicalMap; } }
        public bool IsLinkedColumnsSupported { get { return iRemoteCM.IsLinkedColumnsSupported; } }
        public bool IsBypassSupported { get { return iRemoteCM.IsBypassSupported; } }
        public bool IsWasteSupported { get { return iRemoteCM.IsWasteSupported; } }
        public bool IsNoneSupported { get { return iRemoteCM.IsNoneSupported; } }
        public ServerLibEnum.ColumnManagerTypes ColumnManagerType { get { return iRemoteCM.ColumnManagerType; } }
        public bool HasPreheater { get { return iRemoteCM.HasPreheater; } }
        public int NumEcords { get { return iRemoteCM.NumEcords; } }
        public bool IsAdvancedModeSupported { get { return iRemoteCM.IsAdvancedModeSupported; } }
        public float MinColumnManagerTemp { get { return iRemoteCM.MinColumnManagerTemp; } }
        public float MaxColumnManagerTemp { get { return iRemoteCM.MaxColumnManagerTemp; } }
        public bool IsPrimary { get { return iRemoteCM.IsPrimary; } }

        public bool RedrawModule
        {
            get { return iRemoteCM.RedrawModule; }
            set { iRemoteCM.RedrawModule = value; }
        }

        public bool CheckValveVisibility
        {
            get { return iRemoteCM.CheckValveVisibility; }
            set { iRemoteCM.CheckValveVisibility = value; }
        }

        public bool IsBypassEnabled
        {
            get { return iRemoteCM.IsBypassEnabled; }
            set { iRemoteCM.IsBypassEnabled = value; }
        }

        public bool IsWasteEnabled
        {
            get { return iRemoteCM.IsWasteEnabled; }
            set { iRemoteCM.IsWasteEnabled = value; }
        }

        public bool IsLinkedModeEnabled
        {
            get { return iRemoteCM.IsLinkedModeEnabled; }
            set { iRemoteCM.IsLinkedModeEnabled = value; }
        }

        public int GetMapValue(int index) { return iRemoteCM.GetMapValue(index); }
        public void SetAdvancedMode(bool isAdvanced) { iRemoteCM.SetAdvancedMode(isAdvanced); }
        public void SetMethodTempToAllColumns(bool enable) { iRemoteCM.SetMethodTempToAllColumns(enable); }
        public void SetTempZone(int zone, float temp) { iRemoteCM.SetTempZone(zone, temp); }
        public void SetTempInactiveZone(int zone, float temp) { iRemoteCM.SetTempInactiveZone(zone, temp); }
        public void SetCM_ANumColumns(int numColumns) { iRemoteCM.SetCM_ANumColumns(numColumns); }
        public void SetUpperModuleEnabled(bool enabled) { iRemoteCM.SetUpperModuleEnabled(enabled); }
        public void SetLowerModuleEnabled(bool enabled) { iRemoteCM.SetLowerModuleEnabled(enabled); }
        public void SetPreheaterConfig(int config, int index) { iRemoteCM.SetPreheaterConfig(config, index); }
        public void SetColumnsMap(int[] columnsMap) { iRemoteCM.SetColumnsMap(columnsMap); }

        public void SetValveType(ServerLibEnum.ValveID valve, ServerLibEnum.ValveType type)
        {
            iRemoteCM.SetValveType2(valve, type);
        }

        public void SetValveType(ServerLibEnum.ValveEnum valve, int numPositions, int numPorts)
        {
            iRemoteCM.SetValveType3(valve, numPositions, numPorts);
        }

        /// <summary>
        /// With true, reads the module's configuration again, which brings the remote object's
        /// layout and modes up to date.
        /// </summary>
        public void RereadConfigParameters(bool value)
        {
            if (value)
            {
                string configuration = iRemoteCM.ColumnManagerConfig;
            }
        }

        #endregion

        /// <summary>
        /// The maintenance summary: the module's diagnostic text as properties; null when the
        /// module gives none.
        /// </summary>
        public string DetailXml
        {
            get
            {
                string text;
                if (!iRemoteCM.GetDiagnosticData(out text) || string.IsNullOrEmpty(text))
                    return null;
                CoreCMDiagnosticData data = new CoreCMDiagnosticData(iRemoteCM.Name);
                return data.Parse(text) ? data.GetXml() : null;
            }
        }

        /// <summary>
        /// The module's own choice of the status channels its plot shows.
        /// </summary>
        public bool ShowConsolePlot(string channelID)
        {
            IConsolePlots plots = iRemoteCM as IConsolePlots;
            return plots == null || plots.ShowConsolePlot(channelID);
        }

        private void ShowTopForm()
        {
            Cursor.Current = Cursors.WaitCursor;
            LoadForms();
            Cursor.Current = Cursors.Default;
            IParentForm iParentForm = (IParentForm)parentForm;
            iParentForm.FreezePainting = true;
            topForm.Show();
            topForm.BringToFront();
            iParentForm.FreezePainting = false;
            iParentForm.SetFormCaption(TopFormNodeName);
        }
    }
}
