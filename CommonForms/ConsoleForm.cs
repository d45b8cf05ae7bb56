using System.ComponentModel;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Menus;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A page or dialog of the console: passes Offline and Exclusive on to its console
    /// controls; a page adds its menu and tool bar.
    /// </summary>
    public class ConsoleForm : Form, ISupportInitialize, IConsoleControl
    {
        private bool offline;
        private bool exclusive;

        /// <summary>
        /// Offline of the page and its console controls.
        /// </summary>
        public bool Offline
        {
            get { return offline; }
            set
            {
                offline = value;
                ConsoleStyles.SetOffline(this, value);
            }
        }

        /// <summary>
        /// Exclusive of the page and its console controls.
        /// </summary>
        public bool Exclusive
        {
            get { return exclusive; }
            set
            {
                exclusive = value;
                ConsoleStyles.SetExclusive(this, value);
            }
        }

        /// <summary>
        /// Applies the page's own lock state to its console controls when it is shown.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            ConsoleStyles.SetExclusive(this, exclusive);
            base.OnLoad(e);
        }

        /// <summary>
        /// Adds the page's menu to the form and returns it; a page without a menu adds none and
        /// returns null.
        /// </summary>
        public virtual MenuControl AddMenu(Form f)
        {
            return null;
        }

        /// <summary>
        /// The page's tool bar; null for a page without one.
        /// </summary>
        public virtual ConsoleToolBar ToolBar
        {
            get { return null; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
