namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// The prime and wash of a flow-through-needle sample manager.
    /// </summary>
    public interface IRemoteFTN
    {
        /// <summary>
        /// Primes the syringes for the given cycles and the wash for the given time.
        /// </summary>
        void PrimeAutosamplerDI(float cycles, float time);

        /// <summary>
        /// Washes the needle for the given time.
        /// </summary>
        void WashNeedleDI(float washTime);
    }
}
