namespace Talrelor.Controls
{
    /// <summary>
    /// Talrelor.ACQUITY.ConsoleLabel, under the name its callers in this namespace use.
    /// </summary>
    public class ConsoleLabel : Talrelor.ACQUITY.ConsoleLabel
    {
    }
}
