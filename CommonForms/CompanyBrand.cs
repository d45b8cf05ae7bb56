namespace Talrelor.ACQUITY
{
    /// <summary>
    /// What the console's brand offers.
    /// </summary>
    public static class CompanyBrand
    {
        /// <summary>
        /// True: column managers with auxiliary heater units are supported.
        /// </summary>
        public static bool HasCMAuxSupport
        {
            get { return true; }
        }

        /// <summary>
        /// True: column managers offer the advanced valve mode.
        /// </summary>
        public static bool HasCMAdvancedMode
        {
            get { return true; }
        }

        /// <summary>
        /// True: a sample manager's column has a Care and Use page.
        /// </summary>
        public static bool HasColumnCareAndUse
        {
            get { return true; }
        }

        /// <summary>
        /// The process name of the console program.
        /// </summary>
        public static string ClientProcessName
        {
            get { return "Console"; }
        }

        /// <summary>
        /// The prefix of the console's assembly names.
        /// </summary>
        public static string AssemblyPrefix
        {
            get { return "Talrelor.ACQUITY."; }
        }

        /// <summary>
        /// The instrument type of the column manager.
        /// </summary>
        public static string ColMgr
        {
            get { return "CM"; }
        }

        /// <summary>
        /// The instrument type of the quaternary solvent manager.
        /// </summary>
        public static string Pump
        {
            get { return "ACQ-QSM"; }
        }

        /// <summary>
        /// The name of the sample organizer's form.
        /// </summary>
        public static string SampleOrganizer
        {
            get { return "SampleOrganizer"; }
        }

        /// <summary>
        /// The name of the column heater's form.
        /// </summary>
        public static string ColHeater
        {
            get { return "ColumnHeater"; }
        }
    }
}
