using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The maintenance summary of a module: the properties of a &lt;Properties&gt; document,
    /// each with its category, name, value and units.
    /// </summary>
    public class SummaryForm : Form
    {
        private ListView list = new ListView();

        /// <summary>
        /// An empty summary.
        /// </summary>
        public SummaryForm()
        {
            Text = "Maintenance summary";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(480, 300);
            list.View = View.Details;
            list.FullRowSelect = true;
            list.Dock = DockStyle.Fill;
            list.Columns.Add("Category", 110);
            list.Columns.Add("Name", 170);
            list.Columns.Add("Value", 110);
            list.Columns.Add("Units", 70);
            Controls.Add(list);
        }

        /// <summary>
        /// Names the module in the caption.
        /// </summary>
        public void SetInstrumentCaption(string instrument)
        {
            Text = instrument;
        }

        /// <summary>
        /// Shows the Property elements of a Properties document.
        /// </summary>
        public void SetData(string propertiesXml)
        {
            list.Items.Clear();
            if (string.IsNullOrEmpty(propertiesXml))
                return;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(propertiesXml);
            foreach (XmlElement property in doc.SelectNodes("//Property"))
                list.Items.Add(new ListViewItem(new string[] { property.GetAttribute("category"), property.GetAttribute("name"),
                    property.InnerText, property.GetAttribute("units") }));
        }
    }
}
