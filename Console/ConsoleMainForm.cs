using System;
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
        private FlowLayoutPanel controlPanels = new FlowLayoutPanel();

        public ConsoleMainForm(List<string> modules)
        {
            Text = "Console";
            Size = new Size(1024, 720);
            IsMdiContainer = true;
            navigator.Dock = DockStyle.Left;
            navigator.Width = 220;
            systemNode.Name = "System";
            controlPanels.Dock = DockStyle.Bottom;
            controlPanels.Height = 140;
            foreach (string module in modules)
            {
                IFormManager formManager = Program.CreateFormManager(module.Substring(0, Math.Max(module.IndexOf('#'), 0)));
                TreeNode node = formManager == null ? new TreeNode(module) { Name = module } : Join(module, formManager);
                systemNode.Nodes.Add(node);
            }
            navigator.Nodes.Add(systemNode);
            systemNode.ExpandAll();
            Controls.Add(navigator);
            Controls.Add(controlPanels);
        }

        /// <summary>
        /// Joins a module's form manager: its forms, its navigator node and callbacks, its
        /// registration for Globals.GetFormManager and its control panel; the module's node.
        /// </summary>
        private TreeNode Join(string module, IFormManager formManager)
        {
            formManager.Initialize(module, this, ShowSystem, ShowPage);
            formManager.LoadForms();
            TreeNode node = formManager.GetSubSystemNavigatorNode(module);
            formManager.RegisterCallbacks(navigator);
            Globals.AddFormManager(module, formManager);
            UserControl controlPanel = formManager.ControlPanel;
            if (controlPanel != null)
                controlPanels.Controls.Add(controlPanel);
            return node;
        }

        /// <summary>
        /// Shows the system: the module pages are put away.
        /// </summary>
        private void ShowSystem(object sender, EventArgs e)
        {
            foreach (Form page in MdiChildren)
                page.Hide();
            navigator.SelectedNode = systemNode;
            SetFormCaption("System");
        }

        /// <summary>
        /// Shows the page a page asked for (Globals.showPageParentNode, Globals.showPageForm).
        /// </summary>
        private void ShowPage(object sender, EventArgs e)
        {
            foreach (TreeNode parent in systemNode.Nodes)
                if (parent.Text == Globals.showPageParentNode)
                    foreach (TreeNode page in parent.Nodes)
                        if (page.Text == Globals.showPageForm)
                            navigator.SelectedNode = page;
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
