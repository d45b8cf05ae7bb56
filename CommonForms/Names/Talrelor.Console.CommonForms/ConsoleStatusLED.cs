namespace Talrelor.Console.CommonForms
{
    /// <summary>
    /// Talrelor.ACQUITY.ConsoleStatusLED, under the name its callers in this namespace use.
    /// </summary>
    public class ConsoleStatusLED : Talrelor.ACQUITY.ConsoleStatusLED
    {
    }
}
