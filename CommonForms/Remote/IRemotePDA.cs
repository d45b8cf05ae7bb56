namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// PDA detector server interface.
    /// </summary>
    public interface IRemotePDA : IInstrumentBase2
    {
        /// <summary>
        /// The detector type of the module's configuration.
        /// </summary>
        ServerLibEnum.PDADetType DetectorType { get; }

        /// <summary>
        /// The longest wavelength the detector covers, in nm (500 or 800).
        /// </summary>
        int MaxInstrumentWavelength { get; }

        /// <summary>
        /// Moves the shutter wheel; false when the module refuses.
        /// </summary>
        bool SetShutterPosition(ServerLibEnum.PDAShutterPosition pos);

        /// <summary>
        /// Reads one energy spectrum with this exposure in ms, the shutter standing at pos. On
        /// failure energy holds no values.
        /// </summary>
        bool ReadEnergy(out float[] energy, float exposureTime, ServerLibEnum.PDAShutterPosition pos);

        /// <summary>
        /// The wavelengths of the first and the last diode, in nm.
        /// </summary>
        bool GetCalibrationConstants(out float lambda1, out float lambda512, out ServerLibEnum.PDACalType calType);

        bool SetCalibrationConstants(float lambda1, float lambda512, ServerLibEnum.PDACalType calType);
    }
}
