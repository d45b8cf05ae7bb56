namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Base of the instruments' startup and shutdown settings, under the name its callers use.
    /// </summary>
    public abstract class SysStartupSettings2 : I150_SysStartupSettings2
    {
        protected SysStartupSettings2(bool _isAMT, bool _isShutdown) : base(_isAMT, _isShutdown)
        {
        }
    }
}
