namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// TUV detector server interface.
    /// </summary>
    public interface IRemoteTUV : IInstrumentBase2
    {
        /// <summary>
        /// Instrument name.
        /// </summary>
        string TuvName { get; }

        /// <summary>
        /// Returns status xml (TuvStatus).
        /// </summary>
        string TuvStatusXml { get; }

        /// <summary>
        /// Returns configuration xml (TuvConfig).
        /// </summary>
        string TuvConfig { get; }

        /// <summary>
        /// true if the shutter closes while the detector is idle.
        /// </summary>
        bool ShutterIdleEnabled { get; }

        /// <summary>
        /// Lights or extinguishes the lamp.
        /// </summary>
        void SetLamp(bool on);

        /// <summary>
        /// Sets the wavelength of a channel, in nm.
        /// </summary>
        void SetWavelength(ServerLibEnum.TUVChannel channel, float wavelength);

        /// <summary>
        /// Sets single or dual wavelength mode.
        /// </summary>
        void SetMode(ServerLibEnum.TUVWavelengthMode mode);

        /// <summary>
        /// Zeroes the absorbance of both channels.
        /// </summary>
        void Autozero();

        /// <summary>
        /// Clears the auto-zero offset of a channel.
        /// </summary>
        void CancelAutoZero(ServerLibEnum.TUVChannel channel);

        /// <summary>
        /// Enables or disables shutter idle mode.
        /// </summary>
        void SetFilterConfig(bool shutterIdle);

        /// <summary>
        /// Writes the flow cell's memory device.
        /// </summary>
        void SetFlowCellData(ServerLibEnum.TUVFlowCellType type, string partNumber, string typeName, string serialNumber, float pathLength, float volume);

        /// <summary>
        /// Used to set Serial Number during Nvram Writes only.
        /// </summary>
        bool SetSerialNumber(string serialNumber);

        /// <summary>
        /// Reset TUV.
        /// </summary>
        void ResetTuv();

        /// <summary>
        /// Restores the factory settings of the non-volatile parameters.
        /// </summary>
        void ResetNVRam();

        /// <summary>
        /// Ends the initialization that is under way.
        /// </summary>
        void MinimizeInitialization();

        /// <summary>
        /// true if the detector refuses a flow cell without a memory device.
        /// </summary>
        bool FlowCellMemDevRequired { get; }

        /// <summary>
        /// Requires, or not, a flow cell with a memory device.
        /// </summary>
        void SetFlowCellMemDevRequired(bool required);

        /// <summary>
        /// Sets a rear-panel switch on or off.
        /// </summary>
        void SetSwitchState(ServerLibEnum.TUVSwitches sw, bool on);

        /// <summary>
        /// The absorbance at each wavelength from start to end, interval nm apart.
        /// </summary>
        float[] Scan(float start, float end, float interval);

        /// <summary>
        /// Records a new lamp: its hours start again from 0.
        /// </summary>
        void ResetLampHours();

        /// <summary>
        /// Calibrates the wavelength; returns the error found and corrected, in nm.
        /// </summary>
        float CalibrateWavelength();

        /// <summary>
        /// Measures the baseline noise (AU) and drift (AU/h).
        /// </summary>
        void NoiseAndDrift(out float noise, out float drift);
    }
}
