/*
 * Runs the startup sequence for one sample manager: its settings, its three startup user controls,
 * and a worker thread that sends startup commands to the instrument.
 * CoreSMFormManagerCompatibility creates the controls lazily and restores and stores
 * CompatSMStartupSettings. It also exposes the stage (Null, Priming, Characterizing) and the
 * state, which the caller's thread and the startup thread both read and change. RunStartup starts
 * StartupProc on a new thread. SMDIFormManagerCompatibility's StartupProc sends the priming
 * command, polls the instrument, then waits for AdvanceStartup to move the stage before
 * characterizing the seal. Log must be set before any state or stage change, and RestoreSettings
 * must run before any member that uses smStartupSettings.
 */
using System;
using System.Windows.Forms;
using INSTRUMENTIFCLib;
using Talrelor.ACQUITY.Remote;
using Talrelor.ACQUITY;
using System.Xml;
using System.Globalization;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Holds the shared fields and plumbing. Its own StartupProc does nothing, so RunStartup only
    /// has an effect through a subclass that overrides it.
    /// </summary>
    public class CoreSMFormManagerCompatibility : IStartupFormManager, IStartup, IFormManager2
    {
        // Robust quick-exit GUIs
        // Startups that can even be interrupted during priming

        public enum Stage { Null, Priming, Characterizing };

        // Identify the class
        protected StState startupState;
        internal string plateTraversal = string.Empty; // solmgr.sys.info traversal test     
        protected string instId = null;
        protected IRemoteSM iRemoteSM = null;    // 2.1.2

        /// <summary>
        /// Null until RestoreSettings creates it. Get, Set, Settings, DefaultSettings,
        /// StoreSettings and StartupProc all dereference it.
        /// </summary>
        internal CompatSMStartupSettings smStartupSettings = null;
        protected MessageLog log = null;

        // user controlled
        protected SMPrimeControl smPrimeControl = null;
        protected SMEquilControl smEquilControl = null;
        protected SMCharacterizeControl smCharacterizeControl = null;

        // startup persistance
        protected System.Threading.Thread startupThread = null;
        /// <summary>
        /// AdvanceStartup, InterruptStartup and the StartupStage setter write this field, and
        /// StartupProc's wait loops poll it. Setting it to Null ends every one of those loops.
        /// </summary>
        protected Stage startupStage = Stage.Null;



        /// <summary>
        /// class contructor
        /// </summary> 
        protected CoreSMFormManagerCompatibility()
        {
        }



        /// <summary>
        /// class contructor
        /// </summary>
        protected CoreSMFormManagerCompatibility(string id)
        {
            instId = id;
            // The explicit cast throws InvalidCastException if the global lookup returns an object
            // that is not an IRemoteSM.
            iRemoteSM = (IRemoteSM)Globals.s_IRemote.GetRemoteInterface(instId); // corrected 2.1.2
        }

        /// <summary>
        /// Logs and assigns only on a real change. Repeating a state, as StartupProc does after
        /// AdvanceStartup has already set IsRunning, writes nothing.
        /// </summary>
        protected void SetState(StState newState)
        {
            if (startupState != newState)
            {
                log.Post(this, string.Format("In Stage {0}, changing state from {1} to {2}", startupStage.ToString(), startupState.ToString(), newState.ToString()));
                startupState = newState;
            }
        }

        protected virtual void StartupProc()
        {
        }



        /// <summary>
        /// The Form to show for characterizing the seal
        /// </summary>
        public virtual UserControl CharacterizeControl
        {
            get
            {
                // Created once on first access and then reused, so every Apply and Retrieve call
                // reaches the same instance; the other two controls work the same way.
                if (smCharacterizeControl == null)
                    smCharacterizeControl = new SMCharacterizeControl(iRemoteSM);

                return smCharacterizeControl;
            }
        }



        /// <summary>
        /// The Form to show for column equilibration
        /// </summary>
        public virtual UserControl EquilControl
        {
            get
            {
                if (smEquilControl == null)
                    smEquilControl = new SMEquilControl(iRemoteSM);

                return smEquilControl;
            }
        }



        public string Get(string parameter)
        {
            // Only "Lamp" is answered, as "true" or "false"; any other name returns null.
            if (parameter == "Lamp")
                return smStartupSettings.parameters.GetBoolean(CompatSMStartupSettings.lampOnName) ? "true" : "false";
            
            return null;
        }

        public void LoadSettings()
        {
        }


        /// <summary>
        /// The message log
        /// </summary>
        public MessageLog Log
        {
            get
            {
                return log;
            }
            set
            {
                log = value;
            }
        }

        /// <summary>
        /// The Form to show for priming
        /// </summary>
        public virtual UserControl PrimeControl
        {
            get
            {
                if (smPrimeControl == null)
                    smPrimeControl = new SMPrimeControl();

                return smPrimeControl;
            }
        }


        /// <summary>
        /// Only the "Lamp" parameter is supported; any other name is ignored.
        /// </summary>
        public void Set(string parameter, string value)
        {
            if (parameter == "Lamp")
                smStartupSettings.parameters.SetBoolean(CompatSMStartupSettings.lampOnName, value == "true");
        }

        public void UpdateData(bool readFromForms)
        {
        }

        public bool Validate(out string msg)
        {
            msg = "";
            return true;
        }


        /// <summary>
        /// Each access returns a new, empty document.
        /// </summary>
        public XmlDocument doc
        {
            get { return new XmlDocument(); }
        }

        /// <summary>
        /// Moves the stage on only while the state is IsPrompting or Dormant; while StartupProc is
        /// running commands, the state is IsRunning and this returns false. From Priming it goes to
        /// Characterizing and IsRunning, which releases StartupProc's wait. From Characterizing it
        /// goes to Null. From Null it does nothing and returns false.
        /// </summary>
        public bool AdvanceStartup()
        {
            if (this.StartupState == StState.IsPrompting || this.StartupState == StState.Dormant)
            {
                switch (startupStage)
                {
                    case Stage.Priming:
                        this.StartupStage = (int)Stage.Characterizing;
                        SetState(StState.IsRunning);
                        return true;
                    case Stage.Characterizing:
                        this.StartupStage = (int)Stage.Null;
                        return true;
                    default:
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// SetNanoDefaults changes nothing in CompatSMStartupSettings, so this only re-applies the
        /// current parameters to the prime and equilibration controls. The characterize control is
        /// not touched.
        /// </summary>
        public void DefaultNanoSettings()
        {
            log.Post(this, "Setting nano defaults");
            smStartupSettings.SetNanoDefaults();
            ((SMPrimeControl)PrimeControl).Apply(smStartupSettings.parameters);
            ((SMEquilControl)EquilControl).Apply(smStartupSettings.parameters);
        }

        public void DefaultSettings()
        {
            log.Post(this, "Setting defaults");
            // The defaults replace parameters first, and each control is then refreshed from them.
            smStartupSettings.SetDefaults();
            ((SMPrimeControl)PrimeControl).Apply(smStartupSettings.parameters);
            ((SMEquilControl)EquilControl).Apply(smStartupSettings.parameters);
            ((SMCharacterizeControl)CharacterizeControl).Apply(smStartupSettings.parameters);
        }

        public void InterruptStartup()
        {
            // StartupProc also calls this on instrument error. Setting the stage to Null ends its
            // wait loops, so the thread runs on to its end.
            iRemoteSM.ResetAutosampler();
            SetState(StState.Dormant);
            this.StartupStage = (int)Stage.Null;
        }

        /// <summary>
        /// Log the seal characterization result if that item was chosen. 
        /// 
        /// This needs to be called from outside the object, after the User 'closes' the 
        /// final Characterize Seal Counter page. This call can occur even though the
        /// A10 counter has long since been back to zero. 
        /// </summary> 
        public virtual bool LogResult(string functionName, string instrumentName, string context)
        {
            // The base version logs nothing; SMDIFormManagerCompatibility overrides it.
            return true;
        }


        /// <summary>
        /// Restore the settings for this instrument configuration
        /// </summary>
        public virtual void RestoreSettings()
        {
            // reconnect the settings to their controls, if those controls are present
            if (smStartupSettings == null)
                smStartupSettings = new CompatSMStartupSettings(instId);

            // Restore runs on every call, so values edited in memory since the last StoreSettings
            // are replaced by the registry values.
            smStartupSettings.Restore();

            // The getters in this class create their controls on demand and never return null, so
            // these checks matter only for overrides.
            if (PrimeControl != null)
            {
                ((SMPrimeControl)PrimeControl).Apply(smStartupSettings.parameters);
            }
            if (EquilControl != null)
            {
                ((SMEquilControl)EquilControl).Apply(smStartupSettings.parameters);
            }
            if (CharacterizeControl != null)
            {
                ((SMCharacterizeControl)CharacterizeControl).Apply(smStartupSettings.parameters);
            }
        }


        /// <summary>
        /// Start the startup sequence
        /// </summary>
        public virtual bool RunStartup()
        {
            bool retcode = true;
            log.Post(this, "RunStartup() begins");

            // Start the Startup thread for the Standard version. 

            // Users could press "Start" multiple times. Previous thread could stil be alive. Let it finish what it was doing. 
            // Don't start a new thread. 
            if (startupThread != null)
            {
                if (startupThread.IsAlive)
                {
                    return false;
                }
            }

            try
            {
                // A new thread is a foreground thread by default, so it keeps the process alive
                // until StartupProc returns. Its name carries the instrument name for tracing.
                startupThread = new System.Threading.Thread(new System.Threading.ThreadStart(StartupProc));
                startupThread.Name = string.Format("Startup Thread - {0}", Instrument.Name);
                startupThread.Start();
            }
            catch (Exception e)
            {
                // Only a failure to create or start the thread reaches this catch; exceptions
                // inside StartupProc are not seen by this method.
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.RunStartup");
                retcode = false;
            }

            return retcode;
        }


        public string Settings
        {
            get
            {
                // Both accessors pass through to the XML form in CompatSMStartupSettings. The
                // setter throws if the string lacks any of the eight elements.
                return smStartupSettings.ToString();
            }
            set
            {
                smStartupSettings.Set(value);
            }
        }


        public int StartupStage
        {
            get
            {
                return (int)startupStage;
            }
            set
            {
                // The int is cast to Stage without a range check, so a value outside the enum is
                // stored and logged as its number.
                if ((int)startupStage != value)
                    log.Post(this, string.Format("Changing stage {0} --> {1}", startupStage.ToString(), ((Stage)value).ToString()));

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


        /// <summary>
        /// Store the settings for this instrument configuration
        /// </summary>
        public void StoreSettings()
        {
            ((SMPrimeControl)PrimeControl).Retrieve(smStartupSettings.parameters);
            ((SMEquilControl)EquilControl).Retrieve(smStartupSettings.parameters);
            ((SMCharacterizeControl)CharacterizeControl).Retrieve(smStartupSettings.parameters);
            // Runs after the three controls have copied their values into parameters, so the
            // registry receives the controls' values. The seal choice taken from the characterize
            // control stays in memory only, because Store does not write it.
            smStartupSettings.Store();
        }

        public IInstrumentBase Instrument
        {
            get { return iRemoteSM; }
        }

        public string InstrumentId
        {
            get { return instId; }
        }

    }

    /// <summary>
    /// class SMDIFormManagerCompatibility
    /// 
    /// Class for the Column Manager version of the startup control panel
    /// </summary>
    public class SMDIFormManagerCompatibility : CoreSMFormManagerCompatibility
    {
        private SMDIFormManagerCompatibility()
        {
        }

        public SMDIFormManagerCompatibility(string id) : base(id)
        {
        }


        /// <summary>
        /// Runs on the startup thread. It first builds one Startup command from the chosen
        /// parameters, sends it, and polls until the instrument is idle or in error. It then sets
        /// IsPrompting and waits for AdvanceStartup. Once the stage is Characterizing, it
        /// optionally runs and logs seal characterization, then goes Dormant. On every path the
        /// stage ends at Null.
        /// </summary>
        protected override void StartupProc()
        {
            StartupStage = (int)Stage.Priming;
            SetState(StState.IsRunning);

            try
            {
                string cmd = "";

                // Example: with wash and purge on, wash time 15, 5 cycles, sample temperature 10
                // and no column heater, the command holds WashTime 15, PurgeCycles 5 and
                // SampleTemperature 10.00 inside a Startup element. With wash and purge both off,
                // only the temperature is sent.
                if (smStartupSettings.parameters.washSolvent && smStartupSettings.parameters.purgeSolvent)
                {
                    // Floats use the invariant culture, so the decimal point is '.' whatever the
                    // user's culture.
                    cmd += string.Format(CultureInfo.InvariantCulture, "<WashTime>{0}</WashTime>", smStartupSettings.parameters.GetFloat(CompatSMStartupSettings.washTimeName));
                    cmd += string.Format("<PurgeCycles>{0}</PurgeCycles>", smStartupSettings.parameters.GetInt(CompatSMStartupSettings.purgeCyclesName));
                }
                else if (smStartupSettings.parameters.washSolvent)
                    cmd += string.Format(CultureInfo.InvariantCulture, "<WashTime>{0}</WashTime>", smStartupSettings.parameters.GetFloat(CompatSMStartupSettings.washTimeName));
                else if (smStartupSettings.parameters.purgeSolvent)
                    cmd += string.Format("<PurgeCycles>{0}</PurgeCycles>", smStartupSettings.parameters.GetInt(CompatSMStartupSettings.purgeCyclesName));

                IRemoteSM iRemSM = Instrument as IRemoteSM;

                // Column temperature is sent only when this unit has a column heater and the
                // system has no separate column manager instrument.
                if (iRemSM.HasColumnHeater &&  !Globals.Remote.RemoteSystem.HasInstrument (CompanyBrand.ColMgr) )                
                    cmd += string.Format(CultureInfo.InvariantCulture, "<ColumnTemperature>{0:F2}</ColumnTemperature>", smStartupSettings.parameters.GetFloat(CompatSMStartupSettings.columnTemperatureName));

                cmd += string.Format(CultureInfo.InvariantCulture, "<SampleTemperature>{0:F2}</SampleTemperature>", smStartupSettings.parameters.GetFloat(CompatSMStartupSettings.sampleTemperatureName));

                if (cmd.Length > 0)
                {
                    iRemSM.DoCommand("<Startup>" + cmd + "</Startup>");

                    // Polling starts after a 3 s pause and then repeats every 2 s. It ends on
                    // idle, on error, or when InterruptStartup sets the stage to Null.
                    // AdvanceStartup cannot end it, because the state is IsRunning here.
                    System.Threading.Thread.Sleep(3000);

                    // Hang around until A10 is finished
                    while (!iRemSM.IsIdle && !iRemSM.IsError && startupStage != Stage.Null)
                        System.Threading.Thread.Sleep(2000);

                    // On error, InterruptStartup resets the autosampler and sets the stage to
                    // Null, so the waits and the characterize step below are skipped.
                    if (iRemSM.IsError)
                        InterruptStartup();
                }

                // Startup is idle
                // Instrument will come back permitting user to select some number of washes
                // and will prompt for Advance at some point

                // Wait until this thread gets an Advance signal from the user
                while (startupStage != Stage.Priming && startupStage != Stage.Null)
                {
                    System.Threading.Thread.Sleep(1000);
                }

                // The stage is Null here after an interrupt, and the thread then goes straight to
                // its end.
                if (startupStage == Stage.Priming)
                {
                    // IsPrompting lets AdvanceStartup move the stage to Characterizing. The loop
                    // below polls every 2 s for that change or for Null.
                    SetState(StState.IsPrompting);
                  
                    // Wait until Priming is actually over
                    while (startupStage != Stage.Characterizing && startupStage != Stage.Null)
                    {
                        System.Threading.Thread.Sleep(2000);
                    }

                    switch (startupStage)
                    {
                        case Stage.Characterizing:
                            SetState(StState.IsRunning);

                            // Continue on... 
                            cmd = "";

                            LogWriter lw = null;
                            string context = Globals.s_IRemote.RemoteSystem.GetContext();

                            // This flag is true only if it was set after the last Restore, which
                            // always clears it; for example, it can be set through the Settings
                            // setter or StoreSettings.
                            if (smStartupSettings.parameters.GetBoolean(CompatSMStartupSettings.characterizeSealName))
                            {
                                iRemSM.DoCommand("<Startup><CharacterizeSeal/></Startup>");

                                System.Threading.Thread.Sleep(3000);

                                // Hang around until A10 is finished
                                while (!iRemSM.IsIdle && !iRemSM.IsError && startupStage != Stage.Null)
                                    System.Threading.Thread.Sleep(2000);
                            }

                            // Results are read even when the wait ended through an interrupt. They
                            // go to a LogWriter for the context fetched above, with an empty
                            // function name; a failed read is only traced.
                            if (smStartupSettings.parameters.GetBoolean(CompatSMStartupSettings.characterizeSealName))
                            {
                                string xmlString = "";

                                if (iRemSM.GetCalibrateSealResults(out xmlString))
                                {
                                    if (lw == null)
                                        lw = new LogWriter(context);

                                    lw.Diagnostic(string.Empty, iRemSM.Name, xmlString);
                                }
                                else
                                    TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Error in RemoteSM:StartupProc() characterizeSeal", System.DateTime.Now.ToLongTimeString());
                            }

                            if (iRemSM.IsError)
                                InterruptStartup();

                            // Stage = "None" and state = "Dormant" portends onset of Characterize
                            // Characterize ends with the user clicking DONE which doesn't call anything here.
                            
                            SetState(StState.Dormant);

                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are traced and not rethrown, so the thread still reaches the final
                // stage reset.
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + e.Message, "RemoteSM.RunStartup");
                // Silence this type of exception for now
            }

            // but keep this so that the A10 counter times decrement
            this.StartupStage = (int)Stage.Null;            
        }


        /// <summary>
        /// Writes seal results only when seal characterization is set in the in-memory parameters.
        /// It returns false only when that flag is set and the results cannot be read. An empty or
        /// null instrumentName is replaced by the instrument's own name.
        /// </summary>
        public override bool LogResult(string functionName, string instrumentName, string context)
        {
            bool retcode = true;

            if (instrumentName == null || instrumentName.Length == 0)
                instrumentName = iRemoteSM.Name; 

            string funcName = "";
            // The function name is the text before the first comma: "Startup,Seal" gives
            // "Startup". With no comma, or a comma at position 0, it stays empty. A null
            // functionName throws here.
            int pos = functionName.IndexOf(',');
            if (pos > 0)
            {
                funcName = functionName.Substring(0, pos);
            }

            LogWriter lw = null;

            if (smStartupSettings.parameters.GetBoolean(CompatSMStartupSettings.characterizeSealName))
            {
                string xmlString = "";

                if (iRemoteSM.GetCalibrateSealResults(out xmlString))
                {
                    if (lw == null)
                        lw = new LogWriter(context);

                    lw.Diagnostic(funcName, instrumentName, xmlString);
                }
                else
                    retcode = false;
            }

            return retcode;
        }
    }
}
