/*
 * Shows the RI detector's page. The constructor lays out caption and value labels, an LED panel,
 * the menu and the tool bar. It then hands status to a RealtimeThread, whose first event calls
 * GetStatusThread to read the status document and whose second passes that result to
 * DisplayStatusData for display. Activated turns these updates on and Deactivate turns them off,
 * and each also switches the F1 help topic. Menu, link and tool bar commands act on the remote
 * detector given to the constructor, mostly through RIGlobals.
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
    /// The RI detector's page: its state, signal, polarity and flow-cell temperature with the
    /// power and run LEDs, its menu (also given to the schematic) and its tool bar. The status is
    /// fetched while the page is active.
    /// </summary>
    public class RIDetectorTopForm : ConsoleForm
    {
        /// <summary>
        /// Remote detector: every command and status read on this page goes through it.
        /// </summary>
        private IRemoteRI iRemoteRI;
        /// <summary>
        /// Its EnableUpdates follows whether the page is active.
        /// </summary>
        private RealtimeThread realtimeThread;
        private MenuControl topMenu;
        /// <summary>
        /// Used only to turn LedState text into an LED mode; it is never added to the page.
        /// </summary>
        private ConsoleStatusLED statusLEDResource = new ConsoleStatusLED();
        private ConsolePanel ledPanel = new ConsolePanel();
        private ConsoleStatusLED powerLed = new ConsoleStatusLED();
        private ConsoleStatusLED runLed = new ConsoleStatusLED();
        private ConsoleLabel stateText = new ConsoleLabel();
        private ConsoleLabel signal = new ConsoleLabel();
        private ConsoleLabel polarity = new ConsoleLabel();
        private ConsoleLabel flowCellTemp = new ConsoleLabel();

        /// <summary>
        /// The page's tool bar.
        /// </summary>
        public ConsoleToolBar toolbar = null;

        /// <summary>
        /// The page of this detector.
        /// </summary>
        public RIDetectorTopForm(IRemoteRI iRemote)
        {
            // A failure is logged and not rethrown, so the page can lack whatever the steps after
            // the failing one would have built.
            try
            {
                iRemoteRI = iRemote;
                Name = "RIDetectorTopForm";
                Text = Resources.GetString("RIName");
                FormBorderStyle = FormBorderStyle.None;
                ControlBox = false;
                // AddToolbar builds the tool bar from the form's Size, so the size is set before
                // it; InitializeControls places controls by fixed coordinates in this area.
                ClientSize = new Size(780, 520);
                InitializeControls();

                // AddMenu also adds the menu to this form's controls.
                topMenu = AddMenu(this);
                toolbar = AddToolbar(this);

                ConsoleStyles.ChangeBackground(this, BackgroundStyleType.AppScreenWorkArea);
                ConsoleStyles.ChangeBackground(topMenu, BackgroundStyleType.AppScreenWorkArea);
                ConsoleStyles.ChangeFont(topMenu, FontStyleType.MenuItemText);

                // RealTimeThreadEvent fetches through GetStatusThread, and DisplayStatusDataEvent
                // passes the fetched object to DisplayStatusData.
                realtimeThread = new RealtimeThread(this);
                realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler(GetStatusThread);
                realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(DisplayStatusData);

                Activated += new EventHandler(RIDetectorTopForm_Activated);
                Deactivate += new EventHandler(RIDetectorTopForm_Deactivate);
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

        public override ConsoleToolBar ToolBar
        {
            // Null when construction failed before AddToolbar.
            get { return toolbar; }
        }

        /// <summary>
        /// Adds the RI menu to a form (this page or the schematic) and returns it: Control
        /// (autozero, polarity), Maintain (log entry) and Help.
        /// </summary>
        public override MenuControl AddMenu(Form f)
        {
            // The menu takes the given form's back colour, so it blends with whichever form
            // receives it.
            MenuControl mainMenu = Globals.CreateMenu();
            mainMenu.BackColor = f.BackColor;

            MenuCommand control = new MenuCommand(Resources.GetString("Menu_Control"));
            control.MenuCommands.Add(new MenuCommand(Resources.GetString("Menu_Autozero"), new EventHandler(OnAutoZero)));
            control.MenuCommands.Add(new MenuCommand(Resources.GetString("Menu_SetPolarity"), new EventHandler(OnSetPolarity)));
            mainMenu.MenuCommands.Add(control);

            MenuCommand maintain = new MenuCommand(Resources.GetString("Menu_Maintain"));
            maintain.MenuCommands.Add(new MenuCommand(Resources.GetString("Menu_CreateLogEntry"), new EventHandler(OnAddLogEntry)));
            mainMenu.MenuCommands.Add(maintain);

            Globals.AddHelpMenu(mainMenu);

            // Each form that calls this gets its own menu, but its commands still act on this
            // page's detector.
            f.Controls.Add(mainMenu);
            return mainMenu;
        }

        /// <summary>
        /// Shows the status on the power and run LEDs: without status both stand by; otherwise
        /// power is on while the page is online and run shows the status's LedState.
        /// </summary>
        public void SetRILeds(ConsoleForm f, XmlDocument riDoc, ConsoleStatusLED power, ConsoleStatusLED run)
        {
            if (riDoc == null)
            {
                // With no status, for example after a failed read, both LEDs show standby.
                power.Mode = LED.Mode.Standby;
                run.Mode = LED.Mode.Standby;
            }
            else
            {
                // Reads the given form's Offline; DisplayStatusData sets it before calling here.
                power.Mode = f.Offline ? LED.Mode.Standby : LED.Mode.On;
                // A missing LedState element throws; DisplayStatusData catches and logs that.
                run.Mode = statusLEDResource.StringToMode(riDoc.DocumentElement["LedState"].InnerText);
            }
        }

        /// <summary>
        /// Zeroes the detector's signal.
        /// </summary>
        public void OnAutoZero(object sender, EventArgs e)
        {
            RIGlobals.AutoZero(iRemoteRI);
        }

        /// <summary>
        /// Asks for the polarity, the one the detector reports now chosen.
        /// </summary>
        public void OnSetPolarity(object sender, EventArgs e)
        {
            // Reads the detector's status afresh rather than the last status shown on the page.
            XmlDocument status = new XmlDocument();
            status.LoadXml(iRemoteRI.RIStatusXml);
            // True when the current polarity is "Positive"; anything else counts as negative.
            RIGlobals.SetPolarity(iRemoteRI, status.DocumentElement["Polarity"].InnerText == "Positive");
        }

        private void OnAddLogEntry(object sender, EventArgs e)
        {
            AddLogEntry addLogEntry = new AddLogEntry();
            // The log dialog opens modally with this detector preselected by its name.
            addLogEntry.SelectedInstrument = iRemoteRI.Name;
            addLogEntry.ShowDialog();
        }

        private void InitializeControls()
        {
            // Captions and value labels pair by index, one row each: y = 50 + 30 i gives State at
            // 50, Signal 80, Polarity 110 and FlowCellTemp 140, with captions at x 130 and values
            // at x 300.
            string[] captions = { "RITopForm_State", "RITopForm_Signal", "RITopForm_Polarity", "RITopForm_FlowCellTemp" };
            ConsoleLabel[] values = { stateText, signal, polarity, flowCellTemp };
            for (int i = 0; i < captions.Length; i++)
            {
                ConsoleLabel caption = new ConsoleLabel();
                caption.ConsoleFontStyle = FontStyleType.ReadOnlyText;
                caption.Text = Resources.GetString(captions[i]);
                caption.SetBounds(130, 50 + 30 * i, 160, 20);
                values[i].ConsoleFontStyle = FontStyleType.NumberReadOnly;
                values[i].SetBounds(300, 50 + 30 * i, 160, 20);
                Controls.Add(caption);
                Controls.Add(values[i]);
            }
            // Signal shows three decimals and temperature one, and each unit text gets a leading
            // space.
            signal.DecimalPlaces = 3;
            signal.Units = " " + Resources.GetString("uRIUnits");
            flowCellTemp.DecimalPlaces = 1;
            flowCellTemp.Units = " " + Resources.GetString("DegreeC");
            // The polarity value is shaped as a link: clicking it runs the same handler as the Set
            // Polarity menu command.
            polarity.ConsoleFontStyle = FontStyleType.ConsoleLinkTextNormal;
            polarity.Cursor = Cursors.Hand;
            polarity.Click += new EventHandler(OnSetPolarity);

            ledPanel.ConsoleBackStyle = BackgroundStyleType.AppScreenWorkArea;
            // The panel at x 500 sits right of the value column, which ends at 460.
            ledPanel.SetBounds(500, 50, 160, 60);
            ConsoleLabel power = new ConsoleLabel();
            power.ConsoleFontStyle = FontStyleType.PanelLabel;
            power.Text = Resources.GetString("RITopForm_Power");
            power.SetBounds(32, 8, 110, 18);
            ConsoleLabel run = new ConsoleLabel();
            run.ConsoleFontStyle = FontStyleType.PanelLabel;
            run.Text = Resources.GetString("RITopForm_Run");
            run.SetBounds(32, 34, 110, 18);
            // LEDs at y 8 and 34 line up with their Power and Run labels.
            powerLed.Location = new Point(10, 8);
            runLed.Location = new Point(10, 34);
            ledPanel.Controls.AddRange(new Control[] { powerLed, power, runLed, run });
            Controls.Add(ledPanel);
        }

        private ConsoleToolBar AddToolbar(Form f)
        {
            // Buttons in display order, with separators between the groups.
            ConsoleToolBar toolbar = new ConsoleToolBar(Size, new ConsoleToolBar.ToolButton[] {
                ConsoleToolBar.ToolButton.StopFlow,
                ConsoleToolBar.ToolButton.Separator,
                ConsoleToolBar.ToolButton.Autozero,
                ConsoleToolBar.ToolButton.Separator,
                ConsoleToolBar.ToolButton.ReturnHome });
            f.Controls.Add(toolbar);

            // Stop Flow and Return Home go to Globals handlers; Autozero goes to this page's
            // OnAutoZero.
            toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.StopFlow, new ConsoleToolBar.ToolButtonDelegate(Globals.StopFlow_click));
            toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.ReturnHome, new ConsoleToolBar.ToolButtonDelegate(Globals.ReturnHome_Click));
            toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.Autozero, new ConsoleToolBar.ToolButtonDelegate(OnAutoZero));
            toolbar.SetButtonTooltip(ConsoleToolBar.ToolButton.Autozero, Resources.GetString("ToolBar_AutoZeroTooltip"));
            toolbar.SetButtonText(ConsoleToolBar.ToolButton.Autozero, Resources.GetString("ToolBar_AutoZeroButtonText"));
            return toolbar;
        }

        private void RIDetectorTopForm_Activated(object sender, EventArgs e)
        {
            realtimeThread.EnableUpdates = true;
            // This page's help topic is in use only while it is active; Deactivate restores the
            // default.
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_TopForm");
        }

        private void RIDetectorTopForm_Deactivate(object sender, EventArgs e)
        {
            realtimeThread.EnableUpdates = false;
            F1HelpFilter.SetDefaultHelpID();
        }

        private void GetStatusThread(out object statusObject)
        {
            // Stays null when the read fails, so DisplayStatusData puts both LEDs on standby.
            statusObject = null;
            try
            {
                statusObject = iRemoteRI.RIStatusXml;
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

        private void DisplayStatusData(object oStatusXml)
        {
            try
            {
                // Updated before either branch so that the power LED and the tool bar see the
                // current online state.
                Offline = !iRemoteRI.IsOnLine;
                // Stop Flow depends on system flow alone, so it is set even when there is no
                // status.
                toolbar.EnableButton(ConsoleToolBar.ToolButton.StopFlow, Globals.HasSystemFlow);
                if (oStatusXml == null)
                {
                    SetRILeds(this, null, powerLed, runLed);
                    return;
                }
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading the status text fetches no external resources.
                doc.XmlResolver = null;
                doc.LoadXml((string)oStatusXml);
                XmlElement root = doc.DocumentElement;
                // The tool bar shows the offline and exclusive state for the "RI" module.
                toolbar.SetOffline("RI", Offline, iRemoteRI.IsExclusive);
                RIGlobals.SetAutozeroButton(toolbar, Offline, root, iRemoteRI.Name);
                SetRILeds(this, doc, powerLed, runLed);
                bool isPositive = root["Polarity"].InnerText == "Positive";
                // A missing element throws and is logged below; labels set before it keep their
                // new text and the rest keep their old text.
                stateText.TruncatedText = root["State"].InnerText;
                signal.TruncatedText = root["RIUSignal"].InnerText;
                polarity.TruncatedText = Resources.GetString(isPositive ? "PolarityPositive" : "PolarityNegative");
                flowCellTemp.TruncatedText = root["FlowCellTempCurrent"].InnerText;
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
        }
    }
}
