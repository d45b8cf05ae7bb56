using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console main window: the navigator of the system on the left, the module pages in
    /// the MDI client beside it. A module whose kind has a form manager gets that manager's
    /// node, callbacks and control panel (right); choosing System hides the pages.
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
            foreach (string module in modules)
                systemNode.Nodes.Add(ModuleNode(module));
            navigator.Nodes.Add(systemNode);
            navigator.SetCallback(systemNode.Name, delegate { ShowSystem(this, EventArgs.Empty); });
            systemNode.Expand();
            Controls.Add(navigator);
            controlPanels.Dock = DockStyle.Right;
            controlPanels.AutoSize = true;
            controlPanels.FlowDirection = FlowDirection.TopDown;
            if (controlPanels.Controls.Count > 0)
                Controls.Add(controlPanels);
        }

        /// <summary>
        /// The navigator node of a module: its form manager's (initialized, its callbacks
        /// registered, registered for Globals.GetFormManager, its control panel shown) when the
        /// module's kind has one, else a node named after the module.
        /// </summary>
        private TreeNode ModuleNode(string module)
        {
            IFormManager formManager = Globals.s_IRemote == null || Globals.s_IRemote.GetRemoteInterface(module) == null ? null :
                Program.CreateFormManager(module.Substring(0, Math.Max(module.IndexOf('#'), 0)));
            if (formManager == null)
            {
                TreeNode node = new TreeNode(module);
                node.Name = module;
                return node;
            }
            formManager.Initialize(module, this, ShowSystem, null);
            formManager.RegisterCallbacks(navigator);
            Globals.AddFormManager(module, formManager);
            UserControl controlPanel = formManager.ControlPanel;
            if (controlPanel != null)
                controlPanels.Controls.Add(controlPanel);
            return formManager.GetSubSystemNavigatorNode(module);
        }

        /// <summary>
        /// Shows the system view: hides the module pages.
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
