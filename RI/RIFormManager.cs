using System;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The pages of one RI detector: its navigator node with the interactive display below it,
    /// the RI page (RIDetectorTopForm) and the schematic, created once in the main window, its
    /// picture and its startup settings.
    /// </summary>
    public class RIFormManager : IFormManager
    {
        private IRemoteRI iRemoteRI;
        private RIDetectorTopForm riTopForm;
        private RISchematicForm riSchematicForm;
        private RIStartupSettings riStartupSettings;
        private InstrumentImage instrumentImage;
        private ConsoleStatusLED statusLEDResource = new ConsoleStatusLED();
        private Form parentForm;
        private IParentForm iParentForm;
        private EventHandler showSystem;
        private string instrumentId;
        private string serialNumber = string.Empty;
        private bool useLongName;
        private object syncObject = new object();

        /// <summary>
        /// Takes the detector's id (its remote object's name), the main window and the handler
        /// that shows the system view; loads the assembly's string table.
        /// </summary>
        public void Initialize(string instId, Form mdiParentForm, EventHandler showSystemHandler, EventHandler showPageHandler)
        {
            Resources.Initialize(GetType().Assembly);
            instrumentId = instId;
            parentForm = mdiParentForm;
            showSystem = showSystemHandler;
            iRemoteRI = (IRemoteRI)Globals.s_IRemote.GetRemoteInterface(instId);
            serialNumber = instId.Substring(instId.IndexOf('#') + 1);
        }

        public void RegisterCallbacks(ConsoleTreeView navigatorTree)
        {
            navigatorTree.SetCallback(instrumentId, new ConsoleTreeView.TreeViewDelegate(ShowTopForm));
            navigatorTree.SetCallback(instrumentId + "|" + SchematicNodeName, new ConsoleTreeView.TreeViewDelegate(ShowSchematicForm));
        }

        /// <summary>
        /// The detector's node (Name: its id) with the interactive display below it.
        /// </summary>
        public TreeNode GetSubSystemNavigatorNode(string configuration)
        {
            TreeNode schematicNode = new TreeNode(SchematicNodeName);
            schematicNode.Name = SchematicNodeName;
            TreeNode riNode = new TreeNode(TopFormNodeName, new TreeNode[] { schematicNode });
            riNode.Name = instrumentId;
            return riNode;
        }

        /// <summary>
        /// Creates the RI page and the schematic in the main window, once.
        /// </summary>
        public void LoadForms()
        {
            iParentForm = (IParentForm)parentForm;
            lock (syncObject)
            {
                if (riTopForm == null)
                {
                    riTopForm = new RIDetectorTopForm(iRemoteRI);
                    riTopForm.MdiParent = parentForm;
                    riTopForm.Dock = DockStyle.Fill;
                    riTopForm.toolbar.ToolButtonClick += showSystem;
                }
                if (riSchematicForm == null)
                {
                    riSchematicForm = new RISchematicForm(iRemoteRI, riTopForm);
                    riSchematicForm.MdiParent = parentForm;
                    riSchematicForm.Dock = DockStyle.Fill;
                    riSchematicForm.toolbar.ToolButtonClick += showSystem;
                }
            }
        }

        public string TopFormNodeName
        {
            get
            {
                return useLongName ? string.Format(Resources.GetString("Navigator_RILongName"), serialNumber) : Resources.GetString("RIName");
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
            else if (formName == SchematicNodeName)
                ShowSchematicForm();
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
        /// Sets the picture's power and run LEDs from the detector's status as the RI page sets
        /// its LEDs: power on while the detector is online (else standby), run as the status's
        /// LedState; both standby without a status.
        /// </summary>
        public void UpdateSystemGui()
        {
            string status = iRemoteRI.RIStatusXml;
            if (status == null)
            {
                Image.SetLed(0, LED.Mode.Standby);
                Image.SetLed(1, LED.Mode.Standby);
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(status);
            Image.SetLed(0, iRemoteRI.IsOnLine ? LED.Mode.On : LED.Mode.Standby);
            Image.SetLed(1, statusLEDResource.StringToMode(doc.DocumentElement["LedState"].InnerText));
        }

        public bool XmlToText(string xmlIn, out string textOut)
        {
            textOut = "";
            return false;
        }

        public UserControl ControlPanel
        {
            get { return null; }
        }

        public UserControl StatusControl
        {
            get { return null; }
        }

        public ICounterControl[] CounterControls
        {
            get { return new ICounterControl[0]; }
        }

        public IInstrumentBase Instrument
        {
            get { return iRemoteRI; }
        }

        /// <summary>
        /// The detector's picture, created once.
        /// </summary>
        public InstrumentImage Image
        {
            get
            {
                if (instrumentImage == null)
                    instrumentImage = new RiInstrumentImage(iRemoteRI.Name);
                return instrumentImage;
            }
        }

        public string InstrumentId
        {
            get { return instrumentId; }
        }

        /// <summary>
        /// The startup settings document of the detector's configuration (lamp on at startup).
        /// </summary>
        public string Settings
        {
            get { return StartupSettings.ToString(); }
            set { StartupSettings.Set(value); }
        }

        /// <summary>
        /// Reads the startup settings of the detector's configuration from the registry.
        /// </summary>
        public void RestoreSettings()
        {
            StartupSettings.Restore();
        }

        /// <summary>
        /// Writes the startup settings of the detector's configuration to the registry.
        /// </summary>
        public void StoreSettings()
        {
            StartupSettings.Store();
        }

        /// <summary>
        /// Sets the startup settings to their defaults.
        /// </summary>
        public void DefaultSettings()
        {
            StartupSettings.SetDefaults();
        }

        private RIStartupSettings StartupSettings
        {
            get
            {
                if (riStartupSettings == null)
                    riStartupSettings = new RIStartupSettings(instrumentId);
                return riStartupSettings;
            }
        }

        private string SchematicNodeName
        {
            get { return Resources.GetString("Navigator_InteractiveDisplay"); }
        }

        private void ShowTopForm()
        {
            LoadForms();
            Show(riTopForm, TopFormNodeName);
        }

        private void ShowSchematicForm()
        {
            LoadForms();
            Show(riSchematicForm, SchematicNodeName);
        }

        private void Show(Form form, string caption)
        {
            iParentForm.FreezePainting = true;
            form.Show();
            form.BringToFront();
            form.Activate();
            iParentForm.FreezePainting = false;
            iParentForm.SetFormCaption(caption);
        }
    }
}
