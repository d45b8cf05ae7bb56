// Stand-in for the column manager's driver type library (AltusA30CMServerLib, a COM type library
// that can't be had here): the service interface of the column manager driver, as the console
// calls it.
namespace AltusA30CMServerLib
{
    /// <summary>
    /// Service and set-up commands of a column manager module.
    /// </summary>
    public interface ICMDiagnostics
    {
        /// <summary>
        /// The module's context, for log entries.
        /// </summary>
        string GetContext();

        void SetSerialNumber(string serialNumber);

        /// <summary>
        /// Flashes the module's light for this many seconds, so it can be found.
        /// </summary>
        void VisualID(int seconds);

        void SetUpperModuleEnabled(sbyte enabled);

        void SetLowerModuleEnabled(sbyte enabled);

        void SetPreHeaterConfig(int config, int index);

        void SetCM_ANumColumns(int numColumns);

        /// <summary>
        /// Sets the set point of a zone (1-based; 0 for every zone); 0 turns its heater off.
        /// </summary>
        void SetTempZone(int zone, float temp);

        /// <summary>
        /// Sets the temperature an inactive zone holds (1-based; 0 for every zone).
        /// </summary>
        void SetTempInactiveZone(int zone, float temp);

        void SetAdvancedMode(sbyte isAdvanced);

        void SetMethodTempToAllColumns(sbyte enable);

        /// <summary>
        /// Sets the set point of every zone, or turns their heaters off.
        /// </summary>
        void SetColumnTemp(sbyte on, float temp);

        /// <summary>
        /// Moves a valve (1 left, 2 right, 3 both, 4-6 external) to a position (1-based).
        /// </summary>
        void SetValvePosition(int valve, int position);

        void SetValveType(int valve, int numPositions, int numPorts);

        /// <summary>
        /// The column number (1-based; 0 for none) in each of the eight column slots.
        /// </summary>
        void SetColumnsMap(int[] columnsMap);

        void SetECordPreferences(sbyte isRequired);

        /// <summary>
        /// Restores the factory defaults of the non-volatile parameters and initializes.
        /// </summary>
        void ResetNVRam();

        /// <summary>
        /// Initializes the module again.
        /// </summary>
        void ResetInstrument();

        void SetValveCyclesCnt(int count);

        void SetValveCyclesThreshold(int count);

        void GetDiagnosticData(out string resultsXml);

        void SetLeakDetectConfig(sbyte enable, int index);
    }
}
