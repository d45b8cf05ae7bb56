using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The priming step of the sample manager's startup: wash with the wash solvent for a time,
    /// purge the sample syringe a number of times.
    /// </summary>
    public class SMPrimeControl : UserControl
    {
        private ConsoleCheckBox washSolvent = new ConsoleCheckBox();
        private ConsoleTextBox washTime = new ConsoleTextBox();
        private ConsoleLabel washUnits = new ConsoleLabel();
        private ConsoleCheckBox purgeSolvent = new ConsoleCheckBox();
        private ConsoleTextBox purgeCycles = new ConsoleTextBox();
        private ConsoleLabel purgeUnits = new ConsoleLabel();

        /// <summary>
        /// The step with nothing chosen.
        /// </summary>
        public SMPrimeControl()
        {
            Size = new Size(380, 60);
            washSolvent.SetBounds(0, 2, 200, 22);
            washSolvent.Text = Resources.GetString("SMPrimeControl_WashSolvent");
            washTime.SetBounds(210, 2, 60, 20);
            washUnits.SetBounds(276, 4, 100, 18);
            washUnits.Text = Resources.GetString("Units_Minutes");
            purgeSolvent.SetBounds(0, 30, 200, 22);
            purgeSolvent.Text = Resources.GetString("SMPrimeControl_PurgeSolvent");
            purgeCycles.SetBounds(210, 30, 60, 20);
            purgeUnits.SetBounds(276, 32, 100, 18);
            purgeUnits.Text = Resources.GetString("SMPrimeControl_Cycles");
            Controls.AddRange(new Control[] { washSolvent, washTime, washUnits, purgeSolvent, purgeCycles, purgeUnits });
        }

        /// <summary>
        /// Shows the settings.
        /// </summary>
        public void Apply(CompatSMStartupParameters settings)
        {
            washSolvent.Checked = settings.washSolvent;
            washTime.Text = settings.washTime.ToString(CultureInfo.CurrentCulture);
            purgeSolvent.Checked = settings.purgeSolvent;
            purgeCycles.Text = settings.purgeCycles.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// True when the wash time and the purge cycles are numbers; otherwise says so and
        /// returns false.
        /// </summary>
        public bool CheckValues()
        {
            int cycles;
            if (washTime.HasError || washTime.IsBlank || !int.TryParse(purgeCycles.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out cycles))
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
            settings.washSolvent = washSolvent.Checked;
            settings.washTime = Convert.ToSingle(washTime.Text, CultureInfo.CurrentCulture);
            settings.purgeSolvent = purgeSolvent.Checked;
            settings.purgeCycles = Convert.ToInt32(purgeCycles.Text, CultureInfo.CurrentCulture);
        }
    }
}
