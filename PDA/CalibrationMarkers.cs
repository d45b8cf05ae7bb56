namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Plain field holder for one wavelength-calibration result. widthArray always starts with five
    /// entries, so code that fills more widths must replace the array.
    /// </summary>
    public class CalibrationMarkers
    {
        /// <summary>
        /// used to communicate whether values are being reported.
        /// </summary>
        public char visible;

        /// <summary>
        /// Calibration error detected by C++ code.
        /// </summary>
        public int calerror;
        /// <summary>
        /// Calibration result for wavelength at calibration pixel 01 for peak 0,
        /// </summary>
        public double calLambda1;
        /// <summary>
        /// Calibration result for wavelength at calibration pixel 512 for the last calibration peak,
        /// </summary>
        public double calLambda512;

        /// <summary>
        /// Calculated width sizes after wavelength calibration in nm unit.
        /// </summary>
        public double[] widthArray = new double[5];

        /// <summary>
        /// Used to record the theoretical location
        /// of a calibration wavelength for 486nm
        /// </summary>
        public double wvln486;

        /// <summary>
        /// Used to record the theoretical location
        /// of a calibration wavelength for 656nm
        /// </summary>
        public double wvln656;
    }
}
