/*
 * Commands a PDA detector through the driver object in serverLib, which a subclass sets before it
 * calls Initialize with the detector's id. Initialize identifies that id to the driver's
 * instrument interface and registers pdaServer_OnStatusDetail with the status collator. From then
 * on, each status event replaces the cached status document and the online, idle, initializing and
 * exclusive flags that the IInstrumentBase properties report. Configuration properties parse the
 * driver's configuration document on every read through ConfigurationValue. Diagnostic calls go
 * straight to serverLib.IDiag, with the enums passed as ints.
 */
using System;
using System.Diagnostics;
using System.Xml;

using ICSClient;

using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// The remote object of a PDA detector: it commands the detector through its driver and keeps
	/// the detector's status as its status channel reports it.
	/// </summary>
	public class RemoteCorePDA : MarshalByRefObject, IRemotePDA, IInstrumentBase2, IInstrumentBase
	{
        /// <summary>
        /// Driver object: Initialize takes its IInstr, and ResetInstrument and the IRemotePDA
        /// diagnostic methods call its IDiag, so it must be set before any of them.
        /// </summary>
        protected IServerLib serverLib = null;
		/// <summary>
		/// Bound by Initialize; RequestExclusive and ReleaseExclusive do nothing while it is null.
		/// </summary>
		protected INSTRUMENTIFCLib.IInstrument iPDAInstr = null;
        protected string roleRoot = "PDA";
        /// <summary>
        /// Empty until ApplyRole or the RoleID setter gives it a value; the RoleID getter fills it
        /// on first read.
        /// </summary>
        protected string roleID = "";
        protected string _roleName = "";
        protected int roleIndex = 0;
        protected int roleCount = 0;
        /// <summary>
        /// Set by Initialize even when empty; Name returns it and InstrumentType splits it at '#'.
        /// </summary>
        protected string pdaID = null;
        /// <summary>
        /// Replaced by each status event; while it is null, StatusXml asks the driver.
        /// </summary>
        protected string pdaStatusXml = null;
		protected string pdaIcsStatus = null;
		/// <summary>
		/// These flags change only in pdaServer_OnStatusDetail. Their start values make the
		/// detector count as online, idle and available before any status arrives.
		/// </summary>
		private   bool   isExclusive = false;
		private   bool   isOnLine = true;
		private   bool   isPDAInitialized = false;
        private   bool   isIdle = true;
        private   bool   isInitializing = false;
        /// <summary>
        /// Its FilenameRoot selects the resource set in which the status handler looks up the state
        /// texts.
        /// </summary>
        protected IdentityInfo identityInfo = Identity.Info();

        /// <summary>
        /// Empty means not yet read, or the last read failed.
        /// </summary>
        private string _PDAConfig = string.Empty;


		public RemoteCorePDA() {
		}

		/// <summary>
		/// Binds the driver (serverLib, set by the subclass) to the detector with this id and
		/// subscribes to its status channel. An empty id, or a second call, does nothing.
		/// </summary>
		protected void Initialize(object temp, string id)
		{
            // The id is stored before the check, so an empty id still becomes Name.
            pdaID = id;
            try
            {
                // The flag is set only after the identify and subscribe steps both succeed, so a
                // call that throws part way leaves the next call to try again.
                if ((pdaID != "") && (!isPDAInitialized))
                {
                    iPDAInstr = serverLib.IInstr;
                    iPDAInstr.Identify(pdaID, -1);

					ChannelBuffer channelBuffer = StatusCollator.TheCollator.AddInstrument(pdaID);
					channelBuffer.DetailedStatusArrived +=
						new ChannelBuffer.DetailedStatusEventHandler(pdaServer_OnStatusDetail);

                    isPDAInitialized = true;
                }
            }
            catch (Exception ex)
            {
                // The failure is logged, not rethrown: the caller can't tell, and the detector
                // stays unbound.
                TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemotePDA.Initialize");
            }
        }

        public override object InitializeLifetimeService()
        {
            // With a null lease, remoting keeps this object alive however long clients go without
            // calling it.
            return null;                            // live forever
		}

		public void RequestExclusive(out sbyte granted) {
			// Zero is the answer while no instrument is bound; otherwise the driver sets it.
			granted = 0;
			if (this.iPDAInstr != null)
				this.iPDAInstr.RequestExclusive( "Console" ,out granted);
        }

		public void ReleaseExclusive() {
			if (this.iPDAInstr != null)
				this.iPDAInstr.ReleaseExclusive();
		}

        #region Generic Capability IInstrumentBase interface methods

        public bool IsOnLine
		{
			get
			{
                return isOnLine ;
            }
        }

		public bool IsExclusive
		{
			get
			{
                return isExclusive ;
            }
        }

        /// <summary>
        /// Unavailable while offline, held exclusively or initializing.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                return (isOnLine && !isExclusive && !isInitializing);
            }
        }

        public bool IsIdle
        {
            get
            {
                return isIdle;
            }
        }

        /// <summary>
        /// The latest status document; read from the driver while none has arrived.
        /// </summary>
        public string StatusXml
		{
			get
			{
                if (pdaStatusXml == null)  // request new status
                {
                    sbyte instrStatus;
                    INSTRUMENTIFCLib._InstrStatus instrStatusType;
                    // The reply is kept in pdaStatusXml, so later reads return it until a status
                    // event replaces it; the state outputs are dropped.
                    iPDAInstr.GetStatusDetail(out instrStatusType, out instrStatus, out pdaStatusXml);
                }
                return pdaStatusXml;
			}
        }

        /// <summary>
        /// The configuration document, read once; an empty one is read again on the next call.
        /// </summary>
        public string ConfigurationXml
		{
			get
			{
                if (_PDAConfig == string.Empty)
                {
                    try
                    {
                        iPDAInstr.GetConfiguration(out _PDAConfig);
                    }
                    catch (System.Exception ex)
                    {
                        TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemotePDA.ConfigurationXml");
                        // Reset so that ConfigurationValue gets "" and the next read asks the
                        // driver again.
                        _PDAConfig = string.Empty;
                    }
                }
                return _PDAConfig;
			}
		}

        public SystemRole Role
        {
            get
            {
                return SystemRole.PDA_DETECTOR;
            }
        }

        public string Name
        {
            get
            {
                return pdaID;
            }
        }

        /// <summary>
        /// The text before '#' of the id; null when there is none.
        /// </summary>
        public string InstrumentType {
            get {
                // Worked cases: "X#5" gives "X"; "#5" gives null because '#' is at 0; an id
                // without '#' gives -1 and so null.
                int start = pdaID.IndexOf('#');
                if (start > 0)
                    return pdaID.Substring(0, start);
                return null;
            }
        }

        public string ProductName
        {
            get
            {
                return ConfigurationValue("ProductName");
            }
        }

        public string SerialNumber
        {
            get
            {
                return ConfigurationValue("SerialNumber");
            }
        }

        public string SoftwareVersion
        {
            get
            {
                // The software version is the configuration's FirmwareVersion element.
                return ConfigurationValue("FirmwareVersion");
            }
        }

        public void ResetInstrument()
        {
			try
			{
                // Errors are logged only; the caller gets no sign of failure.
                serverLib.IDiag.ResetInstrument();
            }
			catch (System.Exception ex)
			{
                TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message , "RemotePDA.ResetInstrument");
			}
        }

        public bool DoCommand( string commandXml )
        {
            return false ;                  // The PDA takes no commands.
        }

        public bool DoCommand( string commandXml , out string resultXml )
        {
            // Given a value so that the out parameter is set on this path too.
            resultXml = "" ;
            return false ;                  // No support for backdoor commands at the moment.
        }

        #endregion

        #region IInstrumentBase2 interface

        /// <summary>
        /// An empty role ID is filled in on first read from RoleIndex + 1.
        /// </summary>
        public string RoleID
        {
            get
            {
                // Before any ApplyRole, roleIndex is 0, so the first read calls ApplyRole(1) and
                // gives "PDA".
                if (roleID == String.Empty) ApplyRole(this.RoleIndex + 1);
                return roleID;
            }
            set
            {
                roleID = value;
            }
        }

        public string RoleName
        {
            get
            {
                return _roleName;
            }
            set
            {
                // A null name is stored as "".
                _roleName = (value == null) ? "" : value;
            }
        }

        public string RoleRoot
        {
            get
            {
                return roleRoot;
            }
        }

        public int RoleIndex
        {
            get
            {
                return roleIndex;
            }
        }

        public int RoleCount
        {
            get
            {
                return roleCount;
            }
        }

        /// <summary>
        /// Role number 1 and below give the bare root "PDA"; 2 and up give "PDA-2", ...
        /// </summary>
        public void ApplyRole(int roleNumber)
        {
            this.roleRoot = "PDA";
            if (roleNumber <= 1)        // "PDA1" is not allowed!
            {
                roleIndex = 0;
                RoleID = RoleRoot;
            }
            else
            {
                // Worked case: roleNumber 3 gives roleIndex 2 and RoleID "PDA-3", and a later
                // empty RoleID would rebuild it through ApplyRole(2 + 1).
                roleIndex = roleNumber - 1;
                RoleID = string.Format("{0}-{1}", RoleRoot, roleNumber);
            }
        }

        public void ApplyRole(string roleString)
        {
            // Only RoleID changes; roleIndex and roleRoot keep their values.
            RoleID = roleString;
        }

        #endregion

        #region IRemotePDA interface

        public ServerLibEnum.PDADetType DetectorType
        {
            get
            {
                // An unreadable configuration gives "", which Convert.ToInt32 rejects with a
                // FormatException that this property does not catch.
                return (ServerLibEnum.PDADetType)Convert.ToInt32(ConfigurationValue("DetectorType"));
            }
        }

        public int MaxInstrumentWavelength
        {
            get
            {
                return Convert.ToInt32(ConfigurationValue("MaxWavelength"));
            }
        }

        public bool SetShutterPosition(ServerLibEnum.PDAShutterPosition pos)
        {
            try
            {
                // The driver gets the enum's numeric value; an exception is logged and reported as
                // false.
                return serverLib.IDiag.SetShutterPosition((int)pos);
            }
            catch (System.Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message , "RemotePDA.SetShutterPosition");
                return false;
            }
        }

        public bool ReadEnergy(out float[] energy, float exposureTime, ServerLibEnum.PDAShutterPosition pos)
        {
            try
            {
                return serverLib.IDiag.ReadEnergy(exposureTime, (int)pos, out energy);
            }
            catch (System.Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message , "RemotePDA.ReadEnergy");
                // An empty array keeps energy non-null for the caller on failure.
                energy = new float[0];
                return false;
            }
        }

        public bool GetCalibrationConstants(out float lambda1, out float lambda512, out ServerLibEnum.PDACalType calType)
        {
            int type;
            // Unlike the shutter and energy calls, an exception from the driver reaches the caller
            // here.
            bool success = serverLib.IDiag.GetCalibrationConstants(out lambda1, out lambda512, out type);
            calType = (ServerLibEnum.PDACalType)type;
            return success;
        }

        public bool SetCalibrationConstants(float lambda1, float lambda512, ServerLibEnum.PDACalType calType)
        {
            return serverLib.IDiag.SetCalibrationConstants(lambda1, lambda512, (int)calType);
        }

        #endregion

		#region Protected/private methods

        /// <summary>
        /// The text of an element of the configuration document; "" when it cannot be read.
        /// </summary>
        private string ConfigurationValue(string elementName)
        {
            // A document that won't load, or a missing element (a null node), throws and leaves
            // this "".
            string value = "";
            try
            {
                XmlDocument configDoc = new XmlDocument();
                // Each call parses the document again; ConfigurationXml reads it from the driver
                // only when nothing is cached.
                configDoc.LoadXml( this.ConfigurationXml );
                value = configDoc.DocumentElement[elementName].InnerText;
            }
            catch (System.Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message , "RemotePDA." + elementName);
            }
            return value;
        }

		private void pdaServer_OnStatusDetail(string currentState, string statusDetail)
		{
			pdaIcsStatus = currentState ;
			// Any state other than the not-found status counts as online.
			this.isOnLine = (pdaIcsStatus  !=  "InstrStatus_NOTFOUND");
			// Stored before parsing, so StatusXml returns the new document even when the parse
			// below fails and the flags keep their earlier values.
			this.pdaStatusXml = statusDetail;

			try
			{
				XmlDocument doc = new XmlDocument() ;
				doc.LoadXml(statusDetail);
                XmlNode stateNode = doc.DocumentElement;

                string rootElementName = identityInfo.FilenameRoot;
                // The State text is compared with the resource texts for idle and initializing;
                // any other state makes both flags false.
                isIdle        = ( stateNode["State"].InnerText == AcquityResources.GetICSEnumeration( rootElementName , "tSystemState", "SystemStateIdle_1") );
                isInitializing = ( stateNode["State"].InnerText == AcquityResources.GetICSEnumeration( rootElementName , "tSystemState", "SystemStateInitializing_0") );
				// Only the exact text "true" counts as exclusive.
				this.isExclusive = (stateNode["IsExclusive"].InnerText == "true") ;
            }
			catch (System.Exception ex)
			{
				TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message , "RemotePDA.PDAServer_OnStatusDetail");
			}
        }
        #endregion
    }
}
