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
        /// The console arguments of a command line (the program first) as one string to hand on:
        /// an argument that holds a blank is quoted, so a launched console reads it whole.
        /// </summary>
        public static string ConsoleArguments(string[] commandLine)
        {
            string[] args = new string[Math.Max(commandLine.Length - 1, 0)];
            for (int i = 0; i < args.Length; i++)
                args[i] = commandLine[i + 1].IndexOf(' ') >= 0 ? "\"" + commandLine[i + 1] + "\"" : commandLine[i + 1];
            return string.Join(" ", args);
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
