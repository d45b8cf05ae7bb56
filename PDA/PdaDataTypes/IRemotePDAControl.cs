namespace PdaDataTypes
{
    /// <summary>
    /// Results of the instrument self-tests; each flag is true when that check passed.
    /// </summary>
    public struct PDA_ConfidenceTests
    {
        public bool CPU_DRAM; //Indicates if checksum of the CPU/DRAM is OK
        public bool EPROM; //Indicates if checksum of code memory is OK
        public bool Timer; //Indicates if the system timer is OK
        public bool DSP; //Indicates if the detector is OK
        public bool ADC; //Indicates if the analog board is OK
        public bool Lamp; //Indicates if the lamp is OK
        public bool Shutter; //Indicates if the shutter is OK
        public bool WavelengthAccuracy; //Indicates the wavelength accuracy is within range
    };

	/// <summary>
    /// Error code passed to PdaServer.OnInstrumentError() event.
	/// </summary>
	public enum PDA_ErrorCode
    {
        /// <summary>
        /// Unknown is -1 and NoError is 0. Codes 1 and 9 through 257 have no name here, so a
        /// received value may match none of these members.
        /// </summary>
        Unknown = -1,
        NoError = 0,

        // Startup.cpp  failed

        OperatingSoftwareDownloadFails = 2,

        // PdaCalibration.cpp  and /PdaMethod.cpp

        NoLightOnPDA = 3,
        //PdaExperiment.cpp in PdaAnalogCollect()
        ShutterDoesNotClose = 4,
        // AnalogCollect.Cpp and PdaHw.cpp in PdaAGCData 
        PDACannotEscapeSaturation = 5,
        // PDALib.cpp, PdaHw.cpp and Startup.cpp
        ElectronicsFailure = 6,
        // PDAServerLib.cpp
        SoftwareFailure = 7,
        // Pda.Cpp
        DataBufferOverflow = 8,
        /// <summary>
        /// 0x0102 is 258.
        /// </summary>
        LastGPIBCommandInError = 0x0102

    };
}
