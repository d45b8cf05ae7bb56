/*
 * Gives read-only access to diagnostics, server-class, instrument and detector interfaces from the
 * AltusA10UVServerLib and INSTRUMENTIFCLib libraries.
 */
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    public interface IServerLib
    {
        AltusA10UVServerLib.ITUVDiagnostics IDiag { get;}
        AltusA10UVServerLib.TUVServerClass TUVServerClass { get;}
        INSTRUMENTIFCLib.IInstrument IInstr {get;}
        INSTRUMENTIFCLib.IInstrument3 IInstr3 {get;}
        INSTRUMENTIFCLib.IDetector IDetector{get;}
   };
}
