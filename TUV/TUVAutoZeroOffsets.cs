/*
 * Shows the auto-zero offset readings for channel A and, when the data mode is dual, channel B.
 * The two-argument constructor hooks a RealtimeThread to two handlers: GetStatusThread reads the
 * status XML string from the remote TUV and passes it on as an object, and DisplayStatusData
 * parses it and writes each AutoZeroOffset text into its label. Activated turns updates on and
 * installs this dialog's F1 help id, and Deactivate turns them off and restores the saved help id.
 * Dispose stops updates and unhooks both handlers before disposing components. The reset button
 * sends a cancel-auto-zero request for channel A through TUVGlobals.Compat.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Xml;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;
using Talrelor.Console.CommonForms;
using Talrelor.Console.CounterControl;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// This class displays the Autozero Offset Values
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TUVAutoZeroOffsets : System.Windows.Forms.Form
    {
        #region WindowsFormDesignerCode
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Created only in the two-argument constructor. It drives the fetch-then-display cycle,
        /// and the Activated and Deactivate handlers switch it on and off.
        /// </summary>
        private RealtimeThread realtimeThread;
        /// <summary>
        /// The value labels receive text straight from the status XML, so their DecimalPlaces
        /// setting of 4 does no rounding on that path.
        /// </summary>
        private ConsoleLabel ChannelAAUValueLabel;
        private ConsoleLabel ChannelBAUValueLabel;
        private ConsoleLabel labelA;
        /// <summary>
        /// labelB, unitsB and ChannelBAUValueLabel make up the channel B row. The constructor hides
        /// them together in single mode, and DisplayStatusData hides them when DataMode is not
        /// dual.
        /// </summary>
        private ConsoleLabel labelB;
        private ConsoleLabel unitsA;
        private ConsoleLabel unitsB;
        private ConsoleButton resetOffsetButton;
        private ConsoleButton cancelButton;
        /// <summary>
        /// filename and keyword hold the help id that GetHelpID fills by ref in Activated and that
        /// Deactivate passes back to SetPreviousHelpID.
        /// </summary>
        string filename;
        string keyword;

        /// <summary>
        /// Stays null when the default constructor is used. GetStatusThread checks for this before
        /// reading status.
        /// </summary>
        IRemoteTUV iRemoteTUV = null;
        /// <summary>
        /// default constructor
        /// </summary>
        public TUVAutoZeroOffsets()
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // A failure while building controls is logged and the constructor returns. No
                // realtime thread or remote interface is set up on this path.
                TraceLog.WriteException(ex);
                return;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="iRemote">Remote interface</param>
        /// <param name="isDualMode">if true shows auto zero offset of The data channels. Else shows auto zero offset of data channel A only</param>
        public TUVAutoZeroOffsets(IRemoteTUV iRemote, bool isDualMode)
        {

            // Unlike the default constructor, this catch does not write the exception to the trace
            // log.
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                // Stored before the thread is created, so the first GetStatusThread call can
                // already see the remote interface.
                iRemoteTUV = iRemote;
                ConsoleStyles.ChangeBackground(this, BackgroundStyleType.Standard);
                // We create a real-time thread that will call us at our update rate
                // to check for status updates. We also tell the RealTimeThread our update rate
                realtimeThread = new RealtimeThread(this);
                // Reading and showing status are split. GetStatusThread only fetches the XML
                // string and touches no control. Every control change stays in DisplayStatusData.
                realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler(GetStatusThread);
                realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(DisplayStatusData);
                // For example, with isDualMode false only the labelA, unitsA and
                // ChannelAAUValueLabel row remains visible.
                if (isDualMode == false)
                {
                    labelB.Visible = false;
                    unitsB.Visible = false;
                    ChannelBAUValueLabel.Visible = false;
                    // Shrinks the form to drop the hidden channel B row. It is set after
                    // InitializeComponent and AutoScaleMode so those do not override it.
                    this.Height = 144;
                }

            }
            catch (Exception)
            {
                // Any failure during setup is dropped here with no log entry, and the steps after
                // the failing one do not run.
                return;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>

        protected override void Dispose(bool disposing)
        {
            // Any exception ends Dispose silently at the point where it is thrown, so the later
            // steps, including base.Dispose, do not run.
            try
            {

                // Need to turn off the realtime thread first
                // otherwise it may try to fire an event and 
                // perform an operation on disposed control
                realtimeThread.EnableUpdates = false;
                // A new delegate instance still removes the handler, because delegates compare
                // equal when their target and method match.
                realtimeThread.DisplayStatusDataEvent -= new RealtimeThread.DisplayStatusDataHandler(DisplayStatusData);
                realtimeThread.RealTimeThreadEvent -= new RealtimeThread.RealTimeThreadHandler(GetStatusThread);
                // Disabling updates and unhooking the handlers happen on both paths. The designer
                // components are disposed only when disposing is true.
                if (disposing)
                    if (components != null)
                    {
                        components.Dispose();
                    }
                // Called last, so the controls still exist while the thread is being stopped and
                // detached.
                base.Dispose(disposing);
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TUVAutoZeroOffsets));
			this.resetOffsetButton = new Talrelor.Console.CommonForms.ConsoleButton();
			this.cancelButton = new Talrelor.Console.CommonForms.ConsoleButton();
			this.labelA = new Talrelor.Console.CounterControl.ConsoleLabel();
			this.labelB = new Talrelor.Console.CounterControl.ConsoleLabel();
			this.ChannelAAUValueLabel = new Talrelor.Console.CounterControl.ConsoleLabel();
			this.ChannelBAUValueLabel = new Talrelor.Console.CounterControl.ConsoleLabel();
			this.unitsA = new Talrelor.Console.CounterControl.ConsoleLabel();
			this.unitsB = new Talrelor.Console.CounterControl.ConsoleLabel();
			((System.ComponentModel.ISupportInitialize)(this.resetOffsetButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.labelA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.labelB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ChannelAAUValueLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ChannelBAUValueLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.unitsA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.unitsB)).BeginInit();
			this.SuspendLayout();
			// 
			// resetOffsetButton
			// 
			this.resetOffsetButton.AccessibleDescription = resources.GetString("resetOffsetButton.AccessibleDescription");
			this.resetOffsetButton.AccessibleName = resources.GetString("resetOffsetButton.AccessibleName");
			this.resetOffsetButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resetOffsetButton.Anchor")));
			this.resetOffsetButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resetOffsetButton.BackgroundImage")));
			this.resetOffsetButton.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Sunken;
			this.resetOffsetButton.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Button;
			this.resetOffsetButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resetOffsetButton.Dock")));
			this.resetOffsetButton.Enabled = ((bool)(resources.GetObject("resetOffsetButton.Enabled")));
			this.resetOffsetButton.Exclusive = false;
			this.resetOffsetButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resetOffsetButton.FlatStyle")));
			this.resetOffsetButton.Font = ((System.Drawing.Font)(resources.GetObject("resetOffsetButton.Font")));
			this.resetOffsetButton.ForeColor = System.Drawing.Color.Brown;
			this.resetOffsetButton.HasError = false;
			this.resetOffsetButton.Image = ((System.Drawing.Image)(resources.GetObject("resetOffsetButton.Image")));
			this.resetOffsetButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resetOffsetButton.ImageAlign")));
			this.resetOffsetButton.ImageIndex = ((int)(resources.GetObject("resetOffsetButton.ImageIndex")));
			this.resetOffsetButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resetOffsetButton.ImeMode")));
			this.resetOffsetButton.Location = ((System.Drawing.Point)(resources.GetObject("resetOffsetButton.Location")));
			this.resetOffsetButton.Name = "resetOffsetButton";
			this.resetOffsetButton.Offline = false;
			this.resetOffsetButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resetOffsetButton.RightToLeft")));
			this.resetOffsetButton.Size = ((System.Drawing.Size)(resources.GetObject("resetOffsetButton.Size")));
			this.resetOffsetButton.TabIndex = ((int)(resources.GetObject("resetOffsetButton.TabIndex")));
			this.resetOffsetButton.Text = resources.GetString("resetOffsetButton.Text");
			this.resetOffsetButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resetOffsetButton.TextAlign")));
			this.resetOffsetButton.ToolTip = "";
			this.resetOffsetButton.Visible = ((bool)(resources.GetObject("resetOffsetButton.Visible")));
			this.resetOffsetButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.AccessibleDescription = resources.GetString("cancelButton.AccessibleDescription");
			this.cancelButton.AccessibleName = resources.GetString("cancelButton.AccessibleName");
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cancelButton.Anchor")));
			this.cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.BackgroundImage")));
			this.cancelButton.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Sunken;
			this.cancelButton.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Button;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cancelButton.Dock")));
			this.cancelButton.Enabled = ((bool)(resources.GetObject("cancelButton.Enabled")));
			this.cancelButton.Exclusive = false;
			this.cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cancelButton.FlatStyle")));
			this.cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("cancelButton.Font")));
			this.cancelButton.ForeColor = System.Drawing.Color.Brown;
			this.cancelButton.HasError = false;
			this.cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("cancelButton.Image")));
			this.cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelButton.ImageAlign")));
			this.cancelButton.ImageIndex = ((int)(resources.GetObject("cancelButton.ImageIndex")));
			this.cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cancelButton.ImeMode")));
			this.cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("cancelButton.Location")));
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Offline = false;
			this.cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cancelButton.RightToLeft")));
			this.cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("cancelButton.Size")));
			this.cancelButton.TabIndex = ((int)(resources.GetObject("cancelButton.TabIndex")));
			this.cancelButton.Text = resources.GetString("cancelButton.Text");
			this.cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelButton.TextAlign")));
			this.cancelButton.ToolTip = "";
			this.cancelButton.Visible = ((bool)(resources.GetObject("cancelButton.Visible")));
			// 
			// labelA
			// 
			this.labelA.AccessibleDescription = resources.GetString("labelA.AccessibleDescription");
			this.labelA.AccessibleName = resources.GetString("labelA.AccessibleName");
			this.labelA.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelA.Anchor")));
			this.labelA.AutoSize = ((bool)(resources.GetObject("labelA.AutoSize")));
			this.labelA.BackColor = System.Drawing.Color.FromArgb(((byte)(226)), ((byte)(234)), ((byte)(243)));
			this.labelA.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Standard;
			this.labelA.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Static;
			this.labelA.DecimalPlaces = -1;
			this.labelA.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelA.Dock")));
			this.labelA.Enabled = ((bool)(resources.GetObject("labelA.Enabled")));
			this.labelA.Exclusive = false;
			this.labelA.Font = ((System.Drawing.Font)(resources.GetObject("labelA.Font")));
			this.labelA.ForeColor = System.Drawing.Color.Sienna;
			this.labelA.Image = ((System.Drawing.Image)(resources.GetObject("labelA.Image")));
			this.labelA.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelA.ImageAlign")));
			this.labelA.ImageIndex = ((int)(resources.GetObject("labelA.ImageIndex")));
			this.labelA.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelA.ImeMode")));
			this.labelA.Location = ((System.Drawing.Point)(resources.GetObject("labelA.Location")));
			this.labelA.Name = "labelA";
			this.labelA.Offline = false;
			this.labelA.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelA.RightToLeft")));
			this.labelA.Size = ((System.Drawing.Size)(resources.GetObject("labelA.Size")));
			this.labelA.TabIndex = ((int)(resources.GetObject("labelA.TabIndex")));
			this.labelA.Text = resources.GetString("labelA.Text");
			this.labelA.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelA.TextAlign")));
			this.labelA.Visible = ((bool)(resources.GetObject("labelA.Visible")));
			this.labelA.WordWrap = false;
			// 
			// labelB
			// 
			this.labelB.AccessibleDescription = resources.GetString("labelB.AccessibleDescription");
			this.labelB.AccessibleName = resources.GetString("labelB.AccessibleName");
			this.labelB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelB.Anchor")));
			this.labelB.AutoSize = ((bool)(resources.GetObject("labelB.AutoSize")));
			this.labelB.BackColor = System.Drawing.Color.FromArgb(((byte)(226)), ((byte)(234)), ((byte)(243)));
			this.labelB.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Standard;
			this.labelB.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Static;
			this.labelB.DecimalPlaces = -1;
			this.labelB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelB.Dock")));
			this.labelB.Enabled = ((bool)(resources.GetObject("labelB.Enabled")));
			this.labelB.Exclusive = false;
			this.labelB.Font = ((System.Drawing.Font)(resources.GetObject("labelB.Font")));
			this.labelB.ForeColor = System.Drawing.Color.Sienna;
			this.labelB.Image = ((System.Drawing.Image)(resources.GetObject("labelB.Image")));
			this.labelB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelB.ImageAlign")));
			this.labelB.ImageIndex = ((int)(resources.GetObject("labelB.ImageIndex")));
			this.labelB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelB.ImeMode")));
			this.labelB.Location = ((System.Drawing.Point)(resources.GetObject("labelB.Location")));
			this.labelB.Name = "labelB";
			this.labelB.Offline = false;
			this.labelB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelB.RightToLeft")));
			this.labelB.Size = ((System.Drawing.Size)(resources.GetObject("labelB.Size")));
			this.labelB.TabIndex = ((int)(resources.GetObject("labelB.TabIndex")));
			this.labelB.Text = resources.GetString("labelB.Text");
			this.labelB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelB.TextAlign")));
			this.labelB.Visible = ((bool)(resources.GetObject("labelB.Visible")));
			this.labelB.WordWrap = false;
			// 
			// ChannelAAUValueLabel
			// 
			this.ChannelAAUValueLabel.AccessibleDescription = resources.GetString("ChannelAAUValueLabel.AccessibleDescription");
			this.ChannelAAUValueLabel.AccessibleName = resources.GetString("ChannelAAUValueLabel.AccessibleName");
			this.ChannelAAUValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ChannelAAUValueLabel.Anchor")));
			this.ChannelAAUValueLabel.AutoSize = ((bool)(resources.GetObject("ChannelAAUValueLabel.AutoSize")));
			this.ChannelAAUValueLabel.BackColor = System.Drawing.Color.FromArgb(((byte)(226)), ((byte)(234)), ((byte)(243)));
			this.ChannelAAUValueLabel.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Standard;
			this.ChannelAAUValueLabel.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Monitor;
			this.ChannelAAUValueLabel.DecimalPlaces = 4;
			this.ChannelAAUValueLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ChannelAAUValueLabel.Dock")));
			this.ChannelAAUValueLabel.Enabled = ((bool)(resources.GetObject("ChannelAAUValueLabel.Enabled")));
			this.ChannelAAUValueLabel.Exclusive = false;
			this.ChannelAAUValueLabel.Font = ((System.Drawing.Font)(resources.GetObject("ChannelAAUValueLabel.Font")));
			this.ChannelAAUValueLabel.ForeColor = System.Drawing.Color.Green;
			this.ChannelAAUValueLabel.Image = ((System.Drawing.Image)(resources.GetObject("ChannelAAUValueLabel.Image")));
			this.ChannelAAUValueLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChannelAAUValueLabel.ImageAlign")));
			this.ChannelAAUValueLabel.ImageIndex = ((int)(resources.GetObject("ChannelAAUValueLabel.ImageIndex")));
			this.ChannelAAUValueLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ChannelAAUValueLabel.ImeMode")));
			this.ChannelAAUValueLabel.Location = ((System.Drawing.Point)(resources.GetObject("ChannelAAUValueLabel.Location")));
			this.ChannelAAUValueLabel.Name = "ChannelAAUValueLabel";
			this.ChannelAAUValueLabel.Offline = false;
			this.ChannelAAUValueLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ChannelAAUValueLabel.RightToLeft")));
			this.ChannelAAUValueLabel.Size = ((System.Drawing.Size)(resources.GetObject("ChannelAAUValueLabel.Size")));
			this.ChannelAAUValueLabel.TabIndex = ((int)(resources.GetObject("ChannelAAUValueLabel.TabIndex")));
			this.ChannelAAUValueLabel.Text = resources.GetString("ChannelAAUValueLabel.Text");
			this.ChannelAAUValueLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChannelAAUValueLabel.TextAlign")));
			this.ChannelAAUValueLabel.Visible = ((bool)(resources.GetObject("ChannelAAUValueLabel.Visible")));
			this.ChannelAAUValueLabel.WordWrap = false;
			// 
			// ChannelBAUValueLabel
			// 
			this.ChannelBAUValueLabel.AccessibleDescription = resources.GetString("ChannelBAUValueLabel.AccessibleDescription");
			this.ChannelBAUValueLabel.AccessibleName = resources.GetString("ChannelBAUValueLabel.AccessibleName");
			this.ChannelBAUValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ChannelBAUValueLabel.Anchor")));
			this.ChannelBAUValueLabel.AutoSize = ((bool)(resources.GetObject("ChannelBAUValueLabel.AutoSize")));
			this.ChannelBAUValueLabel.BackColor = System.Drawing.Color.FromArgb(((byte)(226)), ((byte)(234)), ((byte)(243)));
			this.ChannelBAUValueLabel.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Standard;
			this.ChannelBAUValueLabel.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Monitor;
			this.ChannelBAUValueLabel.DecimalPlaces = 4;
			this.ChannelBAUValueLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ChannelBAUValueLabel.Dock")));
			this.ChannelBAUValueLabel.Enabled = ((bool)(resources.GetObject("ChannelBAUValueLabel.Enabled")));
			this.ChannelBAUValueLabel.Exclusive = false;
			this.ChannelBAUValueLabel.Font = ((System.Drawing.Font)(resources.GetObject("ChannelBAUValueLabel.Font")));
			this.ChannelBAUValueLabel.ForeColor = System.Drawing.Color.Green;
			this.ChannelBAUValueLabel.Image = ((System.Drawing.Image)(resources.GetObject("ChannelBAUValueLabel.Image")));
			this.ChannelBAUValueLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChannelBAUValueLabel.ImageAlign")));
			this.ChannelBAUValueLabel.ImageIndex = ((int)(resources.GetObject("ChannelBAUValueLabel.ImageIndex")));
			this.ChannelBAUValueLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ChannelBAUValueLabel.ImeMode")));
			this.ChannelBAUValueLabel.Location = ((System.Drawing.Point)(resources.GetObject("ChannelBAUValueLabel.Location")));
			this.ChannelBAUValueLabel.Name = "ChannelBAUValueLabel";
			this.ChannelBAUValueLabel.Offline = false;
			this.ChannelBAUValueLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ChannelBAUValueLabel.RightToLeft")));
			this.ChannelBAUValueLabel.Size = ((System.Drawing.Size)(resources.GetObject("ChannelBAUValueLabel.Size")));
			this.ChannelBAUValueLabel.TabIndex = ((int)(resources.GetObject("ChannelBAUValueLabel.TabIndex")));
			this.ChannelBAUValueLabel.Text = resources.GetString("ChannelBAUValueLabel.Text");
			this.ChannelBAUValueLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChannelBAUValueLabel.TextAlign")));
			this.ChannelBAUValueLabel.Visible = ((bool)(resources.GetObject("ChannelBAUValueLabel.Visible")));
			this.ChannelBAUValueLabel.WordWrap = false;
			// 
			// unitsA
			// 
			this.unitsA.AccessibleDescription = resources.GetString("unitsA.AccessibleDescription");
			this.unitsA.AccessibleName = resources.GetString("unitsA.AccessibleName");
			this.unitsA.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("unitsA.Anchor")));
			this.unitsA.AutoSize = ((bool)(resources.GetObject("unitsA.AutoSize")));
			this.unitsA.BackColor = System.Drawing.Color.FromArgb(((byte)(226)), ((byte)(234)), ((byte)(243)));
			this.unitsA.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Standard;
			this.unitsA.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Small;
			this.unitsA.DecimalPlaces = -1;
			this.unitsA.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("unitsA.Dock")));
			this.unitsA.Enabled = ((bool)(resources.GetObject("unitsA.Enabled")));
			this.unitsA.Exclusive = false;
			this.unitsA.Font = ((System.Drawing.Font)(resources.GetObject("unitsA.Font")));
			this.unitsA.ForeColor = System.Drawing.Color.Sienna;
			this.unitsA.Image = ((System.Drawing.Image)(resources.GetObject("unitsA.Image")));
			this.unitsA.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("unitsA.ImageAlign")));
			this.unitsA.ImageIndex = ((int)(resources.GetObject("unitsA.ImageIndex")));
			this.unitsA.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("unitsA.ImeMode")));
			this.unitsA.Location = ((System.Drawing.Point)(resources.GetObject("unitsA.Location")));
			this.unitsA.Name = "unitsA";
			this.unitsA.Offline = false;
			this.unitsA.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("unitsA.RightToLeft")));
			this.unitsA.Size = ((System.Drawing.Size)(resources.GetObject("unitsA.Size")));
			this.unitsA.TabIndex = ((int)(resources.GetObject("unitsA.TabIndex")));
			this.unitsA.Text = resources.GetString("unitsA.Text");
			this.unitsA.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("unitsA.TextAlign")));
			this.unitsA.Visible = ((bool)(resources.GetObject("unitsA.Visible")));
			this.unitsA.WordWrap = false;
			// 
			// unitsB
			// 
			this.unitsB.AccessibleDescription = resources.GetString("unitsB.AccessibleDescription");
			this.unitsB.AccessibleName = resources.GetString("unitsB.AccessibleName");
			this.unitsB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("unitsB.Anchor")));
			this.unitsB.AutoSize = ((bool)(resources.GetObject("unitsB.AutoSize")));
			this.unitsB.BackColor = System.Drawing.Color.FromArgb(((byte)(226)), ((byte)(234)), ((byte)(243)));
			this.unitsB.ConsoleBackStyle = Talrelor.Console.Utilities.BackgroundStyleType.Standard;
			this.unitsB.ConsoleFontStyle = Talrelor.Console.Utilities.FontStyleType.Small;
			this.unitsB.DecimalPlaces = -1;
			this.unitsB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("unitsB.Dock")));
			this.unitsB.Enabled = ((bool)(resources.GetObject("unitsB.Enabled")));
			this.unitsB.Exclusive = false;
			this.unitsB.Font = ((System.Drawing.Font)(resources.GetObject("unitsB.Font")));
			this.unitsB.ForeColor = System.Drawing.Color.Sienna;
			this.unitsB.Image = ((System.Drawing.Image)(resources.GetObject("unitsB.Image")));
			this.unitsB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("unitsB.ImageAlign")));
			this.unitsB.ImageIndex = ((int)(resources.GetObject("unitsB.ImageIndex")));
			this.unitsB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("unitsB.ImeMode")));
			this.unitsB.Location = ((System.Drawing.Point)(resources.GetObject("unitsB.Location")));
			this.unitsB.Name = "unitsB";
			this.unitsB.Offline = false;
			this.unitsB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("unitsB.RightToLeft")));
			this.unitsB.Size = ((System.Drawing.Size)(resources.GetObject("unitsB.Size")));
			this.unitsB.TabIndex = ((int)(resources.GetObject("unitsB.TabIndex")));
			this.unitsB.Text = resources.GetString("unitsB.Text");
			this.unitsB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("unitsB.TextAlign")));
			this.unitsB.Visible = ((bool)(resources.GetObject("unitsB.Visible")));
			this.unitsB.WordWrap = false;
			// 
			// TUVAutoZeroOffsets
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((byte)(226)), ((byte)(234)), ((byte)(243)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.unitsB);
			this.Controls.Add(this.unitsA);
			this.Controls.Add(this.ChannelBAUValueLabel);
			this.Controls.Add(this.ChannelAAUValueLabel);
			this.Controls.Add(this.labelB);
			this.Controls.Add(this.labelA);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.resetOffsetButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "TUVAutoZeroOffsets";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Activated += new System.EventHandler(this.TUVAutoZeroOffsets_Activated);
			this.Deactivate += new System.EventHandler(this.TUVAutoZeroOffsets_Deactivate);
			((System.ComponentModel.ISupportInitialize)(this.resetOffsetButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.labelA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.labelB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ChannelAAUValueLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ChannelBAUValueLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.unitsA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.unitsB)).EndInit();
			this.ResumeLayout(false);

        }
 
         #endregion

 
        /// <summary>
        /// cancel button click handler
        /// </summary>
        /// <param name="sender">the object which sent the event</param>
        /// <param name="e">event information</param>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            // This handler is attached to resetOffsetButton's Click; cancelButton has no Click
            // handler and closes the form through its DialogResult of Cancel. The request names
            // channel A only.
            TUVGlobals.Compat(iRemoteTUV.Name).CancelAutoZero(ServerLibEnum.TUVChannel.ChannelA);
        }

        /// <summary>
        /// Aurozero waveform activated event handler
        /// </summary>
        /// <param name="sender">the object which sent the event</param>
        /// <param name="e">event information</param>
        private void TUVAutoZeroOffsets_Activated(object sender, System.EventArgs e)
        {
            //Enable auto update of status information
            realtimeThread.EnableUpdates = true;

            // Store current help id ready to be restored later
            F1HelpFilter.GetHelpID(ref filename, ref keyword);

            // Set appropriate help id, so F1 context sensitive help will work
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_AutoZeroOffsets");
        }
       
        /// <summary>
        /// Autozer waveform deactivated handler
        /// </summary>
        /// <param name="sender">the object which sent the event</param>
        /// <param name="e">event information</param>
        private void TUVAutoZeroOffsets_Deactivate(object sender, System.EventArgs e)
        {
            //Turn Off the realtime status update from the Tuv
            realtimeThread.EnableUpdates = false;

            // Restore previous help id
            F1HelpFilter.SetPreviousHelpID(filename, keyword);
        }

        #region RealTimeCommunicationCode

        /// <summary>
        /// Gets the status of the tuv
        /// </summary>
        /// <param name="statusObject">out param for the status</param>
        private void GetStatusThread(out object statusObject)
        {
            // Starts as null so a skipped or failed read hands null on, and DisplayStatusData
            // ignores null.
            statusObject = null;
            // Runs in the RealtimeThread's fetch step and only produces a value. DisplayStatusData
            // does the control work.
            try
            {
                if (iRemoteTUV != null)
                {
                    string pStatusXml = iRemoteTUV.TuvStatusXml;
                    // The string is passed as object only to fit the handler signature.
                    // DisplayStatusData casts it back to string.
                    statusObject = pStatusXml;
                }
            }
            catch (Exception ex)
            {
                // A failed remote read is logged and swallowed, so that update cycle displays
                // nothing new.
                TraceLog.WriteException(ex);
                // statusObject is still null here, because the assignment comes after the remote
                // read that threw.
                return;
            }
        }

        /// <summary>
        /// Displays the tuv status
        /// </summary>
        /// <param name="oStatusXml">the object containing status data</param>
        private void DisplayStatusData(object oStatusXml)
        {
            // For example, status text with a ChannelA element whose AutoZeroOffset is 0.0012 sets
            // the channel A label to "0.0012". In a non-dual mode the channel B row is then
            // hidden.
            try
            {
                if (oStatusXml != null)
                {
                    // Unpack our status info
                    string status = (string)oStatusXml;

                    // Load Xml into Xml doc so we can query it
                    XmlDocument xmlDoc = new XmlDocument();
                    // Malformed XML throws here. The catch below logs it, and the labels keep
                    // their previous text.
                    xmlDoc.LoadXml(status);

                    // Get the document root element, in our case, TuvStatus.
                    XmlNode xNode = xmlDoc.DocumentElement;

                    // Extract data from each child node of TuvStatus and assign it to appropriate
                    // control.
                    XmlNode nodeOutputA = xNode["ChannelA"];
                    // The offset text is copied exactly as the XML gives it. A missing ChannelA or
                    // AutoZeroOffset element throws, and the error is logged below.
                    this.ChannelAAUValueLabel.Text = nodeOutputA["AutoZeroOffset"].InnerText;

                    //In 5E the labelB will be visible if the mode is Dual. 
                    bool isDual = xNode["DataMode"].InnerText == Resources.GetICSEnumeration("tDataStatus", "DataDual_4");

                    // Dual mode is decided again on every update from DataMode, independent of the
                    // isDualMode passed to the constructor.
                    if (isDual == true)
                    {
                        // In dual mode, a status with no ChannelB element throws here after the
                        // channel A label has already been updated. Channel A then shows the new
                        // value while channel B keeps its old text.
                        XmlNode nodeOutputB = xNode["ChannelB"];
                        // Channel B is read only in dual mode, so a status without a ChannelB
                        // element does not throw in single mode.
                        this.ChannelBAUValueLabel.Text = nodeOutputB["AutoZeroOffset"].InnerText;
                    }
                    else
                    {
                        // Nothing in this form sets these controls visible again, so once a status
                        // update reports a non-dual mode, channel B stays hidden. The form height
                        // is left unchanged here, unlike in the constructor.
                        this.labelB.Visible = false;
                        // These three lines hide the same controls as the constructor's
                        // single-mode branch, so the channel B row stays consistent.
                        this.unitsB.Visible = false;
                        this.ChannelBAUValueLabel.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse, lookup and cast failures all end here. Any label updated before the
                // failure keeps its new text.
                TraceLog.WriteException(ex);
                return;

            }
        }

        #endregion
    }
}
