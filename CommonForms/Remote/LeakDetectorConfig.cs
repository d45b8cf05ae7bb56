namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Whether a leak detector is enabled; the values follow the ICS enumeration tLeakDetectorConfig.
    /// </summary>
    public enum LeakDetectorConfig
    {
        LD_DISABLED = 1,
        LD_ENABLED = 2,
        Disabled = LD_DISABLED,
        Enabled = LD_ENABLED,
    }
}
