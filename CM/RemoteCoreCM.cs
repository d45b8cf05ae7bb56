/*
 * Presents a column manager instrument as a remotable object and translates between console calls
 * and the instrument server's XML and COM interfaces. Commands go to the diagnostics interface on
 * serverLib, and most of them log and swallow their errors. Status arrives by push: Initialize
 * registers with the status collator, and each event stores the status XML and derives the idle,
 * initializing, exclusive, injection and temperature-wait flags. Configuration XML is fetched from
 * the instrument on demand and cached, and most capability properties re-parse that cached text on
 * every read. serverLib must be set and Initialize called with a non-empty id before other members
 * are used. ColumnManagerType should be read before NumColumns, NumTempZones and NumEcords,
 * because those getters use fields that it and NumColumns leave behind.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using System.Threading;

using System.IO;
using ICSClient;

using System.Xml;
using System.Text;

using Talrelor.Console.Utilities ;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	#region RemoteCoreCM class
	/// <summary>
	/// Summary description for RemoteCoreCM.
	/// </summary>
	public class RemoteCoreCM : MarshalByRefObject ,
        IRemoteCM, IRemoteCM4, IRemoteCM3, IRemoteCM2, IInstrumentBase3 ,
        IInstrumentBase2, IInstrumentBase, IRemoteCMEcord, IConsolePlots, IInstrumentInterfaces, IEditorManager,
        ILeakDetector, IColumnManagerBase2
	{
        /// <summary>
        /// Source of the instrument, diagnostics and smart-column interfaces. Initialize and most
        /// commands dereference it without a null check, so it must be assigned before they run.
        /// </summary>
        protected IServerLib serverLib = null;
		/// <summary>
		/// Taken from serverLib in Initialize and null until then. RequestExclusive,
		/// ReleaseExclusive and ColumnManagerHasNoHardware test for null and do nothing, or report
		/// hardware present, while it is unset.
		/// </summary>
		protected INSTRUMENTIFCLib.IInstrument iCMInstr = null;
        protected int cmHardware = -1;         // Value is 1 if hardware present, else 0.
        /// <summary>
        /// Column count that NumColumns reports for any type other than CHC_A, ACM and HFD_A, such
        /// as BSM_A or NOT_PRESENT.
        /// </summary>
        private const int originalMaxColumns = 4;

        const int CM_ATempZones = 2;
        const int CHC_ATempZones = 2;
        const int CHC_AColumns = 2;
        /// <summary>
        /// Prefix for role identifiers. ApplyRole(int) always resets it to "CM", so a value set
        /// through RoleRoot lasts only until the next numeric role is applied.
        /// </summary>
        protected string roleRoot = "CM";
        protected string roleID = "";
        protected string _roleName = "";
        protected int roleIndex = 0;
        protected int roleCount = 0;
        /// <summary>
        /// Instrument identifier given to Initialize. It also names the registry configuration
        /// subkey in ColumnManagerHasNoHardware, and InstrumentType takes the text before its '#'.
        /// </summary>
        protected string cmID = null;
        /// <summary>
        /// Latest detailed status XML. Each status event replaces it, and ColumnManagerStatusXml
        /// asks the instrument directly only while it is still null.
        /// </summary>
        protected string cmStatusXml = null;
		protected string cmIcsStatus = null;
		/// <summary>
		/// These state flags are rewritten by cmServer_OnStatusDetail. isOnLine starts true and
		/// isInitializing false, so IsAvailable reports true before the first status event arrives.
		/// </summary>
		private   bool   isExclusive = false;
		private   bool   isOnLine = true;
		private   bool   isCMInitialized = false;
		private   bool   isInjectionRunning = false;
        private   bool   isIdle = true;
        private   bool   isInitializing = false;
        protected string productName   = null;
        protected int    rank = 0;
        protected bool   isWaitingForTemperature = false;
        /// <summary>
        /// Captured when the object is built. Its FilenameRoot selects the resource table used for
        /// every ICS enumeration lookup in this class.
        /// </summary>
        protected IdentityInfo identityInfo = Identity.Info();

        /// <summary>
        /// Localized leak detector texts, loaded in Initialize. State matches the status
        /// LeakDetectorState text against these four.
        /// </summary>
        private   string leakDetectorLeak ;
        private   string leakDetectorNoLeak ;
        private   string leakDetectorNotPresent;
        private   string leakDetectorHWNotSupported ;

        /// <summary>
        /// Localized leak detector configuration texts, also loaded in Initialize. Config matches
        /// the status LeakDetectorConfig text against these two.
        /// </summary>
        private   string leakDetectorDisabled;
        private   string leakDetectorEnabled ;

        /// <summary>
        /// Caches written by the property getters. Each getter re-parses XML on every read and
        /// falls back to these values only where the XML element is present but empty.
        /// </summary>
        private   bool   hasValves  = false ;
        private   bool   hasPreheater  = false ;
        private   int    totalNumberOfColumns = 0 ;
        private   int    totalNumberOfTempZones = 0 ;
        /// <summary>
        /// Written only by the ColumnManagerType getter, and by ColumnManagerConfig in the
        /// no-hardware case. It is true for the NOT_PRESENT outcomes. NumEcords reads it without
        /// refreshing it first.
        /// </summary>
        private   bool   isOriginalCM = false;

        private   bool   isAdvancedModeEnabled = false ;
        /// <summary>
        /// Layout of the main module and its two auxiliary modules. ColumnManagerConfig fills these
        /// from the HasCM-A configuration, or with a fixed layout when no hardware is present.
        /// LogicalToPhysicalMap chooses its slot table from them.
        /// </summary>
        private   int    mainModuleNumColumns = 0 ;
        private   bool   hasTopAux = false ;
        private   bool   hasBottomAux = false ;
        private   bool   topAuxEnabled = false ;
        private   bool   bottomAuxEnabled = false ;
        /// <summary>
        /// Eight-entry physical column assignment, read from ColumnsMap1 to ColumnsMap8. It is null
        /// until Initialize allocates it.
        /// </summary>
        private   int[]  columnMap;
        /// <summary>
        /// Cleared by every read of ColumnManagerConfig. Otherwise it changes only through the
        /// RedrawModule setter.
        /// </summary>
        private   bool   redrawModule = false ;

        /// <summary>
        /// True at construction and set true again after a successful ResetColumnManager. Otherwise
        /// only the CheckValveVisibility setter changes it.
        /// </summary>
        private   bool   checkValveVisibility = true ;

        /// <summary>
        /// ECord number used by the smart column calls that do not take a column argument. The
        /// SelectedColumn setter limits it to 0 through 7 or UseNoEcord.
        /// </summary>
        protected ServerLibEnum.ECordNumber selectedColumn = ServerLibEnum.ECordNumber.UseNoEcord;

        protected bool   isPrimary = true ;
        private   bool   isBypassEnabled = false ;
        private   bool   isWasteEnabled = false ;
        private   bool   isLinkedColumnsSupported = false ;
        private   bool   isWasteSupported = false ;
        private   bool   isBypassSupported = false ;
        private   bool   isLinkedModeEnabled = false ;
        private   bool   isNoneSupported = false ;
        /// <summary>
        /// Defaults to ACM. The ColumnManagerType getter leaves it unchanged when the configuration
        /// names a type string it does not recognise.
        /// </summary>
        private   ServerLibEnum.ColumnManagerTypes columnManagerType = ServerLibEnum.ColumnManagerTypes.ACM ;
        private   int    numEcords = 0 ;
        private   bool   isAdvancedModeSupported = false ;


        // Column heater.
        private   float  minColumnManagerTemp;
        private   float  maxColumnManagerTemp;

        /// <summary>
        /// Empty means no configuration has been fetched yet. ConfigurationXml fills it on first
        /// use, and every direct read of ColumnManagerConfig overwrites it.
        /// </summary>
        private string _ColumnManagerConfig = string.Empty;
		#endregion


		public RemoteCoreCM() {
		}

		/// <summary>
		/// Connects this object to its instrument and subscribes to its status stream. It acts
		/// once: a call with an empty id, or after a successful setup, changes nothing except cmID.
		/// Any exception is swallowed, so a failure leaves later members running against a partly
		/// set up object.
		/// </summary>
		protected void Initialize(object temp, string id)
		{
            cmID = id;
            try
            {
                if ((cmID != "") && (!isCMInitialized))
                {
                    iCMInstr = serverLib.IInstr;
                    // Binds the instrument interface to this identifier before any status,
                    // configuration or command traffic uses it.
                    iCMInstr.Identify(cmID, -1);

					// From here the collator's detailed status events reach
					// cmServer_OnStatusDetail. That handler is what keeps cmStatusXml and the
					// state flags current.
					ChannelBuffer channelBuffer = StatusCollator.TheCollator.AddInstrument(cmID);
					channelBuffer.DetailedStatusArrived +=
						new ChannelBuffer.DetailedStatusEventHandler(cmServer_OnStatusDetail);

                    // The flag is set before the resource lookups. A lookup failure therefore
                    // still marks the object initialized, so a repeat call does not register a
                    // second status handler.
                    isCMInitialized = true;

                    string rootElementName = identityInfo.FilenameRoot;
                    leakDetectorLeak                 = AcquityResources.GetICSEnumeration(rootElementName , "tLeakDetectorState", "LeakDetectorState_1");
                    leakDetectorNoLeak               = AcquityResources.GetICSEnumeration(rootElementName , "tLeakDetectorState", "LeakDetectorState_2");
                    leakDetectorNotPresent           = AcquityResources.GetICSEnumeration(rootElementName , "tLeakDetectorState", "LeakDetectorState_3");
                    leakDetectorHWNotSupported       = AcquityResources.GetICSEnumeration(rootElementName , "tLeakDetectorState", "LeakDetectorState_4");

                    leakDetectorDisabled              = AcquityResources.GetICSEnumeration(rootElementName , "tLeakDetectorConfig", "LeakDetectorConfig_1");
                    leakDetectorEnabled              = AcquityResources.GetICSEnumeration(rootElementName , "tLeakDetectorConfig", "LeakDetectorConfig_2");

                    // The only place columnMap is allocated. Before this runs,
                    // LogicalToPhysicalMap skips remapping, and the ColumnsMap loop in
                    // ColumnManagerConfig throws into its catch.
                    columnMap = new int[ 8 ] {0, 0, 0, 0, 0, 0, 0, 0} ;
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// In .NET remoting a null lease means the remoted object never expires through its
        /// lifetime lease.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;                            // live forever
		}


		/// <summary>
		/// granted is 0 whenever no instrument is bound. Otherwise the instrument fills it for a
		/// request made under the name "Console".
		/// </summary>
		public void RequestExclusive(out sbyte granted) {
			granted = 0;
			if (this.iCMInstr != null)
				this.iCMInstr.RequestExclusive( "Console" ,out granted);
        }

		public void ReleaseExclusive() {
			if (this.iCMInstr != null)
				this.iCMInstr.ReleaseExclusive();
		}

		/// <summary>
		/// Returns an empty string if the diagnostics interface is missing or its call throws. It
		/// never passes on the exception.
		/// </summary>
		public string GetContext()
		{
            string context = string.Empty ;
            if ( serverLib.IDiag != null)
			{
                try
                {
                    context = serverLib.IDiag.GetContext();
                }
                catch (System.Exception)
                {
                }
            }
			return context;
		}


		public void UpdateStatus() {
		}

		/// <summary>
		/// Always returns true. Any failure in the diagnostics call reaches the caller as an
		/// exception instead of a false result.
		/// </summary>
		public bool SetSerialNumber(string serialNumber) {
            serverLib.IDiag.SetSerialNumber(serialNumber);
            return true;
		}

		/// <summary>
		/// Forwards the identification request for the given number of seconds. Errors are logged,
		/// not rethrown.
		/// </summary>
		public void VisualID(int seconds)
		{
			try
			{
                serverLib.IDiag.VisualID(seconds);
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteSM.VisualID");
			}
        }

        #region Generic Capability IRemoteCM interface methods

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
        /// The instrument counts as available only if the last status said it is online, not held
        /// exclusively, and neither initializing nor calibrating.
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
        /// Returns the cached pushed status, or fetches one if none has arrived yet.
        /// </summary>
        public string StatusXml
		{
			get
			{
                return ColumnManagerStatusXml ;
			}
        }


        /// <summary>
        /// Fetches the configuration once and then keeps returning the cached text. Read
        /// ColumnManagerConfig directly to force a new request to the instrument.
        /// </summary>
        public string ConfigurationXml
		{
			get
			{
                if ( _ColumnManagerConfig == string.Empty )
					_ColumnManagerConfig = ColumnManagerConfig;
                return _ColumnManagerConfig;
			}
		}

        public SystemRole Role
        {
            get
            {
                return SystemRole.COLUMN_MANAGER ;
            }
        }

        #endregion

		public bool IsInjectionRunning {
			get {
                return isInjectionRunning;
			}

		}

        #region ACQUITY API methods

        #region Generic Capability

        /// <summary>
        /// Convert.ToSByte(bool) gives 1 or 0, the flag form the diagnostics interface takes. The
        /// same conversion is used for every boolean sent below.
        /// </summary>
        public void SetUpperModuleEnabled(bool enabled)
        {
            try
            {
                serverLib.IDiag.SetUpperModuleEnabled(Convert.ToSByte(enabled));
            }
            catch (System.Exception ex)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SetUpperModuleEnabled");
            }
        }

        public void SetLowerModuleEnabled(bool enabled)
        {
            try
            {
                serverLib.IDiag.SetLowerModuleEnabled(Convert.ToSByte(enabled));
            }
            catch (System.Exception ex)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SetLowerModuleEnabled");
            }
        }

        public void SetPreheaterConfig(int config, int index)
            // Index is either 0 (for no preheater) or 1 (for the preheater).
        {
            try
            {
                serverLib.IDiag.SetPreHeaterConfig(config, index);
            }
            catch (System.Exception ex)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SetPreheaterConfig");
            }
        }

		public void SetCM_ANumColumns(int numColumns)
		{
			try
			{
				serverLib.IDiag.SetCM_ANumColumns(numColumns);
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SetCM_ANumColumns");
			}
        }

        /// <summary>
        /// Unlike the neighbouring setters, this and the next three calls have no try block, so
        /// diagnostics failures reach the caller.
        /// </summary>
        public void SetTempZone(int zone, float temp)
        {
            serverLib.IDiag.SetTempZone(zone, temp);
        }

        public void SetTempInactiveZone(int zone, float temp)
        {
            serverLib.IDiag.SetTempInactiveZone(zone, temp);
        }

        public void SetAdvancedMode(bool isAdvanced)
        {
            serverLib.IDiag.SetAdvancedMode(Convert.ToSByte(isAdvanced));
        }

        public void SetMethodTempToAllColumns(bool enable)
        {
            serverLib.IDiag.SetMethodTempToAllColumns(Convert.ToSByte(enable));
        }


        public bool IsOriginalCM
        {
            get
            {
                return isOriginalCM ;
            }
        }

        /// <summary>
        /// Re-parses the configuration on each read, and ColumnManagerType parses it again. HFD_A
        /// and CHC_A report valves in ValvesDetected, other types in HasValves. A missing element
        /// or unreadable XML gives false.
        /// </summary>
        public bool HasValves
        {
            get
            {
                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( ConfigurationXml );
                    XmlNode configRoot = configDoc.DocumentElement;
                    XmlNode hasValvesNode = null ;
                    if (ColumnManagerType == ServerLibEnum.ColumnManagerTypes.HFD_A || ColumnManagerType == ServerLibEnum.ColumnManagerTypes.CHC_A)
                        hasValvesNode = configRoot["ValvesDetected"];
                    else
                        hasValvesNode = configRoot["HasValves"];

                    if (hasValvesNode != null)
                        hasValves = Convert.ToBoolean(hasValvesNode.InnerText);
                    else
                        hasValves = false;
                }
                catch (System.Exception ex)
                {
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.HasValves");
                    hasValves = false;
                }
                return hasValves ;
            }
        }

        /// <summary>
        /// A missing HasPreHeater element, or XML that fails to parse, reports no preheater.
        /// Convert.ToBoolean also accepts "True", and any other text lands in the catch as false.
        /// </summary>
        public bool HasPreheater
        {
            get
            {
                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( ConfigurationXml );
                    XmlNode configRoot = configDoc.DocumentElement;
                    XmlNode hasPreheatNode = configRoot["HasPreHeater"];

                    if (hasPreheatNode != null)
                    {
                        hasPreheater = Convert.ToBoolean(hasPreheatNode.InnerText) ;
                    }
                    else
                    {
                        hasPreheater = false;
                    }
                }
                catch (System.Exception ex)
                {
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.HasPreheater");
                    hasPreheater = false;
                }
                return hasPreheater ;
            }
        }

        /// <summary>
        /// Uses the columnManagerType field as the ColumnManagerType getter last left it, without
        /// re-reading the configuration.
        /// </summary>
        public int NumColumns
        {
            get
            {  
                try
                {
                    XmlDocument statusDoc = new XmlDocument();
                    statusDoc.LoadXml(ColumnManagerStatusXml);
                    if (columnManagerType == ServerLibEnum.ColumnManagerTypes.CHC_A ||
                        columnManagerType == ServerLibEnum.ColumnManagerTypes.ACM   ||
                        columnManagerType == ServerLibEnum.ColumnManagerTypes.HFD_A )
                    {
                        // Empty text keeps the previous count. A missing NumColumns element
                        // throws, which the catch turns into 0.
                        if(!string.IsNullOrEmpty(statusDoc.DocumentElement["NumColumns"].InnerText))
                        totalNumberOfColumns = Convert.ToInt32(statusDoc.DocumentElement["NumColumns"].InnerText);
                    }
                    else
                        totalNumberOfColumns = originalMaxColumns;
                }
                catch (System.Exception ex)
                {
                    totalNumberOfColumns = 0 ;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.NumColumns");
                }
                return totalNumberOfColumns ;
            }
        }

        /// <summary>
        /// Works like NumColumns but with NumTemperatureZones. Types other than CHC_A, ACM and
        /// HFD_A report a single zone, and a missing element gives 0.
        /// </summary>
        public int NumTempZones
        {
            get
            {  
                try
                {
                    XmlDocument statusDoc = new XmlDocument();
                    statusDoc.LoadXml(ColumnManagerStatusXml);
                    if (columnManagerType == ServerLibEnum.ColumnManagerTypes.CHC_A ||
                        columnManagerType == ServerLibEnum.ColumnManagerTypes.ACM   ||
                        columnManagerType == ServerLibEnum.ColumnManagerTypes.HFD_A )
                    {    
                        if(!string.IsNullOrEmpty(statusDoc.DocumentElement["NumTemperatureZones"].InnerText))
                        totalNumberOfTempZones = Convert.ToInt32(statusDoc.DocumentElement["NumTemperatureZones"].InnerText);
                    }
                    else
                        totalNumberOfTempZones = 1;
                }
                catch (System.Exception ex)
                {
                    totalNumberOfTempZones = 0 ;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.NumColumns");
                }
                return totalNumberOfTempZones ;
            }
        }

        /// <summary>
        /// These module layout values come only from the last ColumnManagerConfig read. Reading
        /// them alone does not refresh them.
        /// </summary>
        public int MainModuleNumColumns
        {
            get
            {
                return mainModuleNumColumns ;
            }
        }

        public bool HasTopAux
        {
            get
            {
                return hasTopAux ;
            }
        }

        public bool HasBottomAux
        {
            get
            {
                return hasBottomAux ;
            }
        }

        public bool TopAuxEnabled
        {
            get
            {
                return topAuxEnabled ;
            }
        }

        public bool BottomAuxEnabled
        {
            get
            {
                return bottomAuxEnabled ;
            }
        }

        public bool RedrawModule
        {
            get
            {
                return redrawModule ;
            }
            set
            {
                redrawModule = value ;
            }
        }

        /// <summary>
        /// Reads one of the eight columnMap entries, so index must be 0 to 7 and Initialize must
        /// have run.
        /// </summary>
        public int GetMapValue(int index)
        {
            return columnMap[index] ;
        }
            
        /// <summary>
        /// LogicalToPhysicalMap[i-1]==j ==> Logical column i maps to physical column j
        /// </summary>
        public int[] LogicalToPhysicalMap
        {
            get
            {
                // Starts as the identity map, which is returned unchanged when no slot table fits
                // the layout or columnMap is missing.
                int[] logicalToPhysicalMap = new int[ NumColumns ] ;
                for( int i=0 ; i < logicalToPhysicalMap.Length ; i++ )
                    logicalToPhysicalMap[i] = i ;

                bool auxTop    = ( HasTopAux    && TopAuxEnabled    ) ;
                bool auxBottom = ( HasBottomAux && BottomAuxEnabled ) ;
                int[] ecord = null ;

                // Chooses which columnMap slots hold the main module's columns, plus auxiliary
                // columns when an auxiliary module is both present and enabled. A layout not
                // listed leaves ecord null.
                if ( ( MainModuleNumColumns == 2 ) && ( !auxTop ) && ( !auxBottom ) )
                    ecord = new int[ 2 ] { 2, 4 } ;

                else if ( ( MainModuleNumColumns == 4 ) && ( !auxTop ) && ( !auxBottom ) )
                    ecord = new int[ 4 ] { 2, 3, 4, 5 } ;

                else if ( ( MainModuleNumColumns == 2 ) && ( auxTop ) && ( !auxBottom ) )
                    ecord = new int[ 4 ] { 0, 1, 2, 4 } ;

                else if ( ( MainModuleNumColumns == 4 ) && ( auxTop ) && ( !auxBottom ) )
                    ecord = new int[ 6 ] { 0, 1, 2, 3, 4, 5 } ;

                else if ( ( MainModuleNumColumns == 2 ) && ( auxTop ) && ( auxBottom ) )
                    ecord = new int [ 6 ] { 0, 1, 2, 4, 6, 7 } ;

                // Each physical position i takes its logical column number from
                // columnMap[ecord[i]]. Example: two main columns, no auxiliaries, columnMap[2]=2
                // and columnMap[4]=1 give map[1]=0 and map[0]=1, so the result is {1, 0}.
                if ( ( ecord != null ) && ( columnMap != null ) )
                {
                    for( int i=0 ; i < logicalToPhysicalMap.Length ; i++ )
                    {
                        int columnNumber = columnMap[ ecord[ i ] ] ;

                        // A logical number outside 1 to NumColumns, including 0 for an unassigned
                        // slot, stops the remapping. Entries not yet written keep their identity
                        // values.
                        if ( ( columnNumber >= 1 ) && ( columnNumber <= logicalToPhysicalMap.Length ) )
                            logicalToPhysicalMap[ columnNumber - 1 ] = i ;
                        else
                            break ;
                    }               
                }

                return( logicalToPhysicalMap ) ;
            }
        }

        /// <summary>
        /// Turns a set-point string into a heater command. The localized heater-off text switches
        /// the heater off. Any other text is parsed as a number with the resource numeric format.
        /// </summary>
        public void SetTemperature(string columnSet)
        {
			try
			{
                string rootFilename = identityInfo.FilenameRoot;
                string heaterOff = AcquityResources.GetICSEnumeration( rootFilename , "tHeaterOff", "HeaterOff_-1");
                if (heaterOff != null)
                    heaterOff = heaterOff.ToLower();

				// The comparison is case-insensitive because both sides are lowered. For example
				// "45.0" sends heater on at 45.0, and text that does not parse is logged.
				if (columnSet.ToLower() == heaterOff)
                    serverLib.IDiag.SetColumnTemp(Convert.ToSByte(false), 0f);
				else
                    serverLib.IDiag.SetColumnTemp(Convert.ToSByte(true), Convert.ToSingle(columnSet, AcquityResources.NumericFormat));
			}
			catch (System.Exception ex)
			{
				TraceLog.WriteException(ex, "Error in RemoteCM.SetTemperature");
			}
        }

        /// <summary>
        /// Only the exact text "true" enables advanced mode. A missing element or bad XML gives
        /// false without logging.
        /// </summary>
        public bool IsAdvancedModeEnabled
        {
            get
            {
                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( ConfigurationXml );
                    isAdvancedModeEnabled = ( configDoc.DocumentElement["IsAdvancedModeEnabled"].InnerText == "true" ) ? true : false ;
                }
                catch (System.Exception)
                {
                    isAdvancedModeEnabled =  false ;
                }
                return isAdvancedModeEnabled ;
            }
        }

        public virtual bool IsWaitingForTemperature {
            get {
                return isWaitingForTemperature;
            }
        }

        /// <summary>
        /// ACM and NOT_PRESENT always report bypass enabled. Other types read UseBypass from the
        /// current status, and any error also reports true.
        /// </summary>
        public bool IsBypassEnabled
        {
            get
            {
                try
                {
                    XmlDocument statusDoc = new XmlDocument();
                    statusDoc.LoadXml(ColumnManagerStatusXml);

                    if (ColumnManagerType == ServerLibEnum.ColumnManagerTypes.ACM ||
                        ColumnManagerType == ServerLibEnum.ColumnManagerTypes.NOT_PRESENT)
                        isBypassEnabled = true ;
                    else
                    {
                        if(!string.IsNullOrEmpty(statusDoc.DocumentElement["UseBypass"].InnerText))
                            isBypassEnabled = Convert.ToBoolean(statusDoc.DocumentElement["UseBypass"].InnerText);
                    }
                }
                catch (System.Exception ex)
                {
                    isBypassEnabled = true ;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.IsBypassEnabled");
                }
                return isBypassEnabled ;
            }
            // The local cache changes at once, but the next getter call re-reads the status. The
            // new value therefore shows only after the instrument reports it back.
            set
            {
                isBypassEnabled = value ;
                // Send the property to the server.
                SetProperty( new Property( "Bypass" , value ) ) ;
            }
        }

        /// <summary>
        /// ACM and NOT_PRESENT always support bypass. Other types need UseBypassSupported to be
        /// exactly "true", and errors report false.
        /// </summary>
        public bool IsBypassSupported
        {
            get
            {
                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( ConfigurationXml );
                    if ( ColumnManagerType == ServerLibEnum.ColumnManagerTypes.ACM  ||
                        ColumnManagerType == ServerLibEnum.ColumnManagerTypes.NOT_PRESENT )
                        isBypassSupported = true ;
                    else
                    {
                        if(!string.IsNullOrEmpty(configDoc.DocumentElement["UseBypassSupported"].InnerText))
                            isBypassSupported = ( configDoc.DocumentElement["UseBypassSupported"].InnerText == "true" ) ? true : false ;
                    }
                }
                catch (System.Exception ex)
                {
                    isBypassSupported = false ;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.IsBypassSupported");
                }
                return isBypassSupported ;
            }
        }

        /// <summary>
        /// Same rules as IsBypassEnabled, applied to the UseWaste status element.
        /// </summary>
        public bool IsWasteEnabled
        {
            get
            {
                try
                {
                    XmlDocument statusDoc = new XmlDocument();
                    statusDoc.LoadXml(ColumnManagerStatusXml);
                    if (ColumnManagerType == ServerLibEnum.ColumnManagerTypes.ACM ||
                        ColumnManagerType == ServerLibEnum.ColumnManagerTypes.NOT_PRESENT)

                        isWasteEnabled = true ;
                    else
                    {
                        if (!string.IsNullOrEmpty(statusDoc.DocumentElement["UseWaste"].InnerText))
                            isWasteEnabled = Convert.ToBoolean(statusDoc.DocumentElement["UseWaste"].InnerText);
                    }
                }
                catch (System.Exception ex)
                {
                    isWasteEnabled = true ;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.IsWasteEnabled");
                }
                return isWasteEnabled ;
            }
            set
            {
                isWasteEnabled = value ;
                // Send the property to the server.
                SetProperty( new Property( "Waste" , value ) ) ;
            }
        }

        /// <summary>
        /// Same rules as IsBypassSupported, applied to UseWasteSupported.
        /// </summary>
        public bool IsWasteSupported
        {
            get
            {
                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( ConfigurationXml );
                    if (ColumnManagerType == ServerLibEnum.ColumnManagerTypes.ACM ||
                        ColumnManagerType == ServerLibEnum.ColumnManagerTypes.NOT_PRESENT)
                        isWasteSupported = true ;
                    else
                    {
                        if (!string.IsNullOrEmpty(configDoc.DocumentElement["UseWasteSupported"].InnerText))
                            isWasteSupported = ( configDoc.DocumentElement["UseWasteSupported"].InnerText == "true" ) ? true : false ;
                    }
                }
                catch (System.Exception ex)
                {
                    isWasteSupported = false;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.IsWasteSupported");
                }
                return isWasteSupported ;
            }
        }

        /// <summary>
        /// Needs LinkedColumnsSupported to be exactly "true". Any read or parse error reports
        /// false.
        /// </summary>
        public bool IsLinkedColumnsSupported
        {
            get
            {
                try
                {
                    XmlDocument configDoc = new XmlDocument();            
                    configDoc.LoadXml( ConfigurationXml );
                    isLinkedColumnsSupported = ( configDoc.DocumentElement ["LinkedColumnsSupported"].InnerText == "true" ) ? true : false ;
                }
                catch (System.Exception ex)
                {
                    isLinkedColumnsSupported = false;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.IsLinkedColumnsSupported");
                }
                return isLinkedColumnsSupported ;
            }
        }

        /// <summary>
        /// Reads LinkedColumnsEnabled from status. Unlike the support checks, an error here reports
        /// true.
        /// </summary>
        public bool IsLinkedModeEnabled
        {
            get
            {
                try
                {
                    XmlDocument statusDoc = new XmlDocument();
                    statusDoc.LoadXml(ColumnManagerStatusXml);

                    isLinkedModeEnabled = Convert.ToBoolean(statusDoc.DocumentElement["LinkedColumnsEnabled"].InnerText);
                }
                catch (System.Exception ex)
                {
                    isLinkedModeEnabled = true ;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.IsLinkedModeEnabled");
                }
                return isLinkedModeEnabled ;
            }                   
            set
            {
                isLinkedModeEnabled = value;
                // Send the property to the server.
                SetProperty( new Property( "LinkedMode" , value ) ) ;
            }
        }

        /// <summary>
        /// The opposite default of the bypass and waste checks: ACM and NOT_PRESENT never support
        /// the none option. Other types need UseNoneSupported to be exactly "true".
        /// </summary>
        public bool IsNoneSupported
        {
            get
            {
                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( ConfigurationXml );
                    if (ColumnManagerType == ServerLibEnum.ColumnManagerTypes.ACM ||
                        ColumnManagerType == ServerLibEnum.ColumnManagerTypes.NOT_PRESENT)
                        isNoneSupported = false ;
                    else
                    {
                        if (!string.IsNullOrEmpty(configDoc.DocumentElement ["UseNoneSupported"].InnerText))
                            isNoneSupported = ( configDoc.DocumentElement ["UseNoneSupported"].InnerText == "true" ) ? true : false ;
                    }
                }
                catch (System.Exception ex)
                {
                    isNoneSupported = false;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.IsNoneSupported");
                }
                return isNoneSupported ;
            }
        }

        /// <summary>
        /// Derives the type from the configuration on each read and also resets isOriginalCM as a
        /// side effect. Every other member that branches on the type pays for this parse.
        /// </summary>
        public ServerLibEnum.ColumnManagerTypes ColumnManagerType
        {
            get
            {
                try
                {
                    isOriginalCM = false ;
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( ConfigurationXml );
                    XmlNode root = configDoc.DocumentElement;
                    // A missing or empty ColumnManagerType element falls back to HasCM-A. An
                    // unrecognised type string leaves the previous columnManagerType unchanged.
                    if (root ["ColumnManagerType"] != null && !string.IsNullOrEmpty( root ["ColumnManagerType"].InnerText))
                    {
                        // Maps the configuration's ColumnManagerType strings to enum values. Only
                        // the _0 value marks an original column manager.
                        if ( root ["ColumnManagerType"].InnerText == "ColumnManagerType_1")
                            columnManagerType = ServerLibEnum.ColumnManagerTypes.ACM ;
                        else if ( root ["ColumnManagerType"].InnerText == "ColumnManagerType_2")
                                  columnManagerType = ServerLibEnum.ColumnManagerTypes.CHC_A ;
                        else if ( root ["ColumnManagerType"].InnerText == "ColumnManagerType_3")
                            columnManagerType = ServerLibEnum.ColumnManagerTypes.HFD_A ;
                        else if (root["ColumnManagerType"].InnerText == "ColumnManagerType_4")
                            columnManagerType = ServerLibEnum.ColumnManagerTypes.BSM_A;
                        else if ( root ["ColumnManagerType"].InnerText == "ColumnManagerType_0")
                        {
                            columnManagerType = ServerLibEnum.ColumnManagerTypes.NOT_PRESENT ;
                            isOriginalCM = true;
                        }
                    }
                    else if (!string.IsNullOrEmpty(root["HasCM-A"].InnerText))
                    {
                        if ( root ["HasCM-A"].InnerText == "true" )
                            columnManagerType = ServerLibEnum.ColumnManagerTypes.ACM ;
                        else
                        {
                            columnManagerType = ServerLibEnum.ColumnManagerTypes.NOT_PRESENT ;
                            isOriginalCM = true ;
                        }
                    }
                    else
                    {
                        columnManagerType = ServerLibEnum.ColumnManagerTypes.NOT_PRESENT ;
                        isOriginalCM = true ;
                    }
                }
                catch (System.Exception ex)
                {
                    // When the configuration cannot be read, the type defaults to ACM and
                    // isOriginalCM stays false.
                    columnManagerType = ServerLibEnum.ColumnManagerTypes.ACM ;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.ColumnManagerType");
                }
                return columnManagerType ;
            }
        }

        /// <summary>
        /// Depends on isOriginalCM, columnManagerType and totalNumberOfColumns as earlier
        /// ColumnManagerType and NumColumns reads left them. Both the configuration and the status
        /// are parsed even though each branch uses only one of them.
        /// </summary>
        public virtual int NumEcords
        {
            get
            {
                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( ConfigurationXml );
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(ColumnManagerStatusXml);
                    // For original or NOT_PRESENT units: valves present means one ECord per
                    // column, using the cached column count, otherwise a single ECord. Other types
                    // read NumECords from status, and empty text keeps the previous value.
                    if ( isOriginalCM || columnManagerType == ServerLibEnum.ColumnManagerTypes.NOT_PRESENT )
                        // We cannot turn off the ECord feature, if the valving is present.
                        if ( Convert.ToBoolean( configDoc.DocumentElement["HasValves"].InnerText ) )
                            numEcords = totalNumberOfColumns ;
                        else
                            numEcords = 1 ;
					else if (!string.IsNullOrEmpty(doc.DocumentElement["NumECords"].InnerText))
						numEcords = Convert.ToInt32( doc.DocumentElement["NumECords"].InnerText ) ;
                }
                catch (System.Exception ex)
                {
                    numEcords = totalNumberOfColumns ;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.NumEcords");
                }
                return numEcords ;
            }
        }

        public bool IsAdvancedModeSupported
        {
            get
            {
                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( ConfigurationXml );
                    isAdvancedModeSupported = ( configDoc.DocumentElement["IsAdvancedModeSupported"].InnerText == "true" ) ? true : false ;
                }
                catch (System.Exception ex)
                {
                    isAdvancedModeSupported = false ;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.IsAdvancedModeSupported");
                }
                return isAdvancedModeSupported ;
            }
        }

        /// <summary>
        /// Parsed with the invariant culture, so the configuration must use '.' decimals. A missing
        /// or bad value gives 4.0.
        /// </summary>
        public float MinColumnManagerTemp
        {
            get
            {
                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( ConfigurationXml );
                    minColumnManagerTemp = Convert.ToSingle( configDoc.DocumentElement["minColumnManagerTempDegC"].InnerText , System.Globalization.NumberFormatInfo.InvariantInfo ) ;
                }
                catch (System.Exception ex)
                {
                    minColumnManagerTemp = 4.0f ;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.MinColumnManagerTemp");
                }
                return minColumnManagerTemp ;
            }
        }

        /// <summary>
        /// Same parsing as the minimum. Any failure gives 90.0.
        /// </summary>
        public float MaxColumnManagerTemp
        {
            get
            {
                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( ConfigurationXml );
                    maxColumnManagerTemp = Convert.ToSingle( configDoc.DocumentElement["maxColumnManagerTempDegC"].InnerText , System.Globalization.NumberFormatInfo.InvariantInfo ) ;
                }
                catch (System.Exception ex)
                {
                    maxColumnManagerTemp = 90.0f ;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.MaxColumnManagerTemp");
                }
                return maxColumnManagerTemp ;
            }
        }

        /// <summary>
        /// Reads the manufacturing record of an explicitly given column, not SelectedColumn. The
        /// lock(this) serializes this with the other locked smart column calls on this object.
        /// Failures give an empty string and are not logged.
        /// </summary>
        public string SmartColumnManufacturingData(int columnNumber)
        {
            lock( this )
            {
                string manufacturingData = string.Empty ;
                int    mCol = columnNumber; 
                try
                {
                    if ( serverLib.IDiag != null )
                    {
                        serverLib.iCMDiagnostics2.SCReadData( mCol ,
                            (int)Talrelor.ACQUITY.Remote.ServerLibEnum.SmartColumnDataTypes.EMfgInfo ,
                            out manufacturingData ) ;
                    }
                }
                catch
                {
                    manufacturingData = string.Empty ;
                }
                return manufacturingData ;
            }
        }

        /// <summary>
        /// Has the server write the selected column's data file into the temp folder, then reads
        /// the whole file back into memory. Returns an empty array when diagnostics are unavailable
        /// or any step throws.
        /// </summary>
        public byte[] ReadSmartColumnManufacturingDataFile()
        {
            lock( this )
            {
                try
                {
                    if ( serverLib.IDiag != null )
                    {
                        // The file name includes the ECord number, so each column has its own temp
                        // file; for example column 3 uses columnServer3.zip.
                        string tempDir = Path.GetTempPath() ;
                        string tempFile = Path.Combine( tempDir , string.Format( "columnServer{0}.zip" ,
                            SelectedColumn ) ) ;

                        serverLib.iCMDiagnostics2.SCReadFile( SelectedColumn ,
                            tempFile ) ;

                        byte[] serverCompressedData = null ;
                        
                        using ( FileStream tempFileStream = new FileStream( tempFile , FileMode.Open , FileAccess.Read ) )
                        {
                            // The buffer is sized to the file length, and one Read call fills it
                            // with the whole file.
                            serverCompressedData = new byte[ tempFileStream.Length ] ;
                            tempFileStream.Read( serverCompressedData , 0 , serverCompressedData.Length ) ;
                        }

                        return serverCompressedData ;
                    }
                }
                catch ( System.Exception ex )
                {
                    TraceLog.WriteException( ex , "RemoteCM.ReadSmartColumnManufacturingDataFile" ) ;
                }
                return new byte[0] ;
            }
        }

        /// <summary>
        /// Summary record for SelectedColumn, read under the shared lock. Returns empty text on
        /// failure.
        /// </summary>
        public string SmartColumnSummaryData
        {
            get
            {
                lock( this )
                {
                    string summary = string.Empty ;
                    try
                    {
                        if ( serverLib.IDiag != null )
                        {
                            serverLib.iCMDiagnostics2.SCReadData( SelectedColumn ,
                                (int)Talrelor.ACQUITY.Remote.ServerLibEnum.SmartColumnDataTypes.ESumInfo ,
                                out summary ) ;
                        }
                    }
                    catch
                    {
                        summary = string.Empty ;
                    }
                    return summary ;
                }
            }
        }

        /// <summary>
        /// User comment and sample-set record for SelectedColumn. Returns empty text on failure.
        /// </summary>
        public string SmartColumnSampleSetAndCommentData
        {
            get
            {
                lock( this )
                {
                    string sampleSetAndComment = string.Empty ;
                    try
                    {
                        if ( serverLib.IDiag != null )
                        {
                            serverLib.iCMDiagnostics2.SCReadData( SelectedColumn ,
                                (int)Talrelor.ACQUITY.Remote.ServerLibEnum.SmartColumnDataTypes.EUserCommentInfo ,
                                out sampleSetAndComment ) ;
                        }
                    }
                    catch
                    {
                        sampleSetAndComment = string.Empty ;
                    }
                    return sampleSetAndComment ;
                }
            }
        }

        /// <summary>
        /// Sets the injection count threshold for the given column. Errors are swallowed without
        /// logging.
        /// </summary>
        public void SetSmartColumnInjectionCountThreshold( int columnNumber , int injections )
        {
            lock( this )
            {
                try
                {
                    if ( serverLib.IDiag != null )
                    {
                        serverLib.iCMDiagnostics2.SCSetInjCntThreshold( ( int ) columnNumber , injections ) ;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes the comment to SelectedColumn under the shared lock. Failures are logged.
        /// </summary>
        public void SetSmartColumnUserComment( string comment )
        {
            lock( this )
            {
                try
                {
                    if ( serverLib.IDiag != null )
                    {
                        serverLib.iCMDiagnostics2.SCSetUserComment( SelectedColumn , comment ) ;
                    }
                }
                catch ( System.Exception ex )
                {
                    TraceLog.Write( System.Diagnostics.TraceLevel.Error , "Exception :" + ex.Message , "RemoteCM.SetSmartColumnUserComment" ) ;
                }
            }
        }

        /// <summary>
        /// comment is set to empty first, so a failed call hands back an empty string. This call
        /// does not take the lock.
        /// </summary>
        public void GetSmartColumnUserComment( out string comment )
        {
            comment = string.Empty ;
            try
            {
                serverLib.iCMDiagnostics2.SCGetUserComment( SelectedColumn , out comment ) ;
            }
            catch ( System.Exception ex )
			{
                TraceLog.Write( System.Diagnostics.TraceLevel.Error , "Exception :" + ex.Message , "RemoteCM.GetSmartColumnUserComment" ) ;
            }
        }

        #endregion

        #region IRemoteCM interface

        /// <summary>
        /// Produces the identifier lazily. An empty RoleID triggers ApplyRole(RoleIndex + 1), so
        /// index 0 yields "CM" and index 2 yields "CM-3".
        /// </summary>
        public string RoleID
        {
            get
            {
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
                // Null is stored as an empty string, so RoleName never returns null.
                _roleName = (value == null) ? "" : value;
            }
        }

        public string RoleRoot
        {
            get
            {
                return roleRoot;
            }
            set
            {
                roleRoot = value;
            }
        }

        public int RoleIndex
        {
            get
            {
                return roleIndex;
            }
            set
            {
                roleIndex = value;
            }
        }

        public int RoleCount
        {
            get
            {
                return roleCount;
            }
            set
            {
                roleCount = value;
            }
        }

        /// <summary>
        /// Role number 1 or lower becomes the plain root "CM" at index 0. Higher numbers keep a
        /// one-based suffix, for example 3 becomes "CM-3" with RoleIndex 2.
        /// </summary>
        public void ApplyRole(int roleNumber)
        {
            this.RoleRoot = "CM";
            if (roleNumber <= 1)        // "CM1" is not allowed!
            {
                RoleIndex = 0;
                RoleID = RoleRoot;
            }
            else
            {
                RoleIndex = roleNumber - 1;
                RoleID = string.Format("{0}-{1}", RoleRoot, roleNumber);
            }
        }

        /// <summary>
        /// Reads SerialNumber, which asks the instrument for its configuration again. With a serial
        /// "123" the result is "ProductName [123]", and without one it is just ProductName.
        /// </summary>
        public string DefaultRoleName
        {
            get
            {
                string defaultRoleName = "";
                string host = this.SerialNumber;
                if (host.Length > 0)
                    defaultRoleName = String.Format("{0} [{1}]", this.ProductName, host);
                else
                    defaultRoleName = this.ProductName;
                return defaultRoleName;
            }
        }

        /// <summary>
        /// Stores the string as given, without the numbering rules of the numeric overload.
        /// RoleIndex is not updated.
        /// </summary>
        public void ApplyRole(string roleString)
        {
            RoleID = roleString;
        }

        public string ColumnManagerName
        {
            get
            {
                return cmID;
            }
        }

        public string Name
        {
            get
            {
                return cmID;
            }
        }

        public string ProductName
        {
            get
            {
                return productName;
            }
            set
            {
                productName = value;
            }
        }

        /// <summary>
        /// Calls ColumnManagerConfig directly, so every read requests the configuration from the
        /// instrument. Returns an empty string on any error.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                string serialNumber = "";
                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( this.ColumnManagerConfig );
                    XmlNode configBlock = configDoc.DocumentElement;
                    serialNumber = configBlock["SerialNumber"].InnerText;
                }
                catch (System.Exception ex)
                {
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SerialNumber");
                }
                return serialNumber;
            }
        }

        /// <summary>
        /// Also re-fetches the configuration. It returns the full FirmwareVersion text, or empty on
        /// error.
        /// </summary>
        public string SoftwareVersion
        {
            get
            {
                string softwareVersion = "";
                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( this.ColumnManagerConfig );
                    XmlNode configBlock = configDoc.DocumentElement;
                    softwareVersion = configBlock["FirmwareVersion"].InnerText;
                }
                catch (System.Exception ex)
                {
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SoftwareVersion");
                }
                return softwareVersion;
            }
        }

        /// <summary>
        /// Returns the live columnMap array itself, so changes a caller makes are seen by
        /// LogicalToPhysicalMap.
        /// </summary>
        public int[] ColumnsMap
        {
            get
            {
                return columnMap;
            }
        }

        #endregion

        #region Column manager specific methods
        /// <summary>
        /// Sends heater state and set point without any parsing. It logs instead of rethrowing.
        /// </summary>
        public void SetColumnTemp(bool on, float temp)
        {
            try
			{
                serverLib.IDiag.SetColumnTemp(Convert.ToSByte(on), temp);
			}
			catch (System.Exception ex)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SetColumnTemp");
			}
        }

        /// <summary>
        /// Acts only when valves are reported or the type is HFD_A or CHC_A. After the command it
        /// waits 2 s, then polls the status once a second for up to 30 tries until FunctionTextID
        /// reports not active. The call can block the caller for about 32 s.
        /// </summary>
        public void SetValvePosition(int valve, int position)
        {
            try
			{
                if (HasValves || (ColumnManagerType == ServerLibEnum.ColumnManagerTypes.HFD_A || ColumnManagerType == ServerLibEnum.ColumnManagerTypes.CHC_A))
				{
                    serverLib.IDiag.SetValvePosition(valve, position);
					Thread.Sleep(2000);

					bool ready = false;
					int timeout = 0;
					string fidNotActive = Resources.GetICSEnumeration("tFunctionTextID", "FidState_NotActive_0");
					// The post-increment runs the loop at most 30 times, for timeout values 0 to
					// 29. It stops early when the status reports not active.
					while(timeout++<30 && !ready)
					{
						Thread.Sleep(1000);

                        XmlDocument doc = new XmlDocument();
						// Reads whatever status the event handler last stored. Readiness is seen
						// only when a new status event arrives during the wait.
						doc.LoadXml(ColumnManagerStatusXml);
						string funcTextID = doc.DocumentElement["FunctionTextID"].InnerText;
						ready = (funcTextID == fidNotActive);
					}
					if (!ready)
						TraceLog.Write(System.Diagnostics.TraceLevel.Error, "RemoteCM.SetValvePosition FAILED" , "RemoteCM.SetValvePosition");
				}
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SetValvePosition");
			}
		}

        public void SetValveType2( ServerLibEnum.ValveID valve , ServerLibEnum.ValveType type )
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SetValveType");
            }
        }

        /// <summary>
        /// Sends the valve's enum value as an integer together with its position and port counts.
        /// Errors are logged.
        /// </summary>
        public void SetValveType3( ServerLibEnum.ValveEnum valve , int numPositions , int numPorts )
        {
            try
            {
                serverLib.IDiag.SetValveType( (int)valve, numPositions , numPorts ) ;
            }
            catch (System.Exception ex)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SetValveType");
            }
        }


        /// <summary>
        /// Passes the array to the diagnostics interface. The local columnMap changes only when the
        /// configuration is read again.
        /// </summary>
        public void SetColumnsMap(int[] columnsMap)
        {
            try
			{
                serverLib.IDiag.SetColumnsMap( columnsMap ) ;
			}
			catch (System.Exception ex)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SetColumnsMap");
			}
        }

        /// <summary>
        /// Converts the requirement flag to 1 or 0 for the diagnostics interface.
        /// </summary>
        public void SetECordPreferences(bool isRequired)
        {
            try
			{
                serverLib.IDiag.SetECordPreferences(Convert.ToSByte(isRequired));
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SetECordPreferences");
			}
		}
        #endregion


        #region IInstrObjectBase
        /// <summary>
        /// Returns the part of cmID before the first '#', for example "XY" from "XY#7". Returns
        /// null when there is no '#' or it is the first character.
        /// </summary>
        public string InstrumentType {
            get {
                int start = cmID.IndexOf('#');
                if (start > 0)
                    return cmID.Substring(0, start);
                return null;
            }
        }
        #endregion

        #region IRemoteCM2 Interface Implementation
        public int Rank
        {
            get
            {
                return (rank);
            }
            set
            {
                rank = value;
            }
        }
        #endregion


        #region Get/Set Methods

        /// <summary>
        /// A utility method to decompress the string from the Iinstr
        /// </summary>
        /// <param name="compressedString"></param>
        /// <returns></returns>
        private string Decompress(string compressedString)
        {
            string decompressedString = "";
            try
            {
                // The check expects two bytes per character; for example a 3-character input gives
                // 6 UTF-16 bytes.
                int expLength = (compressedString.Length) * 2;
                Encoding unicode = Encoding.Unicode;
                byte[] uniBytes = unicode.GetBytes(compressedString);
                Exception excp = new Exception("Byte count mismatch");
                if (uniBytes.Length != expLength)
                    throw excp;

                ASCIIEncoding ascii = new ASCIIEncoding();
                // Turns each byte into one character. A character's low byte comes first, then its
                // high byte, and bytes above 127 become '?'. The result is twice the input length,
                // and any exception returns the empty string.
                decompressedString = ascii.GetString(uniBytes, 0, uniBytes.Length);
                if (decompressedString.Length != expLength)
                    throw excp;
            }
            catch (System.Exception ex)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "Decompress()");
			}
            return decompressedString;
        }


		#region CM Specific methods
        //CM-specific

        // Configuration of the Column Manager for use by the BSM (compressed so it is not human readable)
        public string ColumnManagerConfig
        {
            // Every read asks the instrument again, refreshes the module layout fields and
            // overwrites the _ColumnManagerConfig cache.
            get
            {
                string compressedString = "";
                try
                {
                    
                    // Without hardware a fixed layout is used instead: two main columns plus an
                    // enabled top auxiliary, giving four columns and four zones. compressedString
                    // stays empty, so the text returned is empty.
                    if (ColumnManagerHasNoHardware)
					{
                        isOriginalCM            = false ;
                        isAdvancedModeEnabled   = false ;
                        mainModuleNumColumns    = 2 ;                
                        hasTopAux               = true ;            
                        hasBottomAux            = false ;
                        topAuxEnabled           = true ;
                        bottomAuxEnabled        = false ;
                        totalNumberOfColumns    = 4;
                        totalNumberOfTempZones  = 4;
					}
					else
					{
					
                        // Support extra parameters only if support exists.
                        INSTRUMENTIFCLib.IConsoleSupport iCMConsoleSupport = iCMInstr as INSTRUMENTIFCLib.IConsoleSupport;
                        // Uses the detailed configuration when the instrument object offers the
                        // console support interface, otherwise the basic configuration.
                        if (iCMConsoleSupport != null)
                            iCMConsoleSupport.GetConfigurationDetail(out compressedString);
                        else
                            iCMInstr.GetConfiguration(out compressedString);
                        string configString = Decompress( compressedString ) ;

                        XmlDocument configDoc = new XmlDocument();
                        configDoc.LoadXml( configString );
                        XmlNode parameters = configDoc.DocumentElement;
                        string firmwareVersion = parameters["FirmwareVersion"].InnerText;
                        firmwareVersion = firmwareVersion.Substring(0,4);

                        // The column map and auxiliary fields are read only for HasCM-A
                        // configurations. Otherwise they keep their previous values.
                        if ( Convert.ToBoolean( parameters ["HasCM-A"].InnerText ) )
                        {
                            // Loads ColumnsMap1 to ColumnsMap8 into positions 0 to 7. A missing
                            // element throws and leaves the remaining positions unchanged.
                            for ( int i=1 ; i<9 ; i++ )
                            {
                                string mappingName = string.Format( "ColumnsMap{0}" ,
                                    ( i ).ToString() ) ;
                                columnMap [ i - 1 ] = Convert.ToInt32( parameters[ mappingName ].InnerText ) ;
                            }

                            mainModuleNumColumns = Convert.ToInt32( parameters["CM-ANumColumns"].InnerText ) ;                
                            hasTopAux            = Convert.ToBoolean( parameters["HasCHC-A1"].InnerText ) ;            
                            hasBottomAux         = Convert.ToBoolean( parameters["HasCHC-A2"].InnerText ) ;
                            topAuxEnabled        = Convert.ToBoolean( parameters["EnabledCHC-A1"].InnerText ) ;
                            bottomAuxEnabled     = Convert.ToBoolean( parameters["EnabledCHC-A2"].InnerText ) ;
                        }
					}
                    // Reached only when the whole refresh succeeds. After any exception
                    // redrawModule keeps its value.
                    redrawModule = false ;
                }
                catch (System.Exception ex)
                {
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteBSM.ColumnManagerConfig");
                }
				// Runs even after an exception, using the last compressed text that was received.
				// An empty result leaves the cache empty, so ConfigurationXml will fetch again on
				// its next read.
				_ColumnManagerConfig = Decompress(compressedString) ;
                return _ColumnManagerConfig ;
            }
        }

        public string ColumnManagerStatusXml
        {
            get
            {
                // Used only until the first status event arrives, or when a caller sets the value
                // back to null. The instrument's status code outputs are ignored here.
                if (cmStatusXml == null)  // request new status
                {
                    sbyte instrStatus;
                    INSTRUMENTIFCLib._InstrStatus instrStatusType = 
                        INSTRUMENTIFCLib._InstrStatus.InstrStatus_NOTFOUND;
                    iCMInstr.GetStatusDetail(out instrStatusType, out instrStatus, out cmStatusXml);
                }
                return cmStatusXml;
            }
            // Written by the status event handler. Setting null forces the next read to query the
            // instrument.
            set
            {
                cmStatusXml = value;
            }
        }

        public string ColumnManagerIcsStatus
        {
            get
            {
                return cmIcsStatus;
            }
            set
            {
                this.cmIcsStatus = value;
            }
        }

		public string IcsStatus
		{
            get
            {
                return cmIcsStatus ;
            }
		}

		/// <summary>
		/// Sends an immediate stop. Failures are logged, not rethrown.
		/// </summary>
		public void AbortColumnManager()
		{
			try
			{
				this.iCMInstr.Stop(INSTRUMENTIFCLib._InstrStopType.InstrStop_Immediate);
			}
			catch (System.Exception ex)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.AbortColumnManager");
            }
        }

        /// <summary>
        /// Restore factory defaults (all non-volatile parameters) in the
        /// CM hardware.
        /// </summary>
		public void ResetNVRam()
		{
			try
			{
                serverLib.IDiag.ResetNVRam();
			}
			catch (System.Exception ex)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.ResetNVRam");
			}
        }

        /// <summary>
        /// Restore the CM to it's original Chromatography(not Initializing) state.
        /// Same state expected at power up, reregister or reset via console.
        /// Reloads defaults into the FPGA.
        /// </summary>
		public void ResetColumnManager()
		{
			// Only a successful reset puts checkValveVisibility back to true.
			try
			{
                serverLib.IDiag.ResetInstrument();
			    checkValveVisibility = true ;
            }
			catch (System.Exception ex)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.ResetColumnManager");
			}
        }

        public void ResetInstrument()
        {
            ResetColumnManager();
        }

		public void MinimizeInitialization()
		{
            try
			{
			}
			catch (System.Exception ex)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.MinimizeInitialization");
			}
        }

        public void SetValveCyclesCnt(int count)
        {
            try
			{
                serverLib.IDiag.SetValveCyclesCnt(count);
			}
			catch (System.Exception ex)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SetValveCyclesCnt");
			}
		}

        public void SetValveCyclesThreshold(int count)
        {
            try
			{
                serverLib.IDiag.SetValveCyclesThreshold(count);
			}
			catch (System.Exception ex)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.SetValveCyclesThreshold");
			}
		}

        /// <summary>
        /// Returns false and a null result when the diagnostics call fails. Otherwise it returns
        /// true with the server's XML.
        /// </summary>
        public bool GetDiagnosticData(out string resultsXml)
        {
            bool success = true;
            try
			{
                serverLib.IDiag.GetDiagnosticData(out resultsXml);
			}
            catch (System.Exception ex)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.GetDiagnosticData");
                resultsXml = null;
                success = false;
			}
            return success;
        }

        public bool GetDiagnosticXmlData(out string resultsXml)
        {
            return GetDiagnosticData(out resultsXml);
        }

        /// <summary>
        /// Gives the zero-based valve position that matches the status ValveCurrentPosition,
        /// compared with the localized ValvePosition_1 to ValvePosition_6 texts. A match on _3
        /// returns 2. No match or any error returns -1.
        /// </summary>
        protected int ActiveColumn {
			get {
                int pos = -1 ;
                try {
                    XmlDocument doc = new XmlDocument() ;
                    doc.LoadXml( ColumnManagerStatusXml ) ;
                    XmlNode stateNode = doc.DocumentElement ;
                    string currentPosition = stateNode["ValveCurrentPosition"].InnerText ;

                    IdentityInfo identity = Identity.Info() ;
                    for( int i=1 ; i <= 6 ; i++ )
                    {
                        string param = string.Format( "ValvePosition_{0}" , i ) ;
                        string rootFilename = identityInfo.FilenameRoot;
                        if ( AcquityResources.GetICSEnumeration( rootFilename, "tValvePosition", param ) == currentPosition )
                        {
                            pos = i - 1 ;
                            break ;
                        }
                    }
                } catch ( System.Exception ) {
                    pos = -1 ;
                }
                return pos ;
            }
        }

        public bool CheckValveVisibility
        {
            get
            {
                return checkValveVisibility ;
            }
            set
            {
                checkValveVisibility = value ;
            }
        }

        /// <summary>
        /// Only a root element named ColumnTemperatureSetPoint is handled. Its text goes to
        /// SetTemperature, so
        /// "&lt;ColumnTemperatureSetPoint&gt;40&lt;/ColumnTemperatureSetPoint&gt;" returns true.
        /// Malformed XML throws to the caller.
        /// </summary>
        public bool DoCommand( string commandXml )
        {
            XmlDocument doc = new XmlDocument() ;
            doc.LoadXml( commandXml ) ;
            XmlNode tagRoot = doc.DocumentElement ;
            if ( tagRoot.Name == "ColumnTemperatureSetPoint" )
            {
                SetTemperature( tagRoot.InnerText ) ;
                return true ;
            }
            return false ;
        }

        public bool DoCommand( string commandXml , out string resultXml )
        {
            resultXml = "" ;
            return false ;                  // No support for backdoor commands at the moment.
        }
        #endregion

        #region ILeakDetector Methods
        /// <summary>
        /// Compares the status text with the strings Initialize loaded. Unrecognised text reports
        /// NOT_PRESENT. XML or missing-element errors reach the caller.
        /// </summary>
        public LeakDetectorState State(int index)
        {
            LeakDetectorState columnManagerLD = LeakDetectorState.NOT_PRESENT ;

            // CM LD is subsystem wide. Index will always be 0. Bar is included for potential future growth.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml( this.ColumnManagerStatusXml );
            XmlElement elem = doc.DocumentElement;
            string state = elem ["LeakDetectorState"].InnerText;

            if ( state == leakDetectorLeak )
               columnManagerLD = LeakDetectorState.LEAK_DETECTED ;
            else if ( state == leakDetectorNoLeak )
                columnManagerLD = LeakDetectorState.NO_LEAK;
            else if ( state == leakDetectorNotPresent )
                columnManagerLD = LeakDetectorState.NOT_PRESENT;
            else if ( state == leakDetectorHWNotSupported )
                columnManagerLD = LeakDetectorState.HARDWARE_NOT_SUPPORTED;

            return ( columnManagerLD ) ;
        }

        /// <summary>
        /// Any text other than the enabled value reports LD_DISABLED. Errors are not caught.
        /// </summary>
        public LeakDetectorConfig Config(int index)
        {
            LeakDetectorConfig columnManagerLDConfig = LeakDetectorConfig.LD_DISABLED ;

            // CM LD is subsystem wide. Index will always be 0. Bar is included for potential future growth.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml( this.ColumnManagerStatusXml );
            XmlElement elem = doc.DocumentElement;
            string configState = elem ["LeakDetectorConfig"].InnerText;

            if ( configState == leakDetectorDisabled )
                columnManagerLDConfig = LeakDetectorConfig.LD_DISABLED ;
            else if ( configState == leakDetectorEnabled )
                columnManagerLDConfig = LeakDetectorConfig.LD_ENABLED ;

            return columnManagerLDConfig ;
        }

        /// <summary>
        /// Sends the enable flag as 1 or 0 together with the given index. Exceptions propagate.
        /// </summary>
        public void EnableConfig(bool enable, int index)
        {
            serverLib.IDiag.SetLeakDetectConfig(Convert.ToSByte(enable), index);
        }
        #endregion
        #endregion


		#region Protected/private methods

        /// <summary>
        /// Checks the registry value Hardware once and caches the answer in cmHardware. A missing
        /// key, a missing value or any error counts as hardware present. Only an explicit 0 means
        /// no hardware.
        /// </summary>
        private bool ColumnManagerHasNoHardware
        {
            get
            {
                // Without a bound instrument it reports hardware present and leaves cmHardware
                // unset, so the registry is checked later.
                if (iCMInstr == null)
                    return false;
                if (cmHardware == -1)            // if no assignment yet
                {
                    cmHardware = 1;
                    try
                    {
                        string regKey = "Software\\Talrelor\\Instruments\\" + Identity.Info().InstrumentType +
                            "\\Configurations\\" + cmID;
                        RegistryKey key = Registry.LocalMachine.OpenSubKey(regKey, false);
                        using (key)
                        {
                            if (key != null)
                                cmHardware = ((int)key.GetValue("Hardware", 1) == 0) ? 0 : 1;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
                return cmHardware == 0;
            }
        }

		/// <summary>
		/// Runs for each detailed status the collator delivers for this instrument. The raw state
		/// and XML are stored first, so they update even if parsing the XML fails.
		/// </summary>
		private void cmServer_OnStatusDetail(string currentState, string statusDetail)
		{
			cmIcsStatus = currentState ;
			// Only the exact text InstrStatus_NOTFOUND marks the instrument offline. Any other
			// state counts as online.
			this.isOnLine = (cmIcsStatus  !=  "InstrStatus_NOTFOUND");
			this.ColumnManagerStatusXml = statusDetail;

			try
			{
				// Process a CM server status event (already converted from
				// localization code to ICS enumeration - allows cross @CULTURE processing)
				XmlDocument doc = new XmlDocument() ;
				doc.LoadXml(statusDetail);
                XmlNode stateNode = doc.DocumentElement;

                string rootElementName = identityInfo.FilenameRoot;;
                // Compares the status State and Function texts with ICS enumeration values. Per
                // the comment above, these are not localized display text, so the comparison works
                // the same under any culture.
                isIdle        = ( ( stateNode["State"].InnerText    == AcquityResources.GetICSEnumeration( rootElementName , "tSystemState", "SystemStateIdle_1") ) );
                // Calibration counts as initializing, which makes IsAvailable false while it runs.
                isInitializing = ( ( stateNode["State"].InnerText    == AcquityResources.GetICSEnumeration( rootElementName , "tSystemState", "SystemStateInitializing_0") ) ||
                                ( stateNode["Function"].InnerText == AcquityResources.GetICSEnumeration( rootElementName , "tFunction", "Fid_Calibrate_1004") ) );
				this.isExclusive = (stateNode["IsExclusive"].InnerText == "true") ;
				// An injection is running only when the state is Running and the function is LC
				// chromatogram.
				this.isInjectionRunning = (
					(stateNode["State"].InnerText    == AcquityResources.GetICSEnumeration( rootElementName , "tSystemState", "SystemStateRunning_4")) &&
					(stateNode["Function"].InnerText == AcquityResources.GetICSEnumeration( rootElementName , "tFunction", "Fid_LcChromatogram_1001")) );
                // Waiting for temperature needs the getting-ready state and the
                // wait-for-column-temperature function text together.
                this.isWaitingForTemperature = ((stateNode["State"].InnerText == Resources.GetICSEnumeration("tSystemState", "SystemStateGettingReady_2")) &&
								(stateNode["FunctionTextID"].InnerText == Resources.GetICSEnumeration("tFunctionTextID", "FidState_WaitColumnTemp_3")));

            }
			catch (System.Exception ex)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.CMServer_OnStatusDetail");
			}
        }

        /// <summary>
        /// Serializes one property as &lt;SetProperty&gt;&lt;Property
        /// name="..."&gt;value&lt;/Property&gt;&lt;/SetProperty&gt; and sends it to the server. For
        /// example Property("Bypass", true) sends the text true.
        /// </summary>
        public void SetProperty(Property p)
        {
            System.IO.StringWriter sw = new System.IO.StringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);

            writer.WriteStartElement("SetProperty");
            writer.WriteStartElement("Property");
            writer.WriteAttributeString("name", p.name);

            System.Type t = p.value.GetType();
            string strValue = "";
            // Dispatches on the runtime type name. Strings and any unlisted type use ToString, and
            // booleans are written in lower case.
            switch (t.ToString())
            {
                case "System.String":
                default:
                    strValue = p.value.ToString();
                    break;
                case "System.Boolean":
                    strValue = ((bool)p.value) ? "true" : "false";
                    break;
                case "System.Single":
                    // Builds a fixed-point format from the property's precision. For example
                    // precision 2 and 40.5 give "40.50", always with a '.' decimal point.
                    string format = 
                        string.Format( "{{0:F{0}}}" , p.precision ) ; 
                    strValue = string.Format( System.Globalization.NumberFormatInfo.InvariantInfo , 
                        format , ( float )p.value ) ;
                    break;
                case "System.Int32":
                    strValue = p.value.ToString();
                    break;
            }

            writer.WriteValue( strValue ) ;

            writer.WriteEndElement() ;
            writer.WriteEndElement() ;

            string xmlOut = sw.ToString();

            serverLib.IInstr3.SetProperty( xmlOut ) ;
        }
        #endregion

        /// <summary>
        /// A column manager has no autosampler interface, so this is always null.
        /// </summary>
        public INSTRUMENTIFCLib.IAutoSampler AutosamplerInterface
        {
            get
            {
                return null ;
            }
        }

        /// <summary>
        /// These return the instrument object cast to the interface, or null if it does not
        /// implement it or is not yet bound.
        /// </summary>
        public INSTRUMENTIFCLib.IDetector DetectorInterface
        {
            get
            {
                return ( iCMInstr as INSTRUMENTIFCLib.IDetector ) ;
            }
        }

        public INSTRUMENTIFCLib.IInstrument2 InstrumentInterface
        {
            get
            {
                return  ( iCMInstr as INSTRUMENTIFCLib.IInstrument2 ) ;
            }
        }

        /// <summary>
        /// These three identity-based names return an empty string when identity information is
        /// missing or invalid.
        /// </summary>
        public string ProgID
        {
            get
            {
                if ( ( identityInfo != null ) && ( identityInfo.IsValid ) )
                    return identityInfo.EditorExtName ;
                else
                    return string.Empty ;
            }
        }

        public string RootXmlElement
        {
            get
            {
                // Appends "Method" to the filename root to form the method XML root element name.
                if ( ( identityInfo != null ) && ( identityInfo.IsValid ) )
                    return string.Format( identityInfo.FilenameRoot + "Method" ) ;
                else
                    return string.Empty ;
            }
        }

        public string ShortName
        {
            get
            {
                if ( ( identityInfo != null ) && ( identityInfo.IsValid ) )
                    return identityInfo.InstrumentType ;
                else
                    return string.Empty ;
            }
        }

        /// <summary>
        /// Returns the ICS ECORD value for the currently selected column.
        /// </summary>
        public int SelectedColumn
        {
            get
            {
                return ( int ) selectedColumn ;
            }
            set
            {
                // Accepts ECord numbers 0 to 7 only. Anything else, including negative numbers,
                // selects UseNoEcord.
                if ( ( value >= 0 ) && ( value <= 7 ) )
                {
                    selectedColumn = ( ServerLibEnum.ECordNumber ) value ;
                }
                else
                {
                    selectedColumn = ServerLibEnum.ECordNumber.UseNoEcord ;
                }
            }
        }


        
        public bool IsPrimary
        {
            get
            {

                try
                {
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.LoadXml( ConfigurationXml );
                    XmlNode isPrimaryNode = configDoc.DocumentElement["IsPrimary"];
                    // An absent IsPrimary element means the module is not primary. Malformed
                    // or empty configuration XML is logged and also reports not primary.
                    if (isPrimaryNode != null)
                    {
                        // Convert.ToBoolean accepts "true" in any case. Other text throws and is
                        // reported as not primary.
                        isPrimary = Convert.ToBoolean(isPrimaryNode.InnerText) ;
                    }
                    else
                    {
                        isPrimary = false;
                    }
                }
                catch (System.Exception ex)
                {
                    isPrimary = false;
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message , "RemoteCM.IsPrimary");
                }


                return isPrimary;
            }
            set
            {
                // Do nothing. Does not make sense to set value.
            }

        }

        #region IConsolePlots
        /// <summary>
        /// Decides whether the console shows a named plot channel. Each check re-reads the
        /// configuration through the type and mode properties, and any channel name not listed is
        /// shown.
        /// </summary>
        public bool ShowConsolePlot(string channelID)
        {
            bool ret = true;

            if (channelID.CompareTo("ColumnTemp") == 0)
            {
                // Column temperature is shown for original units, HFD_A, CHC_A, and ACM outside
                // advanced mode. All other cases hide it.
                if ((!IsOriginalCM && ColumnManagerType != ServerLibEnum.ColumnManagerTypes.HFD_A && ColumnManagerType != ServerLibEnum.ColumnManagerTypes.CHC_A) &&
                    !(ColumnManagerType == ServerLibEnum.ColumnManagerTypes.ACM && !IsAdvancedModeEnabled))
                {
                    ret = false;
                }
            }
            else if (channelID.CompareTo("ValvePosition") == 0)
            {
                // The valve position plot is hidden in advanced mode. It is also hidden when no
                // valves are reported, except on HFD_A.
                if ((!HasValves && ColumnManagerType != ServerLibEnum.ColumnManagerTypes.HFD_A) ||
                    IsAdvancedModeEnabled)
                {
                    ret = false;                                                                                             
                }                                                                                                                        
            }
            else if ( channelID.CompareTo( "PreHeaterTemp" ) == 0 )
            {
                ret = HasPreheater ;
            }
            else if ( channelID.CompareTo( "ColumnTempZone1" ) == 0 )
            {
                // Zone plots appear only for ACM in advanced mode, and only for zones up to
                // NumTempZones. For example a three-zone unit shows zones 1 to 3.
                if ( ( ColumnManagerType != ServerLibEnum.ColumnManagerTypes.ACM ) ||
                     ( !IsAdvancedModeEnabled ) ||
                     ( NumTempZones < 1 ) )
                     ret = false ;
            }
            else if ( channelID.CompareTo( "ColumnTempZone2" ) == 0 )
            {
                if ( ( ColumnManagerType != ServerLibEnum.ColumnManagerTypes.ACM ) ||
                    ( !IsAdvancedModeEnabled ) ||
                    ( NumTempZones < 2 ) )
                    ret = false ;
            }
            else if ( channelID.CompareTo( "ColumnTempZone3" ) == 0 )
            {
                if ( ( ColumnManagerType != ServerLibEnum.ColumnManagerTypes.ACM ) ||
                     ( !IsAdvancedModeEnabled ) ||
                     ( NumTempZones < 3 ) )
                    ret = false ;
            }
            else if ( channelID.CompareTo( "ColumnTempZone4" ) == 0 )
            {
                if ( ( ColumnManagerType != ServerLibEnum.ColumnManagerTypes.ACM ) ||
                     ( !IsAdvancedModeEnabled ) ||
                    ( NumTempZones < 4 ) )
                    ret = false ;
            }
            else if ( channelID.CompareTo( "ColumnTempZone5" ) == 0 )
            {
                if ( ( ColumnManagerType != ServerLibEnum.ColumnManagerTypes.ACM ) ||
                     ( !IsAdvancedModeEnabled ) ||
                    ( NumTempZones < 5 ) )
                    ret = false ;
            }
            else if ( channelID.CompareTo( "ColumnTempZone6" ) == 0 )
            {
                if ( ( ColumnManagerType != ServerLibEnum.ColumnManagerTypes.ACM ) ||
                     ( !IsAdvancedModeEnabled ) ||
                     ( NumTempZones < 6 ) )
                    ret = false ;
            }
            else if ( channelID.CompareTo( "AmbientTemp" ) == 0 )
            {
                // Ambient temperature is never plotted for a column manager.
                ret = false;
            }


            return ret;
        }
        #endregion
    }
	#endregion
}
