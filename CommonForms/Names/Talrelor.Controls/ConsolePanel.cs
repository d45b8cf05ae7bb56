namespace Talrelor.Controls
{
    /// <summary>
    /// Talrelor.ACQUITY.ConsolePanel, under the name its callers in this namespace use.
    /// </summary>
    public class ConsolePanel : Talrelor.ACQUITY.ConsolePanel
    {
    }
}
