using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// The detector's rear-panel switches: a box a switch, ticked while it is on; ticking one
	/// switches it.
	/// </summary>
	public class TUVRearPanel : Form
	{
		private IRemoteTUV iRemoteTUV;
		private Button close = new Button();

		/// <summary>
		/// The rear panel of this detector, with both switches.
		/// </summary>
		public TUVRearPanel(IRemoteTUV iRemote)
			: this(iRemote, new ServerLibEnum.TUVSwitches[] { ServerLibEnum.TUVSwitches.Switch1, ServerLibEnum.TUVSwitches.Switch2 })
		{
		}

		/// <summary>
		/// The rear panel of this detector with these switches.
		/// </summary>
		protected TUVRearPanel(IRemoteTUV iRemote, ServerLibEnum.TUVSwitches[] switches)
		{
			iRemoteTUV = iRemote;
			Text = Resources.GetString("RearPanel_Caption");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(240, 50 + 26 * switches.Length);
			XmlElement status = null;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(iRemoteTUV.TuvStatusXml);
				status = doc.DocumentElement;
			}
			catch (Exception ex)
			{
				TraceLog.WriteException(ex);
			}
			for (int i = 0; i < switches.Length; i++)
			{
				ServerLibEnum.TUVSwitches sw = switches[i];
				CheckBox box = new CheckBox();
				box.SetBounds(12, 12 + 26 * i, 216, 20);
				box.Name = sw.ToString();
				box.Text = Resources.GetString("RearPanel_" + sw.ToString());
				if (status != null && status[sw.ToString()] != null)
					box.Checked = Convert.ToBoolean(status[sw.ToString()].InnerText);
				box.CheckedChanged += delegate { TUVGlobals.Compat(iRemoteTUV.Name).SetSwitchState(sw, box.Checked); };
				Controls.Add(box);
			}
			close.SetBounds(153, 16 + 26 * switches.Length, 75, 24);
			close.Text = Resources.GetString("Button_Close");
			close.DialogResult = DialogResult.Cancel;
			CancelButton = close;
			Controls.Add(close);
		}
	}
}
