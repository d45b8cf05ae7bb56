/*
 * Declares the remote interface a column manager server exposes, which adds module properties and
 * commands to three base interfaces. Methods marked OneWay return as soon as the call is
 * dispatched. The caller gets no completion and no server exception from them. The unmarked
 * methods are ordinary round trips that block until the server replies.
 */
using Talrelor.ACQUITY;

namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Column Manager Server interface.
    /// </summary>
    public interface IRemoteCM : IInstrumentBase2, IRemoteCMEcord, IColumnManagerBase2
    {

        /// <summary>
        /// Instrument name.
        /// </summary>
        string ColumnManagerName { get; }

        /// <summary>
        /// Returns configuration string.
        /// </summary>
        string ColumnManagerConfig { get; }

        /// <summary>
        /// Returns status xml.
        /// </summary>
        string ColumnManagerStatusXml { get; set; }

        string ColumnManagerIcsStatus { get; }

        /// <summary>
        /// true if Valve is connected.
        /// </summary>
        bool HasValves { get; }

        /// <summary>
        /// true if Preheater is connected.
        /// </summary>
        bool HasPreheater { get; }

        /// <summary>
        /// Reset Column Manager.
        /// </summary>
        [System.Runtime.Remoting.Messaging.OneWay]
        void ResetColumnManager();

        /// <summary>
        /// Abort Column Manager.
        /// </summary>
        [System.Runtime.Remoting.Messaging.OneWay]
        void AbortColumnManager();

        /// <summary>
        /// Used to Get specific column manager diagnostic test data.
        /// </summary>
        bool GetDiagnosticData(out string resultsXml);

        /// <summary>
        /// Used to set Serial Number during Nvram Writes only.
        /// </summary>
        bool SetSerialNumber(string serialNumber);

        /// <summary>
        /// OneWay, like ResetColumnManager and AbortColumnManager above. Remoting requires such a
        /// method to be void with no out or ref parameters, so it can report nothing back.
        /// </summary>
        [System.Runtime.Remoting.Messaging.OneWay]
        void ResetNVRam();

        [System.Runtime.Remoting.Messaging.OneWay]
        void SetTemperature(string columnSet);

        [System.Runtime.Remoting.Messaging.OneWay]
        void SetColumnTemp(bool on, float temp);

        [System.Runtime.Remoting.Messaging.OneWay]
        void SetValvePosition(int valve, int position);

        [System.Runtime.Remoting.Messaging.OneWay]
        void SetECordPreferences(bool isRequired);

        [System.Runtime.Remoting.Messaging.OneWay]
        void SetValveCyclesCnt(int count);

        [System.Runtime.Remoting.Messaging.OneWay]
        void SetValveCyclesThreshold(int count);

        /// <summary>
        /// This and the setters after it are not OneWay, so the caller waits for the server and
        /// receives any exception it throws.
        /// </summary>
        void SetAdvancedMode(bool isAdvanced);

        /// <summary>
        /// Applies the switch value to all columns.
        /// </summary>
        /// <param name="enable"></param>
        void SetMethodTempToAllColumns(bool enable);

        void SetTempZone(int zone, float temp);
        
        void SetTempInactiveZone(int zone, float temp);

        void SetCM_ANumColumns(int numColumns);

        void SetUpperModuleEnabled(bool enabled);

        void SetLowerModuleEnabled(bool enabled);


        void SetPreheaterConfig(int config, int index);
        
        void SetColumnsMap(int[] columnsMap);

        /// <summary>
        /// The valve here is a ValveID counted from 0 (LEFT_VALVE = 0). SetValveType3 takes a
        /// ValveEnum counted from 1 (RMT_LEFT_VALVE = 1), so the same left valve is 0 in one call
        /// and 1 in the other.
        /// </summary>
        void SetValveType2(ServerLibEnum.ValveID valve, ServerLibEnum.ValveType type);

        int[] LogicalToPhysicalMap { get; }

        int NumColumns { get; }

        int NumTempZones { get; }

        bool IsOriginalCM { get; }

        bool IsAdvancedModeEnabled { get; }

        int MainModuleNumColumns { get; }

        bool HasTopAux { get; }
        
        bool HasBottomAux { get; }
        
        bool TopAuxEnabled { get; }
        
        bool BottomAuxEnabled { get; }
        
        bool CheckValveVisibility { get; set; }


        bool RedrawModule { get; set; }
        
        int[] ColumnsMap { get; }
        
        void SetValveType3(ServerLibEnum.ValveEnum valve, int numPositions, int numPorts);
        
        bool IsBypassEnabled { get; set; }
        
        bool IsWasteEnabled { get; set; }
        
        bool IsBypassSupported { get; }
        
        bool IsWasteSupported { get; }
        
        bool IsLinkedColumnsSupported { get; }
        
        bool IsLinkedModeEnabled { get; set; }
        
        bool IsNoneSupported { get; }
        
        /// <summary>
        /// ColumnManagerTypes gives several names to one value (CMA, ACM and INNOVA are all 1), so
        /// a comparison with any of these aliases matches the same modules. Enum.ToString on such a
        /// value may return any of its names.
        /// </summary>
        ServerLibEnum.ColumnManagerTypes ColumnManagerType { get; }

        int NumEcords { get; }
        
        bool IsAdvancedModeSupported { get; }

        int GetMapValue(int index);
        
        float MinColumnManagerTemp { get; }
        
        float MaxColumnManagerTemp { get; }
        
        bool IsPrimary { get; }
    }
}
