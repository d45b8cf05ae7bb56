namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Bore of a sample manager's needle.
    /// </summary>
    public enum NeedleType
    {
        StandardBore,
        LargeBore,
        MicroBore,
    }
}
