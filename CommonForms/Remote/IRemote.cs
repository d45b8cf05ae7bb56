namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// The remote system: the remote objects of its modules.
    /// </summary>
    public interface IRemote
    {
        /// <summary>
        /// The remote objects of all modules.
        /// </summary>
        IInstrumentBase[] RemoteInterfaces { get; }

        /// <summary>
        /// The remote object of the module with this name; null when there is none.
        /// </summary>
        IInstrumentBase GetRemoteInterface(string name);

        /// <summary>
        /// The remote object that a control panel of this configuration (a module name or an
        /// instrument type) drives; null when there is none.
        /// </summary>
        IInstrumentBase GetControlPanelRemoteInterface(string configID);

        /// <summary>
        /// The system as a whole.
        /// </summary>
        IRemoteSystem RemoteSystem { get; }
    }
}
