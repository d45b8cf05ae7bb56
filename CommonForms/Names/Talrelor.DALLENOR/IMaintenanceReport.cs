namespace Talrelor.DALLENOR
{
    /// <summary>
    /// A form manager that reports its module's maintenance data.
    /// </summary>
    public interface IMaintenanceReport
    {
        /// <summary>
        /// The module's maintenance data: a Properties document of Property elements.
        /// </summary>
        string DetailXml { get; }
    }
}
