using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The equilibration step of the sample manager's startup: the sample temperature and, with
    /// a column heater, the column temperature to reach.
    /// </summary>
    public class SMEquilControl : UserControl
    {
        private ConsoleLabel sampleLabel = new ConsoleLabel();
        private ConsoleTextBox sampleTemperature = new ConsoleTextBox();
        private ConsoleLabel columnLabel = new ConsoleLabel();
        private ConsoleTextBox columnTemperature = new ConsoleTextBox();

        /// <summary>
        /// The step of this sample manager.
        /// </summary>
        public SMEquilControl(IRemoteSM iRemoteSM)
        {
            Size = new Size(380, 60);
            sampleLabel.SetBounds(0, 4, 200, 18);
            sampleLabel.Text = Resources.GetString("SM_SampleTemperature");
            sampleTemperature.SetBounds(210, 2, 60, 20);
            columnLabel.SetBounds(0, 32, 200, 18);
            columnLabel.Text = Resources.GetString("SM_ColumnTemperature");
            columnTemperature.SetBounds(210, 30, 60, 20);
            columnLabel.Visible = columnTemperature.Visible = iRemoteSM.HasColumnHeater;
            Controls.AddRange(new Control[] { sampleLabel, sampleTemperature, columnLabel, columnTemperature });
        }

        /// <summary>
        /// Shows the settings.
        /// </summary>
        public void Apply(CompatSMStartupParameters settings)
        {
            sampleTemperature.Text = settings.sampleTemperature.ToString(CultureInfo.CurrentCulture);
            columnTemperature.Text = settings.columnTemperature.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// True when both temperatures are numbers; otherwise says so and returns false.
        /// </summary>
        public bool CheckValues()
        {
            if (sampleTemperature.HasError || sampleTemperature.IsBlank || columnTemperature.HasError || columnTemperature.IsBlank)
            {
                AcquityMessageBox.Show(Resources.GetString("SM_PleaseEnterValidValue"), Resources.GetString("SM_Error"),
                    MessageBoxButtons.OK, AcquityMessageBox.MessageType.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the settings shown into the caller's settings.
        /// </summary>
        public void Retrieve(CompatSMStartupParameters settings)
        {
            settings.sampleTemperature = Convert.ToSingle(sampleTemperature.Text, CultureInfo.CurrentCulture);
            settings.columnTemperature = Convert.ToSingle(columnTemperature.Text, CultureInfo.CurrentCulture);
        }
    }
}
