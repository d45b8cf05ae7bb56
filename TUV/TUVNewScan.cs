/*
 * A scan dialog. Three numeric boxes give the start wavelength, end wavelength and interval. Scan
 * passes them to the detector, which returns an array of absorbances, and the list shows one line
 * per array entry. A null array is shown as a refusal.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Scans the detector's absorbance over a wavelength range and lists it, a line a wavelength.
	/// </summary>
	public class TUVNewScan : Form
	{
		private IRemoteTUV iRemoteTUV;
		private Label rangeLabel = new Label();
		private NumericUpDown start = new NumericUpDown();
		private NumericUpDown end = new NumericUpDown();
		private NumericUpDown interval = new NumericUpDown();
		private Button scan = new Button();
		private ListBox result = new ListBox();
		private Button close = new Button();

		/// <summary>
		/// A scan of this detector.
		/// </summary>
		public TUVNewScan(IRemoteTUV iRemote)
		{
			iRemoteTUV = iRemote;
			Text = Resources.GetString("Scan_Caption");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(340, 300);
			rangeLabel.SetBounds(12, 14, 316, 18);
			rangeLabel.Text = Resources.GetString("Scan_Range");
			// All three boxes first get the range 1 to 700. Only start and end then raise their
			// minimum to 190, so the interval alone can be as small as 1.
			foreach (NumericUpDown box in new NumericUpDown[] { start, end, interval })
			{
				box.Minimum = 1;
				box.Maximum = 700;
			}
			start.SetBounds(12, 36, 70, 20);
			// Minimum is raised before Value is set, because NumericUpDown rejects a Value outside
			// Minimum to Maximum.
			start.Minimum = 190;
			start.Value = 190;
			end.SetBounds(90, 36, 70, 20);
			end.Minimum = 190;
			end.Value = 700;
			interval.SetBounds(168, 36, 70, 20);
			interval.Value = 10;
			scan.SetBounds(253, 34, 75, 24);
			scan.Text = Resources.GetString("Scan_Start");
			scan.Click += new EventHandler(scan_Click);
			result.SetBounds(12, 66, 316, 190);
			close.SetBounds(253, 266, 75, 24);
			close.Text = Resources.GetString("Button_Close");
			close.DialogResult = DialogResult.Cancel;
			CancelButton = close;
			Controls.AddRange(new Control[] { rangeLabel, start, end, interval, scan, result, close });
		}

		private void scan_Click(object sender, EventArgs e)
		{
			// The list is cleared first, so lines from an earlier scan never remain, not even
			// above a refusal.
			result.Items.Clear();
			// The decimal box values are cast to float for the remote call.
			float[] absorbances = iRemoteTUV.Scan((float)start.Value, (float)end.Value, (float)interval.Value);
			if (absorbances == null)
			{
				result.Items.Add(Resources.GetString("Scan_Refused"));
				return;
			}
			// The wavelength of line i is worked out in decimal as start + i × interval, with no
			// check against end. For example, with start 190 and interval 10, entry 3 is labelled
			// 220. Each absorbance is shown with four decimals.
			for (int i = 0; i < absorbances.Length; i++)
				result.Items.Add(string.Format(Resources.GetString("Scan_Line"), (start.Value + i * interval.Value).ToString(CultureInfo.CurrentCulture), absorbances[i].ToString("F4", CultureInfo.CurrentCulture)));
		}
	}
}
