// Stand-in for the PDA detector driver's diagnostics interface (a COM type library that can't be
// had here), as the PDA remote object calls it.
namespace AltusA30PDAServerLib
{
    /// <summary>
    /// The service functions of a PDA detector: shutter, energy spectra and wavelength calibration
    /// constants.
    /// </summary>
    public interface IPDADiagnostics
    {
        /// <summary>
        /// Moves the shutter wheel: 0 blocked (dark), 1 deuterium lamp, 2 deuterium lamp through the
        /// erbium filter, 3 the mercury lamp of the wavelength reference unit.
        /// </summary>
        bool SetShutterPosition(int position);

        /// <summary>
        /// Reads one energy spectrum, in counts a diode, with this exposure in ms. The read is
        /// refused (false, no values) unless the shutter stands at the position given.
        /// </summary>
        bool ReadEnergy(float exposureTime, int position, out float[] energy);

        bool GetCalibrationConstants(out float lambda1, out float lambda512, out int calType);

        /// <summary>
        /// Stores the wavelengths of the first and the last diode; false for a pair that does not
        /// rise.
        /// </summary>
        bool SetCalibrationConstants(float lambda1, float lambda512, int calType);

        /// <summary>
        /// Returns the detector to its power-up state.
        /// </summary>
        void ResetInstrument();
    }
}
