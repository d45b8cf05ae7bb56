namespace Talrelor.Console.ACQWICCommonForms
{
    /// <summary>
    /// Talrelor.ACQUITY.ConsoleDropdown, under the name its callers in this namespace use.
    /// </summary>
    public class ConsoleDropdown : Talrelor.ACQUITY.ConsoleDropdown
    {
    }
}
