namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The stack a module's picture stands in within the system view.
    /// </summary>
    public enum StackLocation
    {
        Main,
    }
}
