/*
 * Creates one PDAServerClass when the object is built and exposes that same object through several
 * interface views, so every property below refers to one shared server instance.
 */
using System.Windows.Forms;

using AltusA30PDAServerLib;
using INSTRUMENTIFCLib;

namespace Talrelor.ACQUITY
{
	public class ServerLibClass : IServerLib
	{
        public const string GUID_CONTROL_PANEL = "B4E1DCB2-E058-4208-9490-923917F0CB06";
	
        public IPDADiagnostics IDiag
        {
            get 
            { 
                return this.serverClass;
            }
        }
        public PDAServerClass PDAServerClass
        {
            get 
            { 
                return this.serverClass;
            }
        }
        /// <summary>
        /// These properties use as, so each returns null when the server object does not implement
        /// that interface.
        /// </summary>
        public IInstrument IInstr
        {
            get
            {
                return this.serverClass as IInstrument;
            }
        }
        public IInstrument3 IInstr3
        {
            get 
            {
                return this.serverClass as IInstrument3;
            }
        }
        public IDetector IDetector
        {
            get
            {
                return this.serverClass as IDetector;
            }
        }
        protected PDAServerClass serverClass = new PDAServerClass();
	}
}
