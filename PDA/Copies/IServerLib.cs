/*
 * Exposes the PDA server objects a caller works with: a diagnostics object, the server class
 * instance, and instrument and detector interfaces.
 */
using Talrelor.Error;

using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;
using AltusA30PDAServerLib;
using INSTRUMENTIFCLib;
using Talrelor.Console.Utilities;
    
namespace Talrelor.ACQUITY
{
    public interface IServerLib
    {
        IPDADiagnostics IDiag { get; }

        PDAServerClass PDAServerClass { get; }

        IInstrument IInstr { get; }

        IInstrument3 IInstr3 { get; }

        IDetector IDetector { get; }
    }
}
