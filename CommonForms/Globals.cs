using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// What the console's parts share.
    /// </summary>
    public class Globals
    {
        /// <summary>
        /// The remote system that the console shows.
        /// </summary>
        public static IRemote s_IRemote = null;

        /// <summary>
        /// The remote system that the console shows (s_IRemote).
        /// </summary>
        public static IRemote Remote
        {
            get { return s_IRemote; }
            set { s_IRemote = value; }
        }

        private static Dictionary<string, IFormManager> formManagers = new Dictionary<string, IFormManager>();

        /// <summary>
        /// The style of the system shown.
        /// </summary>
        public static SystemStyle systemStyle = new SystemStyle();

        /// <summary>
        /// True in service mode, which shows the service commands.
        /// </summary>
        public static bool isServiceMode = false;

        /// <summary>
        /// The units pressures are shown in.
        /// </summary>
        public static string PressureUnits = "psi";

        /// <summary>
        /// The factor from the modules' pressures (psi) to PressureUnits.
        /// </summary>
        public static double PressureConversionFactor = 1.0;

        /// <summary>
        /// The navigator node, and the page under it, that the page shown last asks the console to
        /// show next (the form manager's showPage handler goes there); null for none.
        /// </summary>
        public static string showPageParentNode = null;

        /// <summary>
        /// The page under showPageParentNode to show next.
        /// </summary>
        public static string showPageForm = null;

        /// <summary>
        /// Registers the form manager of the module with this id, for GetFormManager.
        /// </summary>
        public static void AddFormManager(string id, IFormManager formManager)
        {
            lock (formManagers)
                formManagers[id] = formManager;
        }

        /// <summary>
        /// The form manager registered for the module with this id; null when there is none.
        /// </summary>
        public static IFormManager GetFormManager(string id)
        {
            IFormManager formManager;
            lock (formManagers)
                return id != null && formManagers.TryGetValue(id, out formManager) ? formManager : null;
        }

        /// <summary>
        /// True while the other acquisition program (MassLynx) runs on this computer.
        /// </summary>
        public static bool MassLynxIsRunning()
        {
            return Process.GetProcessesByName("MassLynx").Length > 0;
        }

        /// <summary>
        /// Brings the role names the settings hold in line with the remote objects; the console's
        /// settings hold none, so the remote objects' own names stand.
        /// </summary>
        public static void ReconcileRoles()
        {
        }

        /// <summary>
        /// An empty menu bar for a page.
        /// </summary>
        public static MenuControl CreateMenu()
        {
            return new MenuControl();
        }

        /// <summary>
        /// Adds the service commands to a Troubleshoot menu; the console has none beyond the
        /// pages' own.
        /// </summary>
        public static void AddServiceMenuItems(MenuCommand troubleshootMenu)
        {
        }

        /// <summary>
        /// Adds the Help menu: its command shows the help of the page shown.
        /// </summary>
        public static void AddHelpMenu(MenuControl menu)
        {
            MenuCommand help = new MenuCommand("Help");
            help.MenuCommands.Add(new MenuCommand("Help", delegate { F1HelpFilter.ShowContextHelp(); }));
            menu.MenuCommands.Add(help);
        }

        /// <summary>
        /// Stops the flow: every module of the system is told to stop its pump (modules without
        /// one decline).
        /// </summary>
        public static void StopFlow_click(object sender, EventArgs e)
        {
            if (s_IRemote == null)
                return;
            foreach (IInstrumentBase module in s_IRemote.RemoteInterfaces)
            {
                try
                {
                    module.DoCommand("<StopPump></StopPump>");
                }
                catch (Exception ex)
                {
                    TraceLog.WriteException(ex, "Globals.StopFlow_click");
                }
            }
        }

        /// <summary>
        /// Goes back to the system view: the page's tool bar (the sender) raises ToolButtonClick.
        /// </summary>
        public static void ReturnHome_Click(object sender, EventArgs e)
        {
            ConsoleToolBar toolBar = sender as ConsoleToolBar;
            if (toolBar != null)
                toolBar.OnToolButtonClick(sender);
        }

        /// <summary>
        /// Enables the flow buttons of a page's tool bar while a system is connected.
        /// </summary>
        public static void ManageFlowButtons(Form form, ConsoleToolBar toolBar)
        {
            if (toolBar == null)
                return;
            toolBar.EnableButton(ConsoleToolBar.ToolButton.StopFlow, s_IRemote != null);
            toolBar.EnableButton(ConsoleToolBar.ToolButton.ReturnHome, s_IRemote != null);
        }

        /// <summary>
        /// A version "a.b.c" as a number of its first parts, three digits a part after the first:
        /// "1.50" with 2 parts is 1050. A part that is missing or not a number counts 0.
        /// </summary>
        public static int VersionStringToInt(string version, int parts)
        {
            string[] numbers = (version ?? "").Split('.');
            int result = 0;
            for (int i = 0; i < parts; i++)
            {
                int number = 0;
                if (i < numbers.Length)
                    int.TryParse(numbers[i].Trim(), out number);
                result = i == 0 ? number : result * 1000 + number;
            }
            return result;
        }

        /// <summary>
        /// Asks before a module's memory is reset; true when the user agrees.
        /// </summary>
        public static bool OnResetNVRam(string warning)
        {
            return AcquityMessageBox.Show(warning, "Reset", MessageBoxButtons.YesNo, AcquityMessageBox.MessageType.Question) == DialogResult.Yes;
        }
        /// <summary>
        /// A scan of the system's hardware that overrides what the modules report of their
        /// options; null when there is none.
        /// </summary>
        public static string DebugScanXml = null;

        /// <summary>
        /// True when the system is driven by another maker's data system.
        /// </summary>
        public static bool IsNonTalrelorDataSystem = false;
    }
}
