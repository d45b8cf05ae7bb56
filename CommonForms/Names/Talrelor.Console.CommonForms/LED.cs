namespace Talrelor.Console.CommonForms
{
    /// <summary>
    /// Talrelor.ACQUITY.LED, under the name its callers in this namespace use.
    /// </summary>
    public class LED : Talrelor.ACQUITY.LED
    {
    }
}
