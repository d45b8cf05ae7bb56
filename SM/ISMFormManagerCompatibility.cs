using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// What a sample manager's form manager answers for the module's pages, whatever the
    /// version of its server (found through SMGlobals.Compat).
    /// </summary>
    public interface ISMFormManagerCompatibility
    {
        /// <summary>
        /// True when the module's server is version 1.40.
        /// </summary>
        bool IsServer140 { get; }

        /// <summary>
        /// True when the module's server is version 1.45 (or later, with orLater).
        /// </summary>
        bool IsServer145(bool orLater);

        /// <summary>
        /// True when the module's server is version 1.50 (or later, with orLater).
        /// </summary>
        bool IsServer150(bool orLater);

        /// <summary>
        /// True when the module's server is version 1.60 (or later, with orLater).
        /// </summary>
        bool IsServer160(bool orLater);

        /// <summary>
        /// True when the module has a sample heater/cooler.
        /// </summary>
        bool HasSampleHeaterCooler { get; }

        /// <summary>
        /// Sets the size of the module's sample syringe.
        /// </summary>
        void SetSampSyrSize(SampleSyringeSizes size);

        /// <summary>
        /// Turns the sample syringe valve.
        /// </summary>
        void SetSampleSyringeValvePosition(ServerLibEnum.SampleSyringeValvePosition position);

        /// <summary>
        /// Turns the injection valve.
        /// </summary>
        void SetInjectValvePosition(ServerLibEnum.InjectValvePosition position);
    }
}
