namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// An axis of the sample manager's XY calibration jog, numbered as the driver numbers it.
    /// </summary>
    public enum Axes
    {
    }
}
