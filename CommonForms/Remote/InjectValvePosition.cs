namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Position of a sample manager's inject valve.
    /// </summary>
    public enum InjectValvePosition
    {
        Load,
        Inject,
        Lock,
        Tune,
    }
}
