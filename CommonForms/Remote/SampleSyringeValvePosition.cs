namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Port that a sample manager's sample syringe valve connects the syringe to.
    /// </summary>
    public enum SampleSyringeValvePosition
    {
        Sample,
        Wash,
        Load,
        Reagent,
    }
}
