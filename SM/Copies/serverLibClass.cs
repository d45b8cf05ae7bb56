/*
 * Wraps one server object, created with this class, and hands it out through several interface
 * views; each property reads the shared field afresh, so all views reach the same object.
 */
namespace Talrelor.ACQUITY
{
    public class ServerLibClass : IServerLib
    {
        /// <summary>
        /// The as cast yields null instead of throwing when the object lacks this interface, so
        /// callers should check each view before use.
        /// </summary>
        public AltusA30SMServerLib.ISMDiagnostics IDiag =>
            (this.serverClass as AltusA30SMServerLib.ISMDiagnostics);

        public AltusA30SMServerLib.SMServerClass SMServerClass =>
            this.serverClass;

        public INSTRUMENTIFCLib.IInstrument IInstr =>
            (this.serverClass as INSTRUMENTIFCLib.IInstrument);

        public INSTRUMENTIFCLib.IInstrument3 IInstr3 =>
            (this.serverClass as INSTRUMENTIFCLib.IInstrument3);

        public INSTRUMENTIFCLib.IDetector IDetector =>
            (this.serverClass as INSTRUMENTIFCLib.IDetector);

        public AltusA30SMServerLib.IA30SMDiagnostics iA30SMDiagnostics =>
            (this.serverClass as AltusA30SMServerLib.IA30SMDiagnostics);

        public AltusA30SMServerLib.IElevatorDiagnostics iElevatorDiagnostics =>
            (this.serverClass as AltusA30SMServerLib.IElevatorDiagnostics);

        public AltusA30SMServerLib.INanoSM iNanoSM =>
            (this.serverClass as AltusA30SMServerLib.INanoSM);

        /// <summary>
        /// Protected, so a subclass can replace the instance, and every view above picks up the
        /// replacement on its next read.
        /// </summary>
        protected AltusA30SMServerLib.SMServerClass serverClass = new AltusA30SMServerLib.SMServerClassClass();

        public const string GUID_CONTROL_PANEL = "D814D01E-AF4B-48C3-98D5-B1BE7C2CC8F1";
    }
}
