namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A module whose status channels the console plots.
    /// </summary>
    public interface IConsolePlots
    {
        /// <summary>
        /// True when the console plot offers this channel.
        /// </summary>
        bool ShowConsolePlot(string channelID);
    }
}
