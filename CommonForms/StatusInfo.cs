namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The status items a module's picture shows.
    /// </summary>
    public class StatusInfo
    {
        /// <summary>
        /// The number of status lights on a module's picture: power and status.
        /// </summary>
        public const int NumberOfItems = 2;
    }
}
