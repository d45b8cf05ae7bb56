using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Shows the position of the detector's optical filter.
	/// </summary>
	public class TUVOpticalFilterOverride : Form
	{
		private Label mode = new Label();
		private Button close = new Button();

		/// <summary>
		/// The dialog, with no position shown yet.
		/// </summary>
		public TUVOpticalFilterOverride()
		{
			Text = Resources.GetString("OpticalFilter_Caption");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(240, 80);
			mode.SetBounds(12, 12, 216, 20);
			close.SetBounds(153, 44, 75, 24);
			close.Text = Resources.GetString("Button_Close");
			close.DialogResult = DialogResult.Cancel;
			CancelButton = close;
			Controls.AddRange(new Control[] { mode, close });
		}

		/// <summary>
		/// Shows the filter position, as the status names it.
		/// </summary>
		public void SetMode(string filterMode)
		{
			mode.Text = string.Format(Resources.GetString("OpticalFilter_Position"), filterMode);
		}
	}
}
