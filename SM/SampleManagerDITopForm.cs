/*
 * Builds a sample manager's page and keeps it current from a realtime thread. The thread gets the
 * status through RealTimeThreadEvent and hands it to DisplayStatusDataEvent. That handler fills
 * the state label, refreshes the flow path and sets the two lights. AddMenu builds the menu; the
 * page calls it on itself in InitializeConsoleForm, and other forms of the module call it to carry
 * the same commands. Each command either opens a modal dialog owned by this page or sends a
 * command to the remote.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The sample manager's page: its power and status lights, its state, its flow path, a tool
    /// bar back to the system and the menu of its functions (the interactive display shares the
    /// menu through AddMenu).
    /// </summary>
    public class SampleManagerDITopForm : ConsoleForm
    {
        /// <summary>
        /// The page's tool bar; its Home button goes back to the system view.
        /// </summary>
        public ConsoleToolBar toolbar = null;

        /// <summary>
        /// The remote that every status read, menu command and dialog goes through; it is set once
        /// in the constructor.
        /// </summary>
        private IRemoteSM iRemoteSM = null;
        private ConsoleLabel nameLabel = new ConsoleLabel();
        private ConsoleLabel stateLabel = new ConsoleLabel();
        private ConsoleStatusLED powerLed = new ConsoleStatusLED();
        private ConsoleStatusLED statusLed = new ConsoleStatusLED();
        private SMFlowControl flowControl = new SMFlowControl();
        private RealtimeThread realtimeThread = null;

        /// <summary>
        /// The page of this sample manager.
        /// </summary>
        public SampleManagerDITopForm(IRemoteSM iRemote)
        {
            iRemoteSM = iRemote;
            Text = iRemoteSM.Name;
            nameLabel.SetBounds(110, 20, 400, 24);
            nameLabel.ConsoleFontStyle = FontStyleType.Bold;
            nameLabel.Text = string.Format(Resources.GetString("Navigator_SampleManagerDILongName"), iRemoteSM.SerialNumber);
            powerLed.SetBounds(110, 54, 16, 16);
            statusLed.SetBounds(132, 54, 16, 16);
            stateLabel.SetBounds(156, 54, 400, 18);
            flowControl.Location = new Point(110, 84);
            Controls.AddRange(new Control[] { nameLabel, powerLed, statusLed, stateLabel, flowControl });
            toolbar = new ConsoleToolBar(Size, new ConsoleToolBar.ToolButton[] { ConsoleToolBar.ToolButton.Home, ConsoleToolBar.ToolButton.StopFlow });
            // Stop Flow goes through SMGlobals rather than through this module's remote.
            toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.StopFlow, delegate { SMGlobals.StopPump(); });
            Controls.Add(toolbar);
            ConsoleStyles.ChangeBackground(this, BackgroundStyleType.ActionAreaBackground);
            realtimeThread = new RealtimeThread(this);
            realtimeThread.RealTimeThreadEvent += realtimeThread_RealTimeThreadEvent;
            realtimeThread.DisplayStatusDataEvent += realtimeThread_DisplayStatusDataEvent;
            // The thread's updates follow the page's visibility, so a hidden page is not
            // refreshed.
            VisibleChanged += delegate { realtimeThread.EnableUpdates = Visible; };
        }

        /// <summary>
        /// The page's tool bar.
        /// </summary>
        public override ConsoleToolBar ToolBar
        {
            get { return toolbar; }
        }

        /// <summary>
        /// Adds the menu and connects the flow path display; called once the tool bar's handlers
        /// are attached.
        /// </summary>
        public void InitializeConsoleForm()
        {
            // The flow path gets its remote here rather than in the constructor, so it is
            // connected only once the page is initialized.
            AddMenu(this);
            flowControl.Remote = iRemoteSM;
        }

        /// <summary>
        /// Adds the sample manager's menu to a form of the module; the menu.
        /// </summary>
        public override MenuControl AddMenu(Form f)
        {
            // A new menu is built on every call, so each form gets its own control; the commands
            // still act on this page and open dialogs owned by it, whichever form hosts the menu.
            MenuControl menu = new MenuControl();
            MenuCommand control = new MenuCommand(Resources.GetString("SMTopForm_MenuControl"));
            control.MenuCommands.AddRange(new MenuCommand[] {
                new MenuCommand(Resources.GetString("SMTopForm_MenuStartup"), delegate { ShowStartup(); }),
                new MenuCommand(Resources.GetString("FTN_MenuPrime"), delegate { ShowPrime(); }),
                new MenuCommand(Resources.GetString("SM_WashNeedle"), delegate { ShowWashNeedle(); }),
                new MenuCommand(Resources.GetString("SM_ResetSM"), delegate { iRemoteSM.ResetAutosampler(); }) });
            MenuCommand maintain = new MenuCommand(Resources.GetString("SMTopForm_MenuMaintain"));
            maintain.MenuCommands.AddRange(new MenuCommand[] {
                new MenuCommand(Resources.GetString("SMTopForm_MenuCalibrateSeal"), delegate { ShowDialog(new FTNCalSeal(iRemoteSM)); }),
                new MenuCommand(Resources.GetString("ZCalibration"), delegate { ShowDialog(new FTNCalNeedleZ(iRemoteSM)); }),
                new MenuCommand(Resources.GetString("SM_ConfigVolumes"), delegate { ShowDialog(new FTNConfigVolumes(iRemoteSM)); }),
                new MenuCommand(Resources.GetString("TopForm_MaintenanceSummary"), delegate { ShowMaintenanceSummary(); }) });
            menu.MenuCommands.AddRange(new MenuCommand[] { control, maintain });
            Globals.AddHelpMenu(menu);
            menu.Dock = DockStyle.Top;
            f.Controls.Add(menu);
            return menu;
        }

        /// <summary>
        /// Shows the module's state on a form's lights: power on while online, status as the
        /// module's LedState; both disabled without a status.
        /// </summary>
        public void SetLeds(Form form, XmlDocument status, ConsoleStatusLED power, ConsoleStatusLED state)
        {
            if (status == null)
            {
                power.Mode = LED.Mode.Disabled;
                state.Mode = LED.Mode.Disabled;
                return;
            }
            power.Mode = iRemoteSM.IsOnLine ? LED.Mode.On : LED.Mode.Off;
            XmlElement ledState = status.DocumentElement["LedState"];
            // A missing LedState element turns the status light off rather than disabling it;
            // otherwise the element's text is mapped by the light's own StringToMode.
            state.Mode = ledState == null ? LED.Mode.Off : state.StringToMode(ledState.InnerText);
        }

        private void ShowDialog(Form dialog)
        {
            // The using block disposes the dialog once its modal loop ends, so each command builds
            // a fresh dialog.
            using (dialog)
                dialog.ShowDialog(this);
        }

        private void ShowStartup()
        {
            CoreSMFormManager formManager = Globals.GetFormManager(iRemoteSM.Name) as CoreSMFormManager;
            // Startup opens only when the module's form manager is a CoreSMFormManager with a
            // compatibility object; otherwise the command does nothing.
            if (formManager != null && formManager.compat != null)
                ShowDialog(new SMStartupForm(formManager.compat));
        }

        private void ShowMaintenanceSummary()
        {
            // The summary needs a form manager that implements IMaintenanceReport; without one the
            // command does nothing.
            IMaintenanceReport report = Globals.GetFormManager(iRemoteSM.Name) as IMaintenanceReport;
            if (report != null)
            {
                SummaryForm summaryForm = new SummaryForm();
                summaryForm.SetInstrumentCaption(iRemoteSM.Name);
                summaryForm.SetData(report.DetailXml);
                ShowDialog(summaryForm);
            }
        }

        private void ShowPrime()
        {
            // The command is sent only when the dialog closes with OK; the remote must also
            // implement IRemoteFTN, or the cast throws.
            using (FTNPrime prime = new FTNPrime())
                if (prime.ShowDialog(this) == DialogResult.OK)
                    ((IRemoteFTN)iRemoteSM).PrimeAutosamplerDI(prime.SyringeCycles, prime.WashTime);
        }

        private void ShowWashNeedle()
        {
            using (FTNWashNeedle wash = new FTNWashNeedle())
                if (wash.ShowDialog(this) == DialogResult.OK)
                    ((IRemoteFTN)iRemoteSM).WashNeedleDI(wash.WashTime);
        }

        private void realtimeThread_RealTimeThreadEvent(out object statusObject)
        {
            // The raw status text is passed on unparsed; the display handler parses it.
            statusObject = iRemoteSM.AutosamplerStatusXml;
        }

        private void realtimeThread_DisplayStatusDataEvent(object statusObject)
        {
            XmlDocument status = null;
            try
            {
                if (statusObject != null)
                {
                    status = new XmlDocument();
                    status.LoadXml((string)statusObject);
                    XmlElement root = status.DocumentElement;
                    // With State "A" and a non-empty Function "B", the label reads "A: B"; with an
                    // empty or missing Function, it reads just "A".
                    stateLabel.Text = root["Function"] != null && root["Function"].InnerText.Length > 0 ?
                        root["State"].InnerText + ": " + root["Function"].InnerText : root["State"].InnerText;
                    flowControl.Establish();
                }
                else
                    stateLabel.Text = Resources.GetString("SMControlPanel_NotConnected");
                // Offline follows the remote's online flag on each update, including when no
                // status came.
                Offline = !iRemoteSM.IsOnLine;
            }
            catch (Exception ex)
            {
                // Parse and element errors are logged, and the update goes on to the lights.
                TraceLog.WriteException(ex, "SampleManagerDITopForm");
            }
            // The lights are set outside the try, with the parsed document, or with null when no
            // status arrived.
            SetLeds(this, status, powerLed, statusLed);
        }
    }
}
