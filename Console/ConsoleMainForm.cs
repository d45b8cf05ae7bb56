using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console main window: the navigator of the system on the left, the module pages in
    /// the MDI client beside it, the modules' control panels along the bottom.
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
            controlPanels.Height = 110;
            foreach (string module in modules)
            {
                IFormManager formManager = Program.CreateFormManager(module.Substring(0, Math.Max(module.IndexOf('#'), 0)));
                if (formManager != null && Globals.s_IRemote != null && Globals.s_IRemote.GetRemoteInterface(module) != null)
                    AddModule(module, formManager);
                else
                {
                    TreeNode node = new TreeNode(module);
                    node.Name = module;
                    systemNode.Nodes.Add(node);
                }
            }
            navigator.Nodes.Add(systemNode);
            systemNode.Expand();
            Controls.Add(navigator);
            Controls.Add(controlPanels);
        }

        /// <summary>
        /// Joins a module's form manager: its navigator node and callbacks, its registration for
        /// Globals.GetFormManager, and its control panel where it offers one.
        /// </summary>
        private void AddModule(string module, IFormManager formManager)
        {
            formManager.Initialize(module, this, ShowSystem, null);
            systemNode.Nodes.Add(formManager.GetSubSystemNavigatorNode(module));
            formManager.RegisterCallbacks(navigator);
            Globals.AddFormManager(module, formManager);
            UserControl controlPanel = formManager.ControlPanel;
            if (controlPanel != null)
                controlPanels.Controls.Add(controlPanel);
        }

        /// <summary>
        /// Shows the system: the pages are put away.
        /// </summary>
        private void ShowSystem(object sender, EventArgs e)
        {
            foreach (Form page in MdiChildren)
                page.Hide();
            navigator.SelectedNode = systemNode;
            SetFormCaption(systemNode.Text);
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
