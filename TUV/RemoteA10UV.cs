using System;
using AltusA10UVServerLib;
using INSTRUMENTIFCLib;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// RemoteA10UV class inherits the RemoteCoreTUV and wraps the functionality
    /// provided by the TUV driver COM
    /// </summary>
    public class RemoteA10UV : RemoteCoreTUV
    {
        /// <summary>
        /// Constructor for RemoteA10UV
        /// </summary>
        /// <param name='temp'>Reference to UIInterface class</param>
        /// <param name='id'>id used to format object instance name</param>
        public RemoteA10UV(object temp, string id)
        {
            // serverLib must be assigned before Initialize runs, so the base setup has a
            // connection whose interfaces it can query.
            serverLib = new ServerLibClass();
            Initialize(temp, id);      // Initialize is located in RemoteCoreTUV
        }
    }

    /// <summary>
    /// ServerLibClass maintains the server connection for the TUV instrument
    /// and exposes its interfaces.
    /// </summary>
    public class ServerLibClass : IServerLib
    {
        /// <summary>
        /// IInstr
        /// </summary>
        public INSTRUMENTIFCLib.IInstrument IInstr
        {
            // The "as" cast returns null rather than throwing when the server object does not
            // implement IInstrument; callers must check for null.
            get { return serverClass as INSTRUMENTIFCLib.IInstrument; }
        }

        /// <summary>
        /// IInstr3
        /// </summary>
        public INSTRUMENTIFCLib.IInstrument3 IInstr3
        {
            // Null when the driver does not support IInstrument3, so this interface can be absent
            // even when IInstr is available.
            get { return serverClass as INSTRUMENTIFCLib.IInstrument3; }
        }

        /// <summary>
        /// IDetector
        /// </summary>
        public INSTRUMENTIFCLib.IDetector IDetector
        {
            get { return serverClass as INSTRUMENTIFCLib.IDetector; }
        }

        /// <summary>
        /// IDiag
        /// </summary>
        public AltusA10UVServerLib.ITUVDiagnostics IDiag
        {
            // TUVServerClass implements ITUVDiagnostics directly, so no cast is needed and this is
            // never null while serverClass is set.
            get { return serverClass; }
        }

        /// <summary>
        /// TUVServerClass
        /// </summary>
        public AltusA10UVServerLib.TUVServerClass TUVServerClass
        {
            // Exposes the same COM instance as the other properties, so all of them share one
            // server connection.
            get { return serverClass; }
        }

        /// <summary>
        /// Control Panel Guid
        /// </summary>
        public const string GUID_CONTROL_PANEL = "6EE88261-E1A8-49DE-A7A0-83CFAB0D2ABF";

        /// <summary>
        /// TUVServerClass is the name of TUV driver
        /// serverClass is an instance variable of TUVServerClass used to connect to server
        /// </summary>
        protected AltusA10UVServerLib.TUVServerClass serverClass = new AltusA10UVServerLib.TUVServerClass();                //A10UV server class
    }
}
