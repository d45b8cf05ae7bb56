// Stand-in for Crownwood.DotNetMagic.Menus.PopupMenu: a context menu of commands, on a Windows
// Forms context menu strip.
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Menus
{
    /// <summary>
    /// A context menu: TrackPopup shows its commands at a screen point.
    /// </summary>
    public class PopupMenu
    {
        private MenuCommandCollection menuCommands = new MenuCommandCollection();
        private ContextMenuStrip strip;

        /// <summary>
        /// The commands of the menu.
        /// </summary>
        public MenuCommandCollection MenuCommands
        {
            get { return menuCommands; }
        }

        /// <summary>
        /// Raises each command's Update and shows the menu at this screen point.
        /// </summary>
        public void TrackPopup(Point screenPos)
        {
            if (strip != null)
                strip.Dispose();
            strip = new ContextMenuStrip();
            foreach (MenuCommand command in menuCommands)
                strip.Items.Add(MenuItems.Create(command));
            MenuItems.Refresh(strip.Items);
            strip.Show(screenPos);
        }
    }
}
