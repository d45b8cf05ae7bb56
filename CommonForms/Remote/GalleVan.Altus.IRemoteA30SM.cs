namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Define the key location
    /// </summary>
    public enum XAxisLocations
    {
        /// <summary>
        /// XHome Location
        /// </summary>
        XHome = 1,
        /// <summary>
        /// XAway Location
        /// </summary>
        XAway,
        /// <summary>
        /// XReference Location
        /// </summary>
        XReference,
        /// <summary>
        /// The needle, sample and wash locations
        /// </summary>
        Needle,
        Sample,
        Wash,
    }
    /// <summary>
    /// Define the key location
    /// </summary>
    public enum ZPrimeAxisLocations
    {
        /// <summary>
        /// Define the Z'home location
        /// </summary>
        ZPHome = 1,
        /// <summary>
        /// Define the Z'away location
        /// </summary>
        ZPAway,
        /// <summary>
        /// Define the Z'plate location
        /// </summary>
        ZPTopOfPlate,
        /// <summary>
        /// The bottom, top and wash locations
        /// </summary>
        Bottom,
        Top,
        Wash,
    }
}
