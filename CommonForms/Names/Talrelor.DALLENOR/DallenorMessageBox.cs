namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Talrelor.ACQUITY.AcquityMessageBox, under the name its callers in this namespace use.
    /// </summary>
    public class DallenorMessageBox : Talrelor.ACQUITY.AcquityMessageBox
    {
    }
}
