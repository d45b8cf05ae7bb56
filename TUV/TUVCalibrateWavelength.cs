/*
 * A fixed dialog that runs the detector's wavelength calibration when Start is pressed. It shows
 * the wavelength error returned by the detector, or a failure text, in the result label. The
 * prompt label is set once, and each press overwrites the result.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Calibrates the detector's wavelength and shows the error it found and corrected.
	/// </summary>
	public class TUVCalibrateWavelength : Form
	{
		private IRemoteTUV iRemoteTUV;
		private Label prompt = new Label();
		private Label result = new Label();
		private Button start = new Button();
		private Button close = new Button();

		/// <summary>
		/// The wavelength calibration of this detector.
		/// </summary>
		public TUVCalibrateWavelength(IRemoteTUV iRemote)
		{
			iRemoteTUV = iRemote;
			Text = Resources.GetString("Calibrate_Caption");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 110);
			prompt.SetBounds(12, 12, 296, 20);
			prompt.Text = Resources.GetString("Calibrate_Prompt");
			result.SetBounds(12, 38, 296, 20);
			start.SetBounds(152, 76, 75, 24);
			start.Text = Resources.GetString("Calibrate_Start");
			start.Click += new EventHandler(start_Click);
			close.SetBounds(233, 76, 75, 24);
			close.Text = Resources.GetString("Button_Close");
			// Close carries Cancel, so it ends a modal showing, and as CancelButton it is also
			// pressed by Esc.
			close.DialogResult = DialogResult.Cancel;
			CancelButton = close;
			Controls.AddRange(new Control[] { prompt, result, start, close });
		}

		private void start_Click(object sender, EventArgs e)
		{
			// A NaN result means the calibration failed. Otherwise "F2" rounds the error to two
			// decimals in the user's culture, so 0.456 shows as 0.46.
			float error = iRemoteTUV.CalibrateWavelength();
			result.Text = float.IsNaN(error) ? Resources.GetString("Calibrate_Failed") :
				string.Format(Resources.GetString("Calibrate_Result"), error.ToString("F2", CultureInfo.CurrentCulture));
		}
	}
}
