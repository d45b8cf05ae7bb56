using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console main window: the navigator of the system on the left, the module pages in
    /// the MDI client beside it.
    /// </summary>
    public class ConsoleMainForm : Form, IParentForm
    {
        private ConsoleTreeView navigator = new ConsoleTreeView();
        private TreeNode systemNode = new TreeNode("System");

        public ConsoleMainForm(List<string> modules)
        {
            Text = "Console";
            Size = new Size(1024, 720);
            IsMdiContainer = true;
            navigator.Dock = DockStyle.Left;
            navigator.Width = 220;
            systemNode.Name = "System";
            foreach (string module in modules)
            {
                TreeNode node = new TreeNode(module);
                node.Name = module;
                systemNode.Nodes.Add(node);
            }
            navigator.Nodes.Add(systemNode);
            systemNode.Expand();
            Controls.Add(navigator);
        }

        /// <summary>
        /// The navigator, for the form managers' callbacks.
        /// </summary>
        public ConsoleTreeView Navigator
        {
            get { return navigator; }
        }

        public bool FreezePainting
        {
            set
            {
                if (value)
                    SuspendLayout();
                else
                    ResumeLayout(true);
            }
        }

        public void SetFormCaption(string caption)
        {
            Text = "Console - " + caption;
        }
    }
}
