using System.Collections.Generic;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// What the console keeps for one module of a kind, found by the module's name; and the
    /// module's status, online and exclusive state, read from its remote object (the one this
    /// kind keeps, else the system's).
    /// </summary>
    public class InstrumentGlobals<T> where T : class
    {
        private static Dictionary<string, InstrumentGlobals<T>> instances = new Dictionary<string, InstrumentGlobals<T>>();

        private T remote;

        /// <summary>
        /// Keeps this module's entry under its remote object's Name, replacing an earlier one.
        /// </summary>
        public InstrumentGlobals(T remote)
        {
            this.remote = remote;
            IInstrumentBase module = remote as IInstrumentBase;
            if (module != null)
                lock (instances)
                    instances[module.Name] = this;
        }

        /// <summary>
        /// The entry kept for the module of this name; null when there is none.
        /// </summary>
        public static InstrumentGlobals<T> GetInstance(string id)
        {
            InstrumentGlobals<T> instance;
            lock (instances)
                return id != null && instances.TryGetValue(id, out instance) ? instance : null;
        }

        /// <summary>
        /// The module's status XML; null when no module has this name.
        /// </summary>
        public static string StatusXml(string id)
        {
            IInstrumentBase module = Module(id);
            return module == null ? null : module.StatusXml;
        }

        /// <summary>
        /// True when the module is online; false when it is not, or no module has this name.
        /// </summary>
        public static bool IsOnline(string id)
        {
            IInstrumentBase module = Module(id);
            return module != null && module.IsOnLine;
        }

        /// <summary>
        /// True when the module is held exclusively.
        /// </summary>
        public static bool IsExclusive(string id)
        {
            IInstrumentBase module = Module(id);
            return module != null && module.IsExclusive;
        }

        private static IInstrumentBase Module(string id)
        {
            InstrumentGlobals<T> instance = GetInstance(id);
            IInstrumentBase module = instance == null ? null : instance.remote as IInstrumentBase;
            if (module == null && Globals.s_IRemote != null && id != null)
                module = Globals.s_IRemote.GetRemoteInterface(id);
            return module;
        }
    }
}
