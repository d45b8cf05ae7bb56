namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// State of a leak detector; the values follow the ICS enumeration tLeakDetectorState, and
    /// each state has a short name too.
    /// </summary>
    public enum LeakDetectorState
    {
        LEAK_DETECTED = 1,
        NO_LEAK = 2,
        NOT_PRESENT = 3,
        HARDWARE_NOT_SUPPORTED = 4,
        Leak = LEAK_DETECTED,
        NoLeak = NO_LEAK,
        NotPresent = NOT_PRESENT,
        HWNotSupported = HARDWARE_NOT_SUPPORTED,
    }
}
