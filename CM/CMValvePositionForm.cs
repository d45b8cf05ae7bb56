using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The dialog that moves a valve of a column manager to a position. A valve named by its ICS
    /// valve text (tValve) offers the positions its status reports; no name is the column
    /// selection, which moves both column valves to a column of the module.
    /// </summary>
    public class CMValvePositionForm : Form
    {
        private IRemoteCM iRemoteCM;
        private int valve = (int)ServerLibEnum.ValveEnum.RMT_BOTH_VALVES;
        private ComboBox position = new ComboBox();

        /// <summary>
        /// The dialog for the valve of this name, or for the column selection when it is null.
        /// </summary>
        public CMValvePositionForm(IRemoteCM iRemote, string valveName)
        {
            iRemoteCM = iRemote;
            Text = valveName == null ? Resources.GetString("TopForm_ColumnSelection") : valveName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 80);
            position.Name = "position";
            position.DropDownStyle = ComboBoxStyle.DropDownList;
            position.SetBounds(10, 12, 240, 21);
            Button ok = new Button { Name = "ok", Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(90, 46, 75, 24);
            ok.Click += ok_Click;
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(175, 46, 75, 24);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { position, ok, cancel });

            XmlDocument status = new XmlDocument();
            status.LoadXml(iRemoteCM.StatusXml);
            int numPositions = iRemoteCM.NumColumns;
            string current = status.DocumentElement["ValveCurrentPosition"].InnerText;
            if (valveName != null)
            {
                string[] ids = { "ValveLeft_1", "ValveRight_2", "ValveExternal_4", "ValveExternal_5", "ValveExternal_6" };
                foreach (string id in ids)
                {
                    if (Resources.GetICSEnumeration("tValve", id) == valveName)
                        valve = Convert.ToInt32(id.Substring(id.LastIndexOf('_') + 1));
                }
                XmlNode valveNode = status.SelectSingleNode(string.Format("//Valves2/Valve[ID='{0}']", valveName));
                numPositions = valveNode == null ? 0 : Convert.ToInt32(valveNode["NumPositions"].InnerText);
                current = valveNode == null ? "" : PositionText(Convert.ToInt32(valveNode["CurrentPosition"].InnerText));
            }
            for (int i = 1; i <= numPositions; i++)
                position.Items.Add(PositionText(i));
            position.SelectedIndex = Math.Max(position.Items.IndexOf(current), numPositions > 0 ? 0 : -1);
        }

        /// <summary>
        /// The valve moved: its number as the module numbers valves (ServerLibEnum.ValveEnum).
        /// </summary>
        public int Valve
        {
            get { return valve; }
        }

        private static string PositionText(int n)
        {
            return Resources.GetICSEnumeration("tValvePosition", "ValvePosition_" + n);
        }

        /// <summary>
        /// Sends the move; the remote call returns once the valve has moved, so it runs apart
        /// from the window (the call is one-way).
        /// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            int target = position.SelectedIndex + 1;
            if (target < 1)
                return;
            IRemoteCM remote = iRemoteCM;
            int valveNumber = valve;
            ThreadPool.QueueUserWorkItem(delegate { remote.SetValvePosition(valveNumber, target); });
        }
    }
}
