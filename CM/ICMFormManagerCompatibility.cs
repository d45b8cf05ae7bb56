/*
 * Defines the queries and settings a column manager form uses to adapt to the connected server and
 * hardware. The queries cover server version checks, column and temperature-zone counts, column
 * maps and the presence or enabled state of the top and bottom auxiliary modules. They also cover
 * bypass, waste, linked and advanced modes, ECord count, preheater and temperature limits. The
 * setters change advanced mode, zone temperatures, module enablement, preheater and valve
 * configuration and the column map. Several flags, such as bypass, waste, linked mode and valve
 * visibility, can be both read and written.
 */
using Talrelor.ACQUITY.Remote;


namespace Talrelor.ACQUITY
{
        public interface ICMFormManagerCompatibility
        {
            bool IsServer140 { get; }
            bool IsServer145(bool orLater);
            bool IsServer150(bool orLater);
            bool IsServer160(bool orLater);
            string ClientVersion { get; }
            string ServerVersion { get; }
            int NumColumns { get; }
            int NumTempZones { get; }
            bool IsOriginalCM { get; }
            bool IsAdvancedModeEnabled { get; }
            int MainModuleNumColumns { get; }
            bool HasTopAux { get; }
            bool HasBottomAux { get; }
            bool TopAuxEnabled { get; }
            bool BottomAuxEnabled { get; }
            bool RedrawModule { get; set; }
            int[] ColumnsMap { get; }
            int GetMapValue(int index);
            void SetAdvancedMode(bool isAdvanced);
            void SetMethodTempToAllColumns(bool enable);
            void SetTempZone(int zone, float temp);
            void SetTempInactiveZone(int zone, float temp);
            void SetCM_ANumColumns(int numColumns);
            void SetUpperModuleEnabled(bool enabled);
            void SetLowerModuleEnabled(bool enabled);
            void SetPreheaterConfig(int config, int index);
            /// <summary>
            /// One overload sets a valve by ID and type; the other, below, by valve enum with
            /// position and port counts.
            /// </summary>
            void SetValveType(Talrelor.ACQUITY.Remote.ServerLibEnum.ValveID valve, Talrelor.ACQUITY.Remote.ServerLibEnum.ValveType type);
            void SetColumnsMap(int[] columnsMap);
            int[] LogicalToPhysicalMap { get; }
            bool CheckValveVisibility { get; set; }       
         
            void SetValveType(Talrelor.ACQUITY.Remote.ServerLibEnum.ValveEnum valve, int numPositions, int numPorts);
        bool IsBypassEnabled { get; set; }
            bool IsWasteEnabled { get; set; }
            bool IsLinkedColumnsSupported { get; }
            bool IsBypassSupported { get; }
            bool IsWasteSupported { get; }
            bool IsLinkedModeEnabled { get; set; }        
            bool IsNoneSupported { get; }
            ServerLibEnum.ColumnManagerTypes ColumnManagerType { get; }
            bool HasPreheater { get; }
            int NumEcords { get; }
            bool IsAdvancedModeSupported { get; }
            float MinColumnManagerTemp { get; }
            float MaxColumnManagerTemp { get; }
            bool IsPrimary { get; }

           
            void RereadConfigParameters(bool value);
        }
    
}
