namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// An axis of the sample organizer, numbered as the driver numbers it.
    /// </summary>
    public enum SampleOrganizerAxis
    {
    }
}
