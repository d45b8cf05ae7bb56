namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The parameters of the system shown.
    /// </summary>
    public static class SystemParameters
    {
        /// <summary>
        /// A yes/no parameter: "IsNano" is true for a system of the nano brand; any other name is
        /// false.
        /// </summary>
        public static bool ToBool(string name)
        {
            return name == "IsNano" && Brand.Name == "nanoAcquity";
        }
    }
}
