using System.ComponentModel;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A panel of the console: styled, optionally with rounded corners, passing Offline and
    /// Exclusive on to the console controls inside it.
    /// </summary>
    public class ConsolePanel : Panel, ISupportInitialize, IConsoleControl
    {
        private BackgroundStyleType backStyle = BackgroundStyleType.Default;
        private FontStyleType fontStyle = FontStyleType.Default;
        private bool offline;
        private bool exclusive;
        private bool roundedCorners;

        /// <summary>
        /// The background style.
        /// </summary>
        public BackgroundStyleType ConsoleBackStyle
        {
            get { return backStyle; }
            set
            {
                backStyle = value;
                ConsoleStyles.ChangeBackground(this, value);
            }
        }

        /// <summary>
        /// The text style.
        /// </summary>
        public FontStyleType ConsoleFontStyle
        {
            get { return fontStyle; }
            set
            {
                fontStyle = value;
                ConsoleStyles.ChangeFont(this, value);
            }
        }

        /// <summary>
        /// True rounds the panel's corners.
        /// </summary>
        public bool RoundedCorners
        {
            get { return roundedCorners; }
            set
            {
                roundedCorners = value;
                if (value)
                    ConsoleStyles.MakeRoundedCorners(this);
                else
                    Region = null;
            }
        }

        /// <summary>
        /// Offline of the panel and the console controls inside it.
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
        /// Exclusive of the panel and the console controls inside it.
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

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            if (roundedCorners)
                ConsoleStyles.MakeRoundedCorners(this);
        }
    }
}
