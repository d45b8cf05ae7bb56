using System;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The pages of a sample manager in the console: its page and interactive display under one
    /// navigator node, its control panel and picture, its startup manager, and what its pages ask
    /// of the module through SMGlobals.Compat. A derived class creates the forms of its model.
    /// </summary>
    public class CoreSMFormManager : IFormManager, ISMFormManagerCompatibility
    {
        /// <summary>
        /// The module's startup manager, created by InitializeCompatibility.
        /// </summary>
        protected internal CoreSMFormManagerCompatibility compat = null;

        protected Form parentForm = null;
        protected IParentForm iParentForm = null;
        protected object syncObject = new object();
        protected Form sampleManagerTopForm = null;
        protected Form smSchematicForm = null;
        protected Form smSchematicForm2 = null;
        protected IRemoteSM iRemoteSM = null;
        protected EventHandler showSystem = null;
        protected EventHandler showPage = null;
        protected bool useLongName = false;
        protected string serialNumber = "";
        protected InstrumentImage instrumentImage = null;
        protected string instrumentId = null;
        private ConsoleStatusLED statusLEDResource = new ConsoleStatusLED();

        /// <summary>
        /// The arguments the console was started with, handed to the control panel's connection.
        /// </summary>
        public string ConsoleArguments
        {
            get { return Connection.ConsoleArguments(Environment.GetCommandLineArgs()); }
        }

        /// <summary>
        /// Takes the module's remote object from the published system and creates its startup
        /// manager.
        /// </summary>
        public void Initialize(string instId, Form mdiParentForm, EventHandler showSystemHandler, EventHandler showPageHandler)
        {
            instrumentId = instId;
            parentForm = mdiParentForm;
            showSystem = showSystemHandler;
            showPage = showPageHandler;
            iRemoteSM = (IRemoteSM)Globals.s_IRemote.GetRemoteInterface(instId);
            serialNumber = iRemoteSM.SerialNumber;
            InitializeCompatibility(instId);
        }

        /// <summary>
        /// Creates the module's startup manager; a derived class creates the one of its model.
        /// </summary>
        public virtual void InitializeCompatibility(string instId)
        {
        }

        /// <summary>
        /// Creates the module's forms in the main window.
        /// </summary>
        public virtual void LoadForms()
        {
        }

        /// <summary>
        /// The module's node (named by its id) with the interactive display under it.
        /// </summary>
        public TreeNode GetSubSystemNavigatorNode(string configuration)
        {
            TreeNode node = new TreeNode(TopFormNodeName);
            node.Name = instrumentId;
            TreeNode schematic = new TreeNode(Resources.GetString("SM_InteractiveDisplay"));
            schematic.Name = Resources.GetString("SM_InteractiveDisplay");
            node.Nodes.Add(schematic);
            return node;
        }

        /// <summary>
        /// Choosing the module's node shows its page; its child shows the interactive display.
        /// </summary>
        public void RegisterCallbacks(ConsoleTreeView navigatorTree)
        {
            navigatorTree.SetCallback(instrumentId, delegate { ShowForm(TopFormNodeName); });
            navigatorTree.SetCallback(instrumentId + "|" + Resources.GetString("SM_InteractiveDisplay"),
                delegate { ShowForm(Resources.GetString("SM_InteractiveDisplay")); });
        }

        /// <summary>
        /// Shows the interactive display for its name, else the module's page.
        /// </summary>
        public void ShowForm(string formName)
        {
            Form form = formName == Resources.GetString("SM_InteractiveDisplay") ? smSchematicForm : sampleManagerTopForm;
            if (form == null)
                return;
            form.Show();
            form.BringToFront();
            form.Activate();
            if (iParentForm != null)
                iParentForm.SetFormCaption(formName);
        }

        /// <summary>
        /// The name of the module's node.
        /// </summary>
        public virtual string TopFormNodeName
        {
            get { return instrumentId; }
        }

        /// <summary>
        /// True names the module with its serial number.
        /// </summary>
        public bool UseLongName
        {
            set { useLongName = value; }
        }

        /// <summary>
        /// The module's further forms; none.
        /// </summary>
        public virtual string[] AdditionalForms
        {
            get { return new string[0]; }
        }

        /// <summary>
        /// The system page's tool bar has no sample manager buttons.
        /// </summary>
        public void SetSystemToolBar(ConsoleToolBar toolBar)
        {
        }

        /// <summary>
        /// The system page's menu has no sample manager commands.
        /// </summary>
        public void SetSystemMenu(MenuControl systemMenu)
        {
        }

        /// <summary>
        /// Sets the picture's power and status LEDs, where there is a picture, from the module's
        /// status as its page sets its lights: power on while online, status as the status's
        /// LedState (off without one); both disabled without a status.
        /// </summary>
        public void UpdateSystemGui()
        {
            InstrumentImage image = Image;
            if (image == null)
                return;
            string status = iRemoteSM.AutosamplerStatusXml;
            if (status == null)
            {
                image.SetLed(0, LED.Mode.Disabled);
                image.SetLed(1, LED.Mode.Disabled);
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(status);
            XmlElement ledState = doc.DocumentElement["LedState"];
            image.SetLed(0, iRemoteSM.IsOnLine ? LED.Mode.On : LED.Mode.Off);
            image.SetLed(1, ledState == null ? LED.Mode.Off : statusLEDResource.StringToMode(ledState.InnerText));
        }

        /// <summary>
        /// The sample manager has no settings documents to write out as text.
        /// </summary>
        public bool XmlToText(string xmlIn, out string textOut)
        {
            textOut = xmlIn;
            return false;
        }

        /// <summary>
        /// The module's control panel; none here.
        /// </summary>
        public virtual UserControl ControlPanel
        {
            get { return null; }
        }

        /// <summary>
        /// The sample manager has no status tile.
        /// </summary>
        public UserControl StatusControl
        {
            get { return null; }
        }

        /// <summary>
        /// The sample manager has no maintenance counters on the system page.
        /// </summary>
        public ICounterControl[] CounterControls
        {
            get { return new ICounterControl[0]; }
        }

        /// <summary>
        /// The module's remote object.
        /// </summary>
        public IInstrumentBase Instrument
        {
            get { return iRemoteSM; }
        }

        /// <summary>
        /// The module's picture; none here.
        /// </summary>
        public virtual InstrumentImage Image
        {
            get { return instrumentImage; }
        }

        /// <summary>
        /// The module's id.
        /// </summary>
        public string InstrumentId
        {
            get { return instrumentId; }
        }

        /// <summary>
        /// Logs the result of a maintenance function; the core sample manager has none to log.
        /// </summary>
        public virtual bool LogResult(bool isAMT, string functionName, string instrumentName, string context)
        {
            return true;
        }

        /// <summary>
        /// True when the module's software is version 1.40.
        /// </summary>
        public bool IsServer140
        {
            get { return ServerVersion == 1040; }
        }

        public bool IsServer145(bool orLater)
        {
            return orLater ? ServerVersion >= 1045 : ServerVersion == 1045;
        }

        public bool IsServer150(bool orLater)
        {
            return orLater ? ServerVersion >= 1050 : ServerVersion == 1050;
        }

        public bool IsServer160(bool orLater)
        {
            return orLater ? ServerVersion >= 1060 : ServerVersion == 1060;
        }

        private int ServerVersion
        {
            get { return Globals.VersionStringToInt(iRemoteSM.SoftwareVersion, 2); }
        }

        public bool HasSampleHeaterCooler
        {
            get { return iRemoteSM.HasSampleHeaterCooler; }
        }

        public void SetSampSyrSize(SampleSyringeSizes size)
        {
            iRemoteSM.SetSampSyrSize(size);
        }

        public void SetSampleSyringeValvePosition(ServerLibEnum.SampleSyringeValvePosition position)
        {
            iRemoteSM.SetSampleSyringeValvePosition(position);
        }

        public void SetInjectValvePosition(ServerLibEnum.InjectValvePosition position)
        {
            iRemoteSM.SetInjectValvePosition(position);
        }
    }
}
