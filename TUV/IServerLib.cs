using INSTRUMENTIFCLib;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// IServerLib Interface class is designed to provide access to 
    /// the server client connection for the TUV instrument
    /// </summary>
    public interface IServerLib
    {
        /// <summary>
        /// IInstr is the IInstrument interface of the server
        /// </summary>
        INSTRUMENTIFCLib.IInstrument IInstr { get; }

        /// <summary>
        /// IInstr3 is the IInstrument3 interface of the server
        /// </summary>
        INSTRUMENTIFCLib.IInstrument3 IInstr3 { get; }

        /// <summary>
        /// IDetector is the IDetector interface of the server
        /// </summary>
        INSTRUMENTIFCLib.IDetector IDetector { get; }

        /// <summary>
        /// IDiag is the ITUVDiagnostics interface of the server
        /// </summary>
        AltusA10UVServerLib.ITUVDiagnostics IDiag { get; } 

        /// <summary>
        /// TUVServerClass is the COM instance 
        /// and has access to all methods and properties provided by 
        /// TUVServerClass library
        /// </summary>
        AltusA10UVServerLib.TUVServerClass TUVServerClass { get; }
    }
}
