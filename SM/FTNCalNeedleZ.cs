/*
 * Overrides the Z calibration start handler so that, when the remote sample manager is available,
 * the user must confirm a combined warning about needle movement, mechanical failure and tray
 * placement before calibration starts; otherwise an error message is shown instead.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    public class FTNCalNeedleZ : SMCalNeedleZ
    {
        public FTNCalNeedleZ(IRemoteSM iRemote) : base(iRemote)
        {
        }

        protected override void zStartCalib_Click(object sender, EventArgs e)
        {
            if (iRemoteSM.IsAvailable)
            {
                // Calibration starts only when the user picks OK; Cancel leaves controls and flags
                // unchanged.
                if (AcquityMessageBox.Show(
                    2,
                    Resources.GetString("WarningAboutNeedleStartingToMove") +
                    Resources.GetString("FTNWarningAboutMechFailure") +
                    Resources.GetString("TraysShouldBeInPlace"),
                    Resources.GetString("Warning"),
                    MessageBoxButtons.OKCancel,
                    AcquityMessageBox.MessageType.Warning) == DialogResult.OK)
                {
                    // Controls are switched and resetRequired is set only after the start call is
                    // issued.
                    iRemoteSM.StartZCalibration();
                    EnableControlsForZCalib(true);
                    resetRequired = true;
                }
            }
            else
            {
                // With the manager unavailable nothing is started and no state changes.
                AcquityMessageBox.Show(
                            Resources.GetString("SM_NotAvailable"),
                            Resources.GetString("ZCalibration"),
                            MessageBoxButtons.OK,
                            AcquityMessageBox.MessageType.Error
                            );
            }
        }
    }

}
