namespace Talrelor.Console.CommonForms
{
    /// <summary>
    /// Talrelor.ACQUITY.AcquityMessageBox, under the name its callers in this namespace use.
    /// </summary>
    public class AcquityMessageBox : Talrelor.ACQUITY.AcquityMessageBox
    {
    }
}
