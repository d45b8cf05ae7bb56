/*
 * Declares two interfaces for reaching a PDA detector. IPDAFormManagerCompatibility gathers
 * version checks, status text, leak-detector, shutter, memory-device, flow-cell, energy-reading
 * and calibration-constant operations behind one contract. The erbium calibration code gets it per
 * instrument name through PDAGlobals.Compat and uses it for shutter moves, energy reads and
 * detector-type queries. IServerLib exposes the underlying server and instrument library objects
 * through read-only properties.
 */
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Compatibility Interface class in order to be able to 
    /// create a common SetPageEnabled((int)DisplayPage.Setup, ...)
    /// </summary>
    public interface IPDAFormManagerCompatibility
    {
        /// <summary>
        /// Read-only property, unlike IsServer150 and IsServer160, which take an orLater flag.
        /// </summary>
        bool IsServer140
        {
            get;
        }
        bool IsServer150(bool orLater);
        bool IsServer160(bool orLater);

        //These should be in the Lib
        string ClientVersion { get; }
        string ServerVersion { get; }



        string PDAName { get; }
        string PDAConfig { get; }

        string PDAStatusXml { get; }

        //Reset PDA
        void AbortPDA();
        void ResetPDA();

        bool CalibratePDALeakDetector();
        void EnablePDALeakDetector(bool enable);
        /// <summary>
        /// Returns a bool and hands the calibration results back as XML text through resultsXml.
        /// </summary>
        bool GetPDALeakDetectorCalibResults(out string resultsXml);




        //Properties
        string ProductName { get; set; }

        bool ShutterIdleEnabled { get; }

        bool SupportsReducedIO { get; }
        bool SupportsTempControl { get; }
        bool SupportsLampMemDevice { get; }
        bool SupportsFlowCellMemDevice { get; }
        bool SupportCoolerHardware { get; }

        //Turn ON, OFF, Defaut
        ServerLibEnum.PDAShutterPosition ShutterPosition { get; set; }
        //Status Only: wrap around PDA_AttributesDef
        string ShutterPositionStatusText { get; }


        void SetTemperatureControllerSetting(int a);
        /// <summary>
        /// Reads here and in the two Get...Required methods below return a bool and deliver the
        /// value through an out parameter.
        /// </summary>
        bool GetTemperatureControllerSetting(out int b);

        void SetLampMemDevRequired(bool a);
        bool GetLampMemDevRequired(out bool a);

        void SetFlowCellMemDevRequired(bool c);
        bool GetFlowCellMemDevRequired(out bool a);


        void SetFlowCellData(int a, string b, string c, string d, float e, float f);



        ServerLibEnum.PDADetType DetectorType { get; }

        bool SetShutterPosition(ServerLibEnum.PDAShutterPosition pos);


        /// <summary>
        /// The erbium calibration passes exposureTime in milliseconds and expects energy to hold
        /// exactly one value per diode (NUM_DIODES). It throws on any other count.
        /// </summary>
        bool ReadEnergy(out float[] energy, float exposureTime, ServerLibEnum.PDAShutterPosition pos);

        /// <summary>
        /// lambda1 and lambda512 are the same pair of constants that the erbium calibration
        /// computes and checks against its lambda1Limit and lambda512Limit.
        /// </summary>
        bool GetCalibrationConstants(out float lambda1, out float lambda512, out ServerLibEnum.PDACalType calType);


        bool SetCalibrationConstants(float lambda1, float lambda512, ServerLibEnum.PDACalType calType);


        void SetSwitchState(int sw, bool bOn);

        void ResetAllDiagnostics();

    }



    /// <summary>
    /// Supplies the raw server-side objects: a diagnostics interface, the PDA server class and
    /// three instrument interfaces.
    /// </summary>
    public interface IServerLib
    {

        //See remote PDA for this interface
        AltusA30PDAServerLib.IPDADiagnostics IDiag
        {
            get;
        }
        AltusA30PDAServerLib.PDAServerClass PDAServerClass
        {
            get;
        }
        INSTRUMENTIFCLib.IInstrument IInstr
        {
            get;
        }
        INSTRUMENTIFCLib.IInstrument3 IInstr3
        {
            get;
        }
        INSTRUMENTIFCLib.IDetector IDetector
        {
            get;
        }

    }
}
