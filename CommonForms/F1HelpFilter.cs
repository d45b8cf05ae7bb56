using System;
using System.IO;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console's context help: the help file and topic of what is shown, which F1 (or
    /// ShowContextHelp) opens. A topic with a '/' is a page of the help file; any other is a
    /// keyword of its index.
    /// </summary>
    public class F1HelpFilter : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100;

        private static F1HelpFilter filter;
        private static string helpFile;
        private static string helpId;
        private static Control helpControl;

        /// <summary>
        /// Sets the help to a topic of the instrument's help file, for a control, and starts
        /// answering F1.
        /// </summary>
        public static void SetDriverHelp(IdentityInfo identity, Control control, string id)
        {
            SetHelpID(control, HelpFilePath(identity), id);
        }

        /// <summary>
        /// Sets the help to the instrument's topic of an alarm.
        /// </summary>
        public static void SetDriverAlarmHelp(IdentityInfo identity, int alarmID)
        {
            SetHelpID(helpControl, HelpFilePath(identity), alarmID.ToString());
        }

        /// <summary>
        /// Sets the help to a topic of a help file, for a control, and starts answering F1.
        /// </summary>
        public static void SetHelpID(Control control, string file, string id)
        {
            helpControl = control;
            helpFile = file;
            helpId = id;
            if (filter == null)
            {
                filter = new F1HelpFilter();
                Application.AddMessageFilter(filter);
            }
        }

        /// <summary>
        /// The help file and topic set.
        /// </summary>
        public static void GetHelpID(ref string file, ref string id)
        {
            file = helpFile;
            id = helpId;
        }

        /// <summary>
        /// Sets the help back to a file and topic read earlier with GetHelpID.
        /// </summary>
        public static void SetPreviousHelpID(string file, string id)
        {
            helpFile = file;
            helpId = id;
        }

        /// <summary>
        /// Sets the help back to the console's own: no file or topic.
        /// </summary>
        public static void SetDefaultHelpID()
        {
            helpControl = null;
            helpFile = null;
            helpId = null;
        }

        /// <summary>
        /// Opens the help set; logs when there is none or it cannot be opened.
        /// </summary>
        public static void ShowContextHelp()
        {
            try
            {
                if (string.IsNullOrEmpty(helpFile) || !File.Exists(helpFile))
                {
                    TraceLog.Write(System.Diagnostics.TraceLevel.Warning, "No help file for " + helpId + ": " + helpFile, "F1HelpFilter");
                    return;
                }
                Control parent = helpControl != null && !helpControl.IsDisposed ? helpControl : null;
                if (helpId != null && helpId.Contains("/"))
                    Help.ShowHelp(parent, helpFile, HelpNavigator.Topic, helpId);
                else
                    Help.ShowHelp(parent, helpFile, HelpNavigator.KeywordIndex, helpId);
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e, "F1HelpFilter");
            }
        }

        /// <summary>
        /// F1 opens the help set.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_KEYDOWN && (Keys)(int)m.WParam == Keys.F1 && helpId != null)
            {
                ShowContextHelp();
                return true;
            }
            return false;
        }

        private static string HelpFilePath(IdentityInfo identity)
        {
            string file = identity == null ? null : identity.HelpFile;
            return string.IsNullOrEmpty(file) ? null : Path.Combine(AcquitySettings.BinDirectory, file + ".chm");
        }
    }
}
