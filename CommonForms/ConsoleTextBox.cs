using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A text box of the console.
    /// </summary>
    public class ConsoleTextBox : TextBox
    {
        /// <summary>
        /// The text a set point shows, and is sent as, when it is off.
        /// </summary>
        public static string OffText = "Off";
    }
}
