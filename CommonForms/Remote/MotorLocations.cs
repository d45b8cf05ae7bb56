namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Direction of a diagnostic motor move.
    /// </summary>
    public enum MotorLocations
    {
        CCW,
        CW,
    }
}
