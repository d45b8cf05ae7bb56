namespace Talrelor.Console.CommonForms
{
    /// <summary>
    /// Talrelor.ACQUITY.FontStyleType, under the name its callers in this namespace use.
    /// </summary>
    public class FontStyleType : Talrelor.ACQUITY.FontStyleType
    {
    }
}
