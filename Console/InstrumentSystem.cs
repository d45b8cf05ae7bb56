using System.Collections.Generic;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The remote system that the start publishes: the remote objects of the system file's modules.
    /// </summary>
    public class InstrumentSystem : IRemote, IRemoteSystem
    {
        private List<IInstrumentBase> remotes = new List<IInstrumentBase>();

        public void Add(IInstrumentBase remote)
        {
            remotes.Add(remote);
        }

        public IInstrumentBase[] RemoteInterfaces
        {
            get { return remotes.ToArray(); }
        }

        public IInstrumentBase GetRemoteInterface(string name)
        {
            return remotes.Find(remote => remote.Name == name);
        }

        public IInstrumentBase GetControlPanelRemoteInterface(string configID)
        {
            return remotes.Find(remote => remote.Name == configID || remote.InstrumentType == configID);
        }

        public IRemoteSystem RemoteSystem
        {
            get { return this; }
        }

        public IInstrumentBase[] SimilarModules(SystemRole role)
        {
            return remotes.FindAll(remote => remote.Role == role).ToArray();
        }

        /// <summary>
        /// The system's name.
        /// </summary>
        public string GetContext()
        {
            return AcquitySettings.SystemName ?? "";
        }
    }
}
