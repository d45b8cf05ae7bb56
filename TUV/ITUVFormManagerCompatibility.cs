/*
 * Declares what a form manager can ask of the TUV server: its version and hardware capabilities.
 * It also declares how to set or read detector settings such as temperature control, memory-device
 * requirements, clock time, flow-cell data, wavelength, mode, switches and filter position.
 */
using System;

using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    public interface ITUVFormManagerCompatibility
    {
        bool IsServer140 { get; }
        bool IsServer150(bool orLater);
        bool IsServer160(bool orLater);

        string ClientVersion { get; }
        string ServerVersion { get; }

        bool SupportsReducedIO { get; }
        bool SupportsTempControl { get; }
        bool SupportsLampMemDevice { get; }
        bool SupportsFlowCellMemDevice { get; }
        bool SupportCoolerHardware { get; }

        void SetTemperatureControllerSetting(int a);
        /// <summary>
        /// Each getter in these pairs hands back its value through an out parameter and returns a
        /// bool alongside it.
        /// </summary>
        bool GetTemperatureControllerSetting(out int b);

        void SetLampMemDevRequired(bool a);
        bool GetLampMemDevRequired(out bool a);

        void SetFlowCellMemDevRequired(bool c);
        bool GetFlowCellMemDevRequired(out bool a);

        bool SetClockTime(UInt32 time);

        void SetFlowCellData(int a, string b, string c, string d, float e, float f);

        /// <summary>
        /// Filter position can be set both through this property and through SetFilterPosition, so
        /// an implementer has two setters to keep consistent.
        /// </summary>
        ServerLibEnum.TUVFilterPosition FilterPosition { get; set;}

        void SetWavelength(ServerLibEnum.TUVChannel ch, float wavelength);
        void SetMode(ServerLibEnum.TUVWavelengthMode mode);
        void CancelAutoZero(ServerLibEnum.TUVChannel ch);
        void SetSwitchState(ServerLibEnum.TUVSwitches sw, bool bOn);
        void SetFilterPosition(ServerLibEnum.TUVFilterPosition pos);
    }
}
