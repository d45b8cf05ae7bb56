namespace Talrelor.Console.ACQWICCommonForms
{
    /// <summary>
    /// Talrelor.ACQUITY.ConsoleCheckBox, under the name its callers in this namespace use.
    /// </summary>
    public class ConsoleCheckBox : Talrelor.ACQUITY.ConsoleCheckBox
    {
    }
}
