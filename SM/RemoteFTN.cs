/*
 * Wraps a remote sample manager in three parts: diagnostic commands passed to a server object, a
 * startup sequence, and the formatting of saved startup settings into display text. Each
 * diagnostic method calls through serverLib.iA30SMDiagnostics, and any exception is logged and
 * swallowed, so callers never see a failure. StartupProc builds an XML command from restored
 * settings and sends it. It then polls IsIdle, IsError and startupStage, which other code updates,
 * to follow priming and seal characterization, and finally resets the stage to Off. ServerLibClass
 * exposes one server instance through several interface views.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Xml;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    public class RemoteFTN : RemoteCoreSM, IRemoteFTN
	{
		public RemoteFTN(object temp, string id)
		{
			// serverLib is assigned before Initialize runs, so it already exists for anything
			// Initialize triggers.
			serverLib = new ServerLibClass();
			this.Initialize(temp, id);
		}

        public void PrimeAutosamplerDI(System.Single cycles, System.Single time)
        {
            try
            {
                // If the server lacks this interface, the property returns null and the call
                // throws, which the catch below logs.
                serverLib.iA30SMDiagnostics.PrimeSystemDI(cycles, time);

            }
            catch (Exception e)
            {

                TraceLog.Write(TraceLevel.Error, "Exception :" + e.Message, "RemoteFTN.PrimeSystemDI");
            }

        }
        public void TurnLightOn(bool sw)
        {
            try
            {
                // Convert.ToSByte maps true to 1 and false to 0 for the server call.
                serverLib.iA30SMDiagnostics.TurnLightOn(Convert.ToSByte(sw));

            }
            catch (Exception e)
            {

                TraceLog.Write(TraceLevel.Error, "Exception :" + e.Message, "RemoteFTN.TurnLightOn");
            }
        }

        public void WashNeedleDI(System.Single washTime)
        {
            try
            {
                serverLib.iA30SMDiagnostics.WashNeedleDI(washTime);

            }
            catch (Exception e)
            {

                TraceLog.Write(TraceLevel.Error, "Exception :" + e.Message, "RemoteFTN.WashNeedleDI");
            }
        }

        #region Startup

        protected override void StartupProc(Object _isAMT)
        {
            // The argument arrives as object and is unboxed here, outside the try, so a non-bool
            // argument throws InvalidCastException to the caller.
            bool isAMT = (bool)_isAMT;

            SMRemoteStartupSettings stdata = new SMRemoteStartupSettings(Name, isAMT);
            // The restored string is only checked for emptiness later, to decide whether the
            // startup command is sent at all.
            string old_format_command = ((SysStartupSettings2)stdata).Restore();

            // The stage is set to Priming before the state changes, so the waits below start from
            // a known stage.
            StartupStage = (int)Stage.Priming;
            this.SetState(StState.Startup);

            try
            {
                string xmlCmd = "";
                bool wash_solvent = stdata.Parameters.washSolvent;
                bool purge_solvent = stdata.Parameters.purgeSolvent;
                bool characterize_seal = stdata.Parameters.characterizeSeal;
                int purge_cycles = stdata.Parameters.purgeCycles;
                float wash_time = stdata.Parameters.washTime;
                float sample_temperature = stdata.Parameters.sampleTemperature;
                float column_temperature = stdata.Parameters.columnTemperature;

                if (wash_solvent)
                {
                    // Invariant culture keeps a decimal point in the XML whatever the machine
                    // locale, e.g. 2.5 becomes "2.5", not "2,5".
                    xmlCmd += string.Format(CultureInfo.InvariantCulture, "<WashTime>{0}</WashTime>", wash_time);
                }
                if (purge_solvent)
                {
                    xmlCmd += string.Format("<PurgeCycles>{0}</PurgeCycles>", purge_cycles);
                }
                if (HasColumnHeater)
                {
                    // Column temperature is sent only when the system holds no separate column
                    // heater module.
                    if (Globals.Remote.RemoteSystem.SimilarModules(SystemRole.ColumnHeater).Length == 0)
                    {
                        // F2 fixes two decimals, e.g. 45 becomes "45.00".
                        xmlCmd += string.Format(CultureInfo.InvariantCulture, "<ColumnTemperature>{0:F2}</ColumnTemperature>", column_temperature);
                    }
                }
                xmlCmd += string.Format(CultureInfo.InvariantCulture, "<SampleTemperature>{0:F2}</SampleTemperature>", sample_temperature);

                // SampleTemperature is appended unconditionally above, so xmlCmd is never empty at
                // this point.
                if (xmlCmd.Length > 0)
                {
                    if (!string.IsNullOrEmpty(old_format_command))
                        this.DoCommand("<Startup>" + xmlCmd + "</Startup>");

                    // The initial 3 s pause lets the instrument leave idle after the command.
                    // Without it, the poll could see the old idle state and stop at once. The loop
                    // then checks every 2 s until the instrument is idle, in error, or the stage
                    // is Off.
                    Thread.Sleep(3000);
                    while (!IsIdle && !IsError && startupStage != Stage.Off)
                    {
                        Thread.Sleep(2000);
                    }

                    // InterruptStartup is expected to move the stage to Off, which ends the waits
                    // that follow.
                    if (IsError)
                        this.InterruptStartup();
                }

                // The stage is still Priming unless the startup was interrupted (Off).
                while (startupStage != Stage.Priming && startupStage != Stage.Off)
                {
                    Thread.Sleep(1000);
                }
                if (startupStage == Stage.Priming)
                {
                    this.SetState(StState.Startup_Priming);

                    // Waits for other code to advance the stage to Characterizing. Off ends the
                    // wait and skips the seal step.
                    while (startupStage != Stage.Characterizing && startupStage != Stage.Off)
                    {
                        Thread.Sleep(2000);
                    }
                    if (startupStage == Stage.Characterizing)
                    {
                        this.SetState(StState.Startup);

                        xmlCmd = "";

                        LogWriter log = null;
                        string temp = null;
                        // The context is read up front so the diagnostic log can be created only
                        // if seal results arrive.
                        string context = Globals.s_IRemote.RemoteSystem.GetContext();

                        if (characterize_seal)
                        {
                            this.DoCommand("<Startup><CharacterizeSeal/></Startup>");
                            Thread.Sleep(3000);
                            while (!IsIdle && !IsError && startupStage != Stage.Off)
                            {
                                Thread.Sleep(2000);
                            }
                            temp = "";
                            // On success, the results go to a diagnostic log created lazily. On
                            // failure, only a trace entry records it.
                            if (this.GetCalibrateSealResults(out temp))
                            {
                                if (log == null)
                                    log = new LogWriter(context);
                                log.Diagnostic("", this.Name, temp);
                            }
                            else
                            {
                                TraceLog.Write(TraceLevel.Error, "Error in RemoteSM:StartupProc() characterizeSeal", System.DateTime.Now.ToLongTimeString());
                            }
                        }

                        if (IsError)
                            this.InterruptStartup();
                        // Idle is set even after an interrupt, so the module leaves the Startup
                        // state either way.
                        this.SetState(StState.Idle);
                    }
                }
            }
            catch (Exception e)
            {
                TraceLog.Write(TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.RunStartup");
            }
            // This runs after normal completion and after any caught exception, so the stage ends
            // at Off in both cases.
            StartupStage = (int)Stage.Off;
        }

        /// <summary>
        /// Turns a stored startup XML node into localized sentences appended to stringList. Each
        /// entry is added only when its flag element reads exactly "true" and its value element
        /// exists.
        /// </summary>
        protected override void AppendStartupInfo(XmlNode startupNode, ArrayList stringList)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyName name = new AssemblyName(assembly.FullName);
            // Strings are read from this assembly's string table.
            System.Resources.ResourceManager resourceMan = AcquityResources.Initialize("RemoteCoreSM", assembly);

            // Read and format WashSolvent element if present.
            XmlElement child = startupNode["WashSolvent"];
            if (child != null && child.InnerText == "true")
            {
                child = startupNode["WashTime"];
                if (child != null)
                {
                    // WashTime is parsed invariantly as a float, then truncated toward zero, e.g.
                    // "2.9" gives 2.
                    int time = (int)Convert.ToSingle(child.InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
                    string append = String.Format(AcquityResources.GetString("Startup_Wash", resourceMan), time);
                    stringList.Add(append);
                }
            }

            // Read and format PurgeSolvent element if present.
            child = startupNode["PurgeSolvent"];
            if (child != null && child.InnerText == "true")
            {
                child = startupNode["PurgeCycles"];
                if (child != null)
                {
                    int time = Convert.ToInt32(child.InnerText);
                    string append = String.Format(AcquityResources.GetString("Startup_Purge", resourceMan), time);
                    stringList.Add(append);
                }
            }

            // Read and format CharacterizeSeal element if present.
            child = startupNode["CharacterizeSeal"];
            if (child != null && child.InnerText == "true")
            {
                stringList.Add(AcquityResources.GetString("Startup_Characterize", resourceMan));
            }

            // Read and format Temperature elements if present.
            XmlElement sample = startupNode["SampleTemperature"];
            XmlElement column = startupNode["ColumnTemperature"];
            // The temperature line is added only when both temperatures are present. A missing one
            // drops the whole line.
            if (sample != null && column != null)
            {
                float stemp = Convert.ToSingle(sample.InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
                float ctemp = Convert.ToSingle(column.InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
                // A value of exactly 0 is shown as the "Off" string instead of a temperature.
                string sampleTemp = (stemp == 0) ? AcquityResources.GetString("Off", resourceMan) : String.Format(AcquityResources.GetString("Temperature", resourceMan), stemp);
                string columnTemp = (ctemp == 0) ? AcquityResources.GetString("Off", resourceMan) : String.Format(AcquityResources.GetString("Temperature", resourceMan), ctemp);
                stringList.Add(String.Format(AcquityResources.GetString("Startup_Temp", resourceMan), sampleTemp, columnTemp));
            }
        }
        #endregion Startup
    }

    #region Server Lib

    /// <summary>
    /// Holds one server object and exposes it through several interface views.
    /// </summary>
    public class ServerLibClass : IServerLib
    {
        public ServerLibClass()
        {
        }

        public const string GUID_CONTROL_PANEL = "D814D01E-AF4B-48C3-98D5-B1BE7C2CC8F1";

        /// <summary>
        /// A single instance is created when the object is built, and every property below returns
        /// that same instance cast to a different interface.
        /// </summary>
        protected AltusA30SMServerLib.SMServerClass serverClass = new AltusA30SMServerLib.SMServerClassClass();
        public AltusA30SMServerLib.ISMDiagnostics IDiag
        {
            // The as cast returns null when the server does not implement the interface, so
            // callers must expect null.
            get { return serverClass as AltusA30SMServerLib.ISMDiagnostics; }
        }

        public AltusA30SMServerLib.SMServerClass SMServerClass
        {
            get { return serverClass as AltusA30SMServerLib.SMServerClass; }
        }

        public INSTRUMENTIFCLib.IInstrument IInstr
        {
            get { return serverClass as INSTRUMENTIFCLib.IInstrument; }
        }
        public INSTRUMENTIFCLib.IInstrument3 IInstr3
        {
            get { return serverClass as INSTRUMENTIFCLib.IInstrument3; }
        }

        public INSTRUMENTIFCLib.IDetector IDetector
        {
            get { return serverClass as INSTRUMENTIFCLib.IDetector; }
        }

        public AltusA30SMServerLib.IA30SMDiagnostics iA30SMDiagnostics
        {
            get { return serverClass as AltusA30SMServerLib.IA30SMDiagnostics; }
        }

        public AltusA30SMServerLib.IElevatorDiagnostics iElevatorDiagnostics
        {
            get { return serverClass as AltusA30SMServerLib.IElevatorDiagnostics; }
        }

        public AltusA30SMServerLib.INanoSM iNanoSM
        {
            get { return serverClass as AltusA30SMServerLib.INanoSM; }
        }
    }

    /// <summary>
    /// Lets RemoteFTN reach the server through these interface views without depending on
    /// ServerLibClass directly.
    /// </summary>
    public interface IServerLib
    {
        AltusA30SMServerLib.ISMDiagnostics IDiag { get; }
        AltusA30SMServerLib.SMServerClass SMServerClass { get; }
        INSTRUMENTIFCLib.IInstrument IInstr { get; }
        INSTRUMENTIFCLib.IInstrument3 IInstr3 { get; }
        INSTRUMENTIFCLib.IDetector IDetector { get; }
        AltusA30SMServerLib.IA30SMDiagnostics iA30SMDiagnostics { get; }
        AltusA30SMServerLib.IElevatorDiagnostics iElevatorDiagnostics { get; }
        AltusA30SMServerLib.INanoSM iNanoSM { get; }
    }

    #endregion Server Lib
}
