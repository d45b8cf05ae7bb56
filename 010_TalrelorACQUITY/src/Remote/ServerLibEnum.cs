namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Column Manager enumerations.
    /// </summary>
    public class ServerLibEnum
    {
        public enum ColumnManagerTypes : int
        {
            CM = 0,
            CMA = 1,
            CMS = 2,
            CH30AM = 3,
            CM30A = 4,
        }

        public enum ECordNumber : int
        {
            /// <summary>
            /// INVALID_ECORD is -1 and lies outside 0..NUM_ECORDS-1. NUM_ECORDS is a count, not an
            /// e-cord.
            /// </summary>
            INVALID_ECORD = -1,
            ECORD1 = 0,
            ECORD2 = 1,
            ECORD3 = 2,
            ECORD4 = 3,
            ECORD5 = 4,
            ECORD6 = 5,
            ECORD7 = 6,
            ECORD8 = 7,
            NUM_ECORDS = 8,
        }

        public enum ValveEnum : int
        {
            /// <summary>
            /// These values are 1-based, while ValveID is 0-based.
            /// </summary>
            RMT_LEFT_VALVE = 1,
            RMT_RIGHT_VALVE = 2,
            RMT_BOTH_VALVES = 3,
            RMT_EXTERNAL_VALVE1 = 4,
            RMT_EXTERNAL_VALVE2 = 5,
            RMT_EXTERNAL_VALVE3 = 6,
        }

        public enum ValveID : int
        {
            LEFT_VALVE = 0,
            RIGHT_VALVE = 1,
            EXTERNAL_VALVE = 2,
            EXTERNAL_VALVE2 = 3,
            EXTERNAL_VALVE3 = 4,
            /// <summary>
            /// NUM_VALVES is the count of the valve IDs above, not a valve.
            /// </summary>
            NUM_VALVES = 5,
        }

        public enum ValveType : int
        {
            UNDEFINED = 0,
            NINE_PORT_EIGHT_POS = 1,
            TEN_PORT_TWO_POS = 2,
            SIX_PORT_TWO_POS = 3,
        }

        /// <summary>
        /// TUV detector channel.
        /// </summary>
        public enum TUVChannel : int
        {
            ChannelA = 0,
            ChannelB = 1,
        }

        /// <summary>
        /// TUV detector wavelength mode.
        /// </summary>
        public enum TUVWavelengthMode : int
        {
            Single = 0,
            Dual = 1,
        }

        /// <summary>
        /// TUV detector filter wheel position.
        /// </summary>
        public enum TUVFilterPosition : int
        {
            Open = 0,
            Shutter = 3,
        }

        /// <summary>
        /// TUV detector flow cell type.
        /// </summary>
        public enum TUVFlowCellType : int
        {
            Analytical = 0,
            HighSensitivity = 1,
        }

        /// <summary>
        /// TUV detector rear-panel switches.
        /// </summary>
        public enum TUVSwitches : int
        {
        }
    }
}
