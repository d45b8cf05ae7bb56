using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Show an error dialog box
	/// </summary>
	public class ErrorMessageBox
	{
		/// <summary>
		/// The private constructor leaves only the static Post method usable.
		/// </summary>
		private ErrorMessageBox() {}
		
		/// <summary>
		/// Post an error message
		/// </summary>
		/// <param name="message">The error message to post</param>
		public static void Post(string message)
		{
			// The title comes from the localized resources under the "ERROR" key.
			string windowTitle = Resources.GetString("ERROR");
			AcquityMessageBox.Show(message, windowTitle, 
									MessageBoxButtons.OK,
									AcquityMessageBox.MessageType.Warning);
		}
	}
}
