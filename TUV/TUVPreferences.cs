using System;
using System.Drawing;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// The detector's preferences: shutter idle mode, the temperature controller's setting and
	/// whether the lamp and the flow cell must carry a memory device. A setting the detector does
	/// not support is shown disabled.
	/// </summary>
	public class TUVPreferences : Form
	{
		private CheckBox shutterIdle = new CheckBox();
		private Label temperatureLabel = new Label();
		private NumericUpDown temperature = new NumericUpDown();
		private CheckBox lampMemDevice = new CheckBox();
		private CheckBox flowCellMemDevice = new CheckBox();
		private Button ok = new Button();
		private Button cancel = new Button();

		/// <summary>
		/// The preferences of this detector.
		/// </summary>
		public TUVPreferences(IRemoteTUV iRemote)
		{
			ITUVFormManagerCompatibility compat = TUVGlobals.Compat(iRemote.Name);
			Text = Resources.GetString("Preferences_Caption");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 170);
			shutterIdle.SetBounds(12, 12, 296, 20);
			shutterIdle.Text = Resources.GetString("Preferences_ShutterIdle");
			temperatureLabel.SetBounds(12, 42, 200, 20);
			temperatureLabel.Text = Resources.GetString("Preferences_Temperature");
			temperature.SetBounds(220, 40, 88, 20);
			temperature.Enabled = temperatureLabel.Enabled = compat.SupportsTempControl;
			lampMemDevice.SetBounds(12, 70, 296, 20);
			lampMemDevice.Text = Resources.GetString("Preferences_LampMemDevice");
			lampMemDevice.Enabled = compat.SupportsLampMemDevice;
			flowCellMemDevice.SetBounds(12, 96, 296, 20);
			flowCellMemDevice.Text = Resources.GetString("Preferences_FlowCellMemDevice");
			flowCellMemDevice.Enabled = compat.SupportsFlowCellMemDevice;
			ok.SetBounds(152, 134, 75, 24);
			ok.Text = Resources.GetString("Button_OK");
			ok.DialogResult = DialogResult.OK;
			cancel.SetBounds(233, 134, 75, 24);
			cancel.Text = Resources.GetString("Button_Cancel");
			cancel.DialogResult = DialogResult.Cancel;
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.AddRange(new Control[] { shutterIdle, temperatureLabel, temperature, lampMemDevice, flowCellMemDevice, ok, cancel });
		}

		/// <summary>
		/// True closes the shutter while the detector is idle.
		/// </summary>
		public bool ShutterIdleEnabled
		{
			get { return shutterIdle.Checked; }
			set { shutterIdle.Checked = value; }
		}

		/// <summary>
		/// The temperature controller's setting.
		/// </summary>
		public int TemperatureControllerSetting
		{
			get { return (int)temperature.Value; }
			set { temperature.Value = Math.Max(temperature.Minimum, Math.Min(temperature.Maximum, value)); }
		}

		/// <summary>
		/// True refuses a lamp without a memory device.
		/// </summary>
		public bool RequireLampMemDevice
		{
			get { return lampMemDevice.Checked; }
			set { lampMemDevice.Checked = value; }
		}

		/// <summary>
		/// True refuses a flow cell without a memory device.
		/// </summary>
		public bool RequireFlowCellMemDevice
		{
			get { return flowCellMemDevice.Checked; }
			set { flowCellMemDevice.Checked = value; }
		}
	}
}
