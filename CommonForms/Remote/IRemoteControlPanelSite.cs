namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// The remote object a module's control panel connects to: every module's remote object.
    /// </summary>
    public interface IRemoteControlPanelSite
    {
    }
}
