/*
 * Assigns a new ServerLibClass to serverLib, then runs the inherited Initialize with temp and id.
 */
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    public class RemoteA30PDA : RemoteCorePDA
    {
        public RemoteA30PDA(object temp,string id):base()
        {
            serverLib = new ServerLibClass();
            Initialize(temp, id);
        }
    }
}
