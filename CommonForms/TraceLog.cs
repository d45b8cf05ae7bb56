using System;
using System.Diagnostics;
using System.IO;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console's log: each entry goes to the trace listeners with its level and source.
    /// </summary>
    public static class TraceLog
    {
        public static void Write(TraceLevel level, string message, string source)
        {
            Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}: {3}", DateTime.Now, level, source, message));
        }

        public static void WriteException(Exception ex, string source)
        {
            Write(TraceLevel.Error, ex.ToString(), source);
        }

        public static void WriteException(Exception ex)
        {
            WriteException(ex, ex.Source);
        }

        private static string logFile;

        /// <summary>
        /// Adds a log file of this name in the user's temporary folder to the trace listeners
        /// (once for each file); append false starts the file anew.
        /// </summary>
        public static void Initialize(string fileName, bool append)
        {
            string path = Path.Combine(Path.GetTempPath(), fileName);
            lock (typeof(TraceLog))
            {
                if (path == logFile)
                    return;
                logFile = path;
                Trace.Listeners.Add(new TextWriterTraceListener(new StreamWriter(path, append) { AutoFlush = true }));
            }
        }
    }
}
