/*
 * Shows a column's total injection count against a threshold, both read from an XML summary that
 * the remote service supplies. Clicking the counter opens a dialog limited to 0 through 1,000,000.
 * On OK the new threshold is sent back through the remote object's IRemoteSmartColumn interface.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    public class ColumnInjectionCountCounterControl : PMIUserControl
    {
        private IRemoteSM iRemoteSM;

        public ColumnInjectionCountCounterControl(IRemoteSM iRemote) : base()
        {
            this.iRemoteSM = iRemote;
            this.caption.Text = Resources.GetString("InjectionsCounter_Caption");
            counter.Units = Resources.GetString("InjectionsCounter_Units");
            // Only the counter is clickable; the caption has no handler.
            this.counter.Click += new System.EventHandler(this.injectionCount_Click);
        }

        private void injectionCount_Click(object sender, System.EventArgs e)
        {
            SetMaintenanceLevelForm form = new SetMaintenanceLevelForm(
                Resources.GetString("CountersForm_ColumnTotalInjections"), counter,
                Identity.Info(), "HelpID_ColumnInjectionCount");
            form.Title = Resources.GetString("CountersForm_ColumnTotalInjectionsTitle");
            form.Minimum = 0;
            form.Maximum = 1000000;
            // The threshold is sent only when the dialog returns OK and a remote object was
            // supplied. form.Setting is cast to int before it is sent.
            if ((form.ShowDialog() == DialogResult.OK) && (iRemoteSM != null))
            {
                // The explicit cast throws InvalidCastException if the remote object does not
                // implement IRemoteSmartColumn.
                IRemoteSmartColumn smartColumn = (IRemoteSmartColumn)iRemoteSM;
                smartColumn.SetSmartColumnInjectionCountThreshold((int)form.Setting);
            }
        }

        public override void UpdateControl()
        {
            IRemoteSmartColumn iRemoteSmartColumn = (IRemoteSmartColumn)iRemoteSM;
            string xmlString = iRemoteSmartColumn.SmartColumnSummaryData;
            UpdateControl(xmlString);
        }
        public void UpdateControl(string statusXml)
        {
            // A null or empty summary (the remote's failure value) leaves the counter as it was.
            // Otherwise the root element must hold integer TotalInjections and
            // InjectCountThreshold children.
            if (!string.IsNullOrEmpty(statusXml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(statusXml);
                XmlNode root = doc.DocumentElement;
                // For example, a root holding TotalInjections 120 and InjectCountThreshold 500
                // gives Value 120 and Threshold 500. A missing child makes the indexer return
                // null, and the exception that follows is not caught here.
                counter.Value = Convert.ToInt32(root["TotalInjections"].InnerText);
                int injCountThreshold = Convert.ToInt32(root["InjectCountThreshold"].InnerText);
                counter.Threshold = injCountThreshold;
            }
        }
    }
}
