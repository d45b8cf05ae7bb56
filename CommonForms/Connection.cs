using System;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A control panel's connection to the console's remote system.
    /// </summary>
    public class Connection
    {
        /// <summary>
        /// The entries of a console argument string: its parts between blanks and ';'.
        /// </summary>
        public static string[] ConsoleArgList(string consoleArgs)
        {
            return (consoleArgs ?? "").Split(new char[] { ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The remote system the console of these arguments shows: the one published in this
        /// process (Globals.s_IRemote). Throws when none is published.
        /// </summary>
        public IRemote CreateRemoteSystem(string consoleArgs)
        {
            if (Globals.s_IRemote == null)
                throw new InvalidOperationException("No remote system is published in this process.");
            return Globals.s_IRemote;
        }
    }
}
