// Stand-in for Crownwood.DotNetMagic.Menus.MenuControl: a form's menu bar, on a Windows Forms
// menu strip.
using System;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Menus
{
    /// <summary>
    /// A menu bar that shows its commands; each top command opens its sub-commands, whose Update
    /// handlers run as the menu opens.
    /// </summary>
    public class MenuControl : MenuStrip
    {
        private MenuCommandCollection menuCommands = new MenuCommandCollection();

        /// <summary>
        /// An empty menu bar.
        /// </summary>
        public MenuControl()
        {
            MenuItems.Watch(menuCommands, Rebuild);
        }

        /// <summary>
        /// The top commands of the menu bar.
        /// </summary>
        public MenuCommandCollection MenuCommands
        {
            get { return menuCommands; }
        }

        private void Rebuild(object sender, EventArgs e)
        {
            MenuItems.Watch(menuCommands, Rebuild);
            Items.Clear();
            foreach (MenuCommand command in menuCommands)
                Items.Add(MenuItems.Create(command));
        }
    }
}
