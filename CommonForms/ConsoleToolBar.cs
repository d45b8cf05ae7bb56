using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Talrelor.Console.Utilities
{
    /// <summary>
    /// The tool bar down the side of a console page: one button for each ToolButton it is made
    /// with. A button calls the delegate set for it; a button without one raises ToolButtonClick.
    /// </summary>
    public class ConsoleToolBar : ToolStrip
    {
        /// <summary>
        /// The buttons a tool bar can have.
        /// </summary>
        public enum ToolButton
        {
            None,
            Separator,
            SystemState,
            StopFlow,
            Stop,
            StartStop,
            ReturnHome,
            Home,
            ToggleUpdate,
            RealTimeUpdate,
            ZoomFull,
            FullView,
            ZoomOut,
            AutoZero,
            Autozero,
            LampIgniteAnalog,
            WavelengthMode,
            Exclusive,
            ReleaseControl,
            Reset,
            ResetSchedule,
            Print,
            Save,
            Close,
        }

        /// <summary>
        /// The handler of a button's click; the sender is the tool bar.
        /// </summary>
        public delegate void ToolButtonDelegate(object sender, EventArgs e);

        private Dictionary<ToolButton, ToolStripItem> items = new Dictionary<ToolButton, ToolStripItem>();
        private Dictionary<ToolButton, ToolButtonDelegate> delegates = new Dictionary<ToolButton, ToolButtonDelegate>();
        private ToolStripLabel stateLabel = new ToolStripLabel();

        /// <summary>
        /// Raised by a click on a button that has no delegate, with the ToolButton as sender, and
        /// when the page asks to go back to the system view.
        /// </summary>
        public event EventHandler ToolButtonClick;

        /// <summary>
        /// A vertical tool bar of this size with these buttons, in order.
        /// </summary>
        public ConsoleToolBar(Size size, params ToolButton[] buttons)
        {
            LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            GripStyle = ToolStripGripStyle.Hidden;
            Dock = DockStyle.Left;
            foreach (ToolButton button in buttons)
            {
                ToolStripItem item;
                if (button == ToolButton.Separator || button == ToolButton.None)
                    item = new ToolStripSeparator();
                else
                {
                    ToolButton which = button;
                    item = new ToolStripButton(Regex.Replace(button.ToString(), "(?<=[a-z])(?=[A-Z])", " "));
                    item.Click += delegate { OnButtonClick(which); };
                }
                items[button] = item;
                Items.Add(item);
            }
            Items.Add(stateLabel);
            Size = new Size(90, size.Height);
        }

        /// <summary>
        /// The delegate a button calls.
        /// </summary>
        public void SetButtonDelegate(ToolButton button, ToolButtonDelegate handler)
        {
            delegates[button] = handler;
        }

        /// <summary>
        /// Shows a button's state picture: 0 its plain state, any other its pressed state.
        /// </summary>
        public void SetButtonImage(ToolButton button, int image)
        {
            ToolStripButton item = Item(button) as ToolStripButton;
            if (item != null)
                item.Checked = image != 0;
        }

        /// <summary>
        /// Enables or disables a button.
        /// </summary>
        public void EnableButton(ToolButton button, bool enable)
        {
            ToolStripItem item = Item(button);
            if (item != null)
                item.Enabled = enable;
        }

        /// <summary>
        /// Enables or disables a button that acts on the module with this id (null: the page's
        /// module); a page's tool bar serves one module.
        /// </summary>
        public void EnableButton(ToolButton button, bool enable, string instId)
        {
            EnableButton(button, enable);
        }

        /// <summary>
        /// Sets a button's text.
        /// </summary>
        public void SetButtonText(ToolButton button, string text)
        {
            ToolStripItem item = Item(button);
            if (item != null)
                item.Text = text;
        }

        /// <summary>
        /// Sets the text of the buttons whose tag (SetButtonTag) is this one.
        /// </summary>
        public void SetButtonText(string tag, string text)
        {
            foreach (ToolStripItem item in items.Values)
            {
                if (tag.Equals(item.Tag))
                    item.Text = text;
            }
        }

        /// <summary>
        /// Sets a button's tool tip.
        /// </summary>
        public void SetButtonTooltip(ToolButton button, string text)
        {
            ToolStripItem item = Item(button);
            if (item != null)
                item.ToolTipText = text;
        }

        /// <summary>
        /// Attaches an object to a button.
        /// </summary>
        public void SetButtonTag(ToolButton button, object tag)
        {
            ToolStripItem item = Item(button);
            if (item != null)
                item.Tag = tag;
        }

        /// <summary>
        /// Shows under the buttons whether the named module is offline or held by another client.
        /// </summary>
        public void SetOffline(string name, bool offline, bool exclusive)
        {
            stateLabel.Text = offline ? name + " offline" : exclusive ? name + " exclusive" : "";
        }

        /// <summary>
        /// Raises ToolButtonClick, so the host shows the system view.
        /// </summary>
        internal void OnToolButtonClick(object sender)
        {
            if (ToolButtonClick != null)
                ToolButtonClick(sender, EventArgs.Empty);
        }

        private ToolStripItem Item(ToolButton button)
        {
            ToolStripItem item;
            return items.TryGetValue(button, out item) ? item : null;
        }

        private void OnButtonClick(ToolButton button)
        {
            ToolButtonDelegate handler;
            if (delegates.TryGetValue(button, out handler) && handler != null)
                handler(this, EventArgs.Empty);
            else
                OnToolButtonClick(button);
        }
    }
}
