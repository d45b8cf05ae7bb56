using System;
using System.Diagnostics;
using System.Xml;
using ICSClient;

using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	#region RemoteCoreTUV class
	/// <summary>
	/// Server logic of the TUV detector: commands the module through its driver (serverLib, set by
	/// the subclass) and keeps its latest status from the module's status channel.
	/// </summary>
	public class RemoteCoreTUV : MarshalByRefObject, IRemoteTUV, IInstrumentBase2, IInstrumentBase
	{
		protected IServerLib serverLib = null;
		protected INSTRUMENTIFCLib.IInstrument iTUVInstr = null;

		protected string roleRoot = "TUV";
		protected string roleID = "";
		protected string _roleName = "";
		protected int roleIndex = 0;
		protected int roleCount = 0;
		protected string tuvID = null;
		protected string tuvStatusXml = null;
		protected string tuvIcsStatus = null;
		private   bool   isExclusive = false;
		private   bool   isOnLine = false;
		private   bool   isTUVInitialized = false;
		private   bool   isIdle = false;
		private   bool   isInitializing = false;
		protected IdentityInfo identityInfo = Identity.Info();

		public RemoteCoreTUV()
		{
		}

		/// <summary>
		/// Identifies the module with this id and subscribes to its status; an empty id, or a
		/// second call, does nothing.
		/// </summary>
		protected void Initialize(object temp, string id)
		{
			Resources.Initialize(GetType().Assembly);
			tuvID = id;
			if ((tuvID == "") || isTUVInitialized)
				return;
			isTUVInitialized = true;
			iTUVInstr = serverLib.IInstr;
			try
			{
				iTUVInstr.Identify(tuvID, -1);
			}
			catch (System.Exception ex)
			{
				// The module stays offline: its status channel reports it not found.
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.Initialize");
			}
			ChannelBuffer channelBuffer = StatusCollator.TheCollator.AddInstrument(tuvID);
			channelBuffer.DetailedStatusArrived +=
				new ChannelBuffer.DetailedStatusEventHandler(tuvServer_OnStatusDetail);
		}

		public override object InitializeLifetimeService()
		{
			return null;                            // live forever
		}

		#region IInstrumentBase

		public string Name
		{
			get { return tuvID; }
		}

		public string InstrumentType
		{
			get
			{
				// The instrument type is the text before '#'.
				int start = tuvID.IndexOf('#');
				if (start > 0)
					return tuvID.Substring(0, start);
				return null;
			}
		}

		public string ProductName
		{
			get { return Resources.GetString("TUVName"); }
		}

		public string SerialNumber
		{
			get { return ConfigValue("SerialNumber", "RemoteTUV.SerialNumber"); }
		}

		public string SoftwareVersion
		{
			get { return ConfigValue("FirmwareVersion", "RemoteTUV.SoftwareVersion"); }
		}

		public bool IsOnLine
		{
			get { return isOnLine; }
		}

		public bool IsExclusive
		{
			get { return isExclusive; }
		}

		public bool IsAvailable
		{
			get
			{
				// The module is unavailable while offline, while held exclusively, or while
				// initializing.
				return (isOnLine && !isExclusive && !isInitializing);
			}
		}

		public bool IsIdle
		{
			get { return isIdle; }
		}

		public string StatusXml
		{
			get { return TuvStatusXml; }
		}

		public string ConfigurationXml
		{
			get { return TuvConfig; }
		}

		public SystemRole Role
		{
			get { return SystemRole.TUV; }
		}

		public void RequestExclusive(out sbyte granted)
		{
			granted = 0;
			try
			{
				iTUVInstr.RequestExclusive("Console", out granted);
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.RequestExclusive");
			}
		}

		public void ReleaseExclusive()
		{
			try
			{
				iTUVInstr.ReleaseExclusive();
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.ReleaseExclusive");
			}
		}

		public void ResetInstrument()
		{
			ResetTuv();
		}

		/// <summary>
		/// The detector takes no command documents.
		/// </summary>
		public bool DoCommand(string commandXml)
		{
			return false;
		}

		public bool DoCommand(string commandXml, out string resultXml)
		{
			resultXml = "";
			return false;
		}

		#endregion

		#region IInstrumentBase2

		public string RoleID
		{
			get
			{
				// An empty role ID is filled in on first read from RoleIndex + 1.
				if (roleID == String.Empty) ApplyRole(roleIndex + 1);
				return roleID;
			}
			set { roleID = value; }
		}

		public string RoleName
		{
			get { return _roleName; }
			set { _roleName = (value == null) ? "" : value; }
		}

		public string RoleRoot
		{
			get { return roleRoot; }
		}

		public int RoleIndex
		{
			get { return roleIndex; }
		}

		public int RoleCount
		{
			get { return roleCount; }
		}

		public void ApplyRole(int roleNumber)
		{
			// Role number 1 and below give the bare root, "TUV"; 2 gives "TUV-2".
			if (roleNumber <= 1)
			{
				roleIndex = 0;
				roleID = roleRoot;
			}
			else
			{
				roleIndex = roleNumber - 1;
				roleID = string.Format("{0}-{1}", roleRoot, roleNumber);
			}
		}

		public void ApplyRole(string roleString)
		{
			RoleID = roleString;
		}

		#endregion

		#region IRemoteTUV

		public string TuvName
		{
			get { return tuvID; }
		}

		public string TuvStatusXml
		{
			get
			{
				// Fetched from the module only until the first status arrives; the status handler
				// keeps it current after that. A module that is not found has no status (null).
				if (tuvStatusXml == null)
				{
					try
					{
						INSTRUMENTIFCLib._InstrStatus instrStatusType;
						sbyte instrStatus;
						string statusDetail;
						iTUVInstr.GetStatusDetail(out instrStatusType, out instrStatus, out statusDetail);
						if (instrStatusType != INSTRUMENTIFCLib._InstrStatus.InstrStatus_NOTFOUND)
							tuvStatusXml = statusDetail;
					}
					catch (System.Exception ex)
					{
						TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.TuvStatusXml");
					}
				}
				return tuvStatusXml;
			}
		}

		public string TuvConfig
		{
			get
			{
				string config = "";
				try
				{
					iTUVInstr.GetConfiguration(out config);
				}
				catch (System.Exception ex)
				{
					TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.TuvConfig");
				}
				return config;
			}
		}

		public bool ShutterIdleEnabled
		{
			get { return ConfigValue("ShutterIdleEnabled", "RemoteTUV.ShutterIdleEnabled") == "true"; }
		}

		public void SetLamp(bool on)
		{
			try
			{
				serverLib.IDiag.SetLamp(Convert.ToSByte(on));
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.SetLamp");
			}
		}

		public void SetWavelength(ServerLibEnum.TUVChannel channel, float wavelength)
		{
			try
			{
				serverLib.IDiag.SetWavelength((int)channel, wavelength);
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.SetWavelength");
			}
		}

		public void SetMode(ServerLibEnum.TUVWavelengthMode mode)
		{
			try
			{
				serverLib.IDiag.SetMode((int)mode);
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.SetMode");
			}
		}

		public void Autozero()
		{
			try
			{
				serverLib.IDiag.AutoZero();
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.Autozero");
			}
		}

		public void CancelAutoZero(ServerLibEnum.TUVChannel channel)
		{
			try
			{
				serverLib.IDiag.CancelAutoZero((int)channel);
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.CancelAutoZero");
			}
		}

		public void SetFilterConfig(bool shutterIdle)
		{
			try
			{
				serverLib.IDiag.SetFilterConfig(Convert.ToSByte(shutterIdle));
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.SetFilterConfig");
			}
		}

		public void SetFlowCellData(ServerLibEnum.TUVFlowCellType type, string partNumber, string typeName, string serialNumber, float pathLength, float volume)
		{
			try
			{
				serverLib.IDiag.SetFlowCellData((int)type, partNumber, typeName, serialNumber, pathLength, volume);
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.SetFlowCellData");
			}
		}

		public bool SetSerialNumber(string serialNumber)
		{
			try
			{
				serverLib.IDiag.SetSerialNumber(serialNumber);
				return true;
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.SetSerialNumber");
				return false;
			}
		}

		/// <summary>
		/// Restore the TUV to its power-up state; it initializes again.
		/// </summary>
		public void ResetTuv()
		{
			try
			{
				serverLib.IDiag.ResetInstrument();
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.ResetTuv");
			}
		}

		/// <summary>
		/// Restore factory defaults (all non-volatile parameters) in the TUV hardware.
		/// </summary>
		public void ResetNVRam()
		{
			try
			{
				serverLib.IDiag.ResetNVRam();
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.ResetNVRam");
			}
		}

		public void MinimizeInitialization()
		{
			try
			{
				serverLib.IDiag.MinimizeInitialization();
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.MinimizeInitialization");
			}
		}

		public bool FlowCellMemDevRequired
		{
			get { return ConfigValue("FlowCellMemDevRequired", "RemoteTUV.FlowCellMemDevRequired") == "true"; }
		}

		public void SetFlowCellMemDevRequired(bool required)
		{
			try
			{
				serverLib.IDiag.SetFlowCellMemDevRequired(Convert.ToSByte(required));
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.SetFlowCellMemDevRequired");
			}
		}

		public void SetSwitchState(ServerLibEnum.TUVSwitches sw, bool on)
		{
			try
			{
				serverLib.IDiag.SetSwitchState((int)sw, Convert.ToSByte(on));
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.SetSwitchState");
			}
		}

		/// <summary>
		/// The scan's absorbances; null when the detector refuses it (e.g. with the lamp off).
		/// </summary>
		public float[] Scan(float start, float end, float interval)
		{
			try
			{
				float[] absorbances;
				serverLib.IDiag.Scan(start, end, interval, out absorbances);
				return absorbances;
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.Scan");
				return null;
			}
		}

		public void ResetLampHours()
		{
			try
			{
				serverLib.IDiag.ResetLampHours();
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.ResetLampHours");
			}
		}

		/// <summary>
		/// The error found, in nm; NaN when the detector refuses to calibrate (e.g. with the lamp off).
		/// </summary>
		public float CalibrateWavelength()
		{
			try
			{
				float error;
				serverLib.IDiag.CalibrateWavelength(out error);
				return error;
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.CalibrateWavelength");
				return float.NaN;
			}
		}

		/// <summary>
		/// NaN for both when the detector refuses the test (e.g. with the lamp off).
		/// </summary>
		public void NoiseAndDrift(out float noise, out float drift)
		{
			noise = drift = float.NaN;
			try
			{
				serverLib.IDiag.NoiseAndDrift(out noise, out drift);
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.NoiseAndDrift");
			}
		}

		#endregion

		#region Protected/private methods

		/// <summary>
		/// An element of the configuration; "" when it cannot be read.
		/// </summary>
		private string ConfigValue(string element, string source)
		{
			string value = "";
			try
			{
				XmlDocument configDoc = new XmlDocument();
				configDoc.LoadXml(TuvConfig);
				value = configDoc.DocumentElement[element].InnerText;
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, source);
			}
			return value;
		}

		private void tuvServer_OnStatusDetail(string currentState, string statusDetail)
		{
			tuvIcsStatus = currentState;
			// Any state other than the not-found status counts as online.
			bool online = (tuvIcsStatus != "InstrStatus_NOTFOUND");
			bool idle = false, initializing = false, exclusive = false;
			if (online)
			{
				try
				{
					// The status values are compared with the ICS enumeration texts of the module.
					XmlDocument doc = new XmlDocument();
					doc.LoadXml(statusDetail);
					XmlNode stateNode = doc.DocumentElement;

					string rootElementName = identityInfo.FilenameRoot;
					idle = (stateNode["State"].InnerText == AcquityResources.GetICSEnumeration(rootElementName, "tSystemState", "SystemStateIdle_1"));
					// A calibrate function also counts as initializing.
					initializing = ((stateNode["State"].InnerText == AcquityResources.GetICSEnumeration(rootElementName, "tSystemState", "SystemStateInitializing_0")) ||
									(stateNode["Function"].InnerText == AcquityResources.GetICSEnumeration(rootElementName, "tFunction", "Fid_Calibrate_1004")));
					exclusive = (stateNode["IsExclusive"].InnerText == AcquityResources.GetICSEnumeration(rootElementName, "gBoolean", "BooleanTrue_1C"));
				}
				catch (System.Exception ex)
				{
					TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteTUV.TUVServer_OnStatusDetail");
				}
			}
			// The state flags are set before the status they come from, and idle last of them, so
			// that a reader of the new status, or of idle, finds the others set.
			isInitializing = initializing;
			isExclusive = exclusive;
			isIdle = idle;
			isOnLine = online;
			// An offline module has no status.
			tuvStatusXml = online ? statusDetail : null;
		}

		#endregion
	}
	#endregion
}
