using System.ComponentModel;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Base of the modules' status tiles: passes Offline and Exclusive on to its console
    /// controls.
    /// </summary>
    public class StatusControl : UserControl, ISupportInitialize, IConsoleControl
    {
        private bool offline;
        private bool exclusive;

        /// <summary>
        /// Offline of the tile and its console controls.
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
        /// Exclusive of the tile and its console controls.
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

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
