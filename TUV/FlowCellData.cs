/*
 * Lets the user pick a flow cell part and enter its serial number, then writes both to the
 * detector through its compatibility object when OK is clicked. The part list holds two entries
 * built here, and choosing one shows its type, path length and volume. On opening, the detector's
 * configuration is read, and the part and serial number it holds are preselected.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Writes the flow cell's memory device: the flow cell part chosen from the parts the
	/// detector takes, and its serial number. Opens on the part the memory device holds.
	/// </summary>
	public class FlowCellData : Form
	{
		private IRemoteTUV iRemoteTUV;
		private Label partLabel = new Label();
		private ComboBox part = new ComboBox();
		private Label partDetail = new Label();
		private Label serialLabel = new Label();
		private TextBox serialNumber = new TextBox();
		private Button ok = new Button();
		private Button cancel = new Button();

		/// <summary>
		/// The flow cell of this detector.
		/// </summary>
		public FlowCellData(IRemoteTUV iRemote)
		{
			iRemoteTUV = iRemote;
			Text = Resources.GetString("FlowCellData_Caption");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 150);
			partLabel.SetBounds(12, 14, 110, 20);
			partLabel.Text = Resources.GetString("FlowCellData_Part");
			part.SetBounds(126, 12, 182, 21);
			part.DropDownStyle = ComboBoxStyle.DropDownList;
			part.Items.Add(new FlowCellPart(Resources.GetString("FlowCellData_AnalyticalPart"), ServerLibEnum.TUVFlowCellType.Analytical, Resources.GetString("FlowCellData_Analytical"), 10f, 8f));
			part.Items.Add(new FlowCellPart(Resources.GetString("FlowCellData_HighSensitivityPart"), ServerLibEnum.TUVFlowCellType.HighSensitivity, Resources.GetString("FlowCellData_HighSensitivity"), 25f, 2.4f));
			part.SelectedIndexChanged += delegate { ShowPart(); };
			partDetail.SetBounds(126, 40, 182, 20);
			serialLabel.SetBounds(12, 72, 110, 20);
			serialLabel.Text = Resources.GetString("FlowCellData_SerialNumber");
			serialNumber.SetBounds(126, 70, 182, 20);
			ok.SetBounds(152, 114, 75, 24);
			ok.Text = Resources.GetString("Button_OK");
			ok.DialogResult = DialogResult.OK;
			ok.Click += new EventHandler(ok_Click);
			cancel.SetBounds(233, 114, 75, 24);
			cancel.Text = Resources.GetString("Button_Cancel");
			cancel.DialogResult = DialogResult.Cancel;
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.AddRange(new Control[] { partLabel, part, partDetail, serialLabel, serialNumber, ok, cancel });

			// The part and serial number the memory device holds, when it names a known part.
			part.SelectedIndex = 0;
			// The first part was chosen before this read, which also filled the detail line
			// through SelectedIndexChanged; a part number matching neither entry leaves that
			// choice.
			try
			{
				XmlDocument config = new XmlDocument();
				config.LoadXml(iRemoteTUV.TuvConfig);
				XmlNode flowCell = config.DocumentElement["FlowCell"];
				foreach (FlowCellPart p in part.Items)
					if (p.partNumberFCP == flowCell["PartNumber"].InnerText)
						part.SelectedItem = p;
				serialNumber.Text = flowCell["SerialNumber"].InnerText;
			}
			catch (Exception ex)
			{
				// A configuration that does not parse, or that lacks FlowCell, PartNumber or
				// SerialNumber, is logged and leaves the serial number box empty.
				TraceLog.WriteException(ex);
			}
		}

		private void ShowPart()
		{
			FlowCellPart p = (FlowCellPart)part.SelectedItem;
			// Path length and volume are shown in the current culture, so 2.4 shows as "2,4" where
			// the comma is the decimal separator.
			partDetail.Text = string.Format(Resources.GetString("FlowCellData_Detail"), p.typeNameFCP, p.pathLengthFCP.ToString(CultureInfo.CurrentCulture), p.volumeFCP.ToString(CultureInfo.CurrentCulture));
		}

		private void ok_Click(object sender, EventArgs e)
		{
			FlowCellPart p = (FlowCellPart)part.SelectedItem;
			// Runs before the dialog closes with OK; every value but the serial number comes from
			// the chosen part, and the serial number is sent as typed, even when empty.
			TUVGlobals.Compat(iRemoteTUV.Name).SetFlowCellData((int)p.typeFCP, p.partNumberFCP, p.typeNameFCP, serialNumber.Text, p.pathLengthFCP, p.volumeFCP);
		}
	}
}
