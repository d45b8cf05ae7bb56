namespace Talrelor.ACQUITY
{
	public class ErrorMessageBox
	{
		//Private constructor to prevent someone from instantiating
		//this class...we just want it for its helper methods (statics)
		private ErrorMessageBox(){}

        public static void Post(string message) 
        {
            // Title is the localized "ERROR" resource string; only an OK button is offered.
            string title = Resources.GetString("ERROR");
            AcquityMessageBox.Show(message, title, System.Windows.Forms.MessageBoxButtons.OK, AcquityMessageBox.MessageType.Error);
        }
    }
}
