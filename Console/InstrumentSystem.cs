using System.Collections.Generic;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The remote system that the start publishes: the remote objects of the system file's modules.
    /// </summary>
    public class InstrumentSystem : IRemote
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
    }
}
