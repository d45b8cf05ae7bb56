using System.Diagnostics;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The log of a startup sequence: each message goes to the console's log, and to whoever
    /// follows the sequence.
    /// </summary>
    public class MessageLog
    {
        /// <summary>
        /// Passes on a message and the object that posted it.
        /// </summary>
        public delegate void PostHandler(object sender, string message);

        /// <summary>
        /// Raised for each message posted.
        /// </summary>
        public event PostHandler Posted;

        /// <summary>
        /// Logs a message of the sender.
        /// </summary>
        public void Post(object sender, string message)
        {
            TraceLog.Write(TraceLevel.Info, message, sender == null ? "" : sender.GetType().Name);
            PostHandler posted = Posted;
            if (posted != null)
                posted(sender, message);
        }
    }
}
