using System.Collections.Generic;
using ICSClient;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Collects the status of the system's modules: one status channel a module.
    /// </summary>
    public class StatusCollator
    {
        /// <summary>
        /// How often a module's status is read, in milliseconds.
        /// </summary>
        public const int PollInterval = 500;

        /// <summary>
        /// The collator of this process.
        /// </summary>
        public static readonly StatusCollator TheCollator = new StatusCollator();

        private Dictionary<string, ChannelBuffer> channels = new Dictionary<string, ChannelBuffer>();

        /// <summary>
        /// The status channel of a module, opened on the first call for its id.
        /// </summary>
        public ChannelBuffer AddInstrument(string id)
        {
            lock (channels)
            {
                ChannelBuffer channel;
                if (!channels.TryGetValue(id, out channel))
                {
                    channel = new ChannelBuffer(id, PollInterval);
                    channels[id] = channel;
                }
                return channel;
            }
        }
    }
}
