// Part of the stand-in for the DotNetMagic menus: shows menu commands as Windows Forms menu items.
using System;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Menus
{
    /// <summary>
    /// Builds the Windows Forms items that show menu commands, and keeps them up to date.
    /// </summary>
    internal static class MenuItems
    {
        /// <summary>
        /// The item that shows a command and its sub-commands; choosing it chooses the command.
        /// </summary>
        public static ToolStripItem Create(MenuCommand command)
        {
            if (command.Text == "-")
                return new ToolStripSeparator { Tag = command, Available = command.Visible };

            ToolStripMenuItem item = new ToolStripMenuItem(command.Text) { Tag = command };
            Apply(item);
            foreach (MenuCommand sub in command.MenuCommands)
                item.DropDownItems.Add(Create(sub));
            if (command.MenuCommands.Count == 0)
                item.Click += delegate { command.PerformClick(); };
            item.DropDownOpening += delegate { Refresh(item.DropDownItems); };
            return item;
        }

        /// <summary>
        /// Raises each command's Update and shows its state.
        /// </summary>
        public static void Refresh(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                MenuCommand command = (MenuCommand)item.Tag;
                command.OnUpdate();
                Apply(item);
            }
        }

        private static void Apply(ToolStripItem item)
        {
            MenuCommand command = (MenuCommand)item.Tag;
            item.Text = command.Text;
            item.Enabled = command.Enabled;
            item.Available = command.Visible;
            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            if (menuItem != null)
                menuItem.Checked = command.Checked;
        }

        /// <summary>
        /// Calls the handler whenever the commands, or those below them, change.
        /// </summary>
        public static void Watch(MenuCommandCollection commands, EventHandler changed)
        {
            commands.Changed -= changed;
            commands.Changed += changed;
            foreach (MenuCommand command in commands)
                Watch(command.MenuCommands, changed);
        }
    }
}
