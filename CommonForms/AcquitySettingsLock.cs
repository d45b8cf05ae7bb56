namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The cross-process lock of the settings file, under the name its callers use.
    /// </summary>
    public class AcquitySettingsLock : I145_AcquitySettingsLock
    {
    }
}
