/*
 * Shows a column manager's mode, option checkboxes and valve dropdowns, and turns edits into calls
 * on the CMGlobals.Compat settings object for the instrument. Loading runs UpdateChoices, which
 * sets the checkboxes and mode from stored settings and lets their handlers cascade into each
 * other. It then runs GetStatusUpdate, which fills the dropdowns from the status XML with tracking
 * off and records baselines. After that, the checkbox, radio and dropdown handlers compare the
 * controls with the stored settings or baselines, set change flags and refresh the info label.
 * okbutton_Click reads those flags to decide what to write before the reset and restart.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Talrelor.Console.ACQWICCommonForms;
using Talrelor.ACQUITY.Remote;
using Talrelor.ACQUITY;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Settings dialog for one column manager. It reads the current valve layout from the
	/// instrument status, and on OK it writes only the settings that changed, then resets the
	/// manager and restarts the application.
	/// </summary>
	public class CMConfigurationForm : System.Windows.Forms.Form
	{
		// The maximum number of characters allowed in the text boxes.

		const int MAXINPUT = 60;
        /// <summary>
        /// Upper bound on the Valve nodes that GetStatusUpdate inspects; nodes past the fifth are
        /// not read.
        /// </summary>
        const int MAX_VALVES = 5;

		private Microsoft.Samples.LocalizationFilter localizationFilter1;
        /// <summary>
        /// Remote interface passed to the constructor. It supplies the instrument name, whether the
        /// unit has valves, the manager reset and the cached status XML.
        /// </summary>
        private Talrelor.ACQUITY.Remote.IRemoteCM iRemoteCM;
        /// <summary>
        /// The position fields hold the position count parsed from the item text, not the list
        /// index. For example "6" sits at index 3 but is stored as 6. okbutton_Click compares them
        /// with the parsed selection.
        /// </summary>
        private int leftPosIndex;
        private int rightPosIndex;
        /// <summary>
        /// Baselines for external valves the status does not report stay 0. This matches the "0"
        /// item that externalValve_CheckedChanged selects, so an untouched absent valve compares
        /// equal and is not sent.
        /// </summary>
        private int ext1PosIndex;
        private int ext2PosIndex;
        private int ext3PosIndex;
        /// <summary>
        /// The ports fields hold SelectedIndex. The ports lists run "0" to "10" in steps of one, so
        /// the index equals the count ("8" is at index 8). okbutton_Click therefore sends
        /// SelectedIndex as the port count.
        /// </summary>
        private int leftPortsIndex;
        /// <summary>
        /// Stays 0 when the right valve is not reported. okbutton_Click then skips the valve
        /// because its position list has no selection.
        /// </summary>
        private int rightPortsIndex;
        public Talrelor.Console.ACQWICCommonForms.ConsoleDropdown rightPosDropdown;
        public Talrelor.Console.ACQWICCommonForms.ConsoleDropdown leftPosDropdown;
        private Talrelor.Console.ACQWICCommonForms.ConsoleLabel consoleLabel3;
        private Talrelor.Console.ACQWICCommonForms.ConsoleLabel consoleLabel1;
        private Talrelor.Console.ACQWICCommonForms.ConsoleLabel rightValve;
        private Talrelor.Console.ACQWICCommonForms.ConsoleLabel leftValve;
        public Talrelor.Console.ACQWICCommonForms.ConsoleDropdown rightPortsDropdown;
        public Talrelor.Console.ACQWICCommonForms.ConsoleDropdown leftPortsDropdown;
        /// <summary>
        /// Filled by reference through F1HelpFilter.GetHelpID in UpdateChoices.
        /// </summary>
        private string filename;
        private string keyword;
        /// <summary>
        /// Each change flag is set only when a control differs from its stored value. Once set, it
        /// stays set for the life of the form even if the control is changed back, except
        /// modeChanged, which follows the mode buttons.
        /// </summary>
        bool valveSelectionChanged = false;
        bool modeChanged = false;
        int numValves = 0;
        bool isAdvanced = false;
        /// <summary>
        /// Support flags are copied from the settings object in UpdateChoices before the mode is
        /// applied. This way radioBtSelect_CheckedChanged sees the real values when it enables the
        /// options.
        /// </summary>
        bool isLinkedModeSupported = false;
        bool isBypassSupported = false;
        bool isWasteSupported = false;
        bool isLinked = false;
        bool isBypassEnabled = false;
        bool isWasteEnabled = false;
        /// <summary>
        /// Unlike valveSelectionChanged, these are not gated by checkChanged. A cascade during
        /// UpdateChoices that forces a box away from its stored setting therefore also sets that
        /// box's flag; for example, a stored linked setting with bypass stored off sets
        /// bypassChanged.
        /// </summary>
        bool linkedChanged = false;
        bool bypassChanged = false;
        bool wasteChanged = false;
        /// <summary>
        /// Recounted from the remote driver list in UpdateChoices.
        /// </summary>
        int howManyColumnManagers = 0;
        /// <summary>
        /// This flag is false while the dropdowns are filled from status, so programmatic
        /// selections are not counted as user edits. Its default of false also covers the events
        /// raised by UpdateChoices at load.
        /// </summary>
        bool checkChanged = false;
        bool isAdvancedModeSupported = true;
        private System.Windows.Forms.Panel panelMain;
        /// <summary>
        /// Hidden by the constructor without aux support. Its dropdowns are still filled by
        /// GetStatusUpdate and read by okbutton_Click while hidden.
        /// </summary>
        private System.Windows.Forms.Panel panelValves;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Holds the mode radios and the option checkboxes, so hiding it leaves neither editable.
        /// </summary>
        private System.Windows.Forms.Panel panelMode;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Starts checked in the designer, so the form opens in simple mode until UpdateChoices
        /// applies the stored mode.
        /// </summary>
        private System.Windows.Forms.RadioButton radioBtSelect;
        /// <summary>
        /// Its Checked value is what okbutton_Click passes to SetAdvancedMode and what modeChanged
        /// compares with the stored mode.
        /// </summary>
        private System.Windows.Forms.RadioButton radioBtAdvanced;
        private System.Windows.Forms.Panel panelOKCancel;
        private System.Windows.Forms.Panel panelExtValves;
        /// <summary>
        /// Its text is rebuilt by UpdateInfoText after every option, mode or valve change.
        /// </summary>
        private Talrelor.Console.ACQWICCommonForms.ConsoleLabel info;
        private Talrelor.Console.ACQWICCommonForms.ConsoleLabel consoleLabel2;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// The three external checkboxes share externalValve_CheckedChanged, which refreshes all
        /// three dropdowns at once.
        /// </summary>
        private Talrelor.Console.ACQWICCommonForms.ConsoleCheckBox externalValve3;
        private Talrelor.Console.ACQWICCommonForms.ConsoleCheckBox externalValve2;
        private Talrelor.Console.ACQWICCommonForms.ConsoleCheckBox externalValve1;
        public Talrelor.Console.ACQWICCommonForms.ConsoleDropdown ext3PosDropdown;
        public Talrelor.Console.ACQWICCommonForms.ConsoleDropdown ext2PosDropdown;
        public Talrelor.Console.ACQWICCommonForms.ConsoleDropdown ext1PosDropdown;
        /// <summary>
        /// Set as the form's CancelButton with DialogResult.Cancel, so Esc also closes the form
        /// without writing anything.
        /// </summary>
        private Talrelor.Console.ACQWICCommonForms.ConsoleButton cancelButton;
        private System.Windows.Forms.Label separator5;
        private System.Windows.Forms.Panel panelColSelOptions;
        private Talrelor.Console.ACQWICCommonForms.ConsoleCheckBox wasteCheckbox;
        private Talrelor.Console.ACQWICCommonForms.ConsoleCheckBox bypassCheckbox;
        private Talrelor.Console.ACQWICCommonForms.ConsoleCheckBox linkedCheckBox;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// okbutton is the form's AcceptButton with DialogResult.OK, so Enter also runs
        /// okbutton_Click. components is released by Dispose only when it is not null.
        /// </summary>
        private Talrelor.Console.ACQWICCommonForms.ConsoleButton okbutton;		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Cache behind InstrumentID; it stays empty until iRemoteCM.Name is read successfully.
        /// </summary>
        string instrumentID = "";

        #region Construction 

        /// <summary>
        /// Any exception here is swallowed, so the form can open with only part of this setup
        /// applied.
        /// </summary>
        public CMConfigurationForm(Talrelor.ACQUITY.Remote.IRemoteCM iRemote)
        {
            try
            {
                // Must run first, because the lines below read panelMode and panelValves, which
                // exist only after it.
                InitializeComponent();
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

                // Stored before anything calls InstrumentID, which reads the name through this
                // reference.
                iRemoteCM = iRemote;

                // Change the background color of the view
                Color c = ConsoleStyles.GetColor(BackgroundStyleType.Group);
                // Applies the group background style to the form.
                ConsoleStyles.ChangeBackground(this, BackgroundStyleType.Group);

                panelMode.Visible = CompanyBrand.HasCMAuxSupport;
                // panelMode is docked to the top. When it is hidden, the form is shortened by its
                // height so the other panels do not stretch to fill the gap.
                if (!CompanyBrand.HasCMAuxSupport) this.Height -= panelMode.Height;


                // Hidden under the same condition as panelMode, but no height is removed for it
                // here.
                panelValves.Visible = CompanyBrand.HasCMAuxSupport;
            }
            catch
            {
            }
        }

        #endregion Construction

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components are released only on the disposing path, that is, from Dispose rather
            // than from finalization.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// The position lists hold even counts from 0 to 10. The ports lists hold every count from
        /// 0 to 10. Both are DropDownList, so only these values can be selected.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMConfigurationForm));
            this.localizationFilter1 = new Microsoft.Samples.LocalizationFilter();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelExtValves = new System.Windows.Forms.Panel();
            this.info = new Talrelor.Console.ACQWICCommonForms.ConsoleLabel();
            this.consoleLabel2 = new Talrelor.Console.ACQWICCommonForms.ConsoleLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.externalValve3 = new Talrelor.Console.ACQWICCommonForms.ConsoleCheckBox();
            this.externalValve2 = new Talrelor.Console.ACQWICCommonForms.ConsoleCheckBox();
            this.externalValve1 = new Talrelor.Console.ACQWICCommonForms.ConsoleCheckBox();
            this.ext3PosDropdown = new Talrelor.Console.ACQWICCommonForms.ConsoleDropdown();
            this.ext2PosDropdown = new Talrelor.Console.ACQWICCommonForms.ConsoleDropdown();	
            this.ext1PosDropdown = new Talrelor.Console.ACQWICCommonForms.ConsoleDropdown();
            this.panelValves = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.rightPosDropdown = new Talrelor.Console.ACQWICCommonForms.ConsoleDropdown();
            this.leftPosDropdown = new Talrelor.Console.ACQWICCommonForms.ConsoleDropdown();
            this.consoleLabel3 = new Talrelor.Console.ACQWICCommonForms.ConsoleLabel();
            this.consoleLabel1 = new Talrelor.Console.ACQWICCommonForms.ConsoleLabel();
            this.rightValve = new Talrelor.Console.ACQWICCommonForms.ConsoleLabel();	
            this.leftValve = new Talrelor.Console.ACQWICCommonForms.ConsoleLabel();	
            this.rightPortsDropdown = new Talrelor.Console.ACQWICCommonForms.ConsoleDropdown();
            this.leftPortsDropdown = new Talrelor.Console.ACQWICCommonForms.ConsoleDropdown();
            this.panelMode = new System.Windows.Forms.Panel();
            this.panelColSelOptions = new System.Windows.Forms.Panel();
            this.wasteCheckbox = new Talrelor.Console.ACQWICCommonForms.ConsoleCheckBox();
            this.bypassCheckbox = new Talrelor.Console.ACQWICCommonForms.ConsoleCheckBox();
            this.linkedCheckBox = new Talrelor.Console.ACQWICCommonForms.ConsoleCheckBox();  
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.radioBtSelect = new System.Windows.Forms.RadioButton();
            this.radioBtAdvanced = new System.Windows.Forms.RadioButton();
            this.panelOKCancel = new System.Windows.Forms.Panel();
            this.separator5 = new System.Windows.Forms.Label();
            this.cancelButton = new Talrelor.Console.ACQWICCommonForms.ConsoleButton();
            this.okbutton = new Talrelor.Console.ACQWICCommonForms.ConsoleButton();
            this.panelMain.SuspendLayout();
            this.panelExtValves.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.info)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ext3PosDropdown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ext2PosDropdown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ext1PosDropdown)).BeginInit();
            this.panelValves.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightPosDropdown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPosDropdown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightValve)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftValve)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightPortsDropdown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPortsDropdown)).BeginInit();
            this.panelMode.SuspendLayout();
            this.panelColSelOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wasteCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bypassCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedCheckBox)).BeginInit();
            this.panelOKCancel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okbutton)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelMain.Controls.Add(this.panelExtValves);
            this.panelMain.Controls.Add(this.panelValves);
            this.panelMain.Controls.Add(this.panelMode);
            this.panelMain.Controls.Add(this.panelOKCancel);
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            this.panelMain.TabIndex = 52;
            // 
            // panelExtValves
            // 
            this.panelExtValves.Controls.Add(this.info);
            this.panelExtValves.Controls.Add(this.consoleLabel2);
            this.panelExtValves.Controls.Add(this.label2);
            this.panelExtValves.Controls.Add(this.externalValve3);
            this.panelExtValves.Controls.Add(this.externalValve2);
            this.panelExtValves.Controls.Add(this.externalValve1);
            this.panelExtValves.Controls.Add(this.ext3PosDropdown);
            this.panelExtValves.Controls.Add(this.ext2PosDropdown);
            this.panelExtValves.Controls.Add(this.ext1PosDropdown);
            this.panelExtValves.Dock = System.Windows.Forms.DockStyle.Fill;
            resources.ApplyResources(this.panelExtValves, "panelExtValves");
            this.panelExtValves.Name = "panelExtValves";
            this.panelExtValves.TabIndex = 256;
            // 
            // info
            // 
            this.info.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243))))); 
            this.info.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Group;
            this.info.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.ViewSmall;
            this.info.DecimalPlaces = -1;
            this.info.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.info.Exclusive = false;
            this.info.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.info.ForeColor = System.Drawing.Color.Navy;
            this.info.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.info, "info");
            this.info.Margin = new System.Windows.Forms.Padding(3);
            this.info.Name = "info";
            this.info.NumericFormat = Talrelor.Console.ACQWICCommonForms.ConsoleLabel.NumericFormatEnum.Automatic;
            this.info.Offline = false;
            this.info.TabIndex = 57;
            this.info.WordWrap = false;
            // 
            // consoleLabel2
            //               
            this.consoleLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))))	;
            this.consoleLabel2.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Group;
            this.consoleLabel2.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.ViewSmall;
            this.consoleLabel2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.consoleLabel2.DecimalPlaces = -1;
            this.consoleLabel2.Exclusive = false;
            this.consoleLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.consoleLabel2.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.consoleLabel2, "consoleLabel2");
            this.consoleLabel2.Name = "consoleLabel2";
            this.consoleLabel2.NumericFormat = Talrelor.Console.ACQWICCommonForms.ConsoleLabel.NumericFormatEnum.Automatic;
            this.consoleLabel2.Offline = false;
            this.consoleLabel2.TabIndex = 56;
            this.consoleLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.consoleLabel2.WordWrap = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.TabIndex = 50;
            // 
            // externalValve3
            // 
            this.externalValve3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243))))) 	;
            this.externalValve3.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Group;
            this.externalValve3.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.externalValve3.Exclusive = false;	
            this.externalValve3.Font = new System.Drawing.Font("Tahoma", 8.25F); 
            this.externalValve3.ForeColor = System.Drawing.Color.Navy;
            this.externalValve3.HasError = false;
            this.externalValve3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.externalValve3, "externalValve3");
            this.externalValve3.Name = "externalValve3";
            this.externalValve3.Offline = false;
            this.externalValve3.TabIndex = 49;
            this.externalValve3.ToolTip = "";
            this.externalValve3.UseVisualStyleBackColor = false;
            this.externalValve3.CheckedChanged += new System.EventHandler(this.externalValve_CheckedChanged);
            // 
            // externalValve2
            // 
            this.externalValve2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243))))) 	;
            this.externalValve2.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Group;
            this.externalValve2.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.externalValve2.Exclusive = false;
            this.externalValve2.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	 	
            this.externalValve2.ForeColor = System.Drawing.Color.Navy;
            this.externalValve2.HasError = false;
            this.externalValve2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.externalValve2, "externalValve2");
            this.externalValve2.Name = "externalValve2";
            this.externalValve2.Offline = false;
            this.externalValve2.TabIndex = 48;
            this.externalValve2.ToolTip = "";
            this.externalValve2.UseVisualStyleBackColor = false;
            this.externalValve2.CheckedChanged += new System.EventHandler(this.externalValve_CheckedChanged);
            // 
            // externalValve1
            // 
            this.externalValve1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243))))) 	;
            this.externalValve1.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Group;
            this.externalValve1.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.externalValve1.Exclusive = false;
            this.externalValve1.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	 	
            this.externalValve1.ForeColor = System.Drawing.Color.Navy;
            this.externalValve1.HasError = false;
            this.externalValve1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.externalValve1, "externalValve1");
            this.externalValve1.Name = "externalValve1";
            this.externalValve1.Offline = false;
            this.externalValve1.TabIndex = 44;
            this.externalValve1.ToolTip = "";
            this.externalValve1.UseVisualStyleBackColor = false;
            this.externalValve1.CheckedChanged += new System.EventHandler(this.externalValve_CheckedChanged);
            // 
            // ext3PosDropdown
            // 
            this.ext3PosDropdown.BackColor = System.Drawing.Color.White;
            this.ext3PosDropdown.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Data;
            this.ext3PosDropdown.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.ext3PosDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ext3PosDropdown.Enabled = false;
            this.ext3PosDropdown.Exclusive = false;
            this.ext3PosDropdown.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	 	 	 	
            this.ext3PosDropdown.ForeColor = System.Drawing.Color.Navy;
            this.ext3PosDropdown.HasError = false;
            this.ext3PosDropdown.Images = null;
            this.ext3PosDropdown.ItemHeight = 13;
            this.ext3PosDropdown.Items.AddRange(new object[] {
            "0",
            "2",
            "4",
            "6",
            "8",
            "10"});
            resources.ApplyResources(this.ext3PosDropdown, "ext3PosDropdown");
            this.ext3PosDropdown.Name = "ext3PosDropdown";
            this.ext3PosDropdown.Offline = false;
            this.ext3PosDropdown.TabIndex = 47;
            this.ext3PosDropdown.ToolTip = "";
            this.ext3PosDropdown.SelectedIndexChanged += new System.EventHandler(this.valve_SelectedIndexChanged);
            // 
            // ext2PosDropdown
            // 
            this.ext2PosDropdown.BackColor = System.Drawing.Color.White;
            this.ext2PosDropdown.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Data;
            this.ext2PosDropdown.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.ext2PosDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ext2PosDropdown.Enabled = false;
            this.ext2PosDropdown.Exclusive = false;
            this.ext2PosDropdown.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	 	 	 	
            this.ext2PosDropdown.ForeColor = System.Drawing.Color.Navy;
            this.ext2PosDropdown.HasError = false;
            this.ext2PosDropdown.Images = null;
            this.ext2PosDropdown.ItemHeight = 13;
            this.ext2PosDropdown.Items.AddRange(new object[] {
            "0",
            "2",
            "4",
            "6",
            "8",
            "10"});
            resources.ApplyResources(this.ext2PosDropdown, "ext2PosDropdown");
            this.ext2PosDropdown.Name = "ext2PosDropdown";
            this.ext2PosDropdown.Offline = false;
            this.ext2PosDropdown.TabIndex = 46;
            this.ext2PosDropdown.ToolTip = "";
            this.ext2PosDropdown.SelectedIndexChanged += new System.EventHandler(this.valve_SelectedIndexChanged);
            // 
            // ext1PosDropdown
            // 
            this.ext1PosDropdown.BackColor = System.Drawing.Color.White;
            this.ext1PosDropdown.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Data;
            this.ext1PosDropdown.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.ext1PosDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ext1PosDropdown.Enabled = false;
            this.ext1PosDropdown.Exclusive = false;
            this.ext1PosDropdown.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	 	 	 	
            this.ext1PosDropdown.ForeColor = System.Drawing.Color.Navy;
            this.ext1PosDropdown.HasError = false;
            this.ext1PosDropdown.Images = null;
            this.ext1PosDropdown.ItemHeight = 13;
            this.ext1PosDropdown.Items.AddRange(new object[] {
            "0",
            "2",
            "4",
            "6",
            "8",
            "10"});
            resources.ApplyResources(this.ext1PosDropdown, "ext1PosDropdown");
            this.ext1PosDropdown.Name = "ext1PosDropdown";
            this.ext1PosDropdown.Offline = false;
            this.ext1PosDropdown.TabIndex = 45;
            this.ext1PosDropdown.ToolTip = "";
            this.ext1PosDropdown.SelectedIndexChanged += new System.EventHandler(this.valve_SelectedIndexChanged);
            // 
            // panelValves
            // 
            this.panelValves.Controls.Add(this.label3);
            this.panelValves.Controls.Add(this.rightPosDropdown);
            this.panelValves.Controls.Add(this.leftPosDropdown);
            this.panelValves.Controls.Add(this.consoleLabel3);
            this.panelValves.Controls.Add(this.consoleLabel1);
            this.panelValves.Controls.Add(this.rightValve);
            this.panelValves.Controls.Add(this.leftValve);
            this.panelValves.Controls.Add(this.rightPortsDropdown);
            this.panelValves.Controls.Add(this.leftPortsDropdown);
            this.panelValves.Dock = System.Windows.Forms.DockStyle.Top;
            resources.ApplyResources(this.panelValves, "panelValves");
            this.panelValves.Name = "panelValves";
            this.panelValves.TabIndex = 255;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Dock = System.Windows.Forms.DockStyle.Bottom;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.TabIndex = 54;
            // 
            // rightPosDropdown
            // 
            this.rightPosDropdown.BackColor = System.Drawing.Color.White;
            this.rightPosDropdown.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Data;
            this.rightPosDropdown.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.rightPosDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rightPosDropdown.Exclusive = false;
            this.rightPosDropdown.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	 	 	 	
            this.rightPosDropdown.ForeColor = System.Drawing.Color.Navy;
            this.rightPosDropdown.HasError = false;
            this.rightPosDropdown.Images = null;
            this.rightPosDropdown.ItemHeight = 13;
            this.rightPosDropdown.Items.AddRange(new object[] {
            "0",
            "2",
            "4",
            "6",
            "8",
            "10"});
            resources.ApplyResources(this.rightPosDropdown, "rightPosDropdown");
            this.rightPosDropdown.Name = "rightPosDropdown";
            this.rightPosDropdown.Offline = false;
            this.rightPosDropdown.TabIndex = 52;
            this.rightPosDropdown.ToolTip = "";
            this.rightPosDropdown.SelectedIndexChanged += new System.EventHandler(this.valve_SelectedIndexChanged);
            // 
            // leftPosDropdown
            // 
            this.leftPosDropdown.BackColor = System.Drawing.Color.White;
            this.leftPosDropdown.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Data;
            this.leftPosDropdown.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.leftPosDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.leftPosDropdown.Exclusive = false;
            this.leftPosDropdown.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	 	 	 	
            this.leftPosDropdown.ForeColor = System.Drawing.Color.Navy;
            this.leftPosDropdown.HasError = false;
            this.leftPosDropdown.Images = null;
            this.leftPosDropdown.ItemHeight = 13;
            this.leftPosDropdown.Items.AddRange(new object[] {
            "0",
            "2",
            "4",
            "6",
            "8",
            "10"});
            resources.ApplyResources(this.leftPosDropdown, "leftPosDropdown");
            this.leftPosDropdown.Name = "leftPosDropdown";
            this.leftPosDropdown.Offline = false;
            this.leftPosDropdown.TabIndex = 51;
            this.leftPosDropdown.ToolTip = "";
            this.leftPosDropdown.SelectedIndexChanged += new System.EventHandler(this.valve_SelectedIndexChanged);
            // 
            // consoleLabel3
            // 
            this.consoleLabel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.consoleLabel3.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Group;
            this.consoleLabel3.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.ViewSmall;
            this.consoleLabel3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.consoleLabel3.DecimalPlaces = -1;
            this.consoleLabel3.Exclusive = false;
            this.consoleLabel3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.consoleLabel3.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.consoleLabel3, "consoleLabel3");
            this.consoleLabel3.Name = "consoleLabel3";
            this.consoleLabel3.NumericFormat = Talrelor.Console.ACQWICCommonForms.ConsoleLabel.NumericFormatEnum.Automatic;
            this.consoleLabel3.Offline = false;
            this.consoleLabel3.TabIndex = 50;
            this.consoleLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.consoleLabel3.WordWrap = false;
            // 
            // consoleLabel1
            // 
            this.consoleLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));		
            this.consoleLabel1.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Group;
            this.consoleLabel1.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.ViewSmall;
            this.consoleLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.consoleLabel1.DecimalPlaces = -1;
            this.consoleLabel1.Exclusive = false;
            this.consoleLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.consoleLabel1.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.consoleLabel1, "consoleLabel1");
            this.consoleLabel1.Name = "consoleLabel1";
            this.consoleLabel1.NumericFormat = Talrelor.Console.ACQWICCommonForms.ConsoleLabel.NumericFormatEnum.Automatic;
            this.consoleLabel1.Offline = false;
            this.consoleLabel1.TabIndex = 49;
            this.consoleLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.consoleLabel1.WordWrap = false;
            // 
            // rightValve
            //      
            this.rightValve.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))))	;	       
            this.rightValve.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Group;
            this.rightValve.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.rightValve.DecimalPlaces = -1;
            this.rightValve.Exclusive = false;
            this.rightValve.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	
            this.rightValve.ForeColor = System.Drawing.Color.Navy;
            this.rightValve.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.rightValve, "rightValve");
            this.rightValve.Name = "rightValve";
            this.rightValve.NumericFormat = Talrelor.Console.ACQWICCommonForms.ConsoleLabel.NumericFormatEnum.Automatic;
            this.rightValve.Offline = false;
            this.rightValve.TabIndex = 48;
            this.rightValve.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rightValve.WordWrap = false;
            // 
            // leftValve
            // 
            this.leftValve.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))))	;	         
            this.leftValve.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Group;
            this.leftValve.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.leftValve.DecimalPlaces = -1;
            this.leftValve.Exclusive = false;
            this.leftValve.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	
            this.leftValve.ForeColor = System.Drawing.Color.Navy;
            this.leftValve.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.leftValve, "leftValve");
            this.leftValve.Name = "leftValve";
            this.leftValve.NumericFormat = Talrelor.Console.ACQWICCommonForms.ConsoleLabel.NumericFormatEnum.Automatic;
            this.leftValve.Offline = false;
            this.leftValve.TabIndex = 47;
            this.leftValve.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.leftValve.WordWrap = false;	
            // 
            // rightPortsDropdown
            // 
            this.rightPortsDropdown.BackColor = System.Drawing.Color.White;
            this.rightPortsDropdown.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Data;
            this.rightPortsDropdown.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.rightPortsDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rightPortsDropdown.Exclusive = false;
            this.rightPortsDropdown.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	
            this.rightPortsDropdown.ForeColor = System.Drawing.Color.Navy;
            this.rightPortsDropdown.HasError = false;
            this.rightPortsDropdown.Images = null;
            this.rightPortsDropdown.ItemHeight = 13;
            this.rightPortsDropdown.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            resources.ApplyResources(this.rightPortsDropdown, "rightPortsDropdown");
            this.rightPortsDropdown.Name = "rightPortsDropdown";
            this.rightPortsDropdown.Offline = false;
            this.rightPortsDropdown.TabIndex = 46;
            this.rightPortsDropdown.ToolTip = "";
            this.rightPortsDropdown.SelectedIndexChanged += new System.EventHandler(this.valve_SelectedIndexChanged);
            // 
            // leftPortsDropdown
            // 
            this.leftPortsDropdown.BackColor = System.Drawing.Color.White;
            this.leftPortsDropdown.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Data;
            this.leftPortsDropdown.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.leftPortsDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.leftPortsDropdown.Exclusive = false;
            this.leftPortsDropdown.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	
            this.leftPortsDropdown.ForeColor = System.Drawing.Color.Navy;
            this.leftPortsDropdown.HasError = false;
            this.leftPortsDropdown.Images = null;
            this.leftPortsDropdown.ItemHeight = 13;
            this.leftPortsDropdown.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            resources.ApplyResources(this.leftPortsDropdown, "leftPortsDropdown");
            this.leftPortsDropdown.Name = "leftPortsDropdown";
            this.leftPortsDropdown.Offline = false;
            this.leftPortsDropdown.TabIndex = 45;
            this.leftPortsDropdown.ToolTip = "";
            this.leftPortsDropdown.SelectedIndexChanged += new System.EventHandler(this.valve_SelectedIndexChanged);
            // 
            // panelMode
            // 
            this.panelMode.Controls.Add(this.panelColSelOptions);
            this.panelMode.Controls.Add(this.label4);
            this.panelMode.Controls.Add(this.label1);
            this.panelMode.Controls.Add(this.radioBtSelect);
            this.panelMode.Controls.Add(this.radioBtAdvanced);
            this.panelMode.Dock = System.Windows.Forms.DockStyle.Top;
            resources.ApplyResources(this.panelMode, "panelMode");
            this.panelMode.Name = "panelMode";
            this.panelMode.TabIndex = 254;
            // 
            // panelColSelOptions
            // 
            this.panelColSelOptions.Controls.Add(this.wasteCheckbox);
            this.panelColSelOptions.Controls.Add(this.bypassCheckbox);
            this.panelColSelOptions.Controls.Add(this.linkedCheckBox);
            this.panelColSelOptions.Dock = System.Windows.Forms.DockStyle.Bottom;
            resources.ApplyResources(this.panelColSelOptions, "panelColSelOptions");
            this.panelColSelOptions.Name = "panelColSelOptions";
            this.panelColSelOptions.TabIndex = 246;
            this.panelColSelOptions.Visible = false;
            // 
            // wasteCheckbox
            // 
            this.wasteCheckbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243))))) 	;
            this.wasteCheckbox.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Group;
            this.wasteCheckbox.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.wasteCheckbox.Exclusive = false;
            this.wasteCheckbox.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	 	
            this.wasteCheckbox.ForeColor = System.Drawing.Color.Navy;
            this.wasteCheckbox.HasError = false;
            this.wasteCheckbox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.wasteCheckbox, "wasteCheckbox");
            this.wasteCheckbox.Name = "wasteCheckbox";
            this.wasteCheckbox.Offline = false;
            this.wasteCheckbox.TabIndex = 55;
            this.wasteCheckbox.ToolTip = "";
            this.wasteCheckbox.UseVisualStyleBackColor = false;
            this.wasteCheckbox.CheckedChanged += new System.EventHandler(this.Waste_CheckedChanged);
            // 
            // bypassCheckbox
            // 
            this.bypassCheckbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243))))) 	;
            this.bypassCheckbox.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Group;
            this.bypassCheckbox.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.bypassCheckbox.Exclusive = false;
            this.bypassCheckbox.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	 	
            this.bypassCheckbox.ForeColor = System.Drawing.Color.Navy;
            this.bypassCheckbox.HasError = false;
            this.bypassCheckbox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.bypassCheckbox, "bypassCheckbox");
            this.bypassCheckbox.Name = "bypassCheckbox";
            this.bypassCheckbox.Offline = false;
            this.bypassCheckbox.TabIndex = 54;
            this.bypassCheckbox.ToolTip = "";
            this.bypassCheckbox.UseVisualStyleBackColor = false;
            this.bypassCheckbox.CheckedChanged += new System.EventHandler(this.Bypass_CheckedChanged);
            // 
            // linkedCheckBox
            // 
            this.linkedCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243))))) 	;
            this.linkedCheckBox.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Group;
            this.linkedCheckBox.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Data;
            this.linkedCheckBox.Exclusive = false;
            this.linkedCheckBox.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	 	
            this.linkedCheckBox.ForeColor = System.Drawing.Color.Navy;
            this.linkedCheckBox.HasError = false;
            this.linkedCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.linkedCheckBox, "linkedCheckBox");
            this.linkedCheckBox.Name = "linkedCheckBox";
            this.linkedCheckBox.Offline = false;
            this.linkedCheckBox.TabIndex = 53;
            this.linkedCheckBox.ToolTip = "";
            this.linkedCheckBox.UseVisualStyleBackColor = false;
            this.linkedCheckBox.CheckedChanged += new System.EventHandler(this.linked_CheckedChanged);
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Dock = System.Windows.Forms.DockStyle.Bottom;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.label4.TabIndex = 245;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.TabIndex = 53;
            // 
            // radioBtSelect
            // 
            this.radioBtSelect.AutoSize = true;
            this.radioBtSelect.Checked = true;
            this.radioBtSelect.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	
            resources.ApplyResources(this.radioBtSelect, "radioBtSelect");
            this.radioBtSelect.Name = "radioBtSelect";
            this.radioBtSelect.TabIndex = 48;
            this.radioBtSelect.TabStop = true;
            this.radioBtSelect.UseVisualStyleBackColor = true;
            this.radioBtSelect.CheckedChanged += new System.EventHandler(this.radioBtSelect_CheckedChanged);
            // 
            // radioBtAdvanced
            // 
            this.radioBtAdvanced.AutoSize = true;
            this.radioBtAdvanced.Font = new System.Drawing.Font("Tahoma", 8.25F); 	 	
            resources.ApplyResources(this.radioBtAdvanced, "radioBtAdvanced");
            this.radioBtAdvanced.Name = "radioBtAdvanced";
            this.radioBtAdvanced.TabIndex = 49;
            this.radioBtAdvanced.TabStop = true;
            this.radioBtAdvanced.UseVisualStyleBackColor = true;
            // 
            // panelOKCancel
            // 
            this.panelOKCancel.Controls.Add(this.separator5);
            this.panelOKCancel.Controls.Add(this.cancelButton);
            this.panelOKCancel.Controls.Add(this.okbutton);
            this.panelOKCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            resources.ApplyResources(this.panelOKCancel, "panelOKCancel");
            this.panelOKCancel.Name = "panelOKCancel";
            this.panelOKCancel.TabIndex = 253;
            // 
            // separator5
            // 
            this.separator5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separator5.Dock = System.Windows.Forms.DockStyle.Top;
            resources.ApplyResources(this.separator5, "separator5");
            this.separator5.Name = "separator5";
            this.separator5.TabIndex = 244;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.BackColor = System.Drawing.Color.GreenYellow;
            this.cancelButton.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Help;
            this.cancelButton.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Footnote;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Exclusive = false;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F); 	 	
            this.cancelButton.ForeColor = System.Drawing.Color.Black;
            this.cancelButton.HasError = false;
            this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Offline = false;
            this.cancelButton.TabIndex = 243;
            this.cancelButton.ToolTip = "";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okbutton
            // 
            this.okbutton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.okbutton.BackColor = System.Drawing.Color.GreenYellow;
            this.okbutton.ConsoleBackStyle = Talrelor.Console.ACQWICCommonForms.BackgroundStyleType.Help;
            this.okbutton.ConsoleFontStyle = Talrelor.Console.ACQWICCommonForms.FontStyleType.Footnote;
            this.okbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okbutton.Exclusive = false;
            this.okbutton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okbutton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F); 	 	
            this.okbutton.ForeColor = System.Drawing.Color.Black;
            this.okbutton.HasError = false;
            this.okbutton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.okbutton, "okbutton");
            this.okbutton.Name = "okbutton";
            this.okbutton.Offline = false;
            this.okbutton.TabIndex = 242;
            this.okbutton.ToolTip = "";
            this.okbutton.UseVisualStyleBackColor = false;
            this.okbutton.Click += new System.EventHandler(this.okbutton_Click);
            // 
            // CMConfigurationForm
            // 
            this.AcceptButton = this.okbutton;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243))))) 		;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(330, 411);
            this.ControlBox = false;
            this.Controls.Add(this.panelMain);
            this.ForeColor = System.Drawing.Color.Navy;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CMConfigurationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.CMConfigurationForm_Load);
            this.panelMain.ResumeLayout(false);
            this.panelExtValves.ResumeLayout(false);
            this.panelExtValves.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.info)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.externalValve1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ext3PosDropdown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ext2PosDropdown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ext1PosDropdown)).EndInit();
            this.panelValves.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rightPosDropdown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPosDropdown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightValve)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftValve)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightPortsDropdown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPortsDropdown)).EndInit();
            this.panelMode.ResumeLayout(false);
            this.panelMode.PerformLayout();
            this.panelColSelOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wasteCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bypassCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedCheckBox)).EndInit();
            this.panelOKCancel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okbutton)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// This is the OK button event handler.
        /// </summary>
        private void okbutton_Click(object sender, System.EventArgs e)
        {
            // Check the valves
            if(valveSelectionChanged || modeChanged || linkedChanged || bypassChanged || wasteChanged)
            {
                // Set the mode
                if(modeChanged)
                    CMGlobals.Compat(InstrumentID).SetAdvancedMode(radioBtAdvanced.Checked);
            
                // Each option is written only if its flag is set. The mode is written first,
                // before the options and valve types.
                if(linkedChanged)
                    CMGlobals.Compat( InstrumentID ).IsLinkedModeEnabled = linkedCheckBox.Checked;

                if(bypassChanged)
                    CMGlobals.Compat( InstrumentID ).IsBypassEnabled = bypassCheckbox.Checked;

                if(wasteChanged)
                    CMGlobals.Compat( InstrumentID ).IsWasteEnabled = wasteCheckbox.Checked;

                // Valve types are considered only when some dropdown differed from its baseline
                // after load. Each valve is then checked against its own baseline again, so only
                // the valves that still differ are sent.
                if(valveSelectionChanged)
                {
                    // Positions are parsed from the item text because the list index differs from
                    // the value; a list with no selection (a valve the status did not report)
                    // gives 0.
                    int leftPosition = Convert.ToInt32(leftPosDropdown.SelectedItem);
                    int rightPosition = Convert.ToInt32(rightPosDropdown.SelectedItem);
                
                    int ext1Position = Convert.ToInt32(ext1PosDropdown.SelectedItem);
                    int ext2Position = Convert.ToInt32(ext2PosDropdown.SelectedItem);
                    int ext3Position = Convert.ToInt32(ext3PosDropdown.SelectedItem);

                    // Settings based on rest of the form; a left or right valve that was not
                    // read and not chosen is not sent.
                    if(leftPosDropdown.SelectedItem != null && (leftPosIndex != leftPosition || leftPortsIndex != leftPortsDropdown.SelectedIndex))
                        CMGlobals.Compat(InstrumentID).SetValveType(ServerLibEnum.ValveEnum.ValveLeft_1, leftPosition, leftPortsDropdown.SelectedIndex);

                    // Same rule as the left valve: it is skipped when the position list has no
                    // selection and otherwise sent if either count differs.
                    if (rightPosDropdown.SelectedItem != null && (rightPosIndex != rightPosition || rightPortsIndex != rightPortsDropdown.SelectedIndex))
                        CMGlobals.Compat(InstrumentID).SetValveType(ServerLibEnum.ValveEnum.ValveRight_2, rightPosition, rightPortsDropdown.SelectedIndex);

                    // External valves are sent with -1 ports, and only their position count is
                    // compared with the baseline.
                    if(ext1PosIndex != ext1Position)
                        CMGlobals.Compat( InstrumentID ).SetValveType( ServerLibEnum.ValveEnum.ValveExternal_4, ext1Position, -1 );

                    // For example, if ext1 was reported with 4 positions and then unchecked, its
                    // list returns to index 0. That gives position 0, which differs from 4, so
                    // SetValveType(ValveExternal_4, 0, -1) is sent.
                    if( ext2PosIndex != ext2Position )
                        CMGlobals.Compat( InstrumentID ).SetValveType( ServerLibEnum.ValveEnum.ValveExternal_5, ext2Position, -1 );

                    if( ext3PosIndex != ext3Position )
                        CMGlobals.Compat( InstrumentID ).SetValveType( ServerLibEnum.ValveEnum.ValveExternal_6, ext3Position, -1 );
                
                    }

                // The restart message depends on the column manager type: WithValves and
                // AllLinkedColumns get one message, every other type gets the other.
                string msg = string.Empty;
                // Query to restart only console under Column with Valves or Linked State
                if (CMGlobals.Compat(InstrumentID).ColumnManagerType == ServerLibEnum.ColumnManagerTypes.WithValves
                    || CMGlobals.Compat(InstrumentID).ColumnManagerType == ServerLibEnum.ColumnManagerTypes.AllLinkedColumns)
                    msg = Resources.GetString("TopForm_RestartConsoleMsg");
                else
                    msg = Resources.GetString("TopForm_RestartInstrumentAndConsoleMsg");

                string caption = Resources.GetString("TopForm_ConfigChanged_MsgBox_Caption");
                MessageBoxButtons msgButton = MessageBoxButtons.OK;
                // Shown as an error-type box with only an OK button; the reset below runs only
                // when it returns OK.
                DialogResult dr = AcquityMessageBox.Show(msg,
                                                    caption, 
                                                    msgButton,
                                                    AcquityMessageBox.MessageType.Error);

                    // Order matters: reset the manager, drop the cached status XML, reread the
                    // configuration, then restart the application.
                    if (dr == DialogResult.OK)
                    {
                        // Call remote method to reset Column Manager
                        iRemoteCM.ResetColumnManager();
                        iRemoteCM.ColumnManagerStatusXml = null;

                        CMGlobals.Compat(InstrumentID).RereadConfigParameters(true);

                        // Restart Console
                        Application.Restart();
                    }
                }
            // The form closes whether or not anything changed.
            this.Close();
        }

        /// <summary>
        /// This is the cancel button event handler.
        /// </summary>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
           
            // Nothing is written; the change flags and baselines are discarded with the form.
            this.Close();
        }

        /// <summary>
        /// This procedure gets status updates.
        /// </summary>
        private void GetStatusUpdate()
        {

            try
            {
                // Turns off change tracking while the values reported by the instrument are loaded
                // into the dropdowns. External valves the status does not report start at "0".
                checkChanged = false;
                // Called directly while all three boxes are still unchecked from the designer, it
                // disables the external dropdowns and selects "0" in each. Because tracking is
                // off, the resulting valve_SelectedIndexChanged calls mark no edit.
                externalValve_CheckedChanged(this, EventArgs.Empty);

                // An empty or missing status skips parsing, so every position and ports baseline
                // stays 0.
                string status = InstrumentGlobals<IRemoteCM>.StatusXml(InstrumentID);
                if(!string.IsNullOrEmpty(status))
                {
                    XmlDocument statusXML = new XmlDocument();
                    // Malformed XML throws here and is caught below, leaving the baselines at 0.
                    statusXML.LoadXml(status);

                    XmlNode root = statusXML.DocumentElement;

                    string leftValveName = Resources.GetICSEnumeration("tValve", "ValveLeft_1");
                    string rightValveName = Resources.GetICSEnumeration("tValve", "ValveRight_2");
                    string defaultExt1ValveName = Resources.GetICSEnumeration("tValve", "ValveExternal_4");
                    string defaultExt2ValveName = Resources.GetICSEnumeration("tValve", "ValveExternal_5");
                    string defaultExt3ValveName = Resources.GetICSEnumeration("tValve", "ValveExternal_6");

                    // loop through the valves
                    for(int i = 0; i < MAX_VALVES; i++)
                    {
                        // At most MAX_VALVES (5) nodes are read. The indexer returns null past the
                        // end, so with 3 nodes, indexes 3 and 4 are skipped.
                        XmlNodeList valveNodeList = root.SelectNodes("Valves2/Valve");
                        // Valves are taken in document order from Valves2/Valve under the root
                        // element.
                        XmlNode valveNode = valveNodeList[i];
                    
                        if(valveNode == null)
                            continue;

                        // A Valve node with no ID child makes this throw, which ends the loop
                        // through the outer catch.
                        string valveName = valveNode["ID"].InnerText;

                    
                        // IDs are matched against localized enumeration text, so a status ID that
                        // matches none of the five names is ignored.
                        if(valveName == leftValveName)
                        {
                            // Setting Text on a DropDownList selects the item with that text; for
                            // example, NumPorts "6" selects index 6.
                            leftPortsDropdown.Text = valveNode["NumPorts"].InnerText;
                            // Stores the baseline that okbutton_Click compares against.
                            leftPortsIndex = leftPortsDropdown.SelectedIndex;

                            // NumPositions "6" selects index 3 here, because this list holds only
                            // even counts.
                            leftPosDropdown.Text = valveNode["NumPositions"].InnerText;
                            // If no item ends up selected, SelectedItem is null and this throws,
                            // which ends the read through the outer catch.
                            leftPosIndex = Convert.ToInt32(leftPosDropdown.SelectedItem.ToString());
                        }
                        else if(valveName == rightValveName)
                        {
                            rightPortsDropdown.Text = valveNode["NumPorts"].InnerText;
                            // Same baseline steps as the left valve.
                            rightPortsIndex = rightPortsDropdown.SelectedIndex;

                            rightPosDropdown.Text = valveNode["NumPositions"].InnerText;
                            rightPosIndex = Convert.ToInt32(rightPosDropdown.SelectedItem.ToString());
                        }
                        else if(valveName == defaultExt1ValveName)
                        {
                            // Checked is set before Text. If the valve reports 0 positions, the
                            // checkbox handler resets the dropdown to index 0 first, and the
                            // reported count is applied afterwards.
                            externalValve1.Checked = Convert.ToInt32(valveNode["NumPositions"].InnerText) > 0;
                            ext1PosDropdown.Text = valveNode["NumPositions"].InnerText;
                            // Stored as a count, to match the comparison in okbutton_Click.
                            ext1PosIndex = Convert.ToInt32(ext1PosDropdown.SelectedItem.ToString());
                        }
                        else if(valveName == defaultExt2ValveName)
                        {
                            // Checking the box fires externalValve_CheckedChanged, which enables
                            // this dropdown before its value is set.
                            externalValve2.Checked = Convert.ToInt32(valveNode["NumPositions"].InnerText) > 0;
                            ext2PosDropdown.Text = valveNode["NumPositions"].InnerText;
                            ext2PosIndex = Convert.ToInt32(ext2PosDropdown.SelectedItem.ToString());
                        }
                        else if(valveName == defaultExt3ValveName)
                        {
                            externalValve3.Checked = Convert.ToInt32(valveNode["NumPositions"].InnerText) > 0;
                            ext3PosDropdown.Text = valveNode["NumPositions"].InnerText;
                            ext3PosIndex = Convert.ToInt32(ext3PosDropdown.SelectedItem.ToString());
                        }
                    }
                }
            }
            catch
            { }

            // This runs even when parsing throws, so edits made after load are always tracked.
            // Valves after the failing node stay at their defaults.
            checkChanged = true;
        }

        /// <summary>
        ///This method get the instrument ID or Name.
        /// </summary>
        public string InstrumentID
        {
            // The name is fetched once and cached. While it is empty it is fetched again on each
            // call, and any error returns the cached value, which may be empty.
            get
            {
                try
                {
                    if( string.IsNullOrEmpty(instrumentID))
                    {
                        if( iRemoteCM != null)
                            instrumentID = iRemoteCM.Name;
                    }
                }
                catch { }

                return instrumentID;
            }
        }

        /// <summary>
        /// Recomputes modeChanged and the enabled state of the option boxes and left and right
        /// dropdowns each time the radio pair flips.
        /// </summary>
        private void radioBtSelect_CheckedChanged(object sender, System.EventArgs e)
        {
            // This is the only handler wired to the radio pair. It fires for both buttons, because
            // checking one unchecks the other. The mode counts as changed while it differs from the
            // stored one.
            modeChanged = radioBtAdvanced.Checked != CMGlobals.Compat(InstrumentID).IsAdvancedModeEnabled;
            // b is true only for a WithValves manager whose remote reports valves.
            bool b = (CMGlobals.Compat(InstrumentID).ColumnManagerType == ServerLibEnum.ColumnManagerTypes.WithValves) && iRemoteCM.HasValves;
            // In simple mode, linked needs a WithValves manager that has valves. Bypass and waste
            // are off for AllLinkedColumns, and waste also needs bypass to be unchecked.
            linkedCheckBox.Enabled = isLinkedModeSupported && radioBtSelect.Checked && b;
            // Each option also requires simple mode, so switching to advanced locks all three
            // option boxes.
            bypassCheckbox.Enabled = isBypassSupported && radioBtSelect.Checked && CMGlobals.Compat(InstrumentID).ColumnManagerType != ServerLibEnum.ColumnManagerTypes.AllLinkedColumns;
            wasteCheckbox.Enabled = isWasteSupported && radioBtSelect.Checked && !bypassCheckbox.Checked && CMGlobals.Compat(InstrumentID).ColumnManagerType != ServerLibEnum.ColumnManagerTypes.AllLinkedColumns;

            // Left and right dropdowns are editable only in advanced mode; the external dropdowns
            // follow their own checkboxes instead.
            leftPortsDropdown.Enabled = radioBtAdvanced.Checked;
            rightPortsDropdown.Enabled = radioBtAdvanced.Checked;
            leftPosDropdown.Enabled = radioBtAdvanced.Checked;
            rightPosDropdown.Enabled = radioBtAdvanced.Checked;

            UpdateInfoText();
        }

        /// <summary>
        /// Runs both for user clicks and for the Checked assignments that UpdateChoices makes from
        /// stored settings.
        /// </summary>
        private void linked_CheckedChanged(object sender, System.EventArgs e)
        {
            // Compared with the stored setting so that reselecting the current value does not
            // count as a change.
            if(linkedCheckBox.Checked != CMGlobals.Compat(InstrumentID).IsLinkedModeEnabled)
                linkedChanged = true;

            // Each Checked assignment fires Bypass_CheckedChanged or Waste_CheckedChanged, which
            // change the other box again. Both branches end with bypass checked and locked and
            // waste checked; waste stays editable only when not linked.
            if (linkedCheckBox.Checked)
            {
                bypassCheckbox.Enabled = false;
                bypassCheckbox.Checked = true;
                wasteCheckbox.Enabled = false;
                wasteCheckbox.Checked = true;
            }
            else
            {
                bypassCheckbox.Enabled = false;
                bypassCheckbox.Checked = true;
                wasteCheckbox.Enabled = true;
                wasteCheckbox.Checked = true;
            }	
                                      		
            UpdateInfoText();
        }

        /// <summary>
        /// Records a bypass change and then updates waste, whose handler can call back into this
        /// one.
        /// </summary>
        private void Bypass_CheckedChanged(object sender, System.EventArgs e)
        {
            if(bypassCheckbox.Checked != CMGlobals.Compat(InstrumentID).IsBypassEnabled)
                bypassChanged = true;

          
            // Waste is offered only with bypass. Toggling bypass always clears waste.
            if(bypassCheckbox.Checked)
            {
                // Checking bypass unlocks waste but leaves it unchecked.
                wasteCheckbox.Enabled = true;
                wasteCheckbox.Checked = false;
            }
            else if(!bypassCheckbox.Checked)
            {
                wasteCheckbox.Enabled = false;
                // If waste was checked, this fires Waste_CheckedChanged, which checks bypass
                // again. Bypass therefore ends unchecked only when waste was already clear.
                wasteCheckbox.Checked = false;
            }		
                                  		
            UpdateInfoText();
        }

        private void Waste_CheckedChanged(object sender, System.EventArgs e)
        {
            if(wasteCheckbox.Checked != CMGlobals.Compat(InstrumentID).IsWasteEnabled)
                wasteChanged = true;

        
            // Checking waste forces bypass on and locks it so it cannot be turned off underneath
            // waste.
            if(wasteCheckbox.Checked)
            {
                bypassCheckbox.Checked = true;
                bypassCheckbox.Enabled = false;
            }
            else if(!wasteCheckbox.Checked)
            {
                // Unchecking waste keeps bypass checked but unlocks it. If bypass was clear, this
                // also fires Bypass_CheckedChanged.
                bypassCheckbox.Checked = true;
                bypassCheckbox.Enabled = true;
            }	
                                  		
            UpdateInfoText();
        }

        /// <summary>
        /// This event indicates that a valve selection has changed.
        /// </summary>
        private void valve_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only selections made after GetStatusUpdate has finished count as edits.
            if(checkChanged)
            {
                // The position counts read are compared with the chosen items' counts.
                if(leftPosIndex != Convert.ToInt32(leftPosDropdown.SelectedItem) ||
                    rightPosIndex != Convert.ToInt32(rightPosDropdown.SelectedItem) ||
                    ext1PosIndex != Convert.ToInt32(ext1PosDropdown.SelectedItem) ||
                    ext2PosIndex != Convert.ToInt32(ext2PosDropdown.SelectedItem) ||
                    ext3PosIndex != Convert.ToInt32(ext3PosDropdown.SelectedItem) ||
                    leftPortsIndex != leftPortsDropdown.SelectedIndex ||
                    rightPortsIndex != rightPortsDropdown.SelectedIndex)
                    valveSelectionChanged = true;
            }

            // The info label is refreshed on every selection, whether or not it is tracked.
            UpdateInfoText();
        }


        /// <summary>
        /// All three valves are refreshed on every checkbox change. Unchecking selects index 0 ("0"
        /// positions), which GetStatusUpdate reads as no external valve. The reset also fires
        /// valve_SelectedIndexChanged.
        /// </summary>
        private void externalValve_CheckedChanged(object sender, System.EventArgs e)
        {
            ext1PosDropdown.Enabled = externalValve1.Checked;
            if (externalValve1.Checked == false) ext1PosDropdown.SelectedIndex = 0;
            ext2PosDropdown.Enabled = externalValve2.Checked;
            if (externalValve2.Checked == false) ext2PosDropdown.SelectedIndex = 0;
            ext3PosDropdown.Enabled = externalValve3.Checked;
            if (externalValve3.Checked == false) ext3PosDropdown.SelectedIndex = 0;
        }

        /// <summary>
        /// Changes the info text based on the selections.
        /// </summary>
        private void UpdateInfoText()
        {
            // Without the branded advanced mode, the label is cleared first, but the checks below
            // can still set new text.
            if (!CompanyBrand.HasCMAdvancedMode)
                info.Text = string.Empty;

            // No info text is shown in advanced mode or for managers without valves.
            if (CMGlobals.Compat(InstrumentID).ColumnManagerType == ServerLibEnum.ColumnManagerTypes.NoValves || radioBtAdvanced.Checked == true)
            {
                info.Text = string.Empty;
                return;
            }

            // For WithValves, the first matching case wins, so a checked linked box takes priority
            // over the bypass and waste combinations.
            if (CMGlobals.Compat(InstrumentID).ColumnManagerType == ServerLibEnum.ColumnManagerTypes.WithValves)
            {
                // value1 and value2 are the localized names of positions -1 and -2, each prefixed
                // with a comma and a space so they can be appended.
                string value1 = ", " + Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-1");
                string value2 = ", " + Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-2");

                // For example, bypass on and waste off give the "1-7" range followed by the
                // ValvePosition_-2 name.
                if (linkedCheckBox.Checked && !iRemoteCM.HasValves)
                    info.Text = String.Format(Resources.GetString("ConfigurationForm_InfoString"), "1-2");
                else if (linkedCheckBox.Checked && iRemoteCM.HasValves)
                    info.Text = String.Format(Resources.GetString("ConfigurationForm_InfoString"), "1-2") + value2 + value1;
                else if (bypassCheckbox.Checked && wasteCheckbox.Checked)
                    info.Text = String.Format(Resources.GetString("ConfigurationForm_InfoString"), "1-6") + value2 + value1;
                else if (bypassCheckbox.Checked && !wasteCheckbox.Checked)
                    info.Text = String.Format(Resources.GetString("ConfigurationForm_InfoString"), "1-7") + value2;
                else if (iRemoteCM.HasValves && !bypassCheckbox.Checked && !wasteCheckbox.Checked)
                    info.Text = String.Format(Resources.GetString("ConfigurationForm_InfoString"), "1-8");
                else
                    info.Text = string.Empty;
            }
            else if (CMGlobals.Compat(InstrumentID).ColumnManagerType == ServerLibEnum.ColumnManagerTypes.AllLinkedColumns)
            {
                string value1 = ", " + Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-1");
                string value2 = ", " + Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-2");

                // AllLinkedColumns shows position "1". Both special position names are added only
                // when all three boxes are checked.
                if (linkedCheckBox.Checked && bypassCheckbox.Checked && wasteCheckbox.Checked)
                    info.Text = String.Format(Resources.GetString("ConfigurationForm_InfoString"), "1") + value2 + value1;
                else if (linkedCheckBox.Checked)
                    info.Text = String.Format(Resources.GetString("ConfigurationForm_InfoString"), "1");
                else
                    info.Text = string.Empty;
            }
        }

        /// <summary>
        /// Assigns initial states of check boxes.
        /// </summary>
        private void UpdateChoices()
        {
            // Check if the unit has no valves		
            bool b = !iRemoteCM.HasValves;
            // Linked is editable at load only for an AllLinkedColumns manager that has valves.
            bool d = (CMGlobals.Compat(InstrumentID).ColumnManagerType == ServerLibEnum.ColumnManagerTypes.AllLinkedColumns) && iRemoteCM.HasValves;

            // Cached here because radioBtSelect_CheckedChanged reads these flags to decide which
            // options the user may enable.
            isLinkedModeSupported = CMGlobals.Compat(InstrumentID).IsLinkedColumnsSupported;
            isBypassSupported = CMGlobals.Compat(InstrumentID).IsBypassSupported;
            isWasteSupported = CMGlobals.Compat(InstrumentID).IsWasteSupported;

            linkedCheckBox.Visible = CMGlobals.Compat(InstrumentID).IsLinkedColumnsSupported;
            bypassCheckbox.Visible = CMGlobals.Compat(InstrumentID).IsBypassSupported;
            wasteCheckbox.Visible = CMGlobals.Compat(InstrumentID).IsWasteSupported;

            // Linked is enabled only when it is supported and d holds.
            linkedCheckBox.Enabled = isLinkedModeSupported && d;
            // Bypass is editable at load only when the unit reports valves. Waste starts locked
            // and is unlocked only by the bypass or linked handlers.
            bypassCheckbox.Enabled = iRemoteCM.HasValves;
            wasteCheckbox.Enabled = false;

            // Setting Checked fires the checkbox handlers, which can change the enabled and
            // checked state of the other boxes. The order of these three assignments decides the
            // final state.
            linkedCheckBox.Checked = CMGlobals.Compat(InstrumentID).IsLinkedModeEnabled;
            bypassCheckbox.Checked = CMGlobals.Compat(InstrumentID).IsBypassEnabled;
            wasteCheckbox.Checked = CMGlobals.Compat(InstrumentID).IsWasteEnabled;

            // Without advanced support, only the simple button is shown.
            radioBtAdvanced.Visible = CMGlobals.Compat(InstrumentID).IsAdvancedModeSupported;
            // Changing this value fires radioBtSelect_CheckedChanged, which recomputes the enabled
            // state of the options.
            radioBtAdvanced.Checked = CMGlobals.Compat(InstrumentID).IsAdvancedModeEnabled;

            // Every remote driver interface is scanned to count the matching drivers.
            IInstrumentBase[] remoteList = Globals.s_IRemote.RemoteInterfaces;

            // Counts every driver whose type contains this driver's type as a substring.
            howManyColumnManagers = 0;
            foreach(IInstrumentBase driver in remoteList)
            {
                string instrType = driver.InstrumentType;
                if(instrType.Contains(Identity.Info().InstrumentType))
                    howManyColumnManagers++;
            }

            // Hide bypass, waste and linked options for units with no valves
            if (CMGlobals.Compat(InstrumentID).ColumnManagerType == ServerLibEnum.ColumnManagerTypes.NoValves)
            {
                // This overrides the support-based visibility set above for managers without
                // valves.
                bypassCheckbox.Visible = false;
                wasteCheckbox.Visible = false;
                linkedCheckBox.Visible = false;
            }
            else if (CMGlobals.Compat(InstrumentID).ColumnManagerType == ServerLibEnum.ColumnManagerTypes.WithValves)
            {
                // A manager that reports no valves always starts with linked checked.
                if (!iRemoteCM.HasValves)
                    linkedCheckBox.Checked = true;
            }
            else if (CMGlobals.Compat(InstrumentID).ColumnManagerType == ServerLibEnum.ColumnManagerTypes.AllLinkedColumns)
            {
                // Forcing linked on fires linked_CheckedChanged, which checks bypass and waste as
                // well.
                if (!iRemoteCM.HasValves)
                    linkedCheckBox.Checked = true;
            }

            // Disable Editing of Column Port for simple mode
            leftPosDropdown.Enabled = !radioBtSelect.Checked;
            // Set directly because radioBtSelect_CheckedChanged fires only when the stored mode
            // flips the radio pair. When the stored mode is simple, these lines are what lock the
            // dropdowns.
            leftPortsDropdown.Enabled = !radioBtSelect.Checked;
            rightPosDropdown.Enabled = !radioBtSelect.Checked;
            rightPortsDropdown.Enabled = !radioBtSelect.Checked;

            // filename and keyword are filled by reference before the driver help topic is
            // attached.
            F1HelpFilter.GetHelpID(ref filename, ref keyword);
            // Attaches the HelpID_ConfigureExtValves topic for this driver to the form.
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_ConfigureExtValves");
        }

        /// <summary>
        /// This procedure gets the Valve State and such upon form Load
        /// </summary>
        private void CMConfigurationForm_Load(object sender, System.EventArgs e)
        {
            // GetStatusUpdate runs last so that its baselines are final and change tracking starts
            // only after every load-time event has fired.
            UpdateChoices();
            // Runs after UpdateChoices so the label reflects the checkbox states left by its
            // cascades.
            UpdateInfoText();
            GetStatusUpdate();
        }
    }
}
