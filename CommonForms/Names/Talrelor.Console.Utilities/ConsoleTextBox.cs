namespace Talrelor.Console.Utilities
{
    /// <summary>
    /// Talrelor.ACQUITY.ConsoleTextBox, under the name its callers in this namespace use.
    /// </summary>
    public class ConsoleTextBox : Talrelor.ACQUITY.ConsoleTextBox
    {
    }
}
