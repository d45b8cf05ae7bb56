/*
 * A fixed dialog that, each time Start is pressed, asks the detector for its baseline noise and
 * drift and writes both into labels. The constructor only lays out the controls, and the
 * measurement runs in start_Click.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Measures the detector's baseline noise and drift and shows them.
	/// </summary>
	public class TUVAnalogNoiseAndDrift : Form
	{
		private IRemoteTUV iRemoteTUV;
		private Label noise = new Label();
		private Label drift = new Label();
		private Button start = new Button();
		private Button close = new Button();

		/// <summary>
		/// The noise and drift test of this detector.
		/// </summary>
		public TUVAnalogNoiseAndDrift(IRemoteTUV iRemote)
		{
			iRemoteTUV = iRemote;
			Text = Resources.GetString("NoiseAndDrift_Caption");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			// The chained assignment sets all three properties to false.
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 110);
			noise.SetBounds(12, 12, 296, 20);
			drift.SetBounds(12, 38, 296, 20);
			start.SetBounds(152, 76, 75, 24);
			start.Text = Resources.GetString("NoiseAndDrift_Start");
			start.Click += new EventHandler(start_Click);
			close.SetBounds(233, 76, 75, 24);
			close.Text = Resources.GetString("Button_Close");
			// Close carries Cancel, so it ends a modal showing, and as CancelButton it is also
			// pressed by Esc.
			close.DialogResult = DialogResult.Cancel;
			CancelButton = close;
			Controls.AddRange(new Control[] { noise, drift, start, close });
		}

		private void start_Click(object sender, EventArgs e)
		{
			float noiseAU, driftAUPerHour;
			iRemoteTUV.NoiseAndDrift(out noiseAU, out driftAUPerHour);
			// A NaN noise marks a failed measurement, and the drift label is then emptied so no
			// earlier value stays beside the failure text.
			if (float.IsNaN(noiseAU))
			{
				noise.Text = Resources.GetString("NoiseAndDrift_Failed");
				drift.Text = "";
				return;
			}
			// "E2" gives scientific notation with two decimals in the user's culture. For example,
			// 0.0000123 shows as 1.23E-005.
			noise.Text = string.Format(Resources.GetString("NoiseAndDrift_Noise"), noiseAU.ToString("E2", CultureInfo.CurrentCulture));
			drift.Text = string.Format(Resources.GetString("NoiseAndDrift_Drift"), driftAUPerHour.ToString("E2", CultureInfo.CurrentCulture));
		}
	}
}
