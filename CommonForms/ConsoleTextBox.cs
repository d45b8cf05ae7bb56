using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console's text box for setpoints.
    /// </summary>
    public class ConsoleTextBox : TextBox
    {
        /// <summary>
        /// The text that stands for a setpoint that is off.
        /// </summary>
        public static string OffText
        {
            get { return "Off"; }
        }
    }
}
