// Stand-in for the instrument control service's directory of modules: a driver that identifies a
// module is found here by the module's id.
using System.Collections.Generic;

namespace INSTRUMENTIFCLib
{
    /// <summary>
    /// The modules that drivers in this process have identified, by id.
    /// </summary>
    public static class Instruments
    {
        private static Dictionary<string, IInstrument> modules = new Dictionary<string, IInstrument>();

        /// <summary>
        /// Records the driver that identified the module with this id.
        /// </summary>
        public static void Register(string id, IInstrument instrument)
        {
            lock (modules)
                modules[id] = instrument;
        }

        /// <summary>
        /// The driver of a module; null when no driver identified it.
        /// </summary>
        public static IInstrument Find(string id)
        {
            IInstrument instrument;
            lock (modules)
                return modules.TryGetValue(id, out instrument) ? instrument : null;
        }
    }
}
