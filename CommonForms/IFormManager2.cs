using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The module a startup manager belongs to.
    /// </summary>
    public interface IFormManager2
    {
        /// <summary>
        /// The module's id.
        /// </summary>
        string InstrumentId { get; }

        /// <summary>
        /// The module's remote object.
        /// </summary>
        IInstrumentBase Instrument { get; }
    }
}
