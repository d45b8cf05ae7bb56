using System;
using System.IO;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Writes entries to the system's log: SystemLog.txt beside the settings file, one line an
    /// entry (time, context, kind, function, instrument, text, separated by tabs).
    /// </summary>
    public class LogWriter
    {
        private static readonly object fileLock = new object();
        private string context;

        /// <summary>
        /// Writes entries under this context (IRemoteSystem.GetContext).
        /// </summary>
        public LogWriter(string context)
        {
            this.context = context ?? "";
        }

        /// <summary>
        /// The log file.
        /// </summary>
        public static string LogFilePath
        {
            get { return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(AcquitySettings.SettingsFilePath)), "SystemLog.txt"); }
        }

        /// <summary>
        /// Logs a diagnostic result of a module's function.
        /// </summary>
        public void Diagnostic(string function, string instrument, string text)
        {
            Write("Diagnostic", function, instrument, text);
        }

        /// <summary>
        /// Logs an entry of a kind.
        /// </summary>
        internal void Write(string kind, string function, string instrument, string text)
        {
            string line = string.Join("\t", new string[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), context, kind,
                function ?? "", instrument ?? "", (text ?? "").Replace("\r", " ").Replace("\n", " ") });
            lock (fileLock)
                File.AppendAllText(LogFilePath, line + Environment.NewLine);
        }
    }
}
