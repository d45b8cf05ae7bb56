using System;
using System.Drawing;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The PDA detector's page: opens the calibration-constants dialog (in service mode when the
    /// console is), and runs the erbium and mercury wavelength calibrations, each after its
    /// exposure search, showing the report of the last run.
    /// </summary>
    public class PDACalibrationForm : Form
    {
        private IRemotePDA iRemotePDA;
        private FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
        private Button calibrationConstantsButton = new Button();
        private Button erbiumButton = new Button();
        private Button mercuryButton = new Button();
        private Button rapidMercuryButton = new Button();
        private Label statusLabel = new Label();
        private TextBox reportBox = new TextBox();

        /// <summary>
        /// The page of this detector.
        /// </summary>
        public PDACalibrationForm(IRemotePDA iRemote)
        {
            iRemotePDA = iRemote;
            Text = Resources.GetString("PDAName");
            FormBorderStyle = FormBorderStyle.None;

            buttonPanel.Dock = DockStyle.Top;
            buttonPanel.Height = 36;
            AddButton(calibrationConstantsButton, "calibrationConstantsButton", "PDA_CalibrationConstants", CalibrationConstants_Click);
            AddButton(erbiumButton, "erbiumButton", "PDA_ErbiumCalibration", ErbiumCalibration_Click);
            AddButton(mercuryButton, "mercuryButton", "PDA_MercuryCalibration", MercuryCalibration_Click);
            AddButton(rapidMercuryButton, "rapidMercuryButton", "PDA_RapidMercuryCalibration", MercuryCalibration_Click);

            statusLabel.Name = "statusLabel";
            statusLabel.Dock = DockStyle.Top;
            statusLabel.Height = 24;
            statusLabel.TextAlign = ContentAlignment.MiddleLeft;

            reportBox.Name = "reportBox";
            reportBox.Dock = DockStyle.Fill;
            reportBox.Multiline = true;
            reportBox.ReadOnly = true;
            reportBox.ScrollBars = ScrollBars.Both;
            reportBox.WordWrap = false;
            reportBox.Font = new Font(FontFamily.GenericMonospace, 9f);

            Controls.Add(reportBox);
            Controls.Add(statusLabel);
            Controls.Add(buttonPanel);
        }

        private void AddButton(Button button, string name, string textKey, EventHandler click)
        {
            button.Name = name;
            button.Text = Resources.GetString(textKey);
            button.AutoSize = true;
            button.Click += click;
            buttonPanel.Controls.Add(button);
        }

        private void CalibrationConstants_Click(object sender, EventArgs e)
        {
            using (RecallSetCalConstants dialog = new RecallSetCalConstants(iRemotePDA, Globals.isServiceMode))
                dialog.ShowDialog(this);
        }

        /// <summary>
        /// Searches the exposure, then runs the erbium calibration; the report shows the
        /// deuterium energy.
        /// </summary>
        private void ErbiumCalibration_Click(object sender, EventArgs e)
        {
            Run(delegate (out string summary)
            {
                WavelengthErbiumCalUtility erbium = new WavelengthErbiumCalUtility(iRemotePDA);
                float exposure = erbium.OptimizeExposureTime();
                summary = string.Format(Resources.GetString("PDA_ErbiumCalibrationDone"), exposure);
                if (exposure < 0)
                    return null;
                erbium.ExposureTime = exposure;
                CalDataTransport result;
                erbium.ErbiumCal(out result, true, false);
                return result;
            });
        }

        /// <summary>
        /// Searches the three exposures, then runs the mercury calibration, rapid from the rapid
        /// button; the report shows the long (or rapid) exposure's spectrum.
        /// </summary>
        private void MercuryCalibration_Click(object sender, EventArgs e)
        {
            bool rapid = sender == rapidMercuryButton;
            Run(delegate (out string summary)
            {
                WavelengthHGCalUtility mercury = new WavelengthHGCalUtility(iRemotePDA);
                float rapidTime, shortTime, longTime;
                mercury.OptimizeExposureTime(out rapidTime, out shortTime, out longTime);
                summary = rapid ? string.Format(Resources.GetString("PDA_RapidMercuryCalibrationDone"), rapidTime)
                    : string.Format(Resources.GetString("PDA_MercuryCalibrationDone"), shortTime, longTime);
                if (rapid ? rapidTime < 0 : shortTime < 0 || longTime < 0)
                    return null;
                mercury.RapidExposureTime = rapidTime;
                mercury.ShortExposureTime = shortTime;
                mercury.LongExposureTime = longTime;
                CalDataTransport result;
                mercury.HgCal(rapid, out result, false);
                return result;
            });
        }

        /// <summary>
        /// A calibration run after its exposure search: its result, null when the search found
        /// no exposure; and the summary of the run.
        /// </summary>
        private delegate CalDataTransport Calibration(out string summary);

        /// <summary>
        /// Runs a calibration, showing its summary and report; a failed exposure search shows
        /// that nothing was run, and an error is posted.
        /// </summary>
        private void Run(Calibration calibration)
        {
            statusLabel.Text = Resources.GetString("PDA_CalibrationRunning");
            reportBox.Clear();
            statusLabel.Refresh();
            Cursor = Cursors.WaitCursor;
            try
            {
                string summary;
                CalDataTransport result = calibration(out summary);
                statusLabel.Text = result == null ? Resources.GetString("PDA_NoExposureTime") : summary;
                if (result != null)
                    reportBox.Lines = result.ToString().Split('\n');
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
                statusLabel.Text = "";
                ErrorMessageBox.Post(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
