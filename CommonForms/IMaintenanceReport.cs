namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A form manager that reports its module's maintenance data and logs the results of its
    /// maintenance functions.
    /// </summary>
    public interface IMaintenanceReport : Talrelor.DALLENOR.IMaintenanceReport
    {
        /// <summary>
        /// The module's maintenance data as read from it; null when it has none.
        /// </summary>
        object DiagnosticData { get; }

        /// <summary>
        /// Logs the result of a maintenance function to the system log; false when the result
        /// could not be read.
        /// </summary>
        bool LogResult(bool isAMT, string functionName, string instrumentName, string context);
    }
}
