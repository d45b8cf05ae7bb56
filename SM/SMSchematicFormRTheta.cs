using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The interactive display of the sample manager models with a rotating (R-theta) tray: the
    /// module's menu and a tool bar back to the system. The model shown here has no such tray, so
    /// no navigator node leads to it.
    /// </summary>
    public class SMSchematicFormRTheta : ConsoleForm
    {
        /// <summary>
        /// The form's tool bar; its Home button goes back to the system view.
        /// </summary>
        public ConsoleToolBar toolbar = null;

        /// <summary>
        /// The display of this module, with the menu of its page.
        /// </summary>
        public SMSchematicFormRTheta(ConsoleForm topForm, IRemoteSM iRemote)
        {
            Text = iRemote.Name;
            toolbar = new ConsoleToolBar(Size, new ConsoleToolBar.ToolButton[] { ConsoleToolBar.ToolButton.Home });
            Controls.Add(toolbar);
            topForm.AddMenu(this);
        }

        /// <summary>
        /// The form's tool bar.
        /// </summary>
        public override ConsoleToolBar ToolBar
        {
            get { return toolbar; }
        }
    }
}
