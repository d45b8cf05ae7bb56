namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Class Server Lib is a wrapper around an Exported C++ com class
	/// of our RPC server.  All of our interfaces are exposed at the com 
	/// level.  Thus, I don't have to create another C# com wrapper around
	/// this class.
	/// I also have a dual interface on my C++ com class as well.
	/// </summary>

	#region Using statements


	using AltusA10UVServerLib;
	#endregion

    public class ServerLibClass : IServerLib
    {
        public const string GUID_CONTROL_PANEL = "6EE88261-E1A8-49DE-A7A0-83CFAB0D2ABF";
        /// <summary>
        /// The server object is created with this wrapper, and every property below returns a view
        /// of this one instance.
        /// </summary>
        protected TUVServerClass serverClass = new TUVServerClass();

        public AltusA10UVServerLib.ITUVDiagnostics IDiag 
        { 
            // A failed cast with "as" yields null rather than throwing, so callers check each
            // interface for null before use.
            get { return (serverClass as ITUVDiagnostics); }
        }

        public TUVServerClass TUVServerClass
        {
            get { return serverClass; }
        }

        public INSTRUMENTIFCLib.IInstrument IInstr 
        { 
            get { return serverClass as INSTRUMENTIFCLib.IInstrument; }
        }

        public INSTRUMENTIFCLib.IInstrument3 IInstr3 
        { 
            get { return serverClass as INSTRUMENTIFCLib.IInstrument3; }
        }

        public INSTRUMENTIFCLib.IDetector IDetector
        {
            get
            {
                return serverClass as INSTRUMENTIFCLib.IDetector;
            }
        }
    }
}
