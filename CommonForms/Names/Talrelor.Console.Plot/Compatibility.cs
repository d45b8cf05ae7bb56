namespace Talrelor.Console.Plot
{
    /// <summary>
    /// What a status plot asks a module's form manager.
    /// </summary>
    public static class Compatibility
    {
        /// <summary>
        /// A form manager that chooses which of its module's status channels the plot shows.
        /// </summary>
        public interface ICompatibility
        {
            /// <summary>
            /// True when the plot shows the channel (a status element name).
            /// </summary>
            bool ShowConsolePlot(string channelID);
        }
    }
}
