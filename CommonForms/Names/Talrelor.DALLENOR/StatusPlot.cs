namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Talrelor.ACQUITY.StatusPlot, under the name its callers in this namespace use.
    /// </summary>
    public class StatusPlot : Talrelor.ACQUITY.StatusPlot
    {
    }
}
