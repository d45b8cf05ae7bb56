namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Column Manager enumerations.
    /// </summary>
    public class ServerLibEnum
    {
        /// <summary>
        /// PDA detector types. The calibration utilities name each type in one of two ways; both
        /// names lead to the same value.
        /// </summary>
        public enum PDADetType : int
        {
            PDA_2048_IL_8_LINES = 0,
            PDA_1024_XL_3_LINES = 1,
            PDA_2048_XL_5_LINES = 2,
            PDADetType_HPLC800NM = PDA_2048_IL_8_LINES,
            PDADetType_UPLC500NM = PDA_1024_XL_3_LINES,
            PDADetType_UPLC800NM = PDA_2048_XL_5_LINES,
        }

        /// <summary>
        /// PDA shutter wheel positions. The mercury calibration reads its dark at
        /// PDAShutterPosition_HG, the blocked position, and its lines at PDAShutterPosition_WRU.
        /// </summary>
        public enum PDAShutterPosition : int
        {
            Blocked = 0,
            D2_Open = 1,
            Erbium_Open = 2,
            PDAShutterPosition_WRU = 3,
            PDAShutterPosition_HG = Blocked,
        }

        /// <summary>
        /// How the PDA keeps its wavelength calibration constants.
        /// </summary>
        public enum PDACalType : int
        {
            Permanent = 0,
        }

        public enum ColumnManagerTypes : int
        {
            CM = 0,
            CMA = 1,
            CMS = 2,
            CH30AM = 3,
            CM30A = 4,
            /// <summary>
            /// The module types as the configuration's ColumnManagerType_N numbers them.
            /// </summary>
            NOT_PRESENT = 0,
            ACM = 1,
            CHC_A = 2,
            HFD_A = 3,
            BSM_A = 4,
            /// <summary>
            /// The names the console's column manager pages use: the module with the 2/4-column
            /// main bank, aux units and two 8-position valves is the ACM, the original column
            /// manager is NOT_PRESENT; the others name modules the servers never report.
            /// </summary>
            INNOVA = ACM,
            CM_20_8_STANDARD = ACM,
            WithValves = ACM,
            eCmCTC = ACM,
            CM_CMOLD = NOT_PRESENT,
            CM_100_STANDARD = 5,
            CM_HT = 6,
            CM_3D = 7,
            CM_CO2 = CM_3D,
            CM_OmniSensor = 8,
            CM_PUMP = CM_OmniSensor,
            AllLinkedColumns = 9,
            eCmCTO = AllLinkedColumns,
            NoValves = 10,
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
            /// <summary>
            /// No eCord selected.
            /// </summary>
            UseNoEcord = INVALID_ECORD,
        }

        /// <summary>
        /// The kinds of data a smart column's eCord holds.
        /// </summary>
        public enum SmartColumnDataTypes : int
        {
            EMfgInfo = 0,
            ESumInfo = 1,
            EUserCommentInfo = 2,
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
            /// <summary>
            /// The same valves under the names of the ICS valve table (tValve).
            /// </summary>
            ValveLeft_1 = RMT_LEFT_VALVE,
            ValveRight_2 = RMT_RIGHT_VALVE,
            ValveExternal_4 = RMT_EXTERNAL_VALVE1,
            ValveExternal_5 = RMT_EXTERNAL_VALVE2,
            ValveExternal_6 = RMT_EXTERNAL_VALVE3,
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

        // Sample manager enumerations, numbered as the sample manager's driver numbers them.

        public enum MotorLocations : int
        {
            CCW = 0,
            CW = 1,
        }

        public enum XAxisLocations : int
        {
            Needle = 0,
            Sample = 1,
            Wash = 2,
        }

        public enum ZPrimeAxisLocations : int
        {
            Bottom = 0,
            Top = 1,
            Wash = 2,
        }

        public enum InjectValvePosition : int
        {
            Load = 0,
            Inject = 1,
            Lock = 2,
            Tune = 3,
            IV_Load = Load,
            IV_Inject = Inject,
        }

        public enum NeedlePosition : int
        {
        }

        public enum DiagCommand : int
        {
            SetValve = 1,
        }

        public enum DiagValve : int
        {
            PressAssist = 1,
            StrongWash = 2,
            WeakWash = 3,
            WashSelect = 4,
        }

        public enum NeedleType : int
        {
            StandardBore = 0,
            LargeBore = 1,
            MicroBore = 2,
        }

        /// <summary>
        /// Sample syringe to needle (Sample), to wash solvent (Wash), to the loop (Load), to the
        /// reagent (Reagent); wash solvent straight to the needle (SSV_Bypass).
        /// </summary>
        public enum SampleSyringeValvePosition : int
        {
            SSV_Undefined = -1,
            Sample = 0,
            Wash = 1,
            Load = 2,
            Reagent = 3,
            SSV_Bypass = 4,
            SSV_Needle = Sample,
            SSV_Fill = Wash,
        }

        /// <summary>
        /// The sizes are the syringe volumes in microlitres.
        /// </summary>
        public enum SampleSyringeSizes : int
        {
            uL_25 = 25,
            uL_50 = 50,
            uL_100 = 100,
            uL_250 = 250,
            uL_300 = 300,
            uL_500 = 500,
            uL_750 = 750,
            uL_1000 = 1000,
            uL_1500 = 1500,
            uL_2000 = 2000,
            uL_2500 = 2500,
        }

        public enum PreheaterSet : int
        {
        }

        public enum SMSwitches : int
        {
        }

        public enum ECordStates : int
        {
            ECordStateAbsent = 0,
            ECordStatePresent = 1,
            ECordStatePresentReplaceableSeal = 2,
            ECordStateHardCommFailure = 3,
        }

        public enum ProductId : int
        {
            SMXYPID = 2,
            SMXYNano = 3,
            CPSMFL = 4,
            CPSMDI = 5,
            CPSMBioFL = 6,
            CPSMBioDI = 7,
            CPSMNanoFL = 8,
            SMHDX = 9,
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
            Switch1 = 0,
            Switch2 = 1,
        }
    }
}
