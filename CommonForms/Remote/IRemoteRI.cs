namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A refractive-index (RI) detector's remote object, as the console's RI pages drive it.
    /// </summary>
    public interface IRemoteRI : IInstrumentBase
    {
        /// <summary>
        /// The detector's status document: state, signal, valves, flow-cell temperature, leak
        /// sensor and supply voltages.
        /// </summary>
        string RIStatusXml { get; }

        /// <summary>
        /// Zeroes the detector's signal.
        /// </summary>
        void Autozero();

        /// <summary>
        /// Turns the recycle valve to recycle (true) or to waste (false).
        /// </summary>
        void SetRecycleValve(bool recycle);

        /// <summary>
        /// Turns the purge valve to purge (true) or to normal (false).
        /// </summary>
        void SetPurgeValve(bool purge);

        /// <summary>
        /// Sets the signal's polarity: positive (true) or negative (false).
        /// </summary>
        void SetPolarity(bool positive);

        /// <summary>
        /// Turns the flow-cell heater on at a set point (degrees C), or off.
        /// </summary>
        void SetFlowCellTemp(bool on, float temperature);

        /// <summary>
        /// Resets the detector after interactive control.
        /// </summary>
        void ResetRI();
    }
}
