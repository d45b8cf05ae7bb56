namespace Talrelor.Controls
{
    /// <summary>
    /// Talrelor.ACQUITY.ConsoleButton, under the name its callers in this namespace use.
    /// </summary>
    public class ConsoleButton : Talrelor.ACQUITY.ConsoleButton
    {
    }
}
