using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;
using Talrelor.Controls;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The frame of a diagnostic dialog: Start starts the module's function and turns into Abort;
    /// while it runs, the dialog shows the module's state and the minutes it has run. When the
    /// module has left its running state and the results are there, they are shown (in the
    /// bottom part, which the Results button shows and hides) and logged under the function's
    /// name. A derived dialog names its parts and does the module's work.
    /// </summary>
    public class DiagDialogBaseClass : Form, ISupportInitialize
    {
        private Button startStopButton;
        private Button closeButton;
        private Button resultsButton;
        private Timer timer = new Timer();
        private DateTime started;
        private bool running = false;
        private bool firstStatus = false;
        private string startText;

        /// <summary>
        /// True while the bottom part (the results) is shown.
        /// </summary>
        protected bool bShowResults = false;

        /// <summary>
        /// The dialog's frame; the derived dialog sets its parts.
        /// </summary>
        public DiagDialogBaseClass()
        {
            timer.Interval = 500;
            timer.Tick += timer_Tick;
            FormClosing += delegate
            {
                timer.Stop();
                if (running)
                    InstrumentAbort();
                running = false;
            };
        }

        /// <summary>
        /// The button that starts and aborts the function.
        /// </summary>
        public Button StartStopButton
        {
            get { return startStopButton; }
            set
            {
                startStopButton = value;
                startText = value.Text;
                value.Click += startStopButton_Click;
            }
        }

        /// <summary>
        /// The button that closes the dialog.
        /// </summary>
        public Button CloseButton
        {
            get { return closeButton; }
            set
            {
                closeButton = value;
                value.Click += delegate { Close(); };
            }
        }

        /// <summary>
        /// The button that shows and hides the results.
        /// </summary>
        public Button ResultsButton
        {
            get { return resultsButton; }
            set
            {
                resultsButton = value;
                value.Click += resultsButton_Click;
            }
        }

        /// <summary>
        /// The label that shows the function and the module's state.
        /// </summary>
        public Label FunctionStateLabel { get; set; }

        /// <summary>
        /// The counter of the minutes the function has run.
        /// </summary>
        public CounterControl RuntimeCounter { get; set; }

        /// <summary>
        /// The bottom part of the dialog: the results.
        /// </summary>
        public Control BottomControl { get; set; }

        /// <summary>
        /// The module's name in the log.
        /// </summary>
        public string InstrIdentifier { get; set; }

        /// <summary>
        /// The function's name in the log.
        /// </summary>
        public string FunctionNameToLog { get; set; }

        /// <summary>
        /// The function's name as shown.
        /// </summary>
        public string FunctionName { get; set; }

        /// <summary>
        /// True while the function runs.
        /// </summary>
        public bool IsRunning
        {
            get { return running; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Shows or hides the results.
        /// </summary>
        protected void resultsButton_Click(object sender, EventArgs e)
        {
            bShowResults = !bShowResults;
            if (BottomControl != null)
            {
                BottomControl.Visible = bShowResults;
                ClientSize = new Size(ClientSize.Width, bShowResults ? BottomControl.Bottom + 8 : BottomControl.Top);
            }
        }

        /// <summary>
        /// Prints a text on the default printer.
        /// </summary>
        protected void Print(string text)
        {
            try
            {
                using (PrintDocument document = new PrintDocument())
                {
                    document.DocumentName = FunctionName;
                    document.PrintPage += delegate (object sender, PrintPageEventArgs e)
                    {
                        using (Font font = new Font(FontFamily.GenericMonospace, 10f))
                            e.Graphics.DrawString(text, font, Brushes.Black, e.MarginBounds);
                    };
                    document.Print();
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex, "DiagDialogBaseClass.Print");
                AcquityMessageBox.Show(ex.Message, FunctionName, MessageBoxButtons.OK, AcquityMessageBox.MessageType.Error);
            }
        }

        /// <summary>
        /// Clears the results shown.
        /// </summary>
        protected virtual void ClearResults()
        {
        }

        /// <summary>
        /// The function's results; empty while there are none. xmlResults tells whether they are
        /// an XML document.
        /// </summary>
        protected virtual void GetResults(out string resultsXml, out bool xmlResults)
        {
            resultsXml = "";
            xmlResults = false;
        }

        /// <summary>
        /// Starts the function; false when the module did not take it.
        /// </summary>
        protected virtual bool Start()
        {
            return false;
        }

        /// <summary>
        /// Aborts the function.
        /// </summary>
        protected virtual void InstrumentAbort()
        {
        }

        /// <summary>
        /// Takes the first status after the start.
        /// </summary>
        protected virtual void FirstStatus(XmlNode asRoot)
        {
        }

        /// <summary>
        /// Shows the results.
        /// </summary>
        protected virtual void DisplayResults(XmlNode resultsRoot)
        {
        }

        /// <summary>
        /// The module's status, first in the queue, and the function's data.
        /// </summary>
        protected virtual Queue GetStatusAndData()
        {
            return new Queue();
        }

        /// <summary>
        /// Called when results have been shown.
        /// </summary>
        protected virtual void OnDiagResultsAvailable()
        {
        }

        private void startStopButton_Click(object sender, EventArgs e)
        {
            if (running)
            {
                InstrumentAbort();
                Stop(Resources.GetString("DiagDialog_Aborted"));
                return;
            }
            ClearResults();
            if (!Start())
            {
                Stop(Resources.GetString("DiagDialog_NotStarted"));
                return;
            }
            running = true;
            firstStatus = true;
            started = DateTime.Now;
            startStopButton.Text = Resources.GetString("DiagDialog_Abort");
            if (RuntimeCounter != null)
                RuntimeCounter.Value = 0;
            timer.Start();
        }

        private void Stop(string state)
        {
            running = false;
            timer.Stop();
            if (startStopButton != null)
                startStopButton.Text = startText;
            if (FunctionStateLabel != null)
                FunctionStateLabel.Text = FunctionName + ": " + state;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                Queue queue = GetStatusAndData();
                string statusXml = queue.Count > 0 ? queue.Dequeue() as string : null;
                if (string.IsNullOrEmpty(statusXml))
                    return;
                XmlDocument status = new XmlDocument();
                status.LoadXml(statusXml);
                XmlElement root = status.DocumentElement;
                if (firstStatus)
                {
                    firstStatus = false;
                    FirstStatus(root);
                }
                string state = root["State"].InnerText;
                if (RuntimeCounter != null)
                    RuntimeCounter.Value = (float)(DateTime.Now - started).TotalMinutes;
                if (FunctionStateLabel != null)
                    FunctionStateLabel.Text = FunctionName + ": " + state;
                if (state == Resources.GetICSEnumeration("tSystemState", "SystemStateError_5"))
                {
                    Stop(state);
                    return;
                }
                if (state == Resources.GetICSEnumeration("tSystemState", "SystemStateRunning_4"))
                    return;
                string results;
                bool xmlResults;
                GetResults(out results, out xmlResults);
                if (string.IsNullOrEmpty(results))
                    return;
                Stop(state);
                if (xmlResults)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(results);
                    DisplayResults(doc.DocumentElement);
                }
                new LogWriter(Globals.s_IRemote.RemoteSystem.GetContext()).Diagnostic(FunctionNameToLog, InstrIdentifier, results);
                OnDiagResultsAvailable();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex, "DiagDialogBaseClass");
                Stop(ex.Message);
            }
        }
    }
}
