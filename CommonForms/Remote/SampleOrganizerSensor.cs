namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A position sensor of the sample organizer, numbered as the driver numbers it.
    /// </summary>
    public enum SampleOrganizerSensor
    {
    }
}
