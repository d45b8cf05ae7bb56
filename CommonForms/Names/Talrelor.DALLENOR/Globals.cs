namespace Talrelor.DALLENOR
{
    /// <summary>
    /// Talrelor.ACQUITY.Globals, under the name its callers in this namespace use.
    /// </summary>
    public class Globals : Talrelor.ACQUITY.Globals
    {
    }
}
