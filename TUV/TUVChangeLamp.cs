/*
 * A lamp-change confirmation dialog. The constructor reads the current lamp hours from the
 * detector's status XML into a label. Pressing OK resets the detector's lamp hours and closes the
 * dialog with OK, while Cancel closes it without calling the detector.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Records a lamp change: shows the old lamp's hours, and on OK the new lamp's hours start
	/// from 0.
	/// </summary>
	public class TUVChangeLamp : Form
	{
		private IRemoteTUV iRemoteTUV;
		private Label hours = new Label();
		private Label prompt = new Label();
		private Button ok = new Button();
		private Button cancel = new Button();

		/// <summary>
		/// The lamp change of this detector.
		/// </summary>
		public TUVChangeLamp(IRemoteTUV iRemote)
		{
			iRemoteTUV = iRemote;
			Text = Resources.GetString("ChangeLamp_Caption");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 110);
			hours.SetBounds(12, 12, 296, 20);
			// Any failure to read or parse the status, including a missing LampHours element, is
			// logged and leaves the hours label empty. The dialog still opens.
			try
			{
				XmlDocument status = new XmlDocument();
				status.LoadXml(iRemoteTUV.TuvStatusXml);
				// The first LampHours child of the root is taken, and its text is inserted
				// unchanged into the resource format.
				hours.Text = string.Format(Resources.GetString("ChangeLamp_Hours"), status.DocumentElement["LampHours"].InnerText);
			}
			catch (Exception ex)
			{
				TraceLog.WriteException(ex);
			}
			prompt.SetBounds(12, 38, 296, 30);
			prompt.Text = Resources.GetString("ChangeLamp_Prompt");
			ok.SetBounds(152, 76, 75, 24);
			ok.Text = Resources.GetString("Button_OK");
			ok.DialogResult = DialogResult.OK;
			// The reset runs in the Click handler of a button that also carries DialogResult.OK,
			// so it happens before the modal dialog returns.
			ok.Click += delegate { iRemoteTUV.ResetLampHours(); };
			cancel.SetBounds(233, 76, 75, 24);
			cancel.Text = Resources.GetString("Button_Cancel");
			cancel.DialogResult = DialogResult.Cancel;
			// As AcceptButton, OK is also pressed by Enter, which resets the hours too.
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.AddRange(new Control[] { hours, prompt, ok, cancel });
		}
	}
}
