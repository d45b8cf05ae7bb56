using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A control panel's button that launches the console with the panel's console arguments;
    /// it turns yellow, with the text as its tool tip, while the panel has a warning.
    /// </summary>
    public class CPConsoleButton : Button
    {
        private ToolTip toolTip = new ToolTip();
        private Color normalColor;

        /// <summary>
        /// A button on the panel, shown or not.
        /// </summary>
        public CPConsoleButton(Control panel, bool visible)
        {
            Text = "Console";
            Size = new Size(60, 22);
            Visible = visible;
            normalColor = BackColor;
            Click += LaunchConsoleMenuEvent;
            panel.Controls.Add(this);
        }

        /// <summary>
        /// True when there is no console program beside this one to launch.
        /// </summary>
        public static bool IsStandaloneConsole
        {
            get { return !File.Exists(ConsolePath); }
        }

        /// <summary>
        /// The console arguments of the panel, passed to the console launched.
        /// </summary>
        public string ConsoleArgs { get; set; }

        /// <summary>
        /// Shows a warning (yellow, with the text as tool tip); empty text clears it.
        /// </summary>
        public void SetState(string text)
        {
            bool warning = !string.IsNullOrEmpty(text);
            BackColor = warning ? Color.Gold : normalColor;
            toolTip.SetToolTip(this, warning ? text : "");
        }

        /// <summary>
        /// Launches the console with the panel's console arguments.
        /// </summary>
        public void LaunchConsoleMenuEvent(object sender, EventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo(ConsolePath, ConsoleArgs ?? "") { UseShellExecute = false });
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex, "CPConsoleButton");
            }
        }

        private static string ConsolePath
        {
            get { return Path.Combine(AcquitySettings.BinDirectory, "Console.exe"); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
