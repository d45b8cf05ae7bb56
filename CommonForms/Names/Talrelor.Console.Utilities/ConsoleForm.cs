namespace Talrelor.Console.Utilities
{
    /// <summary>
    /// Talrelor.ACQUITY.ConsoleForm, under the name its callers in this namespace use.
    /// </summary>
    public class ConsoleForm : Talrelor.ACQUITY.ConsoleForm
    {
    }
}
