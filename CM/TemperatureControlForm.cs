/*
 * Builds a temperature dialog from the module's status XML and per-zone holding texts, then on OK
 * checks every zone before sending anything. The constructor takes the all-columns flag and the
 * zone count from the status, and one editable combo per zone from CMGlobals.GetHoldingTemprature.
 * ok_Click reads the limits through CMGlobals.Compat and sends only the settings whose text
 * differs from what was shown. It closes the dialog by setting DialogResult.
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
    /// The temperature control of a column manager: whether the method's column temperature
    /// applies to all columns, and each zone's holding temperature (the temperature it keeps
    /// while its column is not in use): a number, the heater-off text or the no-change text.
    /// OK sends what changed; a holding temperature out of range is refused and the dialog stays.
    /// </summary>
    public class TemperatureControlForm : Form
    {
        private IRemoteCM iRemoteCM;
        private CheckBox allColumns = new CheckBox();
        private ComboBox[] holding;
        private string[] shown;
        private bool wasAllColumns;
        private Label message = new Label();
        private string heaterOff;
        private string noChange;

        /// <summary>
        /// The dialog for this column manager, showing its present settings.
        /// </summary>
        public TemperatureControlForm(IRemoteCM iRemote)
        {
            iRemoteCM = iRemote;
            string root = Identity.Info().FilenameRoot;
            heaterOff = AcquityResources.GetICSEnumeration(root, "tHeaterOff", "HeaterOff_-1");
            noChange = AcquityResources.GetICSEnumeration(root, "tNoChange", "HeaterOff_-2");
            Text = Resources.GetString("Menu_TempControl");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            XmlDocument status = new XmlDocument();
            status.LoadXml(iRemoteCM.StatusXml);
            // Only the exact text "true" counts; any other casing or value leaves the box
            // unchecked and is taken as the starting state.
            wasAllColumns = status.DocumentElement["MethodTempToAllColumns"].InnerText == "true";
            allColumns.Name = "allColumns";
            allColumns.Text = "Apply the method's column temperature to all columns";
            allColumns.Checked = wasAllColumns;
            allColumns.SetBounds(10, 10, 340, 20);
            Controls.Add(allColumns);

            // The zone count is the number of Zone nodes in the status. With zero zones no rows
            // are built, and the message and buttons sit right under the checkbox.
            int zones = status.DocumentElement.SelectNodes("TemperatureZones/Zone").Count;
            holding = new ComboBox[zones];
            shown = new string[zones];
            for (int zone = 0; zone < zones; zone++)
            {
                Label name = new Label { Text = string.Format("Zone {0} holding temperature ({1})", zone + 1, Resources.GetString("CM_DegreeC")) };
                name.SetBounds(10, 42 + 28 * zone, 220, 20);
                // Kept so OK can tell an edited zone from an untouched one.
                shown[zone] = CMGlobals.GetHoldingTemprature(iRemoteCM.Name, zone + 1);
                holding[zone] = new ComboBox { Name = "holding" + (zone + 1) };
                holding[zone].Items.AddRange(new object[] { heaterOff, noChange });
                // The combo keeps the default editable style, so the user can type a number or
                // pick one of the two fixed texts.
                holding[zone].Text = shown[zone];
                holding[zone].SetBounds(235, 40 + 28 * zone, 115, 21);
                Controls.Add(name);
                Controls.Add(holding[zone]);
            }
            // For 3 zones, bottom is 42 + 84 = 126, the buttons sit at 150, and the client height
            // is 184.
            int bottom = 42 + 28 * zones;
            message.Name = "message";
            message.ForeColor = Color.Red;
            message.SetBounds(10, bottom, 340, 18);
            Button ok = new Button { Name = "ok", Text = "OK" };
            ok.SetBounds(190, bottom + 24, 75, 24);
            ok.Click += ok_Click;
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(275, bottom + 24, 75, 24);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { message, ok, cancel });
            ClientSize = new Size(360, bottom + 58);
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // The limits are read at each click, so they follow the module's current range.
            float min = CMGlobals.Compat(iRemoteCM.Name).MinColumnManagerTemp;
            float max = CMGlobals.Compat(iRemoteCM.Name).MaxColumnManagerTemp;
            float[] values = new float[holding.Length];
            for (int zone = 0; zone < holding.Length; zone++)
            {
                string text = holding[zone].Text.Trim();
                // The two fixed texts map to -1 (heater off) and -2 (no change), and those values
                // are sent as the temperature.
                if (text == heaterOff)
                    values[zone] = -1;
                else if (text == noChange)
                    values[zone] = -2;
                else if (!float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out values[zone]) ||
                    values[zone] < min || values[zone] > max)
                {
                    // Validation returns at the first bad zone before any remote call, so a
                    // refused OK sends nothing, not even the checkbox change.
                    message.Text = string.Format("Zone {0}: enter {1} to {2}, {3} or {4}", zone + 1, min, max, heaterOff, noChange);
                    return;
                }
            }
            // The flag is sent only when it differs from the state the dialog opened with.
            if (allColumns.Checked != wasAllColumns)
                CMGlobals.Compat(iRemoteCM.Name).SetMethodTempToAllColumns(allColumns.Checked);
            for (int zone = 0; zone < holding.Length; zone++)
            {
                // A zone whose trimmed text equals the text it was shown with is not sent again.
                if (holding[zone].Text.Trim() != shown[zone])
                    CMGlobals.Compat(iRemoteCM.Name).SetTempInactiveZone(zone + 1, values[zone]);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
