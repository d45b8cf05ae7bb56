// Stand-in for the instruments' common driver type library (a COM type library that can't be had
// here): the interfaces that every module driver implements, as the console calls them.
namespace INSTRUMENTIFCLib
{
    /// <summary>
    /// State of a module as its driver reports it.
    /// </summary>
    public enum _InstrStatus
    {
        InstrStatus_NOTFOUND = 0,
        InstrStatus_INITIALIZING = 1,
        InstrStatus_IDLE = 2,
        InstrStatus_RUNNING = 3,
        InstrStatus_FAULT = 4,
    }

    public enum _InstrStopType
    {
        InstrStop_Immediate = 0,
        InstrStop_Controlled = 1,
    }

    /// <summary>
    /// A module's driver.
    /// </summary>
    public interface IInstrument
    {
        /// <summary>
        /// Binds the driver to the module with this id.
        /// </summary>
        void Identify(string id, int timeout);

        void RequestExclusive(string requester, out sbyte granted);

        void ReleaseExclusive();

        void GetConfiguration(out string configuration);

        /// <summary>
        /// The module's state and its status document.
        /// </summary>
        void GetStatusDetail(out _InstrStatus status, out sbyte state, out string statusDetail);

        void Stop(_InstrStopType stopType);
    }

    public interface IInstrument2 : IInstrument
    {
    }

    public interface IInstrument3 : IInstrument2
    {
        /// <summary>
        /// Sets the properties of a SetProperty document.
        /// </summary>
        void SetProperty(string propertyXml);
    }

    public interface IConsoleSupport
    {
        void GetConfigurationDetail(out string configuration);
    }

    public interface IDetector
    {
    }

    public interface IAutoSampler
    {
        /// <summary>
        /// The plates that the sample manager holds, as a BedLayout document.
        /// </summary>
        void GetBedLayout(out string bedLayout);

        void SetBedLayout(string bedLayout);
    }
}
