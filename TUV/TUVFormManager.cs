using System;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// The pages of one TUV detector: its navigator node, the detector page (TUVDetectorTopForm)
	/// created once in the main window, its control panel (A10UVControlPanel) and status control
	/// (TUVStatusControl); and, for the detector's forms, what its server supports
	/// (ITUVFormManagerCompatibility), from the detector's remote object.
	/// </summary>
	public class TUVFormManager : IFormManager, ITUVFormManagerCompatibility
	{
		private IRemoteTUV iRemoteTUV;
		private TUVDetectorTopForm tuvTopForm;
		private A10UVControlPanel controlPanel;
		private TUVStatusControl statusControl;
		private Form parentForm;
		private IParentForm iParentForm;
		private EventHandler showSystem;
		private string instrumentId;
		private string serialNumber = string.Empty;
		private bool useLongName;
		private object syncObject = new object();

		#region IFormManager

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
			iRemoteTUV = (IRemoteTUV)Globals.s_IRemote.GetRemoteInterface(instId);
			serialNumber = instId.Substring(instId.IndexOf('#') + 1);
		}

		public void RegisterCallbacks(ConsoleTreeView navigatorTree)
		{
			navigatorTree.SetCallback(instrumentId, new ConsoleTreeView.TreeViewDelegate(ShowTopForm));
		}

		/// <summary>
		/// The detector's node (Name: its id).
		/// </summary>
		public TreeNode GetSubSystemNavigatorNode(string configuration)
		{
			TreeNode tuvNode = new TreeNode(TopFormNodeName);
			tuvNode.Name = instrumentId;
			return tuvNode;
		}

		/// <summary>
		/// Creates the detector page in the main window, once.
		/// </summary>
		public void LoadForms()
		{
			iParentForm = (IParentForm)parentForm;
			lock (syncObject)
			{
				if (tuvTopForm == null)
				{
					tuvTopForm = new TUVDetectorTopForm(iRemoteTUV);
					tuvTopForm.MdiParent = parentForm;
					tuvTopForm.Dock = DockStyle.Fill;
					tuvTopForm.toolbar.ToolButtonClick += showSystem;
				}
			}
		}

		public string TopFormNodeName
		{
			get
			{
				return useLongName ? string.Format(Resources.GetString("Navigator_TUVLongName"), serialNumber) : Resources.GetString("TUVName");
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

		public void UpdateSystemGui()
		{
		}

		public bool XmlToText(string xmlIn, out string textOut)
		{
			textOut = "";
			return false;
		}

		/// <summary>
		/// The detector's control panel, created once and connected to the system as any host
		/// connects it.
		/// </summary>
		public UserControl ControlPanel
		{
			get
			{
				if (controlPanel == null)
				{
					controlPanel = new A10UVControlPanel(instrumentId);
					controlPanel.ConnectToServer(null);
				}
				return controlPanel;
			}
		}

		/// <summary>
		/// The detector's status control, created once.
		/// </summary>
		public UserControl StatusControl
		{
			get
			{
				if (statusControl == null)
					statusControl = new TUVStatusControl(iRemoteTUV);
				return statusControl;
			}
		}

		public ICounterControl[] CounterControls
		{
			get { return new ICounterControl[0]; }
		}

		public IInstrumentBase Instrument
		{
			get { return iRemoteTUV; }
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

		#region ITUVFormManagerCompatibility

		/// <summary>
		/// True when the server is version 1.40.
		/// </summary>
		public bool IsServer140
		{
			get { return ServerVersionNumber == 1040; }
		}

		/// <summary>
		/// True when the server is version 1.50 (or later, with orLater).
		/// </summary>
		public bool IsServer150(bool orLater)
		{
			return orLater ? ServerVersionNumber >= 1050 : ServerVersionNumber == 1050;
		}

		/// <summary>
		/// True when the server is version 1.60 (or later, with orLater).
		/// </summary>
		public bool IsServer160(bool orLater)
		{
			return orLater ? ServerVersionNumber >= 1060 : ServerVersionNumber == 1060;
		}

		/// <summary>
		/// The version of this console assembly.
		/// </summary>
		public string ClientVersion
		{
			get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
		}

		/// <summary>
		/// The version of the detector's server (its remote object's assembly).
		/// </summary>
		public string ServerVersion
		{
			get { return iRemoteTUV.GetType().Assembly.GetName().Version.ToString(); }
		}

		/// <summary>
		/// The server drives the full rear panel.
		/// </summary>
		public bool SupportsReducedIO
		{
			get { return false; }
		}

		/// <summary>
		/// The server has no temperature controller.
		/// </summary>
		public bool SupportsTempControl
		{
			get { return false; }
		}

		/// <summary>
		/// The server reads no lamp memory device.
		/// </summary>
		public bool SupportsLampMemDevice
		{
			get { return false; }
		}

		/// <summary>
		/// The server reads and writes the flow cell's memory device.
		/// </summary>
		public bool SupportsFlowCellMemDevice
		{
			get { return true; }
		}

		/// <summary>
		/// The server drives no cooler.
		/// </summary>
		public bool SupportCoolerHardware
		{
			get { return false; }
		}

		/// <summary>
		/// The server has no temperature controller.
		/// </summary>
		public void SetTemperatureControllerSetting(int a)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// False: the server has no temperature controller.
		/// </summary>
		public bool GetTemperatureControllerSetting(out int b)
		{
			b = 0;
			return false;
		}

		/// <summary>
		/// The server reads no lamp memory device.
		/// </summary>
		public void SetLampMemDevRequired(bool a)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// False: the server reads no lamp memory device.
		/// </summary>
		public bool GetLampMemDevRequired(out bool a)
		{
			a = false;
			return false;
		}

		public void SetFlowCellMemDevRequired(bool c)
		{
			iRemoteTUV.SetFlowCellMemDevRequired(c);
		}

		/// <summary>
		/// True, with whether the detector refuses a flow cell without a memory device.
		/// </summary>
		public bool GetFlowCellMemDevRequired(out bool a)
		{
			a = iRemoteTUV.FlowCellMemDevRequired;
			return true;
		}

		/// <summary>
		/// False: the server keeps no clock.
		/// </summary>
		public bool SetClockTime(UInt32 time)
		{
			return false;
		}

		public void SetFlowCellData(int a, string b, string c, string d, float e, float f)
		{
			iRemoteTUV.SetFlowCellData((ServerLibEnum.TUVFlowCellType)a, b, c, d, e, f);
		}

		/// <summary>
		/// The filter position of the detector's status; the server sets none.
		/// </summary>
		public ServerLibEnum.TUVFilterPosition FilterPosition
		{
			get
			{
				XmlDocument status = new XmlDocument();
				status.LoadXml(iRemoteTUV.TuvStatusXml);
				return status.DocumentElement["FilterPosition"].InnerText == Resources.GetICSEnumeration("tFilterPosition", "FilterPositionShutter_3") ?
					ServerLibEnum.TUVFilterPosition.Shutter : ServerLibEnum.TUVFilterPosition.Open;
			}
			set { SetFilterPosition(value); }
		}

		public void SetWavelength(ServerLibEnum.TUVChannel ch, float wavelength)
		{
			iRemoteTUV.SetWavelength(ch, wavelength);
		}

		public void SetMode(ServerLibEnum.TUVWavelengthMode mode)
		{
			iRemoteTUV.SetMode(mode);
		}

		public void CancelAutoZero(ServerLibEnum.TUVChannel ch)
		{
			iRemoteTUV.CancelAutoZero(ch);
		}

		public void SetSwitchState(ServerLibEnum.TUVSwitches sw, bool bOn)
		{
			iRemoteTUV.SetSwitchState(sw, bOn);
		}

		/// <summary>
		/// The server moves the filter itself (shutter idle mode); it sets no position.
		/// </summary>
		public void SetFilterPosition(ServerLibEnum.TUVFilterPosition pos)
		{
			throw new NotSupportedException();
		}

		#endregion

		private int ServerVersionNumber
		{
			get { return Globals.VersionStringToInt(ServerVersion, 2); }
		}

		private void ShowTopForm()
		{
			LoadForms();
			iParentForm.FreezePainting = true;
			tuvTopForm.Show();
			tuvTopForm.BringToFront();
			tuvTopForm.Activate();
			iParentForm.FreezePainting = false;
			iParentForm.SetFormCaption(TopFormNodeName);
		}
	}
}
