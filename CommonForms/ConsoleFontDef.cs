namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The font family of the console's controls, chosen by the system's style.
    /// </summary>
    public static class ConsoleFontDef
    {
        /// <summary>
        /// The font family the console's controls are drawn in.
        /// </summary>
        public static ConsoleFacadeType Facade { get; set; }
    }
}
