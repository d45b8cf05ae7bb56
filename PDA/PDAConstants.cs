namespace PdaDataTypes
{
    /// <summary>
    /// Constants of the PDA detector types.
    /// </summary>
    public static class PDAConstants
    {
        /// <summary>
        /// Nominal wavelengths of the first and the last diode, in nm, of each detector type.
        /// </summary>
        public static readonly double[] lambdaNom_HPLC800NM = { 190.0, 800.0 };
        public static readonly double[] lambdaNom_UPLC500NM = { 190.0, 500.0 };
        public static readonly double[] lambdaNom_UPLC800NM = { 190.0, 800.0 };

        /// <summary>
        /// Shortest exposure in ms of a detector that reads its diodes selectively.
        /// </summary>
        public const float MIN_EXPOSURE_TIME_SELECTIVE_ACCESS = 4.0f;

        /// <summary>
        /// Shortest exposure in ms of a detector that reads all its diodes at each exposure.
        /// </summary>
        public const float MIN_EXPOSURE_TIME_CONVENTIONAL_READ_ALL = 10.0f;
    }
}
