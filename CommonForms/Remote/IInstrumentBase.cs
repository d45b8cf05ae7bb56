namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// What every module's remote object answers: identity, state and commands.
    /// </summary>
    public interface IInstrumentBase : IRemoteControlPanelSite
    {
        /// <summary>
        /// Instrument id, "&lt;InstrumentType&gt;#&lt;serial&gt;".
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Instrument type of the module's driver.
        /// </summary>
        string InstrumentType { get; }

        string ProductName { get; }

        string SerialNumber { get; }

        string SoftwareVersion { get; }

        bool IsOnLine { get; }

        bool IsExclusive { get; }

        bool IsAvailable { get; }

        bool IsIdle { get; }

        /// <summary>
        /// Returns status xml.
        /// </summary>
        string StatusXml { get; }

        /// <summary>
        /// Returns configuration xml.
        /// </summary>
        string ConfigurationXml { get; }

        /// <summary>
        /// The module's role in the system.
        /// </summary>
        SystemRole Role { get; }

        void RequestExclusive(out sbyte granted);

        void ReleaseExclusive();

        void ResetInstrument();

        /// <summary>
        /// Sends a command document to the module; false when the module does not take it.
        /// </summary>
        bool DoCommand(string commandXml);

        bool DoCommand(string commandXml, out string resultXml);
    }
}
