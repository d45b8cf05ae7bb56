namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A sample manager's remote object, as the console's sample manager pages drive it.
    /// </summary>
    public interface IRemoteSM : IInstrumentBase2
    {
        /// <summary>
        /// Instrument id of the sample manager.
        /// </summary>
        string AutosamplerName { get; }

        /// <summary>
        /// True when a sample organizer is attached.
        /// </summary>
        bool HasElevator { get; }

        bool HasColumnHeater { get; }

        bool IsError { get; }

        /// <summary>
        /// The sample manager's status document.
        /// </summary>
        string AutosamplerStatusXml { get; }

        /// <summary>
        /// The module state that the status channel last reported.
        /// </summary>
        string AutosamplerIcsStatus { get; }

        float MinColumnHeaterTemp { get; }

        float MaxColumnHeaterTemp { get; }

        /// <summary>
        /// Sets the column and sample setpoints; the off text or 0 turns a heater off.
        /// </summary>
        void SetTemperature(string columnSet, string sampleSet);

        void SetPressureAssistValve(bool onoff);

        void SetChamberLight(bool on);

        void SetBOSPump(bool on);

        void SetLoopSize(float sizeMicroL);

        void SetNeedleSize(float sizeMicroL);

        void StartZCalibration();

        /// <summary>
        /// Starts the seal calibration; false when the module did not take it.
        /// </summary>
        bool CalibrateSeal();

        bool GetCalibrateSealResults(out string resultsXml);

        bool GetDiagnosticData(out string resultsXml);

        void ResetAutosampler();

        /// <summary>
        /// True when the module has a sample heater/cooler.
        /// </summary>
        bool HasSampleHeaterCooler { get; }

        void SetSampSyrSize(SampleSyringeSizes size);

        void SetSampleSyringeValvePosition(ServerLibEnum.SampleSyringeValvePosition position);

        void SetInjectValvePosition(ServerLibEnum.InjectValvePosition position);

        /// <summary>
        /// Moves the needle by this many millimetres during the needle height calibration.
        /// </summary>
        void JogForCalibrateZ(float mmToMove);

        /// <summary>
        /// Takes the needle's position as its calibrated height.
        /// </summary>
        void CalibrateZ();
    }
}
