namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// The system as a whole: its configuration and its modules by kind and role.
    /// </summary>
    public interface IRemoteSystem
    {
        /// <summary>
        /// The system's configuration: &lt;SystemConfiguration name=".." type=".."&gt; with an
        /// &lt;Instrument&gt; (Name, InstrumentType, SerialNumber) for each module.
        /// </summary>
        string SystemConfigXml { get; }

        /// <summary>
        /// The system's modules, as SystemConfigXml lists them.
        /// </summary>
        string InstrumentList { get; }

        /// <summary>
        /// The n-th pump of the system (from 0); null when there are fewer.
        /// </summary>
        IInstrumentBase Pump(int index);

        /// <summary>
        /// The remote objects of the system's modules that have this role.
        /// </summary>
        IInstrumentBase[] SimilarModules(SystemRole role);

        /// <summary>
        /// The context the system's log entries are written under.
        /// </summary>
        string GetContext();

        /// <summary>
        /// True when the system has a module of this instrument type.
        /// </summary>
        bool HasInstrument(string instrumentType);

        /// <summary>
        /// True while the console holds the system under interactive control.
        /// </summary>
        bool IsInteractive { get; }

        /// <summary>
        /// True while a module of the system is held exclusively.
        /// </summary>
        bool IsExclusive { get; }

        /// <summary>
        /// Takes interactive control: holds every module exclusively.
        /// </summary>
        void RequestInteractive();

        /// <summary>
        /// Gives up interactive control: releases the modules.
        /// </summary>
        void ReleaseInteractive();
    }
}
