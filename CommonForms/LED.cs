namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The states a status LED shows. The other console namespaces name it through classes
    /// derived from this one.
    /// </summary>
    public class LED
    {
        /// <summary>
        /// The state of an LED; the module's status names one in its LedState.
        /// </summary>
        public enum Mode
        {
            Blank,
            Off,
            On,
            Initializing,
            Standby,
            Error,
            Fault,
            Disabled,
            RunInactive,
            StatusMacIdle,
            StatusMacNone,
            Mask,
        }

        /// <summary>
        /// For the classes that name LED under another namespace.
        /// </summary>
        protected LED()
        {
        }
    }
}
