// Stand-in for Crownwood.DotNetMagic.Menus.MenuCommandCollection: the sub-commands of a menu or
// command, in order.
using System;
using System.Collections.ObjectModel;

namespace Crownwood.DotNetMagic.Menus
{
    /// <summary>
    /// The commands of a menu, in order.
    /// </summary>
    public class MenuCommandCollection : Collection<MenuCommand>
    {
        /// <summary>
        /// Raised when a command is added or removed.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Adds the commands in order.
        /// </summary>
        public void AddRange(MenuCommand[] commands)
        {
            foreach (MenuCommand command in commands)
                Add(command);
        }

        protected override void InsertItem(int index, MenuCommand item)
        {
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void SetItem(int index, MenuCommand item)
        {
            base.SetItem(index, item);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
