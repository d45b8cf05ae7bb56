namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A parameter control that is one panel of a MultiPanelForm.
    /// </summary>
    public interface IParameterMultiForm
    {
    }
}
