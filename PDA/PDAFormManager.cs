using System;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The pages of one PDA detector: its navigator node, whose page offers the calibration
    /// constants and the erbium and mercury wavelength calibrations; and, for the PDA library
    /// (PDAGlobals.Compat), the detector's commands over its remote object.
    /// </summary>
    public class PDAFormManager : IFormManager, IPDAFormManagerCompatibility
    {
        private IRemotePDA iRemotePDA;
        private PDACalibrationForm calibrationForm;
        private Form parentForm;
        private IParentForm iParentForm;
        private string instrumentId;
        private string serialNumber = string.Empty;
        private bool useLongName;
        /// <summary>
        /// Guards the one-time creation of the calibration page.
        /// </summary>
        private object syncObject = new object();

        #region IFormManager

        /// <summary>
        /// Takes the detector's id (its remote object's name) and the main window; loads the
        /// assembly's string table. The page has no tool bar, so it needs no handlers.
        /// </summary>
        public void Initialize(string instId, Form mdiParentForm, EventHandler showSystemHandler, EventHandler showPageHandler)
        {
            // Must come before any Resources.GetString, including the node names.
            Resources.Initialize(GetType().Assembly);
            instrumentId = instId;
            parentForm = mdiParentForm;
            // The id must name an IRemotePDA object; a remote object of another type makes this
            // cast throw.
            iRemotePDA = (IRemotePDA)Globals.s_IRemote.GetRemoteInterface(instId);
            // The serial number is the text after the first '#'. With no '#', IndexOf gives -1 and
            // the whole id is used: "A#B12" gives "B12", "AB12" gives "AB12".
            serialNumber = instId.Substring(instId.IndexOf('#') + 1);
        }

        public void RegisterCallbacks(ConsoleTreeView navigatorTree)
        {
            // Keyed by the id, which is the Name that GetSubSystemNavigatorNode gives the node.
            navigatorTree.SetCallback(instrumentId, new ConsoleTreeView.TreeViewDelegate(ShowCalibrationForm));
        }

        /// <summary>
        /// The detector's node (Name: its id).
        /// </summary>
        public TreeNode GetSubSystemNavigatorNode(string configuration)
        {
            // The text follows UseLongName at the time of this call; setting it later does not
            // rename the node.
            TreeNode pdaNode = new TreeNode(TopFormNodeName);
            pdaNode.Name = instrumentId;
            return pdaNode;
        }

        /// <summary>
        /// Creates the calibration page in the main window, once.
        /// </summary>
        public void LoadForms()
        {
            // ShowCalibrationForm uses iParentForm, so LoadForms must run first, which it does.
            // The main window must implement IParentForm or this cast throws.
            iParentForm = (IParentForm)parentForm;
            // Two callers still create only one page.
            lock (syncObject)
            {
                if (calibrationForm == null)
                {
                    calibrationForm = new PDACalibrationForm(iRemotePDA);
                    calibrationForm.MdiParent = parentForm;
                    calibrationForm.Dock = DockStyle.Fill;
                }
            }
        }

        public string TopFormNodeName
        {
            get
            {
                // The long name's format gets the serial number as {0}.
                return useLongName ? string.Format(Resources.GetString("Navigator_PDALongName"), serialNumber) : Resources.GetString("PDAName");
            }
        }

        public bool UseLongName
        {
            set { useLongName = value; }
        }

        public void ShowForm(string formName)
        {
            // Matched against the node text, which depends on UseLongName at the time of the call.
            if (formName == TopFormNodeName)
                ShowCalibrationForm();
        }

        public string[] AdditionalForms
        {
            // Null rather than an empty array.
            get { return null; }
        }

        public void SetSystemToolBar(ConsoleToolBar toolBar)
        {
        }

        public void SetSystemMenu(MenuControl systemMenu)
        {
        }

        public void UpdateSystemGui()
        {
        }

        public bool XmlToText(string xmlIn, out string textOut)
        {
            // No conversion is offered: false, with empty text.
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
            // An empty array rather than null.
            get { return new ICounterControl[0]; }
        }

        public IInstrumentBase Instrument
        {
            get { return iRemotePDA; }
        }

        /// <summary>
        /// The detector has no picture of its own.
        /// </summary>
        public InstrumentImage Image
        {
            get { return null; }
        }

        public string InstrumentId
        {
            get { return instrumentId; }
        }

        #endregion

        #region IPDAFormManagerCompatibility: what the PDA library calls, over the remote object

        public ServerLibEnum.PDADetType DetectorType
        {
            get { return iRemotePDA.DetectorType; }
        }

        public bool SetShutterPosition(ServerLibEnum.PDAShutterPosition pos)
        {
            return iRemotePDA.SetShutterPosition(pos);
        }

        public bool ReadEnergy(out float[] energy, float exposureTime, ServerLibEnum.PDAShutterPosition pos)
        {
            return iRemotePDA.ReadEnergy(out energy, exposureTime, pos);
        }

        public bool GetCalibrationConstants(out float lambda1, out float lambda512, out ServerLibEnum.PDACalType calType)
        {
            return iRemotePDA.GetCalibrationConstants(out lambda1, out lambda512, out calType);
        }

        public bool SetCalibrationConstants(float lambda1, float lambda512, ServerLibEnum.PDACalType calType)
        {
            return iRemotePDA.SetCalibrationConstants(lambda1, lambda512, calType);
        }

        /// <summary>
        /// The detector's product name; the remote object has no setter.
        /// </summary>
        public string ProductName
        {
            get { return iRemotePDA.ProductName; }
            // The product name cannot be set through this manager.
            set { throw new NotSupportedException(); }
        }

        public string PDAName
        {
            get { return iRemotePDA.Name; }
        }

        public string PDAConfig
        {
            get { return iRemotePDA.ConfigurationXml; }
        }

        public string PDAStatusXml
        {
            get { return iRemotePDA.StatusXml; }
        }

        #endregion

        #region IPDAFormManagerCompatibility: what the remote object does not offer

        /// <summary>
        /// Every member in this region throws NotSupportedException. The PDA library must not call
        /// them on this manager.
        /// </summary>
        public bool IsServer140 { get { throw new NotSupportedException(); } }
        public bool IsServer150(bool orLater) { throw new NotSupportedException(); }
        public bool IsServer160(bool orLater) { throw new NotSupportedException(); }
        public string ClientVersion { get { throw new NotSupportedException(); } }
        public string ServerVersion { get { throw new NotSupportedException(); } }
        public void AbortPDA() { throw new NotSupportedException(); }
        public void ResetPDA() { throw new NotSupportedException(); }
        public bool CalibratePDALeakDetector() { throw new NotSupportedException(); }
        public void EnablePDALeakDetector(bool enable) { throw new NotSupportedException(); }
        public bool GetPDALeakDetectorCalibResults(out string resultsXml) { throw new NotSupportedException(); }
        public bool ShutterIdleEnabled { get { throw new NotSupportedException(); } }
        public bool SupportsReducedIO { get { throw new NotSupportedException(); } }
        public bool SupportsTempControl { get { throw new NotSupportedException(); } }
        public bool SupportsLampMemDevice { get { throw new NotSupportedException(); } }
        public bool SupportsFlowCellMemDevice { get { throw new NotSupportedException(); } }
        public bool SupportCoolerHardware { get { throw new NotSupportedException(); } }
        public ServerLibEnum.PDAShutterPosition ShutterPosition { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public string ShutterPositionStatusText { get { throw new NotSupportedException(); } }
        public void SetTemperatureControllerSetting(int a) { throw new NotSupportedException(); }
        public bool GetTemperatureControllerSetting(out int b) { throw new NotSupportedException(); }
        public void SetLampMemDevRequired(bool a) { throw new NotSupportedException(); }
        public bool GetLampMemDevRequired(out bool a) { throw new NotSupportedException(); }
        public void SetFlowCellMemDevRequired(bool c) { throw new NotSupportedException(); }
        public bool GetFlowCellMemDevRequired(out bool a) { throw new NotSupportedException(); }
        public void SetFlowCellData(int a, string b, string c, string d, float e, float f) { throw new NotSupportedException(); }
        public void SetSwitchState(int sw, bool bOn) { throw new NotSupportedException(); }
        public void ResetAllDiagnostics() { throw new NotSupportedException(); }

        #endregion

        private void ShowCalibrationForm()
        {
            LoadForms();
            // Painting is frozen while the page is shown and raised, so the main window redraws
            // only once.
            iParentForm.FreezePainting = true;
            calibrationForm.Show();
            calibrationForm.BringToFront();
            calibrationForm.Activate();
            iParentForm.FreezePainting = false;
            // The caption is set after painting resumes, to the node's current text.
            iParentForm.SetFormCaption(TopFormNodeName);
        }
    }
}
