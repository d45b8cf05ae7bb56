// Stand-in for the TUV detector's driver type library (a COM type library that can't be had here):
// the detector's own commands, as the TUV remote object calls them.
namespace AltusA10UVServerLib
{
    /// <summary>
    /// The TUV detector's commands: lamp, wavelengths, auto-zero, shutter, flow cell, reset,
    /// rear-panel switches, scan, lamp change, calibration, noise and drift.
    /// Each throws when the module is not identified or refuses the value.
    /// </summary>
    public interface ITUVDiagnostics
    {
        /// <summary>
        /// Lights (1) or extinguishes (0) the lamp.
        /// </summary>
        void SetLamp(sbyte on);

        /// <summary>
        /// Sets the wavelength of a channel (0 = A, 1 = B), in nm.
        /// </summary>
        void SetWavelength(int channel, float wavelength);

        /// <summary>
        /// Sets single (0) or dual (1) wavelength mode.
        /// </summary>
        void SetMode(int mode);

        /// <summary>
        /// Zeroes the absorbance of both channels: each channel's offset becomes its present reading.
        /// </summary>
        void AutoZero();

        /// <summary>
        /// Clears the auto-zero offset of a channel (0 = A, 1 = B).
        /// </summary>
        void CancelAutoZero(int channel);

        /// <summary>
        /// Closes (1) or keeps open (0) the shutter while the detector is idle.
        /// </summary>
        void SetFilterConfig(sbyte shutterIdle);

        /// <summary>
        /// Writes the flow cell's memory device.
        /// </summary>
        void SetFlowCellData(int type, string partNumber, string typeName, string serialNumber, float pathLength, float volume);

        void SetSerialNumber(string serialNumber);

        /// <summary>
        /// Ends the initialization that is under way.
        /// </summary>
        void MinimizeInitialization();

        /// <summary>
        /// Restores the power-up state: offsets cleared, the module initializes again.
        /// </summary>
        void ResetInstrument();

        /// <summary>
        /// Restores the factory settings of the non-volatile parameters, then resets.
        /// </summary>
        void ResetNVRam();

        /// <summary>
        /// Requires (1) or not (0) a flow cell with a memory device.
        /// </summary>
        void SetFlowCellMemDevRequired(sbyte required);

        /// <summary>
        /// Sets a rear-panel switch (0 = switch 1, 1 = switch 2) on (1) or off (0).
        /// </summary>
        void SetSwitchState(int sw, sbyte on);

        /// <summary>
        /// The absorbance at each wavelength from start to end, interval nm apart; needs the lamp on.
        /// </summary>
        void Scan(float start, float end, float interval, out float[] absorbances);

        /// <summary>
        /// Records a new lamp: its hours start again from 0.
        /// </summary>
        void ResetLampHours();

        /// <summary>
        /// Calibrates the wavelength against the lamp's emission line: the error found (nm) is
        /// corrected; needs the lamp on.
        /// </summary>
        void CalibrateWavelength(out float error);

        /// <summary>
        /// Measures the baseline noise (AU) and drift (AU/h); needs the lamp on.
        /// </summary>
        void NoiseAndDrift(out float noise, out float drift);
    }
}
