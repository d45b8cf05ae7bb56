// Stand-in for Crownwood.DotNetMagic.Menus.MenuCommand: one command of a menu, with its
// sub-commands. "-" as its text makes it a separator.
using System;
using System.ComponentModel;

namespace Crownwood.DotNetMagic.Menus
{
    /// <summary>
    /// A menu command: its text, state and sub-commands. Update is raised before the command is
    /// shown, so that its handlers can set Enabled, Visible and Checked; Click when it is chosen.
    /// </summary>
    public class MenuCommand : Component
    {
        private MenuCommandCollection menuCommands = new MenuCommandCollection();

        /// <summary>
        /// A command with this text and no handler.
        /// </summary>
        public MenuCommand(string text)
        {
            Text = text;
            Enabled = true;
            Visible = true;
        }

        /// <summary>
        /// A command with this text whose choice calls the handler.
        /// </summary>
        public MenuCommand(string text, EventHandler clickHandler) : this(text)
        {
            Click += clickHandler;
        }

        /// <summary>
        /// The text shown; "-" shows a separator.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// False shows the command greyed, and it cannot be chosen.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// False leaves the command out of the menu.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// True shows a check mark beside the command.
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// The sub-commands; a command that has some opens them instead of being chosen.
        /// </summary>
        public MenuCommandCollection MenuCommands
        {
            get { return menuCommands; }
        }

        /// <summary>
        /// Raised when the command is chosen.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// Raised before the command is shown.
        /// </summary>
        public event EventHandler Update;

        /// <summary>
        /// Chooses the command: raises Click.
        /// </summary>
        public void PerformClick()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises Update, so that its handlers bring the command's state up to date.
        /// </summary>
        public void OnUpdate()
        {
            if (Update != null)
                Update(this, EventArgs.Empty);
        }
    }
}
