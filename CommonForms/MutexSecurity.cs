using System.Threading;

namespace Talrelor.Console.Utilities
{
    /// <summary>
    /// Named mutexes that every process of the console may open.
    /// </summary>
    public class MutexSecurity
    {
        /// <summary>
        /// Creates the named mutexes that the console's cross-process locks take.
        /// </summary>
        public class MutexCreator
        {
            /// <summary>
            /// Opens the named mutex, creating it unowned when no process holds it yet.
            /// </summary>
            public Mutex CreateMutexNoSecurity(string name)
            {
                return new Mutex(false, name);
            }
        }
    }
}
