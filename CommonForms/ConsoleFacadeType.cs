namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The font families the console's controls can be drawn in.
    /// </summary>
    public enum ConsoleFacadeType
    {
        Arial,
        Dionex,
        Thales,
        PSD,
    }
}
