using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console main window: the navigator of the system on the left, the module pages in
    /// the MDI client beside it. A module whose kind has a form manager gets that manager's
    /// forms, node, callbacks, control panel and status control (along the bottom, the status
    /// controls brought up to date each second); choosing System hides the pages.
    /// </summary>
    public class ConsoleMainForm : Form, IParentForm
    {
        private ConsoleTreeView navigator = new ConsoleTreeView();
        private TreeNode systemNode = new TreeNode("System");
        private FlowLayoutPanel controlPanels = new FlowLayoutPanel();
        private Timer statusTimer = new Timer();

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
            controlPanels.AutoScroll = true;
            foreach (string module in modules)
                systemNode.Nodes.Add(ModuleNode(module));
            navigator.Nodes.Add(systemNode);
            navigator.SetCallback(systemNode.Name, delegate { ShowSystem(this, EventArgs.Empty); });
            systemNode.ExpandAll();
            Controls.Add(navigator);
            if (controlPanels.Controls.Count > 0)
                Controls.Add(controlPanels);
            statusTimer.Interval = 1000;
            statusTimer.Tick += delegate { UpdateStatusControls(); };
            statusTimer.Start();
            Disposed += delegate { statusTimer.Dispose(); };
        }

        /// <summary>
        /// The navigator node of a module: its form manager's (initialized, registered for
        /// Globals.GetFormManager, its forms loaded, its callbacks registered, its control panel and
        /// status control shown) when the module has a remote object and its kind a form manager,
        /// else a node named after the module.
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
            formManager.Initialize(module, this, ShowSystem, ShowPage);
            Globals.AddFormManager(module, formManager);
            formManager.LoadForms();
            formManager.RegisterCallbacks(navigator);
            UserControl controlPanel = formManager.ControlPanel;
            if (controlPanel != null)
                controlPanels.Controls.Add(controlPanel);
            UserControl statusControl = formManager.StatusControl;
            if (statusControl != null)
                controlPanels.Controls.Add(statusControl);
            return formManager.GetSubSystemNavigatorNode(module);
        }

        /// <summary>
        /// Brings the status controls shown up to date.
        /// </summary>
        private void UpdateStatusControls()
        {
            foreach (Control control in controlPanels.Controls)
            {
                IStatusControl statusControl = control as IStatusControl;
                if (statusControl != null)
                    statusControl.UpdateControl();
            }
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
