namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Talrelor.ACQUITY.AcquityResources, under the name its callers in this namespace use.
    /// </summary>
    public class DallenorResources : Talrelor.ACQUITY.AcquityResources
    {
    }
}
