namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The stacks of the system view, by number (as StackLocation).
    /// </summary>
    public enum StackLocationEnum
    {
        Main,
    }
}
