/*
 * Exposes read-only handles to server-library diagnostics, server class, instrument and detector
 * objects, with no setters.
 */
using AltusA30CMServerLib;
using INSTRUMENTIFCLib;

namespace Talrelor.ACQUITY
{
    public interface IServerLib
    {

        ICMDiagnostics IDiag { get; }
        
        CMServerClass CMServerClass { get;}
        
        IInstrument IInstr { get; }
        
        IInstrument3 IInstr3 { get; }
        
        
        IDetector IDetector { get; }

        ICMDiagnostics2 iCMDiagnostics2 { get; }
    

       
    }
}
