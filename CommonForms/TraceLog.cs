using System;
using System.Diagnostics;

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
    }
}
