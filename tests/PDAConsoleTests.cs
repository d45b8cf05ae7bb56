/*
 * Drives the console's PDA page through live WinForms windows. Each test opens the main window for
 * a one-module system with Open, clicks page or dialog buttons, and checks the result on the
 * simulated detector through IRemotePDA, in the log file, or on the page's labels. Clicks that
 * open modal dialogs block until those dialogs close, so a ModalDialogs instance must exist before
 * the click; its timer answers each dialog from inside the dialog's own message loop. The static
 * state the tests change (Globals.s_IRemote, Globals.isServiceMode,
 * AcquitySettings.SettingsFilePath) is saved when each test instance is built and restored in
 * Dispose, and the settings file is pointed into a fresh temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// The PDA console: the PDA's form manager as the start joins it to the main window, its
    /// page's jobs (calibration constants, erbium and mercury calibration) on the simulated
    /// detector, and the input validation the dialog rests on.
    /// </summary>
    public class PDAConsoleTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these initializers capture the global
        /// remote and settings path before every test, and Dispose puts them back.
        /// </summary>
        private IRemote remoteBefore = Globals.s_IRemote;
        private string settingsBefore = AcquitySettings.SettingsFilePath;
        /// <summary>
        /// The "N" format gives a GUID without hyphens, so each test instance gets its own folder
        /// name.
        /// </summary>
        private string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public PDAConsoleTests()
        {
            Directory.CreateDirectory(folder);
            // Settings written during a test go to the test's own folder, which Dispose deletes.
            AcquitySettings.SettingsFilePath = Path.Combine(folder, "AcquitySettings.xml");
        }

        public void Dispose()
        {
            Globals.s_IRemote = remoteBefore;
            // Service mode is reset to false rather than to a saved value, so tests that set it to
            // true do not leak it into later tests.
            Globals.isServiceMode = false;
            AcquitySettings.SettingsFilePath = settingsBefore;
            // The recursive delete also removes any files the test wrote into the folder.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The main window as the start opens it on a system of this PDA, shown, with the PDA's
        /// page chosen in the navigator.
        /// </summary>
        private static ConsoleMainForm Open(string id, out IRemotePDA pda, out PDACalibrationForm page)
        {
            List<string> modules = new List<string> { id };
            InstrumentSystem system = Program.CreateSystem(modules);
            // The new system becomes the global remote before the main window is created.
            Globals.s_IRemote = system;
            pda = (IRemotePDA)system.GetRemoteInterface(id);
            ConsoleMainForm main = new ConsoleMainForm(modules);
            main.Show();
            main.Navigator.SelectedNode = main.Navigator.Nodes[0].Nodes[0];
            // Single fails unless exactly one PDA page is among the MDI children once the node is
            // selected.
            page = main.MdiChildren.OfType<PDACalibrationForm>().Single();
            Assert.True(page.Visible);
            return main;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // The search includes nested containers, and Single throws if no control or more than
            // one control has this name, so a renamed or duplicated control fails here.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static void Click(Control parent, string buttonName)
        {
            Find<Button>(parent, buttonName).PerformClick();
        }

        #region The start and the form manager

        [Fact]
        public void TheStartJoinsThePDAsFormManagerWithItsNodeAndPage()
        {
            IRemotePDA pda;
            PDACalibrationForm page;
            using (ConsoleMainForm main = Open("PDA#U01", out pda, out page))
            {
                TreeNode node = main.Navigator.Nodes[0].Nodes[0];
                Assert.Equal("PDA", node.Text);
                Assert.Equal("PDA#U01", node.Name);
                Assert.Empty(node.Nodes);

                // The form manager is looked up by the module id used in Open.
                IFormManager formManager = Globals.GetFormManager("PDA#U01");
                Assert.IsType<PDAFormManager>(formManager);
                Assert.Same(pda, formManager.Instrument);
                // Compat resolves the same manager by the detector's name and returns null for a
                // name with no manager.
                Assert.Same(formManager, PDAGlobals.Compat(pda.Name));
                Assert.Null(PDAGlobals.Compat("PDA#None"));

                // The button texts are read in the FlowLayoutPanel's control order, so the
                // assertion also fixes their order.
                string[] buttons = page.Controls.OfType<FlowLayoutPanel>().Single().Controls.Cast<Control>().Select(c => c.Text).ToArray();
                Assert.Equal(new[] { "Calibration Constants...", "Erbium Calibration", "Mercury Calibration", "Rapid Mercury Calibration" }, buttons);
            }
        }

        #endregion

        #region Calibration constants

        [Fact]
        public void InServiceModeTheConstantsAreRetrievedAndAppliedAfterConfirmationAndLogged()
        {
            // Service mode is set before the dialog opens, so the dialog opens editable with the
            // warning hidden.
            Globals.isServiceMode = true;
            IRemotePDA pda;
            PDACalibrationForm page;
            using (ConsoleMainForm main = Open("PDA#U02", out pda, out page))
            using (ModalDialogs dialogs = new ModalDialogs(
                dialog =>
                {
                    // The first answer handles the constants dialog, and the second answer handles
                    // the confirmation that applyButton opens.
                    Assert.IsType<RecallSetCalConstants>(dialog);
                    Assert.False(Find<Label>(dialog, "labelWarning").Visible);
                    Assert.Equal("188.500", Find<ConsoleTextBox>(dialog, "ctrlLambda1").Text);
                    Assert.Equal("801.500", Find<ConsoleTextBox>(dialog, "ctrlLambda512").Text);
                    Find<ConsoleTextBox>(dialog, "ctrlLambda1").Text = "188.300";
                    Find<ConsoleTextBox>(dialog, "ctrlLambda512").Text = "801.700";
                    // Apply opens the "Modify" confirmation, which the second answer accepts with
                    // Yes before the new values are written.
                    Click(dialog, "applyButton");
                    // Retrieve shows what the detector now holds.
                    Click(dialog, "retrieveButton");
                    Assert.Equal("188.300", Find<ConsoleTextBox>(dialog, "ctrlLambda1").Text);
                    Click(dialog, "closeButton");
                },
                confirmation => confirmation.DialogResult = DialogResult.Yes))
            {
                // The click blocks in the dialog's modal loop until closeButton closes it, so
                // Check runs only after both answers have finished.
                Click(page, "calibrationConstantsButton");
                dialogs.Check("Calibration Constants", "Modify");
            }

            float lambda1, lambda512;
            ServerLibEnum.PDACalType calType;
            pda.GetCalibrationConstants(out lambda1, out lambda512, out calType);
            Assert.Equal(188.3f, lambda1);
            Assert.Equal(801.7f, lambda512);
            // Exactly one log line is expected, with tab-separated fields.
            string entry = File.ReadAllLines(LogWriter.LogFilePath).Single();
            Assert.Contains("\tDiagnostic\tPDA wavelength calibration constants updated\tPDA Detector\t", entry);
            // The log records the old and new value of each constant with three decimals.
            Assert.EndsWith("Permanent calibration: lambda 1 188.500 nm to 188.300 nm, lambda 512 801.500 nm to 801.700 nm", entry);
        }

        [Fact]
        public void AnsweringNoWritesNothingAndOutsideServiceModeTheDialogOnlyShows()
        {
            // The first dialog runs in service mode, but its confirmation is refused with No, so
            // nothing is written.
            Globals.isServiceMode = true;
            IRemotePDA pda;
            PDACalibrationForm page;
            using (ConsoleMainForm main = Open("PDA#U03", out pda, out page))
            {
                using (ModalDialogs dialogs = new ModalDialogs(
                    dialog =>
                    {
                        Find<ConsoleTextBox>(dialog, "ctrlLambda1").Text = "188.100";
                        Click(dialog, "applyButton");
                        Click(dialog, "closeButton");
                    },
                    confirmation => confirmation.DialogResult = DialogResult.No))
                {
                    Click(page, "calibrationConstantsButton");
                    dialogs.Check("Calibration Constants", "Modify");
                }

                // Outside service mode the dialog opens read-only with the warning shown, and no
                // confirmation can be reached, so Check expects only its caption.
                Globals.isServiceMode = false;
                using (ModalDialogs dialogs = new ModalDialogs(
                    dialog =>
                    {
                        Assert.True(Find<Label>(dialog, "labelWarning").Visible);
                        Assert.Equal("188.500", Find<ConsoleTextBox>(dialog, "ctrlLambda1").Text);
                        Assert.False(Find<ConsoleTextBox>(dialog, "ctrlLambda1").Enabled);
                        Assert.True(Find<ConsoleTextBox>(dialog, "ctrlLambda512").ReadOnly);
                        Assert.False(Find<Button>(dialog, "applyButton").Enabled);
                        Assert.False(Find<Button>(dialog, "retrieveButton").Enabled);
                        Click(dialog, "closeButton");
                    }))
                {
                    Click(page, "calibrationConstantsButton");
                    dialogs.Check("Calibration Constants");
                }

                // A detector whose constants cannot be read (no console joined) leaves them locked.
                IRemotePDA unjoined = (IRemotePDA)Program.CreateSystem(new List<string> { "PDA#U09" }).GetRemoteInterface("PDA#U09");
                // This system is neither the global remote nor joined to a window, and the test
                // only checks that apply starts disabled.
                using (RecallSetCalConstants unread = new RecallSetCalConstants(unjoined, false))
                    Assert.False(Find<Button>(unread, "applyButton").Enabled);
            }

            float lambda1, lambda512;
            ServerLibEnum.PDACalType calType;
            pda.GetCalibrationConstants(out lambda1, out lambda512, out calType);
            Assert.Equal(188.5f, lambda1);
            // No log file exists, because the refused apply and the read-only dialog leave no
            // entry.
            Assert.False(File.Exists(LogWriter.LogFilePath));
        }

        [Fact]
        public void AnEntryThatIsNotANumberIsRefusedWithAnErrorBox()
        {
            Globals.isServiceMode = true;
            IRemotePDA pda;
            PDACalibrationForm page;
            using (ConsoleMainForm main = Open("PDA#U04", out pda, out page))
            using (ModalDialogs dialogs = new ModalDialogs(
                dialog =>
                {
                    ConsoleTextBox box = Find<ConsoleTextBox>(dialog, "ctrlLambda512");
                    // The letter l in place of the digit 1 makes validation fail and post an error
                    // box; the second answer closes it with OK, and the "Error" caption confirms
                    // it opened.
                    box.Text = "80l.5";
                    Assert.False(dialog.ValidateChildren());
                    box.Text = "801.600";
                    // A valid number passes without any box, so Check expects exactly one "Error"
                    // caption.
                    Assert.True(dialog.ValidateChildren());
                    Click(dialog, "closeButton");
                },
                error => error.DialogResult = DialogResult.OK))
            {
                Click(page, "calibrationConstantsButton");
                dialogs.Check("Calibration Constants", "Error");
            }
        }

        [Fact]
        public void TheConstantsReadAlikeInAnyCultureAndARefusedWriteIsNotLogged()
        {
            Globals.isServiceMode = true;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German formatting uses a comma as its decimal separator, and the test shows the
            // dialog still displays and accepts values with a point. The culture is restored in
            // finally even when an assertion fails.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                IRemotePDA pda;
                PDACalibrationForm page;
                using (ConsoleMainForm main = Open("PDA#U08", out pda, out page))
                using (ModalDialogs dialogs = new ModalDialogs(
                    dialog =>
                    {
                        // The detector refuses a scale that does not rise.
                        Find<ConsoleTextBox>(dialog, "ctrlLambda1").Text = "900.000";
                        // 900.000 is above lambda 512's 801.500, so the detector refuses the write
                        // after the first Yes, and no log entry follows.
                        Click(dialog, "applyButton");
                        // The values shown (with a decimal point) go back unchanged.
                        Click(dialog, "retrieveButton");
                        Assert.Equal("188.500", Find<ConsoleTextBox>(dialog, "ctrlLambda1").Text);
                        // Reapplying the retrieved values is accepted, so the single log line
                        // shows each value going from 188.500 to 188.500 and from 801.500 to
                        // 801.500.
                        Click(dialog, "applyButton");
                        Click(dialog, "closeButton");
                    },
                    confirmation => confirmation.DialogResult = DialogResult.Yes,
                    confirmation => confirmation.DialogResult = DialogResult.Yes))
                {
                    Click(page, "calibrationConstantsButton");
                    dialogs.Check("Calibration Constants", "Modify", "Modify");
                }

                float lambda1, lambda512;
                ServerLibEnum.PDACalType calType;
                pda.GetCalibrationConstants(out lambda1, out lambda512, out calType);
                Assert.Equal(188.5f, lambda1);
                Assert.Equal(801.5f, lambda512);
                string entry = File.ReadAllLines(LogWriter.LogFilePath).Single();
                Assert.EndsWith("lambda 1 188.500 nm to 188.500 nm, lambda 512 801.500 nm to 801.500 nm", entry);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        #endregion

        #region Input validation

        [Fact]
        public void ValidationTakesInvariantNumbersInRangeAndPostsEachRefusal()
        {
            float value;
            int number;
            string error;
            // The three answers close the error boxes of the three failing calls below in turn.
            // Calls that pass open no box, so Check expects exactly three "Error" captions.
            using (ModalDialogs dialogs = new ModalDialogs(
                box => box.DialogResult = DialogResult.OK,
                box => box.DialogResult = DialogResult.OK,
                box => box.DialogResult = DialogResult.OK))
            {
                // The range check includes its upper bound: 100 passes against 0 to 100, while
                // 100.5 fails, sets the value to 0 and produces the range message.
                Assert.True(EditBoxValidation.ValidationFloat("100", 0f, 100f, true, out value, out error));
                Assert.Equal(100f, value);
                Assert.Equal("", error);

                Assert.False(EditBoxValidation.ValidationFloat("100.5", 0f, 100f, true, out value, out error));
                Assert.Equal(0f, value);
                Assert.Equal("The value must be in the range 0 - 100", error);

                // Unchecked, any number passes; a comma is no decimal separator.
                Assert.True(EditBoxValidation.ValidationFloat("-3.25", 0f, 0f, false, out value, out error));
                Assert.Equal(-3.25f, value);
                Assert.False(EditBoxValidation.ValidationFloat("3,2x", 0f, 0f, false, out value, out error));
                Assert.Equal("The value entered is not valid. ", error);

                Assert.True(EditBoxValidation.ValidationInt("7", 1, 10, true, out number, out error));
                Assert.Equal(7, number);
                // "1.5" is not a whole number, so the integer check fails even though it lies
                // between 1 and 10.
                Assert.False(EditBoxValidation.ValidationInt("1.5", 1, 10, true, out number, out error));
                Assert.Equal("The value entered is not valid. Enter a whole number.", error);

                dialogs.Check("Error", "Error", "Error");
            }
        }

        #endregion

        #region Wavelength calibration

        [Fact]
        public void TheErbiumCalibrationSearchesTheExposureAndShowsItsReport()
        {
            IRemotePDA pda;
            PDACalibrationForm page;
            using (ConsoleMainForm main = Open("PDA#U05", out pda, out page))
            {
                // The calibration finishes inside the click, so the status label and report can be
                // read immediately afterwards.
                Click(page, "erbiumButton");

                Assert.StartsWith("Erbium calibration, exposure ", Find<Label>(page, "statusLabel").Text);
                string[] report = Find<TextBox>(page, "reportBox").Lines;
                Assert.StartsWith("Lambda 1 calculated (nm)\t188.", report[1]);
                Assert.EndsWith("Within specification\tTrue", report[1]);
                Assert.StartsWith("Lambda 512 calculated (nm)\t801.", report[2]);
                Assert.Equal("Pixel\tEnergy (counts)", report[10]);
                Assert.StartsWith("511\t", report[522]);
            }
        }

        [Fact]
        public void TheMercuryCalibrationRunsNormalAndRapidWithTheirExposures()
        {
            IRemotePDA pda;
            PDACalibrationForm page;
            using (ConsoleMainForm main = Open("PDA#U06", out pda, out page))
            {
                Click(page, "mercuryButton");
                Assert.StartsWith("Mercury calibration, exposures ", Find<Label>(page, "statusLabel").Text);
                string[] normal = Find<TextBox>(page, "reportBox").Lines;
                Assert.EndsWith("Within specification\tTrue", normal[1]);
                Assert.EndsWith("Within specification\tTrue", normal[2]);
                // Five result lines, apart from the two Lambda lines, end with a True flag in the
                // normal mercury report.
                Assert.Equal(5, normal.Count(line => line.EndsWith("\tTrue") && !line.StartsWith("Lambda")));

                Click(page, "rapidMercuryButton");
                Assert.StartsWith("Rapid mercury calibration, exposure ", Find<Label>(page, "statusLabel").Text);
                string[] rapid = Find<TextBox>(page, "reportBox").Lines;
                Assert.EndsWith("Within specification\tTrue", rapid[1]);
                // The report line at index 12 differs between the normal run and the rapid run.
                Assert.NotEqual(normal[12], rapid[12]);
            }
        }

        [Fact]
        public void WithoutLightNoExposureIsFoundAndNothingIsRun()
        {
            IRemotePDA pda;
            PDACalibrationForm page;
            using (ConsoleMainForm main = Open("PDA#U07", out pda, out page))
            {
                // The detector's driver is found by name and switched to lamp off through an XML
                // property write, so the erbium calibration sees no light.
                INSTRUMENTIFCLib.IInstrument3 driver = (INSTRUMENTIFCLib.IInstrument3)INSTRUMENTIFCLib.Instruments.Find(pda.Name);
                driver.SetProperty("<SetProperty><Property name=\"LampOn\">false</Property></SetProperty>");

                Click(page, "erbiumButton");

                // When the exposure search fails, the status shows this message and the report
                // stays empty.
                Assert.Equal("No exposure time was found: the calibration was not run.", Find<Label>(page, "statusLabel").Text);
                Assert.Equal("", Find<TextBox>(page, "reportBox").Text);
            }
        }

        #endregion

        /// <summary>
        /// Answers the modal dialogs that a step opens, from inside their own message loop: each
        /// new dialog gets the next answer. A dialog that no answer is left for, or that stays
        /// open for seconds, is cancelled, so that no test waits on it; Check reports it.
        /// </summary>
        private sealed class ModalDialogs : IDisposable
        {
            /// <summary>
            /// The answers are used in the order in which new dialogs are found.
            /// </summary>
            private Queue<Action<Form>> answers;
            /// <summary>
            /// Dialogs already handed an answer are remembered so that later ticks do not answer
            /// them again.
            /// </summary>
            private List<Form> seen = new List<Form>();
            private List<string> captions = new List<string>();
            /// <summary>
            /// Holds the first exception an answer throws; once it is set, every later dialog is
            /// cancelled.
            /// </summary>
            private Exception failure;
            /// <summary>
            /// The 10-second limit is measured from this object's construction, not from when a
            /// dialog opened.
            /// </summary>
            private Stopwatch watch = Stopwatch.StartNew();
            /// <summary>
            /// A Forms timer ticks on the UI thread through whatever message loop is running,
            /// including the nested loop of a modal dialog, so it fires while the test is blocked
            /// in a click.
            /// </summary>
            private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

            public ModalDialogs(params Action<Form>[] answers)
            {
                this.answers = new Queue<Action<Form>>(answers);
                timer.Interval = 50;
                timer.Tick += Tick;
                timer.Start();
            }

            private void Tick(object sender, EventArgs e)
            {
                // The last visible modal form in Application.OpenForms is taken as the dialog on
                // top.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                if (seen.Contains(dialog))
                {
                    // A dialog already answered is left alone until the limit passes, then
                    // cancelled so the blocked click can return.
                    if (watch.ElapsedMilliseconds > 10000)
                        dialog.DialogResult = DialogResult.Cancel;
                    return;
                }
                seen.Add(dialog);
                captions.Add(dialog.Text);
                // The caption is recorded before the cancel, so an unexpected dialog still makes
                // Check fail on its caption list.
                if (answers.Count == 0 || failure != null)
                {
                    dialog.DialogResult = DialogResult.Cancel;
                    return;
                }
                // Posted, so that a dialog the answer opens finds this timer free to answer it.
                Action<Form> answer = answers.Dequeue();
                dialog.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        // The exception is caught here, inside the posted call, so it does not
                        // escape into the dialog's message loop. The dialog is cancelled so the
                        // test can continue to Check.
                        answer(dialog);
                    }
                    catch (Exception ex)
                    {
                        // Only the first failure is kept, because later ones may only follow from
                        // it.
                        failure = failure ?? ex;
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                });
            }

            /// <summary>
            /// Throws what an answer threw; asserts the captions of the dialogs that opened, in turn.
            /// </summary>
            public void Check(params string[] expectedCaptions)
            {
                // A failing answer is reported before the captions, with the answer's exception as
                // the inner exception.
                if (failure != null)
                    throw new Exception("An answer failed", failure);
                // The assertion compares count and order, so a missing, extra or reordered dialog
                // fails.
                Assert.Equal(expectedCaptions, captions);
            }

            public void Dispose()
            {
                // Stopping the timer keeps it from answering dialogs opened after this block.
                timer.Stop();
                timer.Dispose();
            }
        }
    }
}
