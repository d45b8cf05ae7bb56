/*
 * Exposes a COM sample manager and its diagnostic and organizer interfaces to remoting clients.
 * Initialize takes the instrument from serverLib.IInstr, identifies it by SM ID and subscribes
 * smServer_OnStatusDetail, which keeps the status strings and state flags current. Most commands
 * forward to serverLib.IDiag or iElevatorDiagnostics, log exceptions and return nothing or a
 * success flag. Hardware presence and limits are parsed from the decompressed configuration XML,
 * or from Globals.DebugScanXml when set, and some are cached. Plate setup files become the
 * instrument's bed layout, and startup runs on a thread whose work StartupProc supplies.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;

using ICSClient;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;

using INSTRUMENTIFCLib;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Wrapper class that creates .NET versions of COM ICS SM and BSM interfaces
	/// </summary>
	public abstract class RemoteCoreSM : MarshalByRefObject, IRemoteSM, IInstrumentBase2, IInstrumentBase, IRemoteSM3, IRemoteSM2, IConsolePlots, IRemoteSMStatus, IRemoteSmartColumn, IInstrumentInterfaces, IEditorManager, ILeakDetector, IRemoteStartup
	{
		// Token for identifying one of the ICS interfaces
        internal string icsTokenName = "AcquitySM";
		// Sample Manager ID
        private string smID;

		/// <summary>
		/// Three-state cache owned by AutosamplerHasNoHardware. It starts at -1 so that the
		/// registry is read only on the first call made after an instrument exists.
		/// </summary>
		private int autosamplerHardware = -1;

        // Variables that hold the values of different components of the flow path
        private string roleRoot = "SM";
        /// <summary>
        /// Stays empty until an ApplyRole overload or the RoleID setter assigns it. It is only
        /// stored and returned here.
        /// </summary>
        private string roleID = "";
        private string _roleName = "";

        // Keep a pointer to the ICL instrument
        protected IServerLib serverLib;
		/// <summary>
		/// Set once by Initialize from serverLib.IInstr. Configuration, status, exclusivity and the
		/// interface casts all go through it, and several of them throw while it is still null.
		/// </summary>
		protected IInstrument iSMInstr;
        /// <summary>
        /// Holds the last status detail XML. The status event handler writes it, the
        /// AutosamplerStatusXml getter fills it on demand, and State and Config parse it.
        /// </summary>
        private string autoStatusXml;
        /// <summary>
        /// Holds the last state string delivered by a status event. AutosamplerIcsStatus and
        /// IcsStatus both return it, and IsOnLine compares it against the not-found state.
        /// </summary>
        private string autoIcsStatus;

        private string productName;
        /// <summary>
        /// Supplies the file name root for the localized enumeration lookups, the instrument type
        /// used in the registry path and ShortName, and the method root element and editor name.
        /// </summary>
        private IdentityInfo identityInfo = Identity.Info();
		private int roleIndex;
		private int roleCount;
		// The current rank of this instrument
		private int rank;
	    /// <summary>
	    /// isExclusive, isError, isInitializing and isInjectionRunning are rewritten from each
	    /// parsed status event. isIdle starts true, so IsIdle reports idle before the first event
	    /// arrives.
	    /// </summary>
	    private bool isExclusive;
		private bool isIdle = true;
		private bool isError;
		private bool isInitializing;
	    /// <summary>
	    /// Set to true once Initialize has identified the instrument and attached the status
	    /// handler. It is never cleared in this class, so that setup runs at most once per object.
	    /// </summary>
	    private bool isSMInitialized;
		private bool isInjectionRunning;

		/// <summary>
		/// Gives the length of the zero-filled array that GetSampleOrganizerWork returns.
		/// </summary>
		const int NUM_SHELVES = 21;

		// Cached values, used to minimize instrument queries
		private bool hasElevator;
		private bool hasColumnHeater;
		private bool hasPreHeater;
		private bool hasSampleOrganizerTemp;
		private bool hasSampleHeaterCooler;
		/// <summary>
		/// These defaults match the fallbacks that MinColumnHeaterTemp and MaxColumnHeaterTemp
		/// return when the configuration cannot supply a limit.
		/// </summary>
		private float minColumnHeaterTemp = 4.0f;
		private float maxColumnHeaterTemp = 65.0f;
		/// <summary>
		/// Each of these flags turns true only after a value has been read from the configuration.
		/// ResetAutosampler clears all four, so the next property read asks the instrument again.
		/// </summary>
		private bool hasSampleHtrCoolerPresenceBeenDetermined = false;
		private bool hasColumnHtrPresenceBeenDetermined = false;
		private bool hasMinColumnHtrTempBeenDetermined = false;
		private bool hasMaxColumnHtrTempBeenDetermined = false;

		// Leak Detector Strings
		private string leakDetectorLeak;
		/// <summary>
		/// Each of these holds a localized enumeration string loaded by Initialize. State and
		/// Config compare the raw status text against them.
		/// </summary>
		private string leakDetectorNoLeak;
		private string leakDetectorNotPresent;
		private string leakDetectorHWNotSupported;
		private string leakDetectorDisabled;
		private string leakDetectorEnabled;

		/// <summary>
		/// SetSampleOrganizerValues rebuilds this XML, and DoCommand returns it as the result of a
		/// HasSampleOrganizer request.
		/// </summary>
		private string hasSampleOrganizerXml = "";

		/// <summary>
		/// Turns true only after GetSampleOrganizerID completes without an exception. HasElevator
		/// and DoCommand use it to query the organizer just once.
		/// </summary>
		private bool hasGetSampleOrganizerIDBeenCalled = false;

		// Trizaic support
		private bool hasTrizaicPresenceBeenDetermined = false;
		private bool hasTrizaic;
		private bool isTrizaicChipConnected;

        // Keep a pointer to the ICS startup thread
        protected Thread startupThread;
		/// <summary>
		/// Together with productid, this caches the ProductID result. It is set only when a
		/// ProductID element was found in the configuration.
		/// </summary>
		protected bool hasProductIdBeenDetermined = false;
		protected ServerLibEnum.ProductId productid;
		/// <summary>
		/// RunStartup stores this before it starts the startup thread.
		/// </summary>
		private bool deferSetupMethod = false;
		// Keep track of the instrument state during startup/stanzby process
		protected Stage startupStage = Stage.Null;
		/// <summary>
		/// Written only through SetState. It is read back through StartupState, which
		/// AdvanceStartup consults.
		/// </summary>
		protected StState startupState;
		private object syncObject = new object();
		private List<string> disabledChannels = new List<string>();

        /// <summary>
        /// Constructor
        /// </summary>
        public RemoteCoreSM()
        {

        }

        /// <summary>
        /// Initialize SM communication and set variables that need to be re-initialed even between experiments
        /// </summary>
        protected void Initialize(object temp, string id)
        {
            // The ID is stored before the guard, so Name and InstrumentType follow the latest ID
            // even when the instrument setup below is skipped.
            smID = id;
            try
            {
                // The guard keeps a repeat Initialize from identifying the instrument again and
                // from adding a second status handler to the same buffer.
                if (smID != "" && !isSMInitialized)
                {
                    // If serverLib has not been set yet, this throws. The empty catch swallows it,
                    // and isSMInitialized stays false so a later call can retry.
                    iSMInstr = serverLib.IInstr;
                    // The instrument is identified before the status buffer is registered, so the
                    // status events that follow belong to this SM ID.
                    iSMInstr.Identify(smID, -1);
                    // The collator gives one buffer per SM ID. The handler is attached before
                    // isSMInitialized is set, so an exception here also allows a retry.
                    ChannelBuffer buf = StatusCollator.TheCollator.AddInstrument(smID);
                    buf.DetailedStatusArrived += 
                        new ChannelBuffer.DetailedStatusEventHandler(smServer_OnStatusDetail);
                    isSMInitialized = true;
					// This clears the elevator flag and organizer XML until the organizer is
					// actually queried.
					SetSampleOrganizerValues("", "");

					// The same root is later used for the state lookups in
					// smServer_OnStatusDetail, so both sets of strings come from one resource
					// file.
					string filenameRoot = this.identityInfo.FilenameRoot;
					// These localized enumeration strings are what State and Config compare the
					// status values against. Until this runs, those lookups match only null
					// values.
					leakDetectorLeak = AcquityResources.GetICSEnumeration(filenameRoot, "tLeakDetectorState", "LeakDetectorState_1");
					leakDetectorNoLeak = AcquityResources.GetICSEnumeration(filenameRoot, "tLeakDetectorState", "LeakDetectorState_2");
					leakDetectorNotPresent = AcquityResources.GetICSEnumeration(filenameRoot, "tLeakDetectorState", "LeakDetectorState_3");
					leakDetectorHWNotSupported = AcquityResources.GetICSEnumeration(filenameRoot, "tLeakDetectorState", "LeakDetectorState_4");
					leakDetectorDisabled = AcquityResources.GetICSEnumeration(filenameRoot, "tLeakDetectorConfig", "LeakDetectorConfig_1");
					leakDetectorEnabled = AcquityResources.GetICSEnumeration(filenameRoot, "tLeakDetectorConfig", "LeakDetectorConfig_2");
				}

                // Always read plate setup during intitialization of NFB
                if (Globals.IsNonTalrelorDataSystem)
                {
                    // The plate setup is read even when smID is empty or the instrument was
                    // already initialized.
                    ReadPlateSetup();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returning null gives the remoting object an infinite lease, so it is not collected while
        /// clients hold proxies.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #region IRemoteSM Members

        /// <summary>
        /// Invokes COM methods to acquire exclusive control of the SM
        /// </summary>
        public void RequestExclusive(out sbyte granted)
        {
            // Reports not granted when there is no instrument.
            granted = 0;
            // When iSMInstr is null, granted keeps the 0 assigned above and no device call is
            // made.
            if (iSMInstr != null)
            {
                // The instrument overwrites granted with its own answer. The requester is
                // identified by the literal name "Console".
                iSMInstr.RequestExclusive("Console", out granted);
            }
        }

        /// <summary>
        /// Invokes COM methods to give up exclusive control of the SM
        /// </summary>
        public void ReleaseExclusive()
        {
            // When iSMInstr is null, nothing is sent and the call returns quietly.
            if (iSMInstr != null)
            {
				iSMInstr.ReleaseExclusive();
            }
        }

		/// <summary>
		/// Gets the context, returning what function the SM is currently performing (StartFunction, StopFunction, ...)
		/// </summary>
		public string GetContext()
		{
			// The result is empty when IDiag is null or when the COM call throws. The exception is
			// swallowed without logging.
			string returnValue = string.Empty;

			if (serverLib.IDiag != null)
			{
				try
				{
					returnValue = serverLib.IDiag.GetContext();
				}
				catch (System.Exception)
				{
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Invokes a command to have the device parse its firmware response buffer
		/// </summary>
		public void UpdateStatus()
		{
		}

        public void PrimeAutosampler(int numberOfPrimes, bool SampSyrOnly)
        {
            try
            {
                // Convert.ToSByte(bool) yields 1 for true and 0 for false, the flag form these COM
                // calls take. A null serverLib or IDiag surfaces as an exception that is logged
                // like any device error.
                serverLib.IDiag.PrimeSystem(numberOfPrimes, Convert.ToSByte(SampSyrOnly));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.PrimeAutosampler");
            }
        }

		/// <summary>
		/// Maps the remoting enum onto its ServerLibEnum counterpart. Any value other than CW or
		/// CCW falls to the default and sends nothing.
		/// </summary>
		public void ShutterMotorMoveDiag(MotorLocations location)
		{
			switch (location)
			{
				case Remote.MotorLocations.CCW:
					ShutterMotorMoveDiag(Remote.ServerLibEnum.MotorLocations.CCW);
					break;

				case Remote.MotorLocations.CW:
					ShutterMotorMoveDiag(Remote.ServerLibEnum.MotorLocations.CW);
					break;

				default:
					break;
			}
		}

		public void ShutterMotorMoveDiag(Remote.ServerLibEnum.MotorLocations location)
        {
            try
            {
                // The enum crosses the COM boundary as its underlying int value.
                serverLib.IDiag.ShutterMotorMoveDiag((int)location);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ShutterMotorMoveDiag");
            }
        }

        /// <summary>
        /// True means only that the command was issued without an exception. The test outcome is
        /// fetched separately through GetDynamicTestWashSyrResults.
        /// </summary>
        public bool DynamicTestWashSyr()
		{
			// return true for success
			bool returnValue = true;
            try
            {
                serverLib.IDiag.DynamicTestWashSyr();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.DynamicTestWashSyr");
                returnValue = false;
            }
			return returnValue;
		}

		public void ZPrimeMoveDiag(ZPrimeAxisLocations location)
		{
			// This switch has no default, so a location that matches none of the three cases is
			// ignored without a device call.
			switch (location)
			{
				case Remote.ZPrimeAxisLocations.Bottom:
					ZPrimeMoveDiag(ServerLibEnum.ZPrimeAxisLocations.Bottom);
					break;

				case Remote.ZPrimeAxisLocations.Top:
					ZPrimeMoveDiag(ServerLibEnum.ZPrimeAxisLocations.Top);
					break;

				case Remote.ZPrimeAxisLocations.Wash:
					ZPrimeMoveDiag(ServerLibEnum.ZPrimeAxisLocations.Wash);
					break;

			}
		}

		public void ZPrimeMoveDiag(Remote.ServerLibEnum.ZPrimeAxisLocations location)
		{
			try
			{
				serverLib.IDiag.ZPrimeMoveDiag((int)location);
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ZPrimeMoveDiag");
			}
		}

		/// <summary>
		/// A true result reports only that the command was accepted. The measured outcome comes
		/// from GetTestBackPressRegResults.
		/// </summary>
		public bool TestBackPressReg()
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.TestBackPressReg();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.TestBackPressReg");
                returnValue = false;
            }
            return returnValue;
        }

		public void SetInjectValvePosition(InjectValvePosition position)
		{
			// Only the four listed positions are forwarded. Other values are ignored, whereas
			// DoCommand casts its raw integer straight to the ServerLibEnum overload.
			switch (position)
			{
				case InjectValvePosition.Inject:
					SetInjectValvePosition(ServerLibEnum.InjectValvePosition.Inject) ;
					break ;

				case InjectValvePosition.Load:
					SetInjectValvePosition(ServerLibEnum.InjectValvePosition.Load) ;
					break ;

				case InjectValvePosition.Lock:
					SetInjectValvePosition(ServerLibEnum.InjectValvePosition.Lock) ;
					break ;

				case InjectValvePosition.Tune:
					SetInjectValvePosition(ServerLibEnum.InjectValvePosition.Tune) ;
					break ;
			}
		}

		public void SetInjectValvePosition(Remote.ServerLibEnum.InjectValvePosition position)
        {
            try
			{
				serverLib.IDiag.SetInjectValvePosition((int)position);
			}
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetInjectValvePosition");
            }
        }


        public void SetTrappingValvePosition(int position)
        {
            try
            {
                // This call passes 1 as the first flag, while
                // SetTrappingValvePositionNonDiagnostic passes 0. DoCommand's
                // SetTrappingValvePositionDiagnostic command reaches this method, and the position
                // is passed through unchanged.
                serverLib.iNanoSM.SetTrappingValvePosition(Convert.ToSByte(true), position);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetTrappingValvePosition");
            }
        }

        /// <summary>
        /// Unlike the valve and motor calls, this method takes the ServerLibEnum value directly and
        /// has no remoting-enum overload.
        /// </summary>
        public void SetNeedlePosition(ServerLibEnum.NeedlePosition position)
        {
            try
			{
				serverLib.IDiag.SetNeedlePosition((int)position);
			}
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetNeedlePosition");
            }
        }

        public void SetTrayPosition(int degrees)
        {
            try
            {
                serverLib.IDiag.SetTrayPosition(degrees);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetTrayPosition");
            }
        }

        public bool SetClockTime(uint time)
		{
			// This method returns false both when IDiag is null and when the call throws. It
			// returns true only after SetClockTime has returned normally.
			bool returnValue = false;
			try
			{
				if (serverLib.IDiag != null)
				{
					serverLib.IDiag.SetClockTime(time);
					returnValue = true;
				}
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetClockTime");
			}
			return returnValue;
		}

		/// <summary>
		/// DoCommand reaches this method through its SetTrappingValvePositionNonDiagnostic command.
		/// It goes through iNanoSM rather than IDiag.
		/// </summary>
		public void SetTrappingValvePositionNonDiagnostic(bool on)
		{
			try
			{
				// On maps to position 1 and off to position 2.
				serverLib.iNanoSM.SetTrappingValvePosition(Convert.ToSByte(false), on ? 1 : 2);
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetTrappingValvePosition");
			}
		}
        
        /// <summary>
        /// This method does nothing, yet DoCommand still reports success for a SysPrep command.
        /// </summary>
        public void SysPrep()
		{

		}

        public void RunDiagnostic(string xml)
        {
            try
            {
                // An empty string sends nothing. A null string throws on Length, and the exception
                // is caught and logged.
                if (xml.Length > 0)
                {
                    serverLib.IDiag.RunDiagnostics(xml);
                }
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.RunDiagnostic");
            }
        }

		public void CalibrateColLeakDetector()
		{
			try
			{
				serverLib.IDiag.CalibrateColLeakDetector();
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.CalibrateColLeakDetector");
			}
		}

		public void SetPressureAssistValve(bool onoff)
		{
			try
			{
				// DiagCommand is the generic command entry. The valve token is cast into its float
				// slot, and the weak wash, strong wash and wash select valves use the same call
				// with different tokens.
				serverLib.IDiag.DiagCommand(
					(uint)ServerLibEnum.DiagCommand.SetValve,	// diagCommandToken:
					(float)ServerLibEnum.DiagValve.PressAssist,	// valveToken:
					onoff?1:0,									// valveState: on=1 and off=0
					0,											// reserved1:
					""											// reserved2:
					);											// diagCommand
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetPressureAssistValve");
			}
		}

        /// <summary>
        /// The catch assigns null to resultsXml because an out parameter must be set on every path.
        /// Callers get false together with a null string.
        /// </summary>
        public bool GetStaticTestSampleSyrResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetStaticTestSampleSyrResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetStaticTestSampleSyrResults");
                resultsXml = null;
				returnValue = false;
			}
            return returnValue;
        }

        /// <summary>
        /// Starts the calibration and returns true once the command is accepted.
        /// GetCalibrateAirSensorVolResults returns its outcome later.
        /// </summary>
        public bool CalibrateAirSensorVol()
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.CalibrateAirSensorVol();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.CalibrateAirSensorVol");
                returnValue = false;
            }
            return returnValue;
        }

        public bool GetCalibrateAirSensorVolResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetCalibrateAirSensorVolResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetCalibrateAirSensorVolResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        public void SetColumnTemp(bool on, float temp)
        {
            try
            {
                // Reading HasColumnHeater may parse the configuration. Without a heater the
                // request is dropped without any log entry.
                if (HasColumnHeater)
                {
                    serverLib.IDiag.SetColumnTemp(Convert.ToSByte(on), temp);
                }
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetColumnTemp");
            }
        }

        public void SetSpotLight(bool on)
        {
            try
            {
                serverLib.IDiag.SetSpotLight(Convert.ToSByte(on));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetSpotLight");
            }
        }

        public void SetChamberLight(bool on)
        {
            try
            {
                serverLib.IDiag.SetChamberLight(Convert.ToSByte(on));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetChamberLight");
            }
        }

        public void SetBOSPump(bool on)
        {
            try
            {
                serverLib.IDiag.SetBOSPump(Convert.ToSByte(on));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetBOSPump");
            }
        }

        /// <summary>
        /// This threshold goes through SetInjCntThreshold. The smart column threshold uses a
        /// separate call, SCSetInjCntThreshold, under the instance lock.
        /// </summary>
        public void SetInjCntThreshold(int threshold)
        {
            try
            {
                serverLib.IDiag.SetInjCntThreshold(threshold);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetInjCntThreshold");
            }
        }

        public bool GetTestStaticNeedleSealResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetTestStaticNeedleSealResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetTestStaticNeedleSealResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        public void JogForCalibrateXY(Axes axis, float mmToMove)
        {
            try
            {
                // The axis enum is sent as an int, together with the distance in millimeters.
                serverLib.IDiag.JogForCalibrateXY((int)(axis), mmToMove);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.JogForCalibrateXY");
            }
        }

        // decompress a string by converting it into a stream of bytes
        // and then converting it back to its original form.
        protected string Decompress(string compressedString)
        {
            // Returns an empty string for null or empty input.
            string decompressedString = "";
            try
            {
                if (!string.IsNullOrEmpty(compressedString))
                {
                    // The check assumes every char becomes exactly two bytes in Unicode (UTF-16)
                    // and each byte then becomes one ASCII char. For example, a 5-char input gives
                    // 10 bytes and a 10-char result; bytes above 127 decode as '?'.
                    int uncompressedLength = compressedString.Length * 2; // Length of uncompressed string.

                    // convert the compressed string into a series of 8-bit characters.
                    Encoding unicode = Encoding.Unicode;

                    // Encoding.Unicode is little-endian UTF-16, so for example "A" becomes the
                    // bytes 0x41 and 0x00, which the ASCII step then turns into "A" followed by a
                    // NUL char.
                    byte[] unicodeBytes = unicode.GetBytes(compressedString);

                    // One exception object serves both length checks, so either failure logs the
                    // same message.
                    Exception exc = new System.Exception("Byte count mismatch");

                    // If this check throws, the method returns an empty string. If the later
                    // length check throws, the decoded string is still returned, because it was
                    // assigned before that check.
                    if (unicodeBytes.Length != uncompressedLength)
                    {
                        throw exc;
                    }

                    // convert each character into its ASCII value.
                    ASCIIEncoding asciiBytes = new ASCIIEncoding();
                    decompressedString = asciiBytes.GetString(unicodeBytes, 0, unicodeBytes.Length);

                    if (decompressedString.Length != uncompressedLength)
                    {
                        throw exc;
                    }
                }
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "Decompress()");
            }

            return decompressedString;
        }

        public string AutosamplerConfig
        {
            get
            {
                // If the instrument returns no configuration, Decompress turns the null or empty
                // result into "".
                string configXml = "";

                // Detailed configuration is used when the instrument supports it; otherwise the
                // basic configuration is used. If iSMInstr is null, this throws to the caller.
                IConsoleSupport c = iSMInstr as IConsoleSupport;
                if (c != null)
                {
                    // Each read of this property queries the instrument again, so every property
                    // that parses the configuration costs a device round trip unless it has its
                    // own cache.
                    c.GetConfigurationDetail(out configXml);
                }
                else
                {
                    iSMInstr.GetConfiguration(out configXml);
                }
                return Decompress(configXml);
            }
        }

        public void CalibrateZ()
        {
            try
            {
                serverLib.IDiag.CalibrateZ();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.CalibrateZ");
            }
        }

		/// <summary>
		/// Only CW and CCW are forwarded to the ServerLibEnum overload. Any other position does
		/// nothing.
		/// </summary>
		public void SampSyrMotorMoveDiag(MotorLocations position)
		{
			switch (position)
			{
				case Remote.MotorLocations.CCW :
					SampSyrMotorMoveDiag(Remote.ServerLibEnum.MotorLocations.CCW) ;
					break ;

				case Remote.MotorLocations.CW :
					SampSyrMotorMoveDiag(Remote.ServerLibEnum.MotorLocations.CW) ;
					break ;

				default :
					break ;
			}
		}

		public void SampSyrMotorMoveDiag(Remote.ServerLibEnum.MotorLocations position)
        {
            try
            {
                serverLib.IDiag.SampSyrMotorMoveDiag((int)position);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SampSyrMotorMoveDiag");
            }
        }

		public void SetStrongWashValve(bool onoff)
		{
			try
			{
				serverLib.IDiag.DiagCommand(
					(uint)ServerLibEnum.DiagCommand.SetValve,	// diagCommandToken:
					(float)ServerLibEnum.DiagValve.StrongWash,	// valveToken:
					onoff?1:0,									// valveState: on=1 and off=0
					0,											// reserved1:
					""											// reserved2:
					);											// diagCommand
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetStrongWashValve");
			}
		}

		/// <summary>
		/// A true result reports only that the calibration command was accepted.
		/// GetLeakDetectorCalibResults returns the outcome.
		/// </summary>
		public bool CalibrateBothLeakDetectors()
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.CalibrateBothLeakDetectors();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.CalibrateBothLeakDetectors");
                returnValue = false;
            }
            return returnValue;
        }

		/// <summary>
		/// The status event handler writes this, and IcsStatus and IsOnLine read the same field.
		/// </summary>
		public string AutosamplerIcsStatus
		{
			get
			{
				return autoIcsStatus;
			}
			set
			{
				autoIcsStatus = value;
			}
		}

		public string IcsStatus
		{
			get
			{
				return autoIcsStatus;
			}
		}

        public bool GetStaticTestWashSyrResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetStaticTestWashSyrResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetStaticTestWashSyrResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        public void ChangeWashSyringes()
        {
            try
            {
                serverLib.IDiag.ChangeWashSyringe();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ChangeWashSyringes");
            }
        }

		/// <summary>
		/// AutosamplerName and Name both return the SM ID. Name also labels the startup thread and
		/// keys the startup settings.
		/// </summary>
		public string AutosamplerName
		{
			get
			{
				return smID;
			}
		}

		public string Name
		{
			get
			{
				return smID;
			}
		}

		/// <summary>
		/// This is only stored and returned. It has no link to the ProductID property, which comes
		/// from the configuration.
		/// </summary>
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

		public string SerialNumber
		{
			get
			{
				string serialNumber = "";
				try
				{
					XmlDocument doc = new XmlDocument() { XmlResolver = null };

					// Each read fetches and decompresses the whole configuration again.
					doc.LoadXml(this.AutosamplerConfig);

					XmlNode root = doc.DocumentElement;

					// Throws, which is caught and logged, and returns "" when the configuration
					// has no SerialNumber element.
					serialNumber = root["SerialNumber"].InnerText;
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SerialNumber");
                }
				return serialNumber;
			}
		}

		public string SoftwareVersion
		{
			get
			{
				string version = "";
				try
				{
					XmlDocument doc = new XmlDocument() { XmlResolver = null };

					doc.LoadXml(this.AutosamplerConfig);

					XmlNode root = doc.DocumentElement;

					// A configuration without a FirmwareVersion element throws here. The exception
					// is logged, and the property returns "".
					version = root["FirmwareVersion"].InnerText;
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SoftwareVersion");
                }
				return version;
			}
		}

		public string InstrumentType
		{
			get
			{
				// Only a '#' after position 0 yields a type. For example, "SM#123" gives "SM"; an
				// ID starting with '#' or with no '#' gives null.
				int tokenStart = smID.IndexOf('#');
				if (tokenStart > 0)
				{
					return smID.Substring(0, tokenStart);
				}
				else
				{
					return null;
				}
			}
		}

		public int Rank
		{
			get
			{
				return this.rank;
			}

			set
			{
				this.rank = value;
			}
		}

		/// <summary>
		/// The valve is switched through the generic DiagCommand call with the WeakWash token. A
		/// value of 1 means on and 0 means off.
		/// </summary>
		public void SetWeakWashValve(bool onoff)
		{
			try
			{
				serverLib.IDiag.DiagCommand(
					(uint)ServerLibEnum.DiagCommand.SetValve,	// diagCommandToken:
					(float)ServerLibEnum.DiagValve.WeakWash,	// valveToken:
					onoff?1:0,									// valveState: on=1 and off=0
					0,											// reserved1:
					""											// reserved2:
					);											// diagCommand
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetWeakWashValve");
			}
		}

        public bool GetCalibrateSystemVolTestResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetCalibrateSystemVolTestResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetCalibrateSystemVolTestResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        public bool GetCalibrateTrayResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetCalibrateTrayResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetCalibrateTrayResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// This only starts the calibration. JogForCalibrateXY moves axes during it, and
        /// GetCalibrateXYZpResults returns its results.
        /// </summary>
        public bool StartXYCalibration()
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.StartXYCalibration();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.StartXYCalibration");
                returnValue = false;
            }
            return returnValue;
        }

        public void SetSampleTemp(bool on, float temp)
        {
            try
            {
                // Unlike SetColumnTemp, this call makes no presence check, so the command reaches
                // the instrument even without a sample heater or cooler.
                serverLib.IDiag.SetSampleTemp(Convert.ToSByte(on), temp);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetSampleTemp");
            }
        }

        public void SetBothLights(bool on)
        {
            try
            {
                serverLib.IDiag.SetBothLights(Convert.ToSByte(on));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetBothLights");
            }
        }


        public void WashNeedle(float strongWashVolUl, float weakWashVolUl)
        {
            try
            {
                // Both volumes are passed as given, in the order strong wash, then weak wash.
                serverLib.IDiag.WashNeedle(strongWashVolUl, weakWashVolUl);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.WashNeedle");
            }
        }

        public void ResetAutosampler()
		{
			// The cached heater and cooler facts are cleared so they are re-read from the
			// configuration after the reset. The Trizaic and product ID caches are not cleared
			// here.
			hasColumnHtrPresenceBeenDetermined = false;
			hasMinColumnHtrTempBeenDetermined = false;
			hasMaxColumnHtrTempBeenDetermined = false;
			hasSampleHtrCoolerPresenceBeenDetermined = false;

            try
            {
                serverLib.IDiag.ResetInstrument();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ResetAutosampler");
            }
        }

		/// <summary>
		/// This is an alias for ResetAutosampler, and DoCommand's Reset command calls it.
		/// </summary>
		public void ResetInstrument()
		{
			ResetAutosampler();
		}

        /// <summary>
        /// Enables/Disables both leak detectors
        /// </summary>
        public void EnableBothLeakDetectors(bool enable)
        {
            try
            {
                serverLib.IDiag.EnableBothLeakDetectors(Convert.ToSByte(enable));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.EnableBothLeakDetectors");
            }
        }

        public bool GetTestBackPressRegResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetTestBackPressRegResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetTestBackPressRegResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

		public void ShuttleMotorMoveDiag(MotorLocations location)
		{
			switch (location)
			{
				case Remote.MotorLocations.CCW:
					ShuttleMotorMoveDiag(ServerLibEnum.MotorLocations.CCW);
					break;

				case Remote.MotorLocations.CW:
					ShuttleMotorMoveDiag(ServerLibEnum.MotorLocations.CW);
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Sends the shuttle motor a single CW or CCW diagnostic move.
		/// </summary>
		public void ShuttleMotorMoveDiag(Remote.ServerLibEnum.MotorLocations location)
        {
            try
			{
				serverLib.IDiag.ShuttleMotorMoveDiag((int)location);
			}
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ShuttleMotorMoveDiag");
            }
        }

        public void SetTemperature(string columnSet, string sampleSet)
        {
            try
            {
                // A null columnSet or sampleSet throws at ToUpper once its heater is present. The
                // catch then logs the exception and skips any remaining setpoint.
                string offText = ConsoleTextBox.OffText;
                // Each setpoint is applied only if that hardware is present, so a missing heater
                // or cooler ignores its value. A parse failure on the column value skips the
                // sample value too.
                if (HasColumnHeater)
                {
                    // The off text, compared case-insensitively, turns the heater off instead of
                    // being parsed as a number.
                    if(offText.ToUpper() == columnSet.ToUpper())
                    {
                        serverLib.IDiag.SetColumnTemp(Convert.ToSByte(false), 0.0f);
                    }
                    else
                    {
                        // The zero test parses with the current culture, while the value actually
                        // sent is parsed again with AcquityResources.NumericFormat. For example,
                        // "35" passes both parses and turns the heater on at 35.
                        float tempSetpoint = Convert.ToSingle(columnSet);
                        // A setpoint of zero also turns the heater off instead of sending 0
                        // degrees.
                        if (tempSetpoint == 0.0)
                        {
                            serverLib.IDiag.SetColumnTemp(Convert.ToSByte(false), 0.0f);
                        }
                        else
                        {
                            serverLib.IDiag.SetColumnTemp(Convert.ToSByte(true), Convert.ToSingle(columnSet, AcquityResources.NumericFormat));
                        }
                    }
                }

                // This block mirrors the column block for the sample heater or cooler, using the
                // same off text and the same zero rule.
                if (HasSampleHeaterCooler)
                {
                    if (offText.ToUpper() == sampleSet.ToUpper())
                    {
                        serverLib.IDiag.SetSampleTemp(Convert.ToSByte(false), 0.0f);
                    }
                    else
                    {
                        float tempSetpoint = Convert.ToSingle(sampleSet);
                        if (tempSetpoint == 0.0)
                        {
                            serverLib.IDiag.SetSampleTemp(Convert.ToSByte(false), 0.0f);
                        }
                        else
                        {
                            serverLib.IDiag.SetSampleTemp(Convert.ToSByte(true), Convert.ToSingle(sampleSet, AcquityResources.NumericFormat));
                        }
                    }
                }

            }
            catch (System.Exception e)
            {
                // WriteException records the whole exception rather than only its message.
                TraceLog.WriteException(e, "Error in RemoteSM.SetTemperature");
            }
        }

		public bool GetCalibrateSealResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetCalibrateSealResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetCalibrateSealResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

		/// <summary>
		/// Returns the XML results of HeaterCoolerUserCheck. On failure the result is null and the
		/// method returns false.
		/// </summary>
		public bool GetHeaterCoolerUserCheckResults(out string resultsXml)
		{
			// return true for success
			bool returnValue = true;
			try
			{
				serverLib.IDiag.GetHeaterCoolerUserCheckResults(out resultsXml);
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetHeaterCoolerUserCheckResults");
				resultsXml = null;
				returnValue = false;
			}
			return returnValue;
		}

		public bool GetHeaterCoolerServDiagTestResults(out string resultsXml)
		{
			// return true for success
			bool returnValue = true;
			try
			{
				serverLib.IDiag.GetHeaterCoolerServDiagTestResults(out resultsXml);
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetHeaterCoolerServDiagTestResults");
				resultsXml = null;
				returnValue = false;
			}
			return returnValue;
		}

        public void TurnLightOn(bool sw)
        {
            try
            {
                serverLib.IDiag.TurnLightOn(Convert.ToSByte(sw));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.TurnLightOn");
            }
        }

        public bool GetNeedleSealReadinessResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetNeedleSealReadinessResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetNeedleSealReadinessResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        public bool GetTestNeedleSealResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetTestNeedleSealResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetTestNeedleSealResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        public bool GetCalibrateZResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetCalibrateZResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetCalibrateZResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// ChangeNeedle, ChangeSeal, DisableMotors and ParkInjectValve each send one IDiag command
        /// and only log failures.
        /// </summary>
        public void ChangeNeedle()
        {
            try
            {
                serverLib.IDiag.ChangeNeedle();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ChangeNeedle");
            }
        }

        public void ChangeSeal()
        {
            try
            {
                serverLib.IDiag.ChangeSeal();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ChangeSeal");
            }
        }

        public void DisableMotors()
        {
            try
            {
                serverLib.IDiag.DisableMotors();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.DisableMotors");
            }
        }

        public void ParkInjectValve()
        {
            try
            {
                serverLib.IDiag.ParkInjectValve();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ParkInjectValve");
            }
        }

        /// <summary>
        /// This has the same CW and CCW mapping as the other motor moves, but it drives the wash
        /// syringe motor.
        /// </summary>
        public void WashSyrMotorMoveDiag(MotorLocations position)
		{
			switch (position)
			{
				case Remote.MotorLocations.CCW :
					WashSyrMotorMoveDiag(Remote.ServerLibEnum.MotorLocations.CCW) ;
					break ;

				case Remote.MotorLocations.CW :
					WashSyrMotorMoveDiag(Remote.ServerLibEnum.MotorLocations.CW) ;
					break ;

				default :
					break ;
			}
		}

		public void WashSyrMotorMoveDiag(Remote.ServerLibEnum.MotorLocations position)
        {
            try
			{
				serverLib.IDiag.WashSyrMotorMoveDiag((int)position);
			}
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.WashSyrMotorMoveDiag");
            }
        }

        /// <summary>
        /// True means the dynamic test was started without an exception.
        /// GetDynamicTestSampleSyrResults returns what it measured.
        /// </summary>
        public bool DynamicTestSampleSyr()
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.DynamicTestSampleSyr();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.DynamicTestSampleSyr");
                returnValue = false;
            }
            return returnValue;
        }

        public void SetNeedleSize(float sizeMicroL)
        {
            try
            {
                serverLib.IDiag.SetNeedleSize(sizeMicroL);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetNeedleSize");
            }
        }

		public void SetNeedleType(NeedleType type)
		{
			// Three needle types are mapped. Any other value is ignored without a device call.
			switch (type)
			{
				case NeedleType.LargeBore :
					SetNeedleType(Remote.ServerLibEnum.NeedleType.LargeBore) ;
					break ;

				case NeedleType.MicroBore :
					SetNeedleType(Remote.ServerLibEnum.NeedleType.MicroBore) ;
					break ;

				case NeedleType.StandardBore :
					SetNeedleType(Remote.ServerLibEnum.NeedleType.StandardBore) ;
					break ;

			}
		}

		public void SetNeedleType(Remote.ServerLibEnum.NeedleType type)
        {
            try
			{
				serverLib.IDiag.SetNeedleType((int)type);
			}
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetNeedleType");
            }
        }

        public bool GetLeakDetectorCalibResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetLeakDetectorCalibResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetLeakDetectorCalibResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        public bool GetDynamicTestWashSyrResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetDynamicTestWashSyrResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetDynamicTestWashSyrResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The sample manager detector is enabled here, while EnableColumnLeakDetector and
        /// EnableBothLeakDetectors cover the others. EnableConfig can instead choose a detector by
        /// index.
        /// </summary>
        public void EnableSampManLeakDetector(bool enable)
        {
            try
            {
                serverLib.IDiag.EnableSampManLeakDetector(Convert.ToSByte(enable));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.EnableSampManLeakDetector");
            }
        }

        public bool GetSampleManagerCharacterizationResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetSampleManagerCharacterizationResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetSampleManagerCharacterizationResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        public void SetLoopSize(float sizeMicroL)
        {
            try
            {
                serverLib.IDiag.SetLoopSize(sizeMicroL);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetLoopSize");
            }
        }

		/// <summary>
		/// X moves take named XAxisLocations targets, while Y and Z moves take CW or CCW
		/// directions.
		/// </summary>
		public void XMoveDiag(XAxisLocations location)
		{
			switch (location)
			{
				case XAxisLocations.Needle:
					XMoveDiag(Remote.ServerLibEnum.XAxisLocations.Needle);
					break;

				case XAxisLocations.Sample:
					XMoveDiag(Remote.ServerLibEnum.XAxisLocations.Sample);
					break;

				case XAxisLocations.Wash:
					XMoveDiag(Remote.ServerLibEnum.XAxisLocations.Wash);
					break;
			}
		}

		public void XMoveDiag(Remote.ServerLibEnum.XAxisLocations location)
        {
            try
			{
				serverLib.IDiag.XMoveDiag((int)location);
			}
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.XMoveDiag");
            }
        }

        /// <summary>
        /// This starts the Z calibration sequence. JogForCalibrateZ then makes the adjustments, and
        /// GetCalibrateZResults returns the results.
        /// </summary>
        public void StartZCalibration()
        {
            try
            {
                serverLib.IDiag.StartZCalibration();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.StartZCalibration");
            }
        }

        public void JogForCalibrateZ(float mmToMove)
        {
            try
            {
                serverLib.IDiag.JogForCalibrateZ(mmToMove);
            }

            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.StartZCaJogForCalibrateZlibration");
            }
        }

        public void CalibrateXY()
        {
            try
            {
                serverLib.IDiag.CalibrateXY();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.CalibrateXY");
            }
        }

        /// <summary>
        /// The results of the XY calibration are read here, in the same out-and-bool form as the
        /// other result getters.
        /// </summary>
        public bool GetCalibrateXYZpResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetCalibrateXYZpResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetCalibrateXYZpResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Sets the injection counter itself, while SetInjCntThreshold sets its threshold.
        /// </summary>
        public void SetInjCnt(int count)
        {
            try
            {
                serverLib.IDiag.SetInjCnt(count);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetInjCnt");
            }
        }

		public void SetWashSelectValve(bool onoff)
		{
			try
			{
				serverLib.IDiag.DiagCommand(
					(uint)ServerLibEnum.DiagCommand.SetValve,	// diagCommandToken:
					(float)ServerLibEnum.DiagValve.WashSelect,	// valveToken:
					onoff?1:0,									// valveState: on=1 and off=0
					0,											// reserved1:
					""											// reserved2:
					);											// diagCommand
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetWashSelectValve");
			}
		}

		public void SetSampleSyringeValvePosition(SampleSyringeValvePosition position)
		{
			// Four positions are mapped. Any other value sends nothing.
			switch (position)
			{
				case SampleSyringeValvePosition.Load :
					SetSampleSyringeValvePosition(Remote.ServerLibEnum.SampleSyringeValvePosition.Load) ;
					break ;

				case SampleSyringeValvePosition.Reagent :
					SetSampleSyringeValvePosition(Remote.ServerLibEnum.SampleSyringeValvePosition.Reagent) ;
					break ;

				case SampleSyringeValvePosition.Sample :
					SetSampleSyringeValvePosition(Remote.ServerLibEnum.SampleSyringeValvePosition.Sample) ;
					break ;

				case SampleSyringeValvePosition.Wash :
					SetSampleSyringeValvePosition(Remote.ServerLibEnum.SampleSyringeValvePosition.Wash) ;
					break ;
			}
		}

		public void SetSampleSyringeValvePosition(Remote.ServerLibEnum.SampleSyringeValvePosition position)
		{
			try
			{
				serverLib.IDiag.SetSampleSyringeValvePosition((int)position);

			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetSampleSyringeValvePosition");
            }
		}

		/// <summary>
		/// This is a Y axis move in a CW or CCW direction. Other values are ignored.
		/// </summary>
		public void YMoveDiag(MotorLocations location)
		{
			switch (location)
			{
				case Remote.MotorLocations.CCW:
					YMoveDiag(Remote.ServerLibEnum.MotorLocations.CCW);
					break;

				case Remote.MotorLocations.CW:
					YMoveDiag(Remote.ServerLibEnum.MotorLocations.CW);
					break;

				default:
					break;
			}
		}

		public void YMoveDiag(Remote.ServerLibEnum.MotorLocations location)
		{
			try
			{
				serverLib.IDiag.YMoveDiag((int)location);
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.YMoveDiag");
			}
		}

		public void ZMoveDiag(MotorLocations location)
		{
			switch (location)
			{
				case Remote.MotorLocations.CCW:
					ZMoveDiag(Remote.ServerLibEnum.MotorLocations.CCW);
					break;

				case Remote.MotorLocations.CW:
					ZMoveDiag(Remote.ServerLibEnum.MotorLocations.CW);
					break;

				default:
					break;
			}
		}

		public void ZMoveDiag(Remote.ServerLibEnum.MotorLocations location)
        {
            try
			{
				serverLib.IDiag.ZMoveDiag((int)location);
			}
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ZMoveDiag");
            }
        }

		public void SetSampSyrSize(SampleSyringeSizes size)
		{
			// Each of the eleven remoting sizes maps one to one onto the ServerLibEnum member of
			// the same name. Any other value sends nothing.
			switch (size)
			{
				case SampleSyringeSizes.uL_100:
					SetSampSyrSize(ServerLibEnum.SampleSyringeSizes.uL_100);
					break;

				case SampleSyringeSizes.uL_25:
					SetSampSyrSize(ServerLibEnum.SampleSyringeSizes.uL_25);
					break;

				case SampleSyringeSizes.uL_250:
					SetSampSyrSize(ServerLibEnum.SampleSyringeSizes.uL_250);
					break;

				case SampleSyringeSizes.uL_2500:
					SetSampSyrSize(ServerLibEnum.SampleSyringeSizes.uL_2500);
					break;

				case SampleSyringeSizes.uL_300:
					SetSampSyrSize(ServerLibEnum.SampleSyringeSizes.uL_300);
					break;

				case SampleSyringeSizes.uL_50:
					SetSampSyrSize(ServerLibEnum.SampleSyringeSizes.uL_50);
					break;

				case SampleSyringeSizes.uL_500:
					SetSampSyrSize(ServerLibEnum.SampleSyringeSizes.uL_500);
					break;

				case SampleSyringeSizes.uL_750:
					SetSampSyrSize(ServerLibEnum.SampleSyringeSizes.uL_750);
					break;

				case SampleSyringeSizes.uL_1000:
					SetSampSyrSize(ServerLibEnum.SampleSyringeSizes.uL_1000);
					break;

				case SampleSyringeSizes.uL_1500:
					SetSampSyrSize(ServerLibEnum.SampleSyringeSizes.uL_1500);
					break;

				case SampleSyringeSizes.uL_2000:
					SetSampSyrSize(ServerLibEnum.SampleSyringeSizes.uL_2000);
					break;
			}
		}

		public void SetSampSyrSize(Remote.ServerLibEnum.SampleSyringeSizes size)
		{
			try
			{
				serverLib.IDiag.SetSampSyrSize((int)size);
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetSampSyrSize");
			}
		}

        /// <summary>
        /// The repeat count is passed through unchanged. GetCalibrateSystemVolTestResults reads the
        /// outcome.
        /// </summary>
        public void CalibrateSystemVol(int numRepeats)
        {
            try
            {
                serverLib.IDiag.CalibrateSystemVol(numRepeats);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.CalibrateSystemVol");
            }
        }

        /// <summary>
        /// The caller drives the tray calibration one step number at a time.
        /// GetCalibrateTrayResults returns the results.
        /// </summary>
        public void CalibrateTray(int stepNumber)
        {
            try
            {
                serverLib.IDiag.CalibrateTray(stepNumber);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.CalibrateTray");
            }
        }

        /// <summary>
        /// A true result means the characterization was started.
        /// GetSampleManagerCharacterizationResults returns the data.
        /// </summary>
        public bool SampleManagerCharacterization()
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.SampleManagerCharacterization();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SampleManagerCharacterization");
                returnValue = false;
            }
            return returnValue;
        }

        public bool CalibrateSeal()
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.CalibrateSeal();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.CalibrateSeal");
                returnValue = false;
            }
            return returnValue;
        }

		/// <summary>
		/// Unlike most tests here, this one returns nothing. Failures are only logged, and the
		/// results come from GetHeaterCoolerUserCheckResults.
		/// </summary>
		public void HeaterCoolerUserCheck()
		{
			try
			{
				serverLib.IDiag.HeaterCoolerUserCheck();
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.HeaterCoolerUserCheck");
			}
		}

		public void HeaterCoolerServDiagTest()
		{
			try
			{
				serverLib.IDiag.HeaterCoolerServDiagTest();
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.HeaterCoolerServDiagTest");
			}
		}

        public bool NeedleSealReadinessTest()
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.NeedleSealReadinessTest();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.NeedleSealReadinessTest");
                returnValue = false;
            }
            return returnValue;
        }


        public void ChangeSampleSyringe()
        {
            try
            {
                serverLib.IDiag.ChangeSampleSyringe();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ChangeSampleSyringe");
            }
        }

        public bool GetDynamicTestSampleSyrResults(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetDynamicTestSampleSyrResults(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetDynamicTestSampleSyrResults");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        public bool StaticTestSampleSyr()
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.StaticTestSampleSyr();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.StaticTestSampleSyr");
                returnValue = false;
            }
            return returnValue;
        }

        public bool StaticTestWashSyr()
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.StaticTestWashSyr();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.StaticTestWashSyr");
                returnValue = false;
            }
            return returnValue;
        }

        public bool TestNeedleSeal()
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.TestNeedleSeal();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.TestNeedleSeal");
                returnValue = false;
            }
            return returnValue;
        }

        public bool TestStaticNeedleSeal()
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.TestStaticNeedleSeal();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.TestStaticNeedleSeal");
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Enables/Disables Column Leak Detector
        /// </summary>
        public void EnableColumnLeakDetector(bool enable)
        {
            try
            {
                serverLib.IDiag.EnableColumnLeakDetector(Convert.ToSByte(enable));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.EnableColumnLeakDetector");
            }
        }

		public void CalibrateSampManLeakDetector()
		{
			try
			{
				serverLib.IDiag.CalibrateSampManLeakDetector();
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.CalibrateSampManLeakDetector");
            }
		}

		public void Defrost(bool sampleManager, bool elevator, float defrostTime)
		{
			try
			{
				// The two flags select which units defrost, and defrostTime is passed through
				// unchanged.
				serverLib.IDiag.Defrost(Convert.ToSByte(sampleManager),Convert.ToSByte(elevator),defrostTime);
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.Defrost");
            }
		}

		public void VisualID(int seconds)
		{
			try
			{
                // The duration in seconds is passed to the instrument as given.
                serverLib.IDiag.VisualID(seconds);
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.VisualID");
            }
		}

		public void SetPreheater(ServerLibEnum.PreheaterSet setting)
		{
			try
			{
				// The preheater setting enum is sent as its int value.
				serverLib.IDiag.SetPreheater((int)setting);
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetPreheater");
            }
		}

        /// <summary>
        /// Properties
        /// </summary>
        public string AutosamplerStatusXml
        {
            get
            {
                try
                {
                    // The status is queried only while no status has been cached. After that,
                    // status events keep the value current; a failed query leaves it null so the
                    // next get retries.
                    if (autoStatusXml == null)
                    {
                        sbyte unused;
                        _InstrStatus _iStatus = _InstrStatus.InstrStatus_INITIALIZING;
                        iSMInstr.GetStatusDetail(out _iStatus, out unused, out autoStatusXml);
                    }
                }
                catch (System.Exception)
                {
                    autoStatusXml = null;
                }
                return autoStatusXml;
            }
            set
            {
                // Setting null makes the next get query the instrument again. The status event
                // handler uses this setter to store each new detail.
                autoStatusXml = value;
            }
        }

		public string SmartColumnManufacturingData
		{
			get
			{
				// The smart column calls lock on this instance so that their device reads and
				// writes do not interleave.
				lock (this)
				{
					string xmlData = string.Empty;
					try
					{
						if (this.serverLib.IDiag != null)
						{
							// SCReadData selects the record by number: 1 for manufacturing data, 2
							// for summary data and 3 for sample set and comment data. A failure
							// returns an empty string, not null.
							this.serverLib.IDiag.SCReadData(1, out xmlData);
						}
					}
					catch
					{
						xmlData = string.Empty;
					}

					return xmlData;
				}
			}
		}

		/// <summary>
		/// This runs under the same instance lock as the other smart column calls, and errors are
		/// swallowed without logging.
		/// </summary>
		public void SetSmartColumnInjectionCountThreshold(int injections)
		{
			lock (this)
			{
				try
				{
					if (this.serverLib.IDiag != null)
					{
						this.serverLib.IDiag.SCSetInjCntThreshold(injections);
					}
				}
				catch
				{
				}
			}

		}

		public byte[] ReadSmartColumnManufacturingDataFile()
		{
			lock (this)
			{
				try
				{
					if (this.serverLib.IDiag != null)
					{
						string temp = Path.GetTempPath();
						// A fixed file name in the temp folder is overwritten on every call.
						string serverZipFile = Path.Combine(temp, "columnServer.zip");

						// The instrument writes the zip file to the given path. The file is then
						// read whole into memory and returned as bytes.
						this.serverLib.IDiag.SCReadFile(serverZipFile);

						byte[] byteContents = null;

						using (FileStream stream = new FileStream(serverZipFile, FileMode.Open, FileAccess.Read))
						{
							byteContents = new Byte[stream.Length];
							stream.Read(byteContents, 0, byteContents.Length);
						}

						return byteContents;
					}
				}
				catch (Exception e)
				{
					TraceLog.WriteException(e, "RemoteSM.ReadSmartColumnManufacturingDataFile");
				}
			}

			// Returns an empty array when IDiag is null or the read fails.
			return new byte[] { };
		}

		public string SmartColumnSummaryData
		{
			get
			{
				lock (this)
				{
					string xmlData = string.Empty;
					try
					{
						if (this.serverLib.IDiag != null)
						{
							this.serverLib.IDiag.SCReadData(2, out xmlData);
						}
					}
					catch
					{
						xmlData = string.Empty;
					}

					return xmlData;
				}
			}
		}

		public string SmartColumnSampleSetAndCommentData
		{
			get
			{
				lock (this)
				{
					string xmlData = string.Empty;
					try
					{
						if (this.serverLib.IDiag != null)
						{
							this.serverLib.IDiag.SCReadData(3, out xmlData);
						}
					}
					catch
					{
						xmlData = string.Empty;
					}

					return xmlData;
				}
			}
		}

		public void SetSmartColumnUserComment(string comment)
		{
			lock (this)
			{
				try
				{
					if (this.serverLib.IDiag != null)
					{
						// The comment is sent under the instance lock. When IDiag is null, or when
						// the call throws, nothing happens and nothing is logged.
						this.serverLib.IDiag.SCSetUserComment(comment);
					}
				}
				catch
				{

				}
			}

		}

		public void GetSmartColumnUserComment(out string comment)
		{
			comment = string.Empty;
			try
			{
				// If the call throws, comment keeps the empty string assigned above.
				this.serverLib.IDiag.SCGetUserComment(out comment);
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetSmartColumnUserComment");
			}
		}

		public void SetSwitchState(ServerLibEnum.SMSwitches sw, bool bOn)
		{
			try
			{
				// The switch enum and the on/off flag are both converted to the integer forms the
				// COM call takes.
				serverLib.IDiag.SetSwitchState((int)sw, Convert.ToSByte(bOn));
			}
			catch (System.Exception e)
			{
				TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetSwitchState");
			}
		}

        public bool GetDiagnosticData(out string resultsXml)
        {
            // return true for success
            bool returnValue = true;
            try
            {
                serverLib.IDiag.GetDiagnosticData(out resultsXml);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetDiagnosticData");
                resultsXml = null;
                returnValue = false;
            }
            return returnValue;
        }

        // for legacy support
        public bool GetDiagnosticXmlData(out string resultsXml)
        {
            // This gives the same result as GetDiagnosticData and remains for callers that use the
            // older name.
            return GetDiagnosticData(out resultsXml);
        }

        /// <summary>
        /// Checks if the SM is turned on and communicating
        /// </summary>
        public bool IsOnLine
        {
            get
            {
                // A null status, which exists before the first status event, counts as online.
                return autoIcsStatus != "InstrStatus_NOTFOUND";
            }
        }

        /// <summary>
        /// Checks if the SM is required to exclusively used by the Console
        /// </summary>
        public bool IsExclusive
        {
            get
            {
				// smServer_OnStatusDetail sets this from the IsExclusive element of each status.
				// It is not changed by RequestExclusive or ReleaseExclusive here.
				return isExclusive;
            }
        }

        public bool IsAvailable
		{
			get
			{
				// Available means online, not held exclusively, and not initializing.
				return IsOnLine && !IsExclusive && !isInitializing;
			}
		}

		public bool IsIdle
        {
            get
            {
				// This starts true and then follows the State element of each status event.
				return isIdle;
            }
        }

        public bool IsError
        {
            get
            {
                return isError;
            }
        }

		public string StatusXml
		{
			get
			{
				// StatusXml and ConfigurationXml are interface aliases, and they share the query
				// behavior of the properties they return.
				return AutosamplerStatusXml;
			}
		}

		public string ConfigurationXml
		{
			get
			{
				return AutosamplerConfig;
			}
		}

		public SystemRole Role
		{
			get
			{
				// This always reports the same fixed role value, whatever the SM ID or product.
				return SystemRole.sM2p0;
			}
		}

		public bool IsInjectionRunning
		{
			get
			{
				return isInjectionRunning;
			}
		}

		public string BedLayout
		{
			get
			{
				string bedLayout = null;
				// The getter returns null when the instrument does not implement IAutoSampler. The
				// setter then drops the value without any notice.
				if (this.AutosamplerInterface != null)
				{
					this.AutosamplerInterface.GetBedLayout(out bedLayout);
				}
				return bedLayout;
			}

			set
			{
				if (this.AutosamplerInterface != null)
				{
					this.AutosamplerInterface.SetBedLayout(value);
				}
			}
		}

		public void WarnOnMissingVial(bool sw)
		{
			// Only IDiag is checked for null here, and there is no try, so a COM error reaches the
			// caller.
			if (serverLib.IDiag != null)
			{
				serverLib.IDiag.WarnOnMissingVial(Convert.ToSByte(sw));
			}
		}

		public void RequireEcord(bool sw)
		{
			if (serverLib.IDiag != null)
			{
				serverLib.IDiag.RequireEcord(Convert.ToSByte(sw));
			}
		}

		public bool HasTrizaic
		{
			get
			{
				try
				{
					string debugScanXml = Globals.DebugScanXml;

					// A debug scan, when supplied, is parsed on every call and takes priority over
					// the instrument configuration.
					if (debugScanXml != null)
					{
						// Use the host's supplied status string
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						doc.LoadXml(debugScanXml);

						XmlNode root = doc.DocumentElement;

						XmlNode metaNode = root.SelectSingleNode("//Instrument[Name='Trizaic']");
						if (metaNode != null)
						{
							// Enabled must be exactly "true", so "True" gives false. The
							// configuration branch below uses Convert.ToBoolean, which accepts
							// either case.
							this.hasTrizaic = (metaNode["Enabled"].InnerText == "true");
						}
						else
						{
							this.hasTrizaic = false;
						}
					}
					else if (!this.hasTrizaicPresenceBeenDetermined)
					{
						// Ask the instrument
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						doc.LoadXml(this.AutosamplerConfig);

						XmlNode root = doc.DocumentElement;

						XmlNode element = root["Trizaic"];

						// Only a configuration that contains the element is cached; otherwise the
						// next call asks the instrument again.
						if (element != null)
						{
							// If the text is not a valid boolean, ToBoolean throws. The catch then
							// reports false and leaves the flag unset, so the next call retries.
							this.hasTrizaic = System.Convert.ToBoolean(element.InnerText);
							this.hasTrizaicPresenceBeenDetermined = true;
						}
						else
						{
							this.hasTrizaic = false;
						}
					}
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.HasTrizaic");
                    this.hasTrizaic = false;
				}

				return this.hasTrizaic;
			}
		}

		public bool IsTrizaicChipConnected
		{
			get
			{
				return this.isTrizaicChipConnected;
			}
		}


		public virtual float MinSampleTemp
		{
			get
			{
				// This is the range used when a derived class does not override it.
				return 4.0F;		// derived classes need to overwrite this for non-heated cooled.
			}
		}

		public virtual float MaxSampleTemp
		{
			get
			{
				// Together with MinSampleTemp, this gives the default range of 4 to 40 degrees
				// that derived classes can override.
				return 40.0F;		// derived classes need to overwrite this for non-heated cooled.
			}
		}

		private bool AutosamplerHasNoHardware
		{
			get
			{
				// With no instrument yet, the result is false and nothing is cached, so a later
				// call still reads the registry.
				if (iSMInstr == null)
				{
					return false;
				}

				// The value is cached after the first read: -1 means not yet read, 0 means no
				// hardware, 1 means hardware present. It is set to 1 first, so a missing key, a
				// non-int value or a registry error all count as hardware present.
				if (this.autosamplerHardware == -1)
				{
					this.autosamplerHardware = 1;
					// 1 = False
					try
					{
						// The configuration key combines identityInfo.InstrumentType and the SM
						// ID, and it is opened read-only under the local machine hive.
						string regKey = string.Format(@"Software\Talrelor\Instruments\{0}\Configurations\{1}", this.identityInfo.InstrumentType, this.smID);
						using (RegistryKey key = Registry.LocalMachine.OpenSubKey(regKey, false))
						{
							if (key != null)
							{
								// GetValue returns the default of 1 when the Hardware value is
								// absent. Any nonzero number counts as hardware present.
								int hardware = (int)key.GetValue("Hardware", 1);
								this.autosamplerHardware = (hardware == 0) ? 0 : 1;
							}
						}
					}
					catch (System.Exception)
					{
					}
				}

				return (this.autosamplerHardware == 0);
			}
		}

        private void smServer_OnStatusDetail(string currentState, string statusDetail)
        {
			// The raw state string is stored before any parsing, so IsOnLine follows the event
			// even if the detail XML below fails to parse.
			this.AutosamplerIcsStatus = currentState;
			this.AutosamplerStatusXml = statusDetail;

			try
			{
				// AutosamplerStatusXml was set just above, so this reads the new detail and does
				// not trigger a fresh query to the instrument.
				if (!string.IsNullOrEmpty(this.autoStatusXml))
				{
					XmlDocument doc = new XmlDocument() { XmlResolver = null };

					// Malformed detail XML throws here. Every flag keeps its previous value, and
					// the exception is logged.
					doc.LoadXml(this.autoStatusXml);

					XmlNode root = doc.DocumentElement;

					string filenameRoot = this.identityInfo.FilenameRoot;
					// A missing State, IsExclusive or Function element throws partway through. Any
					// flags assigned before that keep their new values, and the rest keep their
					// old ones.
					this.isIdle =
						root["State"].InnerText == AcquityResources.GetICSEnumeration(filenameRoot, "tSystemState", "SystemStateIdle_1");
					this.isError =
						root["State"].InnerText == AcquityResources.GetICSEnumeration(filenameRoot, "tSystemState", "SystemStateError_5");
					this.isInitializing =
						root["State"].InnerText == AcquityResources.GetICSEnumeration(filenameRoot, "tSystemState", "SystemStateInitializing_0");
					// IsExclusive is compared against the literal "true", so "True" or "1" counts
					// as not exclusive.
					this.isExclusive =
						root["IsExclusive"].InnerText == "true";

					// Running while in the inject function counts as an injection. Running in any
					// other function leaves this false.
					this.isInjectionRunning =
						(root["State"].InnerText == AcquityResources.GetICSEnumeration(filenameRoot, "tSystemState", "SystemStateRunning_4")
						 &&
						 root["Function"].InnerText == AcquityResources.GetICSEnumeration(filenameRoot, "tFunction", "Fid_Inject_1001"));
				}
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.smServer_OnStatusDetail");
            }
        }

		public bool HasElevator
		{
			get
			{
				string debugScanXml = Globals.DebugScanXml;
				// Without a debug scan, the organizer is queried only once. After that,
				// hasElevator is whatever the last Get or SetSampleOrganizerID stored.
				if (debugScanXml == null)
				{
					string serialNumber = "";
					string ipAddress = "";
                    // First time - ask instrument
                    if (!this.hasGetSampleOrganizerIDBeenCalled)
					{
						// GetSampleOrganizerID updates hasElevator through
						// SetSampleOrganizerValues. If it throws, the called flag stays false, and
						// the next read asks the organizer again.
						GetSampleOrganizerID(out serialNumber, out ipAddress);
					}
				}
				else
				{

					XmlDocument doc = new XmlDocument() { XmlResolver = null };

					doc.LoadXml(debugScanXml);

					XmlNode root = doc.DocumentElement;

					XmlNode metaNode = root.SelectSingleNode("//Instrument[Name='ACQUITY Sample Organizer']");
					if (metaNode != null)
					{
						// With a debug scan, the organizer node's SerialNumber decides presence. A
						// missing SerialNumber or Address element throws out of this getter,
						// because it has no catch.
						SetSampleOrganizerValues(metaNode["SerialNumber"].InnerText, metaNode["Address"].InnerText);
					}
				}

                return this.hasElevator;
			}
		}

		public bool HasColumnHeater
		{
			get
			{
				try
				{
					string debugScanXml =Globals.DebugScanXml;

					if (debugScanXml != null)
					{
						// The debug scan is parsed on every call, and the cached flag is ignored.
						XmlDocument htrDoc = new XmlDocument() { XmlResolver = null };

						htrDoc.LoadXml(debugScanXml);

						XmlNode htrRoot = htrDoc.DocumentElement;

						XmlNode element = htrRoot.SelectSingleNode("//Instrument[Name='Column Heater']");

						if (element != null)
						{
							this.hasColumnHeater = (element["Enabled"].InnerText == "true");
						}
						else
						{
							this.hasColumnHeater = false;
						}
					}
					else if (!this.hasColumnHtrPresenceBeenDetermined && !string.IsNullOrEmpty(this.AutosamplerConfig))
					{
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						doc.LoadXml(this.AutosamplerConfig);

						XmlNode root = doc.DocumentElement;

						XmlNode element = root["ColumnHeater"];
						// Both nodes are the document root, so the min and max limits are read as
						// direct children of the configuration root.
						XmlNode tempNode = doc.DocumentElement;
						XmlNode tempNode2 = doc.DocumentElement;

						if (element != null)
						{
							this.hasColumnHeater = System.Convert.ToBoolean(element.InnerText);
							this.hasColumnHtrPresenceBeenDetermined = true;

							// Unlike the Min and Max properties, this parse uses the current
							// culture. A missing limit element throws, and the heater is then
							// reported absent.
							this.minColumnHeaterTemp = (float)System.Convert.ToDouble(tempNode["MinColumnHeaterTemp"].InnerText);
							// These assignments leave the Min and Max determined flags unset, so
							// MinColumnHeaterTemp and MaxColumnHeaterTemp still read the
							// configuration on their own first call.
							this.maxColumnHeaterTemp = (float)System.Convert.ToDouble(tempNode2["MaxColumnHeaterTemp"].InnerText);
						}
						else
						{
							this.hasColumnHeater = false;
						}
					}
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.HasColumnHeater");
                    this.hasColumnHeater = false;
				}
				return this.hasColumnHeater;
			}
		}

		public bool HasPreHeater
		{
			get
			{
				try
				{
					string debugScanXml =Globals.DebugScanXml;

					if (debugScanXml != null)
					{
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						doc.LoadXml(debugScanXml);

						XmlNode root = doc.DocumentElement;
						XmlNode metaNode = root.SelectSingleNode("//Instrument[Name='PreHeater']");
						if (metaNode != null)
						{
							this.hasPreHeater = (metaNode["Enabled"].InnerText == "true");
						}
						else
						{
							this.hasPreHeater = false;
						}
					}
					else
					{
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						// Presence is re-read from the configuration on every call, without
						// caching.
						doc.LoadXml(this.AutosamplerConfig);

						XmlNode root = doc.DocumentElement;

						// The configuration element is named HasPreheater, while the debug scan
						// uses the instrument name PreHeater.
						XmlNode element = root["HasPreheater"];

						if (element != null)
						{
							this.hasPreHeater = System.Convert.ToBoolean(element.InnerText);
						}
						else
						{
							this.hasPreHeater = false;
						}
					}
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.HasPreHeater");
                    this.hasPreHeater = false;
				}
				return this.hasPreHeater;
			}
		}


		public bool HasSampleOrganizerTemp
		{
			get
			{
				try
				{
					string debugScanXml =Globals.DebugScanXml;

					if (debugScanXml != null)
					{
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						doc.LoadXml(debugScanXml);

						XmlNode root = doc.DocumentElement;

						XmlNode metaNode = root.SelectSingleNode("//Instrument[Name='Sample Organizer Temp']");
						if (metaNode != null)
						{
							this.hasSampleOrganizerTemp = (metaNode["Enabled"].InnerText == "true");
						}
						else
						{
							this.hasSampleOrganizerTemp = false;
						}
					}
					else
					{
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						// Like HasPreHeater, this fetches and parses the configuration on every
						// call, without a cache.
						doc.LoadXml(this.AutosamplerConfig);

						XmlNode root = doc.DocumentElement;

						// note < v2 CPS FL has an elevator but not elevator temp!
						XmlNode element = root["Elevator"];

						if (element != null)
						{
							this.hasSampleOrganizerTemp = System.Convert.ToBoolean(element.InnerText);
						}
						else
						{
							this.hasSampleOrganizerTemp = false;
						}
					}
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.HasSampleOrganizerTemp");
                    this.hasSampleOrganizerTemp = false;
				}
				return this.hasSampleOrganizerTemp;
			}
		}

		public float MinColumnHeaterTemp
		{
			get
			{
				try
				{
					string debugScanXml =Globals.DebugScanXml;

					if (debugScanXml != null)
					{
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						doc.LoadXml(debugScanXml);

						XmlNode root = doc.DocumentElement;
						XmlNode metaNode = root.SelectSingleNode("//Instrument[Name='Column Heater']");
						if (metaNode != null)
						{
							// The invariant culture is used, so "4.5" reads as 4.5 on any locale.
							// A missing MinColumnHeaterTemp child throws, and the default of 4.0
							// is returned.
							this.minColumnHeaterTemp = System.Convert.ToSingle(metaNode["MinColumnHeaterTemp"].InnerText, NumberFormatInfo.InvariantInfo);
						}
						else
						{
							this.minColumnHeaterTemp = 4.0f;
						}
					}
					else if (!this.hasMinColumnHtrTempBeenDetermined)
					{

						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						doc.LoadXml(this.AutosamplerConfig);

						XmlNode root = doc.DocumentElement;

						XmlNode element = root["MinColumnHeaterTemp"];

						if (element != null)
						{
							this.minColumnHeaterTemp = System.Convert.ToSingle(element.InnerText, NumberFormatInfo.InvariantInfo);
							this.hasMinColumnHtrTempBeenDetermined = true;
						}
						else
						{
							// A configuration without the element gives the default without
							// caching it, so the next call reads the configuration again.
							this.minColumnHeaterTemp = 4.0f;
						}
					}
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.MinColumnHeaterTemp");
                    this.minColumnHeaterTemp = 4.0f;
				}

				return this.minColumnHeaterTemp;
			}
		}

		public float MaxColumnHeaterTemp
		{
			get
			{
				try
				{
					string debugScanXml =Globals.DebugScanXml;

					if (debugScanXml != null)
					{
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						doc.LoadXml(debugScanXml);

						XmlNode root = doc.DocumentElement;
						XmlNode metaNode = root.SelectSingleNode("//Instrument[Name='Column Heater']");
						if (metaNode != null)
						{
							// This is the same debug scan path as MinColumnHeaterTemp, with a
							// default of 65.0 when no Column Heater instrument is listed.
							this.maxColumnHeaterTemp = System.Convert.ToSingle(metaNode["MaxColumnHeaterTemp"].InnerText, NumberFormatInfo.InvariantInfo);
						}
						else
						{
							this.maxColumnHeaterTemp = 65.0f;
						}
					}
					else if (!this.hasMaxColumnHtrTempBeenDetermined)
					{
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						doc.LoadXml(this.AutosamplerConfig);

						XmlNode root = doc.DocumentElement;

						XmlNode element = root["MaxColumnHeaterTemp"];

						if (element != null)
						{
							// The limit is cached until ResetAutosampler clears the flag, so a
							// later change in the configuration is not seen before then.
							this.maxColumnHeaterTemp = System.Convert.ToSingle(element.InnerText, NumberFormatInfo.InvariantInfo);
							this.hasMaxColumnHtrTempBeenDetermined = true;
						}
						else
						{
							this.maxColumnHeaterTemp = 65.0f;
						}
					}
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.MaxColumnHeaterTemp");
                    this.maxColumnHeaterTemp = 65.0f;
				}

				return this.maxColumnHeaterTemp;
			}
		}

		public bool HasSampleHeaterCooler
		{
			get
			{
				try
				{
					string debugScanXml =Globals.DebugScanXml;
					if (debugScanXml != null)
					{
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						doc.LoadXml(debugScanXml);

						XmlNode root = doc.DocumentElement;

						XmlNode metaNode = root.SelectSingleNode("//Instrument[Name='Sample Heater Cooler']");
						if (metaNode != null)
						{
							this.hasSampleHeaterCooler = (metaNode["Enabled"].InnerText == "true");
						}
						else
						{
							this.hasSampleHeaterCooler = false;
						}
					}
					else if (!this.hasSampleHtrCoolerPresenceBeenDetermined)
					{
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						doc.LoadXml(this.AutosamplerConfig);

						XmlNode root = doc.DocumentElement;

						XmlNode element = root["SampleHeaterCooler"];

						if (element != null)
						{
							// SetTemperature relies on this flag to decide whether the sample
							// setpoint is sent at all.
							this.hasSampleHeaterCooler = System.Convert.ToBoolean(element.InnerText);
							hasSampleHtrCoolerPresenceBeenDetermined = true;
						}
						else
						{
							this.hasSampleHeaterCooler = false;
						}
					}
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.HasSampleHeaterCooler");
                    this.hasSampleHeaterCooler = false;
				}
                return this.hasSampleHeaterCooler;
			}
		}

		public virtual ServerLibEnum.ProductId ProductID
		{
			get
			{
				try
				{
					// The result is cached only once a ProductID element has been read. If the
					// element is missing or the read fails, the flag stays false and the next call
					// reads the configuration again, while returning the last stored productid.
					if (!this.hasProductIdBeenDetermined)
					{
						// Ask the instrument
						XmlDocument doc = new XmlDocument() { XmlResolver = null };

						doc.LoadXml(this.AutosamplerConfig);

						XmlNode root = doc.DocumentElement;

						XmlNode productIDNode = root["ProductID"];
						if (productIDNode != null)
						{
							string val = productIDNode.InnerText;

							// Each known string maps to one enum member. An unknown value such as
							// "SMABC_1" still marks the ID as determined and caches SMXYPID.
							if (val.CompareTo("SMXYPID_2")==0)
							{
								this.productid = ServerLibEnum.ProductId.SMXYPID;
							}
							else
							if (val.CompareTo("SMXYNano_3")==0)
							{
								this.productid = ServerLibEnum.ProductId.SMXYNano;
							}
							else
							if (val.CompareTo("CPSMFL_4")==0)
							{
								this.productid = ServerLibEnum.ProductId.CPSMFL;
							}
							else
							if (val.CompareTo("CPSMDI_5")==0)
							{
								this.productid = ServerLibEnum.ProductId.CPSMDI;
							}
							else
							if (val.CompareTo("CPSMBioFL_6")==0)
							{
								this.productid = ServerLibEnum.ProductId.CPSMBioFL;
							}
							else
							if (val.CompareTo("CPSMBioDI_7")==0)
							{
								this.productid = ServerLibEnum.ProductId.CPSMBioDI;
							}
							else
							if (val.CompareTo("CPSMNanoFL_8")==0)
							{
								this.productid = ServerLibEnum.ProductId.CPSMNanoFL;
							}
							else
							if (val.CompareTo("SMHDX_9")==0)
							{
								this.productid = ServerLibEnum.ProductId.SMHDX;
							}
							else
							{
								// Default
								this.productid = ServerLibEnum.ProductId.SMXYPID;	// SMXYPID_2
							}

							hasProductIdBeenDetermined = true;
						}
						else
						{
							hasProductIdBeenDetermined = false;
						}
					}
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ProductID");
                    hasProductIdBeenDetermined = false;
				}

                return this.productid;
			}
		}

		/// <summary>
		/// Returns true if this is a CPSO
		/// </summary>
		public bool IsCPSO()
		{
			// Besides returning the result, this sets icsTokenName. FL variants keep "AcquitySM",
			// DI variants get "AcquitySMDI", nano variants get "nAcquitySM", and unlisted IDs
			// leave the token unchanged. A missing ProductID element throws to the caller.
			bool isCPSO = false;
			XmlDocument doc = new XmlDocument() { XmlResolver = null };

			doc.LoadXml(this.AutosamplerConfig);

			XmlNode root = doc.DocumentElement;

			// A missing ProductID element throws a NullReferenceException here.
			string productId = root["ProductID"].InnerText;

			if ((productId == "CPSMDI_5") ||
				(productId == "CPSMBioDI_7") ||
				(productId == "CPSMFL_4") ||
				(productId == "CPSMBioFL_6"))
			{
				isCPSO = true;
				this.icsTokenName = "AcquitySMDI";
				if ((productId == "CPSMFL_4") ||
					(productId == "CPSMBioFL_6"))
				{
					icsTokenName = "AcquitySM";
				}
			}
			else if (productId == "SMXYPID_2")
			{
				icsTokenName = "AcquitySM";
			}
			else if ((productId == "SMXYNano_3") ||
				(productId == "CPSMNanoFL_8"))
			{
				icsTokenName = "nAcquitySM";
			}
			
			return isCPSO;
		}

		/// <summary>
		/// Sets the serial number of the Sample Manager
		/// </summary>
		public void SetSerialNumber(string serialNumber)
		{
			try
			{
				// The serial number is sent unchanged, and a failure is only logged.
				serverLib.IDiag.SetSerialNumber(serialNumber);
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteBSM.SetSerialNumber");
			}
		}

		public void SetSampleOrganizerID(string serialNumber,string ipAddress)
		{
			try
			{
				// The local values are updated before the device call, so even if
				// SetSampleOrganizerID throws, HasElevator and the organizer XML already hold the
				// new serial number and address.
				SetSampleOrganizerValues(serialNumber,ipAddress);
				serverLib.iElevatorDiagnostics.SetSampleOrganizerID(serialNumber,ipAddress);
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetSampleOrganizerID");
            }
		}

		public void GetSampleOrganizerID(out string serialNumber,out string ipAddress)
		{
			// Both out values start empty, so a call that throws leaves them empty and
			// hasGetSampleOrganizerIDBeenCalled still false.
			serialNumber = string.Empty;
			ipAddress = string.Empty;
			try
			{
				serverLib.iElevatorDiagnostics.GetSampleOrganizerID(out serialNumber, out ipAddress);
				SetSampleOrganizerValues(serialNumber,ipAddress);

				this.hasGetSampleOrganizerIDBeenCalled = true;
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetSampleOrganizerID");
            }
		}



		private void SetSampleOrganizerValues(string serialNumber, string ipAddress)
		{
			// The elevator counts as present exactly when a serial number is known. The call from
			// Initialize with "" therefore clears it until the organizer is queried.
			this.hasElevator = (serialNumber.Length > 0);

			// The values are concatenated without escaping, so a serial number or address
			// containing '<' or '&' yields malformed XML.
			this.hasSampleOrganizerXml = "<HasSampleOrganizer>" +
				"<SerialNumber>" + serialNumber + "</SerialNumber>" +
				"<Address>" + ipAddress + "</Address>" +
				"</HasSampleOrganizer>";
		}

		public void ConfigureSampleOrganizer()
		{
		   try
		   {
				// ConfigureSampleOrganizer, GetSampleOrganizerPlate, PutSampleOrganizerPlate and
				// SetSampleOrganizerTemperature each make one iElevatorDiagnostics call and only
				// log failures.
				serverLib.iElevatorDiagnostics.ConfigureSampleOrganizer();
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ConfigureSampleOrganizer");
            }
		}

		public void GetSampleOrganizerPlate(int plate)
		{
			try
			{
				serverLib.iElevatorDiagnostics.GetSampleOrganizerPlate(plate);
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.GetSampleOrganizerPlate");
            }
		}

		public void PutSampleOrganizerPlate()
		{
			try
			{
				serverLib.iElevatorDiagnostics.PutSampleOrganizerPlate(Convert.ToSByte(true));
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.PutSampleOrganizerPlate");
            }
		}

		public void SetSampleOrganizerTemperature(float temperature)
		{
			try
			{
				serverLib.iElevatorDiagnostics.SetSampleOrganizerTemperature(temperature);
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetSampleOrganizerTemperature");
            }
		}

		public int[] GetSampleOrganizerWork()
		{
			// The array is new and zero-filled on every call, with one element per shelf.
			int[] work = new int[NUM_SHELVES];
			return work;
		}

		public void SetSampleOrganizerWork(int[] list)
        {}

		public void MoveSampleOrganizerAxis(SampleOrganizerAxis axis, SampleOrganizerSensor sensor)
		{
			// There is no try here, so a COM failure in either axis move propagates to the caller.
			serverLib.iElevatorDiagnostics.MoveSampleOrganizerAxis((int)axis, (int)sensor);
		}

		public void MoveSampleOrganizerZAxis(SampleOrganizerSensor sensor, float millimeters)
		{
			serverLib.iElevatorDiagnostics.MoveSampleOrganizerZAxis((int)sensor, (float)millimeters);
		}

		public string PlateConfig
		{
			get
			{
				string plateConfig = "";
				try
				{
					// On failure the configuration stays "", not null. PlateStatus follows the
					// same rule.
					serverLib.iElevatorDiagnostics.GetSampleOrganizerConfiguration(out plateConfig);
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.PlateConfig");
                }

				return plateConfig;
			}
		}

		public string PlateStatus
		{
			get
			{
				string plateStatus = "";
				try
				{
					serverLib.iElevatorDiagnostics.GetSampleOrganizerPlateStatus(out plateStatus);
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.PlateStatus");
                }
				return plateStatus;
			}
		}

		public void ScanSampleOrganizer(bool validate)
		{
			try
			{
				// The validate flag is passed to the scan as 1 or 0.
				serverLib.iElevatorDiagnostics.ScanSampleOrganizer(Convert.ToSByte(validate));
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ScanSampleOrganizer");
            }
		}

		public void SetSampleOrganizerSerialNumber(string sn)
		{
			try
			{
				serverLib.iElevatorDiagnostics.SetSampleOrganizerSerialNumber(sn);
			}
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SetSampleOrganizerSerialNumber");
            }
		}

        public bool DoCommand(string commandXml)
        {
            bool success = false;

            try
            {
                // A null command returns false. "Startup" is handed to RunDiagnostic as the full
                // XML, but success still reports false.
                if (commandXml != null)
                {
                    XmlDocument doc = new XmlDocument() { XmlResolver = null };

                    doc.LoadXml(commandXml);

                    // The command is chosen by the root element name, and its parameters are child
                    // elements. For example,
                    // <SetInjectValvePosition><InjectValvePosition>2</InjectValvePosition></SetInjectValvePosition>
                    // sends enum value 2.
                    string name = doc.DocumentElement.Name;

                    XmlNode node = doc.DocumentElement;

                    if (name == "SetTrappingValvePositionNonDiagnostic")
                    {
                        // ToBoolean accepts "true" or "false" in any case. Any other text, or a
                        // missing TrappingOn element, throws and makes the result false.
                        bool on = System.Convert.ToBoolean(node["TrappingOn"].InnerText);
                        SetTrappingValvePositionNonDiagnostic(on);
                        success = true;
                    }
                    else if (name == "SetTrappingValvePositionDiagnostic")
                    {
                        // A value outside the Int16 range throws, and the result is false.
                        int position = System.Convert.ToInt16(node["TrappingPosition"].InnerText);
                        SetTrappingValvePosition(position);
                        success = true;
                    }
                    else if (name == "SetInjectValvePosition")
                    {
                        int position = System.Convert.ToInt16(node["InjectValvePosition"].InnerText);
                        // The integer is cast to the enum without a range check and reaches the
                        // device unchanged, which bypasses the four-case mapping overload.
                        SetInjectValvePosition((ServerLibEnum.InjectValvePosition)position);
                        success = true;
                    }
                    else if (name == "Reset")
                    {
                        ResetInstrument();
                        success = true;
                    }
					else if(name=="SysPrep")
					{
						this.SysPrep() ;
						success = true ;
					}
					else if (name == "Startup")
                    {
                        RunDiagnostic(commandXml);
                    }
					else
					{
						success = false;
					}
				}
            }
            catch (System.Exception)
            {
                success = false;
            }

            // return true for success
            return success;
        }

        public bool DoCommand(string commandXml, out string resultXml)
        {
            bool success = false;
            resultXml = "";

            try
            {
                if (commandXml != null && commandXml.Length > 0)
                {
                    // convenience for HasSampleOrganizer request
                    if (commandXml[0] != '<')
                    {
                        // A bare name is wrapped into an empty element, so "HasSampleOrganizer"
                        // becomes "<HasSampleOrganizer/>".
                        commandXml = "<" + commandXml + "/>";
                    }

                    XmlDocument doc = new XmlDocument() { XmlResolver = null };

                    doc.LoadXml(commandXml);

                    string name = doc.DocumentElement.Name;

                    string serialNumber, ipAddress;
                    if ( name == "HasSampleOrganizer" )
                    {
                        // If the organizer has not been asked yet it is queried here. HasElevator
                        // then skips its own query when no debug scan is set.
                        if (!this.hasGetSampleOrganizerIDBeenCalled)
                        {
                            GetSampleOrganizerID(out serialNumber, out ipAddress);
                        }
                        // Success here means the organizer is present; resultXml carries its
                        // serial number and address.
                        success = HasElevator;
                        resultXml = hasSampleOrganizerXml;
                    }
					else
					{
						success = false;
					}
                }

            }
            catch (System.Exception)
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Resets non-volatile RAM in the SM embedded computer
        /// </summary>
        public void ResetNVRam()
        {
            try
            {
                // This resets the sample manager's memory. ResetSONVRam does the same for the
                // organizer.
                serverLib.IDiag.ResetNVRam();
		    }
			catch (System.Exception e)
			{
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteBSM.ResetNVRam");
            }
        }

        /// <summary>
        /// Resets non-volatile RAM in the Sample Organizer embedded computer
        /// </summary>
        public void ResetSONVRam()
        {
            try
            {
                serverLib.iElevatorDiagnostics.ResetSONVRam();
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ResetSONVRam");
            }
        }

        public void SOPlateTransfer(int cycles)
        {
            try
            {
                // The cycle count is passed through unchanged, and errors are only logged.
                serverLib.iElevatorDiagnostics.SOPlateTransfer(cycles);
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SOPlateTransfer");
            }
        }

        public void SOPlateSensor(bool bOn)
        {
            try
            {
                serverLib.iElevatorDiagnostics.SOPlateSensor(Convert.ToSByte(bOn));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SOPlateSensor");
            }
        }

        public void SOSetPlateLatch(bool bOn)
        {
            try
            {
                serverLib.iElevatorDiagnostics.SOSetPlateLatch(Convert.ToSByte(bOn));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SOSetPlateLatch");
            }
        }

        public void SOSetDumpValve(bool bOn)
        {
            try
            {
                serverLib.iElevatorDiagnostics.SOSetDumpValve(Convert.ToSByte(bOn));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SOSetDumpValve");
            }
        }

        public void SODisableShelfCheck(bool bOn)
        {
            try
            {
                serverLib.iElevatorDiagnostics.SODisableShelfCheck(Convert.ToSByte(bOn));
            }
            catch (System.Exception e)
            {
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.SODisableShelfCheck");
            }
        }

        public IAutoSampler AutosamplerInterface
		{
			get
			{
				// This is a plain cast, so the result is null when iSMInstr is null or does not
				// support the interface. DetectorInterface and InstrumentInterface work the same
				// way.
				return this.iSMInstr as IAutoSampler;
			}
		}

		public IDetector DetectorInterface
		{
			get
			{
				return this.iSMInstr as IDetector;
			}
		}

		public IInstrument2 InstrumentInterface
		{
			get
			{
				return this.iSMInstr as IInstrument2;
			}
		}

        public void ReadPlateSetup()
        {
            string cpsSetupPath = string.Empty;
			// The CPS setup path comes from the settings file. It defaults to "Plates\Current
			// Plate Setup.xml" under the instruments directory.
			using (XmlSettings settings = new XmlSettings(AcquitySettings.SettingsFilePath))
			{
				cpsSetupPath = settings.GetSetting("/Settings/Plates/CurrentPlateSetup", Path.Combine(AcquitySettings.InstrumentsDirectory, "Plates", "Current Plate Setup.xml"));
			}

            // This is the per-SM copy. For example, the SM ID "SM#1" gives
            // "<InstrumentsDirectory>\Plates\SM#1 Plate Setup.xml", with the format string
            // supplying the separators.
            string smPlateSetupPath = AcquitySettings.InstrumentsDirectory +
                string.Format("{1}Plates{1}{0} Plate Setup.xml", smID, Path.DirectorySeparatorChar);

            // Without the CPS setup file nothing is read and BedLayout keeps its previous value.
            if ( !File.Exists(cpsSetupPath) )
            {
                return ;
            }

            string traversalType = string.Empty;

            int plateCount = 0;
            Dictionary<int, string> plateCage = new Dictionary<int,string>();

            // Copy the CPS plate setup file to the SM plate setup file if there is no SM plate setup file
            if ( !File.Exists(smPlateSetupPath) )
            {
                try
                {
                    // A failed copy is ignored. The load below then throws if the SM file still
                    // does not exist.
                    File.Copy(cpsSetupPath, smPlateSetupPath) ;
                }
                catch (System.Exception)
                {
                }
            }
		
			// load the SM plate setup
			XmlDocument doc = new XmlDocument() { XmlResolver = null };
			// A missing or malformed SM setup file throws out of this method. Initialize swallows
			// that exception, but direct callers do not.
			doc.Load(smPlateSetupPath);

			XmlNode plateSetupParent = doc.DocumentElement;

			// get the traveral type
			XmlNode traversalTypeNode = plateSetupParent.Attributes.GetNamedItem("PlateTraversal");
			if ( traversalTypeNode != null )
			{
				traversalType = traversalTypeNode.InnerText;
			}

            // Only direct Plate children of the root are taken. Each child needs Name and Position
            // attributes, or the loop throws.
            XmlNodeList plates = plateSetupParent.SelectNodes("Plate");
	        plateCount = plates.Count;

			for(int i = 0; i < plateCount; i++)
			{
				XmlNode plate = plates.Item(i);
				// Positions named "(No Plate)" are skipped. Any other name is resolved to
				// "<InstrumentsDirectory>\Plates\<Name>.Plate".
				if ( plate.Attributes["Name"].InnerText != "(No Plate)" )
				{
					// Two Plate entries with the same Position make Add throw, which aborts the
					// whole read before any bed layout is written.
					plateCage.Add(Convert.ToInt32(plate.Attributes["Position"].InnerText), 
						string.Format("{0}{2}Plates{2}{1}.Plate", AcquitySettings.InstrumentsDirectory, 
                        plate.Attributes["Name"].InnerText, Path.DirectorySeparatorChar));
				}
			}

			// StringWriter is used to produce a .Net String representation of the XML
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(stringWriter);
			w.Formatting = Formatting.Indented;

			w.WriteStartElement("BedLayout");
			w.WriteStartElement("Plates");

			foreach(KeyValuePair<int, string> item in plateCage)
			{
				try
				{
                    XmlDocument plateDoc = new XmlDocument() { XmlResolver = null };
                    // A plate file that fails to load or lacks /Plate/Position is logged and left
                    // out of the layout. The other plates are still written.
                    plateDoc.Load(item.Value);
                    XmlNode position = plateDoc.SelectSingleNode("/Plate/Position");
                    // The position from the setup file overrides whatever position the plate
                    // definition file holds. For example, a plate placed at 2 gets
                    // <Position>2</Position>.
                    position.InnerText = string.Format("{0}", item.Key);

                    XmlNode refTraversal = plateDoc.SelectSingleNode("/Plate/PlateDef/Referencing/PlateTraversal");
                    // The setup-level traversal replaces the plate's own traversal only when the
                    // setup file defines one.
                    if (refTraversal != null && traversalType != string.Empty)
                    {
                        refTraversal.InnerText = traversalType;
                    }

                    // WriteRaw copies the modified plate markup into the output without escaping
                    // it.
                    w.WriteRaw(plateDoc.DocumentElement.OuterXml);
				}
				catch (System.Exception e)
				{
                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.ReadPlateSetup");
                }
			}
		

			// The first call closes Plates and the second closes BedLayout, so the string is
			// complete before it is assigned.
			w.WriteEndElement();
			w.WriteEndElement();

			// The layout reaches the instrument only if it implements IAutoSampler, as the
			// BedLayout setter shows.
			BedLayout = stringWriter.ToString();
        }

        public string[] GetPlateNames()
        {
            string[] plateNames = new string[0];
            try
			{
				string plateFilePath = Path.Combine(AcquitySettings.InstrumentsDirectory, "Plates");
                if (Directory.Exists(plateFilePath))
                {
                    string[] files = Directory.GetFiles(plateFilePath, "*.Plate");
                    // Slot 0 is always an empty entry, followed by one name per file. For example,
                    // "...\Plates\96 Well.plate" yields "96 Well". If the directory is missing or
                    // an error occurs, the result is an empty array.
                    plateNames = new string[files.Length + 1];
                    plateNames[0] = String.Empty;
                    for (int i = 0, j = 1; i < files.Length; i++, j++)
                    {
                        int pos = files[i].LastIndexOf(Path.DirectorySeparatorChar) + 1;
                        // The length runs from just after the last separator up to the last '.',
                        // so only the final extension is removed.
                        int length = files[i].LastIndexOf(".") - pos;
                        plateNames[j] = files[i].Substring(pos, length);
                    }
                }
            }
            catch (System.Exception)
			{
			}

            return plateNames;
        }

        public void SetPlateNames(Dictionary<int, string> plates)
        {
            try
            {
                // This is the same per-SM path that ReadPlateSetup uses. A missing file throws,
                // and the empty catch abandons the call silently.
                string path = AcquitySettings.InstrumentsDirectory +
                    string.Format("{1}Plates{1}{0} Plate Setup.xml", smID, Path.DirectorySeparatorChar);

                XmlDocument doc = new XmlDocument() { XmlResolver = null };
                doc.Load(path);
                XmlNode plateSetup = doc.DocumentElement;

                // Every existing child is replaced, including any nodes that are not Plate
                // elements. Root attributes such as PlateTraversal are kept.
                while (plateSetup.HasChildNodes)
                {
                    plateSetup.RemoveChild(plateSetup.FirstChild);
                }

                foreach (KeyValuePair<int, string> kvp in plates)
                {
                    XmlNode plateNode = doc.CreateElement("Plate");
                    XmlAttribute positionAttrib = doc.CreateAttribute("Position");
                    // Keys become Position attributes and values become Name attributes. A value
                    // of "(No Plate)" is later skipped by ReadPlateSetup.
                    positionAttrib.Value = kvp.Key.ToString();
                    XmlAttribute plateAttrib = doc.CreateAttribute("Name");
                    plateAttrib.Value = kvp.Value;

                    plateNode.Attributes.Append(positionAttrib);
                    plateNode.Attributes.Append(plateAttrib);
                    plateSetup.AppendChild(plateNode);
                }

                doc.Save(path);

                // The file is read back so that BedLayout reflects the new plate assignment.
                this.ReadPlateSetup();
            }
            catch (System.Exception)
            {
            }
        }

        public string PlateTraversal
        {
            get
			{
				// Like ReadPlateSetup, the getter creates the SM file from the CPS setup when it
				// is missing. It has no catch, so a failed load reaches the caller.
				string cpsSetupPath = string.Empty;
				using (XmlSettings settings = new XmlSettings(AcquitySettings.SettingsFilePath))
				{
					cpsSetupPath = settings.GetSetting("/Settings/Plates/CurrentPlateSetup", Path.Combine(AcquitySettings.InstrumentsDirectory, "Plates", "Current Plate Setup.xml"));
				}

                string smPlateSetupPath = AcquitySettings.InstrumentsDirectory +
                    string.Format("{1}Plates{1}{0} Plate Setup.xml", smID, Path.DirectorySeparatorChar);

                // Copy the CPS plate setup file to the SM plate setup file if there is no SM plate setup file
                if (!File.Exists(smPlateSetupPath))
                {
                    try
                    {
                        File.Copy(cpsSetupPath, smPlateSetupPath);
                    }
                    catch (System.Exception)
                    {
                    }
                }

                // load the SM plate setup
                XmlDocument doc = new XmlDocument() { XmlResolver = null };
                doc.Load(smPlateSetupPath);

                XmlNode plateSetupParent = doc.DocumentElement;

                // get the traveral type
                XmlNode traversalTypeNode = plateSetupParent.Attributes.GetNamedItem("PlateTraversal");
                if (traversalTypeNode != null)
                {
                    return traversalTypeNode.InnerText;
                }
                else
                {
                    // This is the traversal used when the setup file has no PlateTraversal
                    // attribute.
                    return "HorizontalDiscontinuous";
                }
            }
            set
            {
                XmlDocument doc = new XmlDocument() { XmlResolver = null };

                string path = AcquitySettings.InstrumentsDirectory +
                    string.Format("{1}Plates{1}{0} Plate Setup.xml", smID, Path.DirectorySeparatorChar);
                // The setter does not copy the CPS file first, so a missing SM setup file throws
                // to the caller.
                doc.Load(path);

                XmlNode plateSetup = doc.DocumentElement;

                XmlNode traversal = doc.CreateAttribute("PlateTraversal");
                traversal.Value = value;

                // SetNamedItem replaces an existing PlateTraversal attribute instead of adding a
                // duplicate.
                plateSetup.Attributes.SetNamedItem(traversal);

                doc.Save(path);
                // Reloading pushes the new traversal into each plate's Referencing node of the bed
                // layout.
                this.ReadPlateSetup();
            }
        }

        public string ShortName
        {
            get
            {
                // ShortName, RootXmlElement and ProgID all read identityInfo and make no
                // instrument call.
                return this.identityInfo.InstrumentType;
            }
        }

        public string RootXmlElement
        {
            get
            {
                return this.identityInfo.RootElement("Method");
            }
        }

        public string ProgID
        {
            get
            {
                return this.identityInfo.EditorExtName;
            }
        }

		public LeakDetectorState State(int index)
		{
			LeakDetectorState state = LeakDetectorState.NotPresent;

			XmlDocument statusDoc = new XmlDocument() { XmlResolver = null };

			// The status comes from AutosamplerStatusXml, which may query the instrument. A null
			// or malformed status, or a missing element, throws to the caller.
			statusDoc.LoadXml(this.AutosamplerStatusXml);

			XmlElement root = statusDoc.DocumentElement;

			// Index 0 selects the column detector; any other index selects the sample manager
			// detector. Values that match none of the strings report NotPresent.
			string value = root[index == 0 ? "ColLeakDetectState" : "SampleLeakDetectState"].InnerText;
			// These strings were loaded by Initialize. Before that they are null, and a real
			// status value matches none of them.
			if (value == this.leakDetectorLeak)
			{
				state = LeakDetectorState.Leak;
			}
			else if (value == this.leakDetectorNoLeak)
			{
				state = LeakDetectorState.NoLeak;
			}
			else if (value == this.leakDetectorNotPresent)
			{
				state = LeakDetectorState.NotPresent;
			}
			else if (value == this.leakDetectorHWNotSupported)
			{
				state = LeakDetectorState.HWNotSupported;
			}
			return state;
		}

		public LeakDetectorConfig Config(int index)
		{
			LeakDetectorConfig config = LeakDetectorConfig.Disabled;

			XmlDocument statusDoc = new XmlDocument() { XmlResolver = null };

			statusDoc.LoadXml(this.AutosamplerStatusXml);

			XmlElement root = statusDoc.DocumentElement;

			// Values that match neither string report Disabled.
			string value = root[index == 0 ? "ColLeakDetectConfig" : "SampleLeakDetectConfig"].InnerText;
			if (value == this.leakDetectorDisabled)
			{
				config = LeakDetectorConfig.Disabled;
			}
			else if (value == this.leakDetectorEnabled)
			{
				config = LeakDetectorConfig.Enabled;
			}
			return config;
		}

		public void EnableConfig(bool enable, int index)
		{
			// The index is passed through unchanged. There is no try, so a COM error reaches the
			// caller.
			serverLib.IDiag.SetLeakDetectConfig(Convert.ToSByte(enable), index);
		}

		public virtual string RoleID
        {
            get
            {
                // This is virtual so that derived classes can change how the role ID is stored.
                return this.roleID;
            }
            set
            {
				this.roleID = value;
            }
        }

        public virtual string RoleName
        {
            get
            {
                return this._roleName;
            }
            set
            {
                // Null is stored as "", so RoleName never returns null.
                this._roleName = (value == null) ? "" : value;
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
				return this.roleIndex;
			}

			set
			{
				this.roleIndex = value;
			}
		}

		public int RoleCount
		{
			get
			{
				return this.roleCount;
			}

			set
			{
				this.roleCount = value;
			}
		}

        public void ApplyRole(string roleString)
        {
            // Only RoleID changes here. RoleRoot and RoleIndex keep whatever values they had.
            this.RoleID = roleString;
        }

        /// <summary>
        /// Role numbers 0 and 1 both map to "SM" with index 0. Role 3, for example, gives index 2
        /// and ID "SM-3".
        /// </summary>
        public void ApplyRole(int roleNumber)
        {
            this.RoleRoot = "SM";
            // Role numbers of 1 or less, including 0 and negative values, all take the plain root
            // with index 0.
            if (roleNumber <= 1)
            {
                this.RoleIndex = 0;
                this.RoleID = this.RoleRoot;
            }
            else
            {
                this.RoleIndex = roleNumber - 1;
                this.RoleID = string.Format("{0}-{1}", this.RoleRoot, roleNumber);
            }
        }

        /// <summary>
        /// This does nothing in this class. It is virtual so that a derived class can act on the
        /// flow and valve XML.
        /// </summary>
        public virtual void SetFlowAndValve(string bsm1Xml, string bsm2Xml, string asmXml, bool isTrapping)
        {
        }

		protected void SetState(StState  newState)
		{
			// Only the field changes. StartupState exposes it, and AdvanceStartup tests it.
			if (this.startupState != newState)
			{
				this.startupState = newState;
			}
		}

        #endregion

        #region IConsolePlots Members

		public virtual bool ShowConsolePlot(string channelID)
		{
			bool show = true;
			// Channels not listed here are always shown. The preheater plot follows column heater
			// presence.
			if (channelID.CompareTo("ColumnTemperature") == 0)
			{
				// Reading HasColumnHeater may parse the configuration or the debug scan on each
				// call.
				show = this.HasColumnHeater;
			}
			else if (channelID.CompareTo("SampleOrganizerTemperature") == 0)
			{
				show = this.HasElevator;
			}
			else if (channelID.CompareTo("PreHeaterTemp") == 0)
			{
				show = this.HasColumnHeater;
			}
			return show;
		}

        #endregion

        #region Stubbed out methods to deal with the fact IRemoteSM2 no longer inherits from IRemStartup

	    public bool AdvanceStartup()
	    {
		    // Startup advances at its prompt, or when the last step ended in Error or None. The path
		    // is Priming to Characterizing (marked Executing), then Characterizing to Null; any other
		    // stage returns false.
		    if ((this.StartupState == StState.Error) || (this.StartupState == StState.Startup_Priming) ||
			    (this.StartupState == StState.None))
		    {
			    switch (startupStage)
			    {
				    case Stage.Priming:
					    // The StartupStage setter takes an int, so the enum value is cast on the
					    // way in.
					    StartupStage = (int)Stage.Characterizing;
					    SetState(StState.Executing);
					    return true;

				    case Stage.Characterizing:
					    StartupStage = (int)Stage.Null;
					    return true;
			    }
		    }
		    return false;
	    }

	    public void InterruptStartup()
	    {
		    // Interrupting resets the instrument, which also clears the cached heater facts,
		    // before the startup state is cleared.
		    ResetAutosampler();
		    SetState(StState.None);
			StartupStage = (int)Stage.Null;
	    }

	    /// <summary>
	    /// This does nothing here. AppendMethodInfo passes it the Startup node of the method's
	    /// Settings.
	    /// </summary>
	    protected virtual void AppendStartupInfo(XmlNode startupNode, ArrayList stringList)
	    {}

	    public void AppendMethodInfo(ArrayList stringList, string methodXML, string nextMethodXML)
	    {
		    XmlNode stepNode = null;
		    if (!string.IsNullOrEmpty(methodXML))
		    {
			    XmlDocument doc = new XmlDocument() { XmlResolver = null };
			    doc.LoadXml(methodXML);
			    // "//Settings" finds the first Settings element anywhere in the method. Only its
			    // direct Startup child is used, and a null or empty method does nothing.
			    stepNode = doc.DocumentElement.SelectSingleNode("//Settings");
		    }

			if (stepNode != null)
			{
				XmlNode sysStartUpNode = stepNode["Startup"];
				if (sysStartUpNode != null)
					this.AppendStartupInfo(sysStartUpNode, stringList);
			}
	    }

	    public bool LogResult(bool isAMT, string functionName, string instrumentName, string context)
	    {
		    //Nothing to do in SM, BSM, ASM, methid switcher do all
		    return true;
	    }

	    public void RestoreShutdownSettings()
	    {
		    //Nothing to do in SM, BSM, ASM, methid switcher do all
	    }

	    public string RestoreSettings(bool isAMT, bool isShutdown)
	    {
		    // The settings are keyed by the instrument Name and the AMT flag. Restore is called
		    // through the SysStartupSettings2 cast, and the restored settings are returned as
		    // text.
		    SMRemoteStartupSettings STSettings = new SMRemoteStartupSettings(this.Name, isAMT);
            ((SysStartupSettings2)STSettings).Restore();
            return STSettings.ToString();
	    }

	    public bool RunShutdown(bool isAMT) 
	    {
		   // This always reports that no shutdown was run.
		   return false;
	    }

	    public bool RunStartup(bool isAMT, bool _deferSetupMethod)
	    {
		    bool retVal = true;

			this.deferSetupMethod = _deferSetupMethod;
			// While a startup thread is still running, a second request resets the stage to Null
			// and reports failure instead of starting another thread.
			if (this.startupThread != null && this.startupThread.IsAlive)
		    {
		    	StartupStage = (int)Stage.Null;
			    return false;
		    }

		    try
		    {
				// A new thread is created for each run and named after the instrument. Because it
				// is a foreground thread by default, it keeps the process alive until StartupProc
				// returns.
				this.startupThread = new Thread(StartupProc);
				this.startupThread.Name = string.Format("Startup Thread - {0}", this.Name);
				// isAMT is passed boxed as the thread argument; StartupProc receives it as object.
				this.startupThread.Start(isAMT);
		    }
		    catch (System.Exception e)
		    {
			    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.RunStartup");
			    retVal = false;
		    }


		    return retVal;
	    }

		/// <summary>
		/// This does nothing here. RunStartup calls it on the startup thread with the boxed isAMT
		/// flag.
		/// </summary>
		protected virtual void StartupProc(object _isAMT)
	    {}

		public int StartupStage
		{
			get
			{
				return (int)this.startupStage;
			}

			set
			{
				// Any int is cast without a check. For example, 2 becomes Characterizing, and a
				// value outside the enum is stored as is.
				startupStage = (Stage)value;
			}
		}



		public StState StartupState
	    {
		    get
		    {
				return startupState;
		    }
	    }

	    public void ApplyMethod(bool isAMT)
	    {
		    // Nothing to do in SM, BSM, ASM, methid switcher do all
	    }

	    public void StoreShutdownSettings()
	    {
		    // Nothing to do in SM, BSM, ASM, methid switcher do all
	    }

	    public void StoreSettings(bool isAMT, bool isShutdown, string xml)
	    {
		    // The supplied XML is saved under the instrument Name and AMT flag. RestoreSettings
		    // reads it back with the same key.
		    SMRemoteStartupSettings STSettings = new SMRemoteStartupSettings(this.Name, isAMT, xml);
            ((SysStartupSettings2)STSettings).Store();
        }

	    #endregion

		public enum Stage
		{
			Null = 0,
			Priming = 1,
			Characterizing = 2,
			/// <summary>
			/// Off is an alias for Null, so both names compare equal and share the value 0.
			/// </summary>
			Off = Null,
		}
	}
}
