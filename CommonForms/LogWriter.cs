using System.Diagnostics;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Writes entries to the instruments' log under one context of the system.
    /// </summary>
    public class LogWriter
    {
        private string context;

        /// <summary>
        /// A writer of entries under this context.
        /// </summary>
        public LogWriter(string context)
        {
            this.context = context;
        }

        /// <summary>
        /// Logs a diagnostic result of an instrument: the function it came from and its document.
        /// </summary>
        public void Diagnostic(string functionName, string instrumentName, string xml)
        {
            TraceLog.Write(TraceLevel.Info, string.Format("[{0}] {1} {2}: {3}", context, instrumentName, functionName, xml), "Diagnostic");
        }
    }
}
