using System;
using System.Xml;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.CommonForms;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Static common functions and properties
    /// </summary>
    public class RIGlobals
    {
        /// <summary>
        /// Identity Information
        /// </summary>
        private static IdentityInfo identityInfo = Identity.Info();

        /// <summary>
        /// Indicates that the current Console.exe is being run under a licensed account.
        /// </summary>
        private static bool validIdentity = false;

        /// <summary>
        /// A new instance of the <see cref="RIGlobals"/> class.
        /// </summary>
        protected RIGlobals()
        {
        }

        /// <summary>
        /// Initializes the static properties for the the Console assemblies.
        /// </summary>
        static RIGlobals()
        {
            // Obtain the A0 Assembly registration information
            identityInfo = Identity.Info();
            // Check if a valid license information exists
            validIdentity = identityInfo != null && identityInfo.IsValid;
        }

        /// <summary>
        /// set autozero button
        /// </summary>
        /// <param name="toolBar">A reference to the tool bar</param>
        /// <param name="isOffLine">if online or offline</param>
        /// <param name="XmlStatusRoot">xml</param>
        /// <param name="instID">string defining instrument id, may be null</param>
        public static void SetAutozeroButton(ConsoleToolBar toolBar, bool isOffLine, XmlNode XmlStatusRoot, string instID)
        {
            try
            {
                // Throws if the status XML has no IsExclusive element; the catch below then logs
                // it and leaves the button state unchanged. Only the exact lowercase text "true"
                // counts as exclusive.
                bool isExclusive = XmlStatusRoot["IsExclusive"].InnerText == "true";
                // The button is enabled only when the instrument is online and not held
                // exclusively, for example offline=false and IsExclusive="false" gives enabled.
                bool autozeroButtonEnabled = (!isOffLine) && (!isExclusive);
                toolBar.EnableButton(ConsoleToolBar.ToolButton.Autozero, autozeroButtonEnabled, instID);
            }
            catch (Exception exc)
            {
                // Display and log exception
                TraceLog.WriteException(exc);
            }
        }

        /// <summary>
        /// AutoZero command
        /// </summary>
        /// <param name="iRemote">instrument interface</param>
        public static void AutoZero(IRemoteRI iRemote)
        {
            try
            {
                // Execute command
                iRemote.Autozero();
            }
            catch (Exception exc)
            {
                // Display and log exception
                TraceLog.WriteException(exc);
            }
        }

        /// <summary>
        /// Set recycle valve position control
        /// </summary>
        /// <param name="iRemote">instrument interface</param>
        /// <param name="currentRecycle">Current recycle valve position</param>
        /// <param name="helpContextID">F1 help context</param>
        public static void SetRecycle(IRemoteRI iRemote, bool currentRecycle, string helpContextID)
        {
            try
            {
                string currentFormHelpNameSpace = null;
                string currentFormHelpFile = null;
                // The current F1 help target is saved here and restored after the dialog closes,
                // so the dialog's own help context does not stay active. If ShowDialog throws, the
                // restore is skipped.
                F1HelpFilter.GetHelpID(ref currentFormHelpNameSpace, ref currentFormHelpFile);

                RadioParameterForm form = new RadioParameterForm(identityInfo, helpContextID);

                // Font scaling keeps the dialog layout in proportion when the system font size
                // changes.
                form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                form.Text = Resources.GetString("RI_SetRecyclePrompt");
                form.Prompt = Resources.GetString("RISchematic_ValvePosition");
                form.Option1 = Resources.GetString("RISchematic_Waste");
                form.Option2 = Resources.GetString("RISchematic_Recycle");
                // Setting 1 selects Option2 (Recycle) and 0 selects Option1 (Waste), so true maps
                // to Recycle both here and in the command below.
                form.Setting = currentRecycle ? 1 : 0;
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Execute command
                    iRemote.SetRecycleValve(form.Setting == 1);
                }

                F1HelpFilter.SetPreviousHelpID(currentFormHelpNameSpace, currentFormHelpFile);
            }
            catch (Exception exc)
            {
                // Display and log exception
                TraceLog.WriteException(exc);
            }
        }

        /// <summary>
        /// Set polarity control
        /// </summary>
        /// <param name="iRemote">instrument interface</param>
        /// <param name="currentPolarity">Current polarity setting</param>
        public static void SetPolarity(IRemoteRI iRemote, bool currentPolarity)
        {
            try
            {
                string currentFormHelpNameSpace = null;
                string currentFormHelpFile = null;
                F1HelpFilter.GetHelpID(ref currentFormHelpNameSpace, ref currentFormHelpFile);

                RadioParameterForm form = new RadioParameterForm(identityInfo, "HelpID_set_polarity_dialog");

                form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                form.Text = Resources.GetString("SetPolarityTitle");
                form.Prompt = Resources.GetString("SetPolarityPrompt");
                form.Option1 = Resources.GetString("PolarityNegative");
                form.Option2 = Resources.GetString("PolarityPositive");
                // Setting 1 selects Option2 (Positive) and 0 selects Option1 (Negative), so true
                // means positive polarity both here and in the command below.
                form.Setting = currentPolarity ? 1 : 0;
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Execute command
                    iRemote.SetPolarity(form.Setting == 1);
                }

                F1HelpFilter.SetPreviousHelpID(currentFormHelpNameSpace, currentFormHelpFile);
            }
            catch (Exception exc)
            {
                // Display and log exception
                TraceLog.WriteException(exc);
            }

        }

        /// <summary>
        /// Get detector temp on/off and settings
        /// </summary>
        /// <param name="iRemoteRI">RI Remote</param>
        /// <param name="setting">Current setting value</param>
        /// <param name="helpContextID">F1 help context</param>
        public static bool ShowSetFlowCellTemp(IRemoteRI iRemoteRI, string setting, string helpContextID)
        {
            bool retVal = false;

            try
            {
                // When the instrument is offline no dialog is shown and false is returned.
                if (iRemoteRI.IsOnLine)
                {
                    string currentFormHelpNameSpace, currentFormHelpFile;
                    currentFormHelpNameSpace = currentFormHelpFile = null;
                    F1HelpFilter.GetHelpID(ref currentFormHelpNameSpace, ref currentFormHelpFile);

                    ParameterForm scanSettingsForm = 
                        new ParameterForm(identityInfo, helpContextID);

                    scanSettingsForm.Text = Resources.GetString("SetFlowCellTemperature");
                    scanSettingsForm.OffIsZero = true;
                    scanSettingsForm.Prompt = Resources.GetString("RIFlowCellTemperature");
                    scanSettingsForm.Units = Resources.GetString("DegreeC");
                    // Values are bounded to 30 to 55 degrees C, and zero is still accepted as Off
                    // because OffIsZero is true.
                    scanSettingsForm.Minimum = 30f;
                    scanSettingsForm.Maximum = 55f;
                    scanSettingsForm.Setting = setting;
                    if (scanSettingsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // SettingValue of exactly 0 means the user chose Off (OffIsZero is set),
                        // so the heater is turned off; any other value turns it on.
                        bool flowCellTempOn = scanSettingsForm.SettingValue != 0.0f;
                        // When the heater is off the temperature argument is -1 and
                        // SettingInvariant is not read; when on, the invariant-culture text is
                        // converted so a comma decimal separator in the UI culture cannot change
                        // the value sent.
                        iRemoteRI.SetFlowCellTemp(flowCellTempOn, flowCellTempOn ? Convert.ToSingle(scanSettingsForm.SettingInvariant, System.Globalization.CultureInfo.InvariantCulture) : -1);
                    }
                    // True means the dialog was shown, whether the user pressed OK or Cancel;
                    // false means the instrument was offline or an exception was logged.
                    retVal = true;

                    F1HelpFilter.SetPreviousHelpID(currentFormHelpNameSpace, currentFormHelpFile);
                }
            }
            catch (Exception exc)
            {
                // Display and log exception
                TraceLog.WriteException(exc);
                // Any failure, including one raised after the dialog closed, reports false to the
                // caller.
                retVal = false;
            }

            return retVal;
        }
    } // endclass
} // endnamespace
