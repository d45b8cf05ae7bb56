using System;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The pages of one module in the console: its navigator nodes and their forms, its control
    /// panel, status tile, counters and picture.
    /// </summary>
    public interface IFormManager
    {
        /// <summary>
        /// Takes the module's id, the main window, and the handlers that show the system view
        /// and a page; runs before the other members.
        /// </summary>
        void Initialize(string instId, Form mdiParentForm, EventHandler showSystemHandler, EventHandler showPageHandler);

        /// <summary>
        /// Registers the callbacks of the module's navigator nodes.
        /// </summary>
        void RegisterCallbacks(ConsoleTreeView navigatorTree);

        /// <summary>
        /// The module's navigator node, with its child nodes.
        /// </summary>
        TreeNode GetSubSystemNavigatorNode(string configuration);

        /// <summary>
        /// Creates the module's forms in the main window.
        /// </summary>
        void LoadForms();

        /// <summary>
        /// The name of the module's top node.
        /// </summary>
        string TopFormNodeName { get; }

        /// <summary>
        /// True names the module with its serial number.
        /// </summary>
        bool UseLongName { set; }

        /// <summary>
        /// Shows the page of this node name.
        /// </summary>
        void ShowForm(string formName);

        /// <summary>
        /// Further dockable forms of the module; null for none.
        /// </summary>
        string[] AdditionalForms { get; }

        /// <summary>
        /// Gives the module the system page's tool bar.
        /// </summary>
        void SetSystemToolBar(ConsoleToolBar toolBar);

        /// <summary>
        /// Gives the module the system page's menu.
        /// </summary>
        void SetSystemMenu(MenuControl systemMenu);

        /// <summary>
        /// Brings the module's parts of the system page up to date.
        /// </summary>
        void UpdateSystemGui();

        /// <summary>
        /// The text of a settings document of the module; false when the module has none.
        /// </summary>
        bool XmlToText(string xmlIn, out string textOut);

        /// <summary>
        /// The module's control panel; null when it has none.
        /// </summary>
        UserControl ControlPanel { get; }

        /// <summary>
        /// The module's status tile; null when it has none.
        /// </summary>
        UserControl StatusControl { get; }

        /// <summary>
        /// The module's maintenance counters.
        /// </summary>
        ICounterControl[] CounterControls { get; }

        /// <summary>
        /// The module's remote object.
        /// </summary>
        IInstrumentBase Instrument { get; }

        /// <summary>
        /// The module's picture in the system view.
        /// </summary>
        InstrumentImage Image { get; }

        /// <summary>
        /// The module's id.
        /// </summary>
        string InstrumentId { get; }
    }
}
