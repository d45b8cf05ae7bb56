namespace Talrelor.ACQUITY.ConsoleControl
{
    /// <summary>
    /// Talrelor.ACQUITY.BackgroundStyleType, under the name its callers in this namespace use.
    /// </summary>
    public class BackgroundStyleType : Talrelor.ACQUITY.BackgroundStyleType
    {
    }
}
