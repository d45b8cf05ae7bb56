// Stand-in for the sample manager driver's type library (a COM type library that can't be had
// here): its interfaces, as the sample manager's remote object calls them.
namespace AltusA30SMServerLib
{
    /// <summary>
    /// The sample manager's diagnostics: settings, moves, tests and calibrations. A test or
    /// calibration runs on the module; its Get...Results reads the result once it has ended.
    /// </summary>
    public interface ISMDiagnostics
    {
        /// <summary>
        /// The function that the module runs now; "" when it is idle.
        /// </summary>
        string GetContext();
        void PrimeSystem(int numberOfPrimes, sbyte sampleSyringeOnly);
        void WashNeedle(float strongWashVolUl, float weakWashVolUl);
        void RunDiagnostics(string xml);
        void DiagCommand(uint diagCommandToken, float valveToken, int valveState, int reserved1, string reserved2);

        void SetColumnTemp(sbyte on, float temp);
        void SetSampleTemp(sbyte on, float temp);
        void SetPreheater(int setting);
        void Defrost(sbyte sampleManager, sbyte elevator, float defrostTime);

        void SetSpotLight(sbyte on);
        void SetChamberLight(sbyte on);
        void SetBothLights(sbyte on);
        void TurnLightOn(sbyte on);
        void SetBOSPump(sbyte on);
        void SetSwitchState(int sw, sbyte on);
        void VisualID(int seconds);

        void SetInjectValvePosition(int position);
        void ParkInjectValve();
        void SetSampleSyringeValvePosition(int position);

        void ShutterMotorMoveDiag(int location);
        void ShuttleMotorMoveDiag(int location);
        void SampSyrMotorMoveDiag(int location);
        void WashSyrMotorMoveDiag(int location);
        void XMoveDiag(int location);
        void YMoveDiag(int location);
        void ZMoveDiag(int location);
        void ZPrimeMoveDiag(int location);
        void SetNeedlePosition(int position);
        void SetTrayPosition(int degrees);
        void DisableMotors();

        void StartXYCalibration();
        void JogForCalibrateXY(int axis, float mmToMove);
        void CalibrateXY();
        void GetCalibrateXYZpResults(out string resultsXml);
        void StartZCalibration();
        void JogForCalibrateZ(float mmToMove);
        void CalibrateZ();
        void GetCalibrateZResults(out string resultsXml);
        void CalibrateTray(int stepNumber);
        void GetCalibrateTrayResults(out string resultsXml);
        void CalibrateSystemVol(int numRepeats);
        void GetCalibrateSystemVolTestResults(out string resultsXml);
        void CalibrateAirSensorVol();
        void GetCalibrateAirSensorVolResults(out string resultsXml);
        void CalibrateSeal();
        void GetCalibrateSealResults(out string resultsXml);
        void SampleManagerCharacterization();
        void GetSampleManagerCharacterizationResults(out string resultsXml);

        void StaticTestSampleSyr();
        void GetStaticTestSampleSyrResults(out string resultsXml);
        void StaticTestWashSyr();
        void GetStaticTestWashSyrResults(out string resultsXml);
        void DynamicTestSampleSyr();
        void GetDynamicTestSampleSyrResults(out string resultsXml);
        void DynamicTestWashSyr();
        void GetDynamicTestWashSyrResults(out string resultsXml);
        void TestNeedleSeal();
        void GetTestNeedleSealResults(out string resultsXml);
        void TestStaticNeedleSeal();
        void GetTestStaticNeedleSealResults(out string resultsXml);
        void NeedleSealReadinessTest();
        void GetNeedleSealReadinessResults(out string resultsXml);
        void TestBackPressReg();
        void GetTestBackPressRegResults(out string resultsXml);
        void HeaterCoolerUserCheck();
        void GetHeaterCoolerUserCheckResults(out string resultsXml);
        void HeaterCoolerServDiagTest();
        void GetHeaterCoolerServDiagTestResults(out string resultsXml);
        void GetDiagnosticData(out string resultsXml);

