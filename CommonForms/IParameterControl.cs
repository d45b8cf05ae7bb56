namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A control that shows a module's parameter in a parameter dialog.
    /// </summary>
    public interface IParameterControl
    {
    }
}
