/*
 * Shows the total number of sample sets run, taken from the remote smart column summary.
 * UpdateControl gets the summary XML from the remote interface and copies its TotalQueues element
 * into the counter. The other members read or set the counter's value, threshold, units and
 * caption. ShortMode lays out the counter and its label side by side. Both constructors set the
 * localized units and catch any failure while doing so.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Talrelor.Console.Utilities;
using Microsoft.Samples;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
    /// Counter control showing the total number of sample sets run on the column.
	/// </summary>
	public class TotalSampleSetsCounterControl : System.Windows.Forms.UserControl, ICounterControl
	{
		#region Data Members

		private ConsoleLabel consoleLabel1;
        private MaintenanceCounterControl queueCounter;
		private Microsoft.Samples.LocalizationFilter localizationFilter1;
        private IRemoteSM iRemoteSM;
        private System.ComponentModel.Container components = null;

		#endregion

        #region Constructor / Destructor
		/// <summary>
		/// Constructor
		/// </summary>
		public TotalSampleSetsCounterControl()
		{
            // Any exception from designer setup or the units lookup is caught and dropped, so this
            // constructor does not throw from these steps.
            try
            {
                // This call is required by the Windows.Forms Designer.
                InitializeComponent();
                queueCounter.Units = Resources.GetString("Units_SampleSets");
			}
			catch(Exception )
			{
            }
		}

        /// <summary>
        /// Constructor
        /// </summary>
        public TotalSampleSetsCounterControl(IRemoteSM iRemote)
        {
            // Only this constructor sets iRemoteSM. The parameterless UpdateControl() needs it,
            // while UpdateControl(string) works with either constructor.
            try
            {
                iRemoteSM = iRemote;
                InitializeComponent();

                queueCounter.Units = Resources.GetString("Units_SampleSets");
            }
            catch (Exception )
            {
            }
        }

		/// <summary>
		/// clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
        #endregion

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TotalSampleSetsCounterControl));
            this.consoleLabel1 = new Talrelor.ACQUITY.ConsoleLabel();
            this.queueCounter = new Talrelor.ACQUITY.MaintenanceCounterControl();
            this.localizationFilter1 = new Microsoft.Samples.LocalizationFilter();
            this.consoleLabel1.BeginInit();
            this.queueCounter.BeginInit();
            this.SuspendLayout();
            // 
            // consoleLabel1
            // 
            this.consoleLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.consoleLabel1.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Transparent;
            this.consoleLabel1.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Console;
            this.consoleLabel1.DecimalPlaces = -1;
            this.consoleLabel1.Exclusive = false;
            this.consoleLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.consoleLabel1.ForeColor = System.Drawing.Color.SlateGray;
            this.consoleLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.consoleLabel1, "consoleLabel1");
            this.consoleLabel1.Name = "consoleLabel1";
            this.consoleLabel1.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Window;
            this.consoleLabel1.Offline = false;
            this.consoleLabel1.TabIndex = 137;
            this.consoleLabel1.WordWrap = false;
            // 
            // queueCounter
            // 
            this.queueCounter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.queueCounter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.queueCounter.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Transparent;
            this.queueCounter.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.SoftwareCounterFont;
            this.queueCounter.Cursor = System.Windows.Forms.Cursors.Default;
            this.queueCounter.DecimalPlaces = 0;
            this.queueCounter.Exclusive = false;
            this.queueCounter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.queueCounter.ForeColor = System.Drawing.Color.Navy;
            resources.ApplyResources(this.queueCounter, "queueCounter");
            this.queueCounter.Name = "queueCounter";
            this.queueCounter.Offline = false;
            this.queueCounter.TabIndex = 136;
            this.queueCounter.Threshold = 0;
            this.queueCounter.Units = "";
            this.queueCounter.Value = 0;
            // 
            // TotalSampleSetsCounterControl
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.consoleLabel1);
            this.Controls.Add(this.queueCounter);
            this.Name = "TotalSampleSetsCounterControl";
            resources.ApplyResources(this, "$this");
            this.consoleLabel1.EndInit();
            this.queueCounter.EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #region ICounterControl Implementation

        public UserControl CounterControl
        {
            get
            {
                return this;
            }
        }


        public void UpdateControl()
        {
            // The cast throws InvalidCastException if the remote object does not implement
            // IRemoteSmartColumn.
            IRemoteSmartColumn smartColumn = (IRemoteSmartColumn)iRemoteSM;
            string statusXml = smartColumn.SmartColumnSummaryData;
            UpdateControl(statusXml);
        }

        public void UpdateControl(string statusXml)
        {
            // Null or empty XML (the remote's failure value) leaves the counter unchanged.
            if (!string.IsNullOrEmpty(statusXml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(statusXml);
                XmlNode root = doc.DocumentElement;
                // Reads only the TotalQueues child of the root, so
                // <Summary><TotalQueues>12</TotalQueues></Summary> sets the counter to 12. A
                // missing element makes the indexer return null, and non-numeric text makes
                // Convert.ToInt32 throw.
                queueCounter.Value = Convert.ToInt32(root["TotalQueues"].InnerText);
            }
        }

        public double CounterValue
        {
            get
            {
                return queueCounter.Value;
            }
            set
            {
                queueCounter.Value = value;
            }
        }

        public double Threshold
        {
            get
            {
                return queueCounter.Threshold;
            }
            set
            {
                queueCounter.Threshold = value;
            }
        }

        // resize the counter control to fit the quick counters
        public void ShortMode(int width)
        {
            // the counter pieces need to have the proper anchoring applied
            queueCounter.Anchor =
                AnchorStyles.Top | AnchorStyles.Left;

            // Pins the counter at x = 35 and places the label just right of it, level with the
            // counter's digit row. The label's x is 35 plus the counter width, its y is the
            // counter's y plus CounterY, and its height is CounterHeight.
            queueCounter.Location = new Point(35, 0);
            Point p = queueCounter.Location;
            p.Y = queueCounter.Location.Y + queueCounter.CounterY;
            p.X += queueCounter.Width;
            consoleLabel1.Location = p;
            consoleLabel1.Height = queueCounter.CounterHeight;
            consoleLabel1.TextAlign = ContentAlignment.MiddleLeft;

            // The control takes the caller's width but the counter's own height.
            Width = width;
            Height = queueCounter.Height;
        }

        /// <summary>
        /// This is the caption shown when the counter is in short mode.
        /// </summary>
        public String Caption
        {
            get
            {
                return consoleLabel1.Text;
            }
        }

        /// <summary>
        /// Gets the units to display on the counter, such as "mL/min" or "psi"
        /// </summary>
        public String Units
        {
            get
            {
                return queueCounter.Units;
            }
        }

        /// <summary>
        /// Returns the contained counter control
        /// </summary>
        public MaintenanceCounterControl InnerControl
        {
            get { return queueCounter; }
        }
        #endregion
    }
}
