using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console main window: the navigator of the system on the left, the module pages in
    /// the MDI client beside it. A module whose kind has a form manager gets that manager's
    /// forms, node, callbacks, control panel and status control (along the bottom, the status
    /// controls brought up to date each second), and the further form managers Program gives for
    /// its kind theirs (a sample manager's column); where the system holds more than one module
    /// of a kind, their form managers name them with their serial numbers (UseLongName).
    /// Choosing System hides the pages and shows the system view: each module's picture, in the
    /// order of its stack and position, with its maintenance counters beside it, brought up to
    /// date each second while it shows. Leaving a page deactivates it; the page shown is activated.
    /// </summary>
    public class ConsoleMainForm : Form, IParentForm
    {
        private ConsoleTreeView navigator = new ConsoleTreeView();
        private TreeNode systemNode = new TreeNode("System");
        private FlowLayoutPanel controlPanels = new FlowLayoutPanel();
        private Timer statusTimer = new Timer();
        private List<IFormManager> formManagers = new List<IFormManager>();
        private Panel systemView = new Panel();
        private FlowLayoutPanel systemStack = new FlowLayoutPanel();
        private MdiClient pages;
        private List<Form> activePages = new List<Form>();

        public ConsoleMainForm(List<string> modules)
        {
            Text = "Console";
            Size = new Size(1024, 720);
            IsMdiContainer = true;
            pages = Controls.OfType<MdiClient>().Single();
            pages.ControlAdded += delegate(object sender, ControlEventArgs e) { TrackPage((Form)e.Control); };
            navigator.Dock = DockStyle.Left;
            navigator.Width = 220;
            navigator.AfterSelect += delegate { SwitchPage(); };
            systemNode.Name = "System";
            controlPanels.Dock = DockStyle.Bottom;
            controlPanels.Height = 140;
            controlPanels.AutoScroll = true;
            foreach (string module in modules)
            {
                bool useLongName = modules.Count(other => Kind(other) == Kind(module)) > 1;
                systemNode.Nodes.Add(ModuleNode(module, useLongName));
                if (Globals.s_IRemote != null && Globals.s_IRemote.GetRemoteInterface(module) != null)
                    foreach (KeyValuePair<string, IFormManager> subSystem in Program.CreateSubSystemFormManagers(Kind(module), module))
                        systemNode.Nodes.Add(Join(subSystem.Value, subSystem.Key, useLongName));
            }
            navigator.Nodes.Add(systemNode);
            navigator.SetCallback(systemNode.Name, delegate { ShowSystem(this, EventArgs.Empty); });
            systemNode.ExpandAll();
            Controls.Add(navigator);
            if (controlPanels.Controls.Count > 0)
                Controls.Add(controlPanels);
            LoadSystemView();
            statusTimer.Interval = 1000;
            statusTimer.Tick += delegate
            {
                UpdateStatusControls();
                if (systemView.Visible)
                    UpdateSystemView();
            };
            statusTimer.Start();
            Disposed += delegate { statusTimer.Dispose(); };
        }

        /// <summary>
        /// The kind of a module: its id before '#'.
        /// </summary>
        private static string Kind(string module)
        {
            return module.Substring(0, Math.Max(module.IndexOf('#'), 0));
        }

        /// <summary>
        /// The navigator node of a module: its form manager's (Join) when the module has a remote
        /// object and its kind a form manager, else a node named after the module.
        /// </summary>
        private TreeNode ModuleNode(string module, bool useLongName)
        {
            IFormManager formManager = Globals.s_IRemote == null || Globals.s_IRemote.GetRemoteInterface(module) == null ? null :
                Program.CreateFormManager(Kind(module));
            if (formManager == null)
            {
                TreeNode node = new TreeNode(module);
                node.Name = module;
                return node;
            }
            return Join(formManager, module, useLongName);
        }

        /// <summary>
        /// The navigator node of a form manager, naming its module with its serial number where
        /// useLongName, initialized with this id, registered for Globals.GetFormManager, its forms
        /// loaded, its callbacks registered, its control panel and status control shown.
        /// </summary>
        private TreeNode Join(IFormManager formManager, string module, bool useLongName)
        {
            formManager.UseLongName = useLongName;
            formManager.Initialize(module, this, ShowSystem, ShowPage);
            formManagers.Add(formManager);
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
        /// The system view, over the MDI client while it shows: a stack of rows, one for each form
        /// manager with a picture or counters, in the order of the picture's stack location and
        /// position (a manager without a picture stands first), each with the picture and the
        /// manager's maintenance counters.
        /// </summary>
        private void LoadSystemView()
        {
            systemStack.FlowDirection = FlowDirection.TopDown;
            systemStack.WrapContents = false;
            systemStack.AutoSize = true;
            systemView.Controls.Add(systemStack);
            systemView.AutoScroll = true;
            systemView.Dock = DockStyle.Fill;
            systemView.Visible = false;
            Controls.Add(systemView);
            foreach (IFormManager formManager in formManagers.OrderBy(f => f.Image == null ? 0 : (int)f.Image.StackLocation)
                .ThenBy(f => f.Image == null ? 0 : f.Image.StackPosition))
            {
                if (formManager.Image == null && formManager.CounterControls.Length == 0)
                    continue;
                FlowLayoutPanel row = new FlowLayoutPanel();
                row.AutoSize = true;
                row.WrapContents = false;
                if (formManager.Image != null)
                    row.Controls.Add(formManager.Image);
                foreach (ICounterControl counter in formManager.CounterControls)
                    row.Controls.Add(counter.CounterControl);
                systemStack.Controls.Add(row);
            }
        }

        /// <summary>
        /// Brings the system view up to date: each form manager's part (UpdateSystemGui) and
        /// counters.
        /// </summary>
        private void UpdateSystemView()
        {
            foreach (IFormManager formManager in formManagers)
            {
                formManager.UpdateSystemGui();
                foreach (ICounterControl counter in formManager.CounterControls)
                    counter.UpdateControl();
            }
        }

        /// <summary>
        /// Shows the system view: chooses the System node, hides the module pages from back to
        /// front (so that hiding one activates none behind it), shows the view and brings it up to
        /// date; the page left is deactivated once the choice is shown (SwitchPage).
        /// </summary>
        private void ShowSystem(object sender, EventArgs e)
        {
            navigator.SelectedNode = systemNode;
            for (int page = pages.Controls.Count - 1; page >= 0; page--)
                pages.Controls[page].Hide();
            systemView.Visible = true;
            systemView.BringToFront();
            UpdateSystemView();
            SetFormCaption(systemNode.Text);
        }

        /// <summary>
        /// Follows a page's activation: the active pages are those activated and not deactivated
        /// since.
        /// </summary>
        private void TrackPage(Form page)
        {
            page.Activated += delegate
            {
                if (!activePages.Contains(page))
                    activePages.Add(page);
            };
            page.Deactivate += delegate { activePages.Remove(page); };
        }

        /// <summary>
        /// Once the navigator's choice is shown: the page in front, if any, is the one active page
        /// (then the system view is hidden), as switching MDI children leaves it, where the switch
        /// has not done so: any other active page is deactivated, the page in front activated
        /// (Form raises these events only through its protected OnDeactivate and OnActivated).
        /// </summary>
        private void SwitchPage()
        {
            Form front = pages.Controls.Count > 0 && pages.Controls[0].Visible ? (Form)pages.Controls[0] : null;
            foreach (Form page in activePages.ToArray())
                if (page != front)
                    Raise(page, "OnDeactivate");
            if (front == null)
                return;
            systemView.Visible = false;
            if (!activePages.Contains(front))
                Raise(front, "OnActivated");
        }

        /// <summary>
        /// Raises a page's event through its protected method of this name.
        /// </summary>
        private static void Raise(Form page, string method)
        {
            typeof(Form).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { EventArgs.Empty });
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
