namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A console control that shows whether its module is offline, or held by another client.
    /// </summary>
    public interface IConsoleControl
    {
        /// <summary>
        /// True shows the control as offline (greyed).
        /// </summary>
        bool Offline { get; set; }

        /// <summary>
        /// True shows that another client holds the module exclusively.
        /// </summary>
        bool Exclusive { get; set; }
    }
}