        void CalibrateColLeakDetector();
        void CalibrateSampManLeakDetector();
        void CalibrateBothLeakDetectors();
        void GetLeakDetectorCalibResults(out string resultsXml);
        void EnableColumnLeakDetector(sbyte enable);
        void EnableSampManLeakDetector(sbyte enable);
        void EnableBothLeakDetectors(sbyte enable);
        /// <summary>
        /// Enables or disables a leak detector: index 0 the column's, any other the sample manager's.
        /// </summary>
        void SetLeakDetectConfig(sbyte enable, int index);

        void ChangeNeedle();
        void ChangeSeal();
        void ChangeSampleSyringe();
        void ChangeWashSyringe();
        void SetNeedleSize(float sizeMicroL);
        void SetNeedleType(int type);
        void SetLoopSize(float sizeMicroL);
        /// <summary>
        /// Sets the sample syringe's volume in microlitres.
        /// </summary>
        void SetSampSyrSize(int size);
        void SetInjCnt(int count);
        void SetInjCntThreshold(int threshold);

        void ResetInstrument();
        void ResetNVRam();
        void SetSerialNumber(string serialNumber);
        void SetClockTime(uint time);
        void WarnOnMissingVial(sbyte on);
        void RequireEcord(sbyte on);

        /// <summary>
        /// The smart column's data: 1 manufacturing, 2 summary, 3 sample sets and comment.
        /// </summary>
        void SCReadData(int dataType, out string xmlData);
        /// <summary>
        /// Writes the smart column's manufacturing file (a zip) to this path.
        /// </summary>
        void SCReadFile(string path);
        void SCSetInjCntThreshold(int injections);
        void SCSetUserComment(string comment);
        void SCGetUserComment(out string comment);
    }

    /// <summary>
    /// The prime, wash and light of a flow-through-needle sample manager.
    /// </summary>
    public interface IA30SMDiagnostics
    {
        void PrimeSystemDI(float cycles, float time);
        void TurnLightOn(sbyte on);
        void WashNeedleDI(float washTime);
    }

    /// <summary>
    /// The sample organizer (the plate elevator) attached to a sample manager.
    /// </summary>
    public interface IElevatorDiagnostics
    {
        void SetSampleOrganizerID(string serialNumber, string ipAddress);
        /// <summary>
        /// The attached organizer's serial number and address; both "" when none is attached.
        /// </summary>
        void GetSampleOrganizerID(out string serialNumber, out string ipAddress);
        void ConfigureSampleOrganizer();
        /// <summary>
        /// Moves the plate of a shelf into the sample manager.
        /// </summary>
        void GetSampleOrganizerPlate(int shelf);
        /// <summary>
        /// Puts the plate in the sample manager back on its shelf.
        /// </summary>
        void PutSampleOrganizerPlate(sbyte returnPlate);
        void SetSampleOrganizerTemperature(float temperature);
        void MoveSampleOrganizerAxis(int axis, int sensor);
        void MoveSampleOrganizerZAxis(int sensor, float millimeters);
        void GetSampleOrganizerConfiguration(out string configurationXml);
        void GetSampleOrganizerPlateStatus(out string plateStatusXml);
        void ScanSampleOrganizer(sbyte validate);
        void SetSampleOrganizerSerialNumber(string serialNumber);
        void ResetSONVRam();
        void SOPlateTransfer(int cycles);
        void SOPlateSensor(sbyte on);
        void SOSetPlateLatch(sbyte on);
        void SOSetDumpValve(sbyte on);
        void SODisableShelfCheck(sbyte on);
    }

    /// <summary>
    /// The trapping valve of a nano sample manager.
    /// </summary>
    public interface INanoSM
    {
        void SetTrappingValvePosition(sbyte diagnostic, int position);
    }

    /// <summary>
    /// The sample manager driver's class interface.
    /// </summary>
    public interface SMServerClass : ISMDiagnostics
    {
    }
}
