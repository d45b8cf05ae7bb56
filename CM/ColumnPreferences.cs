using System.Drawing;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The dialog of a column manager's eCord preference: whether a column must carry an eCord.
    /// </summary>
    public class ColumnPreferences : Form
    {
        private CheckBox eCordRequired = new CheckBox();

        /// <summary>
        /// The dialog for this column manager.
        /// </summary>
        public ColumnPreferences(IRemoteCM iRemote)
        {
            Text = Resources.GetString("ColumnMenu_eCord");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 80);
            eCordRequired.Name = "eCordRequired";
            eCordRequired.Text = "Columns must carry an eCord";
            eCordRequired.SetBounds(10, 12, 280, 20);
            Button ok = new Button { Name = "ok", Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(130, 46, 75, 24);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(215, 46, 75, 24);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { eCordRequired, ok, cancel });
        }

        /// <summary>
        /// True when a column must carry an eCord.
        /// </summary>
        public bool EcordRequired
        {
            get { return eCordRequired.Checked; }
            set { eCordRequired.Checked = value; }
        }
    }
}
