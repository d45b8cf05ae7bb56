/*
 * Shows a column-manager dialog with eight column positions. For each position it shows whether a
 * preheater is present and its stored setting, and it writes changed settings back when OK is
 * clicked. Building the form with a remote creates the controls, fills every dropdown with the
 * same two localized items and starts a realtime thread whose status events refresh the presence
 * texts. On activation the form loads the stored settings once, recomputes from the column map
 * which positions are shown, resumes updates and swaps in its own help ID; deactivation pauses
 * updates and restores the previous help ID. The dropdown handlers record each selected index and
 * raise a changed flag that gates the write, which stores index plus one for each visible position
 * and may then reread the settings and restart the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Microsoft.Samples;
using Talrelor.ACQUITY;

namespace Talrelor.DALLENOR
{
	/// <summary>
	/// Dialog for the column manager that shows, per fitted column position, whether a preheater is
	/// present, and lets each be set to active or active-disabled. Eight positions are laid out as
	/// controls numbered 1 to 8, read from instrument positions 0 to 7.
	/// </summary>
	[ ComVisible( false ) ]
	public class CMConfigPreheater : ConsoleForm
	{		
		#region Constructors
		/// <summary>
		/// Creates no remote link and no realtime thread, so InstrumentID stays empty and Dispose
		/// has to cope with a null thread.
		/// </summary>
		public CMConfigPreheater()
		{
			// Any exception while building the controls is logged rather than thrown, so the
			// caller still gets a form object.
			try
			{
				InitializeComponent();
			}
			catch( Exception errMsg )
			{
				TraceLog.WriteException( errMsg );
			}
		}

		public CMConfigPreheater(Talrelor.ACQUITY.Remote.IRemoteCM iRemote)
		{
			// One catch covers the whole setup, so if any step fails the error is logged and every
			// step after it is skipped, such as the dropdown filling, the panel hiding and the
			// image call.
			try
			{
				// Stored first because InstrumentID resolves from this field, and the column count
				// and instrument image calls further down use InstrumentID.
				iRemoteCM = iRemote;
				InitializeComponent();

				// Start the realtime thread, which updates the preheater 
				// status displays
				realtimeThread = new RealtimeThread( this );
				// Both handlers are removed again in Dispose, and updates are switched off there,
				// so status events stop reaching this form once it is torn down.
				realtimeThread.DisplayStatusDataEvent += new RealtimeThread.
					DisplayStatusDataHandler( realtimeThread_DisplayStatusDataEvent );
				realtimeThread.RealTimeThreadEvent += new RealtimeThread.
					RealTimeThreadHandler( realtimeThread_RealTimeThreadEvent );
				// Updates are also switched on at each activation and off at each deactivation.
				realtimeThread.EnableUpdates = true;

				//This is a hack to allow the images on this form to be translatable.
				const string AssemblyName       = "Talrelor.DALLENOR.CommonForms";
				const string UtilitiesAssembly  = "Talrelor.DALLENOR.Utilities";
				preheaterPresentBm              = ResourceHelper.LoadBitmap( AssemblyName, "Talrelor.DALLENOR.Images.OverTemp.gif", new Point( 0, 0 ) );
				preheaterNotPresentBm           = ResourceHelper.LoadBitmap( AssemblyName, "Talrelor.DALLENOR.Images.OverTempError.gif", new Point( 0, 0 ) );
				preheaterEnabledBm              = ResourceHelper.LoadBitmap( UtilitiesAssembly, "Talrelor.DALLENOR.Images.LeakSensor_Enabled.gif", new Point( 0, 0 ) );
            	preheaterDisabledBm             = ResourceHelper.LoadBitmap( UtilitiesAssembly, "Talrelor.DALLENOR.Images.LeakSensor_Disabled.gif", new Point( 0, 0 ) );

				// Root name of the localization resources that both dropdown item texts are looked
				// up from.
				String resourceFilename  = identityInfo.FilenameRoot;

				// Item order is fixed: index 0 is active and index 1 is active-disabled.
				// SetPreheaterConfiguration relies on this order when it adds 1 to the index.
				dropdown1.Items.AddRange( new Object[] { DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActive_1"  ),
														   DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActiveDisabled_2" )});
				dropdown2.Items.AddRange( new Object[] { DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActive_1"  ),
														   DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActiveDisabled_2" )});
				dropdown4.Items.AddRange( new Object[] { DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActive_1"  ),
														   DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActiveDisabled_2" )});
				dropdown6.Items.AddRange( new Object[] { DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActive_1"  ),
														   DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActiveDisabled_2" )});
				dropdown7.Items.AddRange( new Object[] { DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActive_1"  ),
														   DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActiveDisabled_2" )});
				dropdown8.Items.AddRange( new Object[] { DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActive_1"  ),
														   DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActiveDisabled_2" )});
				dropdown3.Items.AddRange( new Object[] { DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActive_1"  ),
														   DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActiveDisabled_2" )});
				dropdown5.Items.AddRange( new Object[] { DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActive_1"  ),
														   DallenorResources.GetICSEnumeration( resourceFilename, "tPreHeaterConfig", "PreHeaterActiveDisabled_2" )});

				// Each dropdown starts on the first item, active, until the stored setting is read
				// on first activation.
				dropdown1.SelectedIndex = 0;
				dropdown2.SelectedIndex = 0;
				dropdown3.SelectedIndex = 0;
				dropdown4.SelectedIndex = 0;
				dropdown5.SelectedIndex = 0;
				dropdown6.SelectedIndex = 0;
				dropdown7.SelectedIndex = 0;
				dropdown8.SelectedIndex = 0;
				originalHeight = this.Height + SystemInformation.CaptionHeight;
				// A two-column main module has no use for the right-hand column panel, so it is
				// hidden and the form narrows by its width to avoid an empty strip.
				if ( CMGlobals.Compat(InstrumentID).MainModuleNumColumns == 2 )
				{
					panel4Col.Visible = false;
					this.Width = this.Width - panel4Col.Width;
				}
				// The upper panel holds positions 1 and 2, so without aux support those positions
				// are hidden whatever the column map says.
				panelUpper.Visible = CompanyBrand.HasCMAuxSupport;
				// Only the upper panel is docked to the top, so its height is taken off the form
				// when it is hidden.
				if(!CompanyBrand.HasCMAuxSupport)
					this.Height = this.Height - panelUpper.Height;
				// Positions 7 and 8 sit in this panel. A WinForms control's Visible reads false
				// while its parent is hidden, so SetPreheaterConfiguration skips these positions
				// when the panel is hidden.
				this.panelLower.Visible = CompanyBrand.HasCMAuxSupport;

				CMGlobals.DrawInstrumentImage(InstrumentID, mainModule_pictureBox, topAux, bottomAux);
			}
			catch ( Exception e ) { TraceLog.WriteException( e ); }
		}
		#endregion


		#region Methods
		#region Constructors Methods
		/// <summary>
		/// Touches only the realtime thread, whether disposing is true or false; the base Form
		/// dispose releases the child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
        {
			// Null when the parameterless constructor was used.
			if ( realtimeThread != null )
			{
				realtimeThread.EnableUpdates = false;
				realtimeThread.DisplayStatusDataEvent -= new RealtimeThread.DisplayStatusDataHandler( realtimeThread_DisplayStatusDataEvent );
				realtimeThread.RealTimeThreadEvent -= new RealtimeThread.RealTimeThreadHandler( realtimeThread_RealTimeThreadEvent );
			}
			
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the docked layout. The upper panel (positions 1 and 2) docks at the top, and the
		/// lower panel (7 and 8) and the OK/Cancel strip dock at the bottom. The centre fill panel
		/// holds a two-column area (3 and 5) and a right-docked column (4 and 6). Most position
		/// controls start hidden, and DisplayModuleConfiguration sets their visibility on
		/// activation. Sizes and positions come from the form's resources through ApplyResources.
		/// Enter acts as the OK button and Escape as Cancel.
		/// </summary>
		private void InitializeComponent()
		{
    		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMConfigPreheater));
            this.localizationFilter1 = new LocalizationFilter();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelCM = new System.Windows.Forms.Panel();
            this.panel2Col = new System.Windows.Forms.Panel();
            this.readback3 = new ConsoleLabel();
            this.readback5 = new ConsoleLabel();
            this.dropdown5 = new ConsoleDropdown();
            this.dropdown3 = new ConsoleDropdown();
            this.num5 = new ConsoleLabel();
            this.mainModule_pictureBox = new System.Windows.Forms.PictureBox();
            this.num3 = new ConsoleLabel();
            this.panel4Col = new System.Windows.Forms.Panel();
            this.readback4 = new ConsoleLabel();
            this.dropdown4 = new ConsoleDropdown();
            this.dropdown6 = new ConsoleDropdown();
            this.num4 = new ConsoleLabel();
            this.readback6 = new ConsoleLabel();
            this.num6 = new ConsoleLabel();
            this.panelLower = new System.Windows.Forms.Panel();
            this.readback7 = new ConsoleLabel();
            this.readback8 = new ConsoleLabel();
            this.dropdown7 = new ConsoleDropdown();
            this.dropdown8 = new ConsoleDropdown();
            this.bottomAux = new System.Windows.Forms.PictureBox();
            this.num8 = new ConsoleLabel();
            this.num7 = new ConsoleLabel();
            this.panelUpper = new System.Windows.Forms.Panel();
            this.readback1 = new ConsoleLabel();
            this.readback2 = new ConsoleLabel();
            this.dropdown1 = new ConsoleDropdown();
            this.num2 = new ConsoleLabel();
            this.topAux = new System.Windows.Forms.PictureBox();
            this.dropdown2 = new ConsoleDropdown();
            this.num1 = new ConsoleLabel();
            this.panelOKCancel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.consoleButton2 = new ConsoleButton();
            this.consoleButton1 = new ConsoleButton();
            this.panelMain.SuspendLayout();
            this.panelCM.SuspendLayout();
            this.panel2Col.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.readback3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainModule_pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num3)).BeginInit();
            this.panel4Col.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.readback4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num6)).BeginInit();
            this.panelLower.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.readback7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomAux)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num7)).BeginInit();
            this.panelUpper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.readback1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topAux)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num1)).BeginInit();
            this.panelOKCancel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.consoleButton2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMain.Controls.Add(this.panelCM);
            this.panelMain.Controls.Add(this.panelLower);
            this.panelMain.Controls.Add(this.panelUpper);
            this.panelMain.Controls.Add(this.panelOKCancel);
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            this.panelMain.TabIndex = 249;
            // 
            // panelCM
            // 
            this.panelCM.Controls.Add(this.panel2Col);
            this.panelCM.Controls.Add(this.panel4Col);
            this.panelCM.Dock = System.Windows.Forms.DockStyle.Fill;
            resources.ApplyResources(this.panelCM, "panelCM");
            this.panelCM.Name = "panelCM";
            this.panelCM.TabIndex = 256;
            // 
            // panel2Col
            // 
            this.panel2Col.Controls.Add(this.readback3);
            this.panel2Col.Controls.Add(this.readback5);
            this.panel2Col.Controls.Add(this.dropdown5);
            this.panel2Col.Controls.Add(this.dropdown3);
            this.panel2Col.Controls.Add(this.num5);
            this.panel2Col.Controls.Add(this.mainModule_pictureBox);
            this.panel2Col.Controls.Add(this.num3);
            this.panel2Col.Dock = System.Windows.Forms.DockStyle.Fill;
            resources.ApplyResources(this.panel2Col, "panel2Col");
            this.panel2Col.Name = "panel2Col";
            this.panel2Col.TabIndex = 255;
            // 
            // readback3
            // 
            this.readback3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback3.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.readback3.ConsoleFontStyle = FontStyleType.Value;
            this.readback3.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback3.DecimalPlaces = -1;
            this.readback3.Exclusive = false;
            this.readback3.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.readback3.ForeColor = System.Drawing.Color.Navy;
            this.readback3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.readback3, "readback3");
            this.readback3.Name = "readback3";
            this.readback3.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.readback3.Offline = false;
            this.readback3.TabIndex = 254;
            this.readback3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.readback3.Visible = false;
            this.readback3.WordWrap = false;
            // 
            // readback5
            // 
            this.readback5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback5.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.readback5.ConsoleFontStyle = FontStyleType.Value;
            this.readback5.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback5.DecimalPlaces = -1;
            this.readback5.Exclusive = false;
            this.readback5.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.readback5.ForeColor = System.Drawing.Color.Navy;
            this.readback5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.readback5, "readback5");
            this.readback5.Name = "readback5";
            this.readback5.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.readback5.Offline = false;
            this.readback5.TabIndex = 255;
            this.readback5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.readback5.WordWrap = false;
            // 
            // dropdown5
            // 
            this.dropdown5.BackColor = System.Drawing.Color.White;
            this.dropdown5.ConsoleBackStyle = BackgroundStyleType.Update;
            this.dropdown5.ConsoleFontStyle = FontStyleType.State;
            this.dropdown5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dropdown5.Exclusive = true;
            this.dropdown5.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dropdown5.ForeColor = System.Drawing.Color.Navy;
            this.dropdown5.HasError = false;
            this.dropdown5.Images = null;
            this.dropdown5.ItemHeight = 13;
            resources.ApplyResources(this.dropdown5, "dropdown5");
            this.dropdown5.Name = "dropdown5";
            this.dropdown5.Offline = false;
            this.dropdown5.TabIndex = 253;
            this.dropdown5.ToolTip = "";
            this.dropdown5.Visible = false;
            this.dropdown5.SelectedIndexChanged += new System.EventHandler(this.dropdown5_Changed);
            // 
            // dropdown3
            // 
            this.dropdown3.BackColor = System.Drawing.Color.White;
            this.dropdown3.ConsoleBackStyle = BackgroundStyleType.Update;
            this.dropdown3.ConsoleFontStyle = FontStyleType.State;
            this.dropdown3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dropdown3.Exclusive = true;
            this.dropdown3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dropdown3.ForeColor = System.Drawing.Color.Navy;
            this.dropdown3.HasError = false;
            this.dropdown3.Images = null;
            this.dropdown3.ItemHeight = 13;
            resources.ApplyResources(this.dropdown3, "dropdown3");
            this.dropdown3.Name = "dropdown3";
            this.dropdown3.Offline = false;
            this.dropdown3.TabIndex = 252;
            this.dropdown3.ToolTip = "";
            this.dropdown3.Visible = false;
            this.dropdown3.SelectedIndexChanged += new System.EventHandler(this.dropdown3_Changed);
            // 
            // num5
            // 
            this.num5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num5.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.num5.ConsoleFontStyle = FontStyleType.Label;
            this.num5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num5.DecimalPlaces = 0;
            this.num5.Exclusive = false;
            this.num5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.num5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.num5, "num5");
            this.num5.Name = "num5";
            this.num5.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.num5.Offline = false;
            this.num5.TabIndex = 251;
            this.num5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.num5.Visible = false;
            this.num5.WordWrap = false;
            // 
            // mainModule_pictureBox
            // 
            this.mainModule_pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("mainModule_pictureBox.Image")));
            this.mainModule_pictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.mainModule_pictureBox, "mainModule_pictureBox");
            this.mainModule_pictureBox.Name = "mainModule_pictureBox";
            this.mainModule_pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.mainModule_pictureBox.TabIndex = 249;
            this.mainModule_pictureBox.TabStop = false;
            this.mainModule_pictureBox.Visible = false;
            // 
            // num3
            // 
            this.num3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num3.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.num3.ConsoleFontStyle = FontStyleType.Label;
            this.num3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num3.DecimalPlaces = 0;
            this.num3.Exclusive = false;
            this.num3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.num3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.num3, "num3");
            this.num3.Name = "num3";
            this.num3.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.num3.Offline = false;
            this.num3.TabIndex = 250;
            this.num3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.num3.Visible = false;
            this.num3.WordWrap = false;
            // 
            // panel4Col
            // 
            this.panel4Col.Controls.Add(this.readback4);
            this.panel4Col.Controls.Add(this.dropdown4);
            this.panel4Col.Controls.Add(this.dropdown6);
            this.panel4Col.Controls.Add(this.num4);
            this.panel4Col.Controls.Add(this.readback6);
            this.panel4Col.Controls.Add(this.num6);
            this.panel4Col.Dock = System.Windows.Forms.DockStyle.Right;
            resources.ApplyResources(this.panel4Col, "panel4Col");
            this.panel4Col.Name = "panel4Col";
            this.panel4Col.TabIndex = 253;
            // 
            // readback4
            // 
            this.readback4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback4.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.readback4.ConsoleFontStyle = FontStyleType.Value;
            this.readback4.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback4.DecimalPlaces = 0;
            this.readback4.Exclusive = false;
            this.readback4.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.readback4.ForeColor = System.Drawing.Color.Navy;
            this.readback4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.readback4, "readback4");
            this.readback4.Name = "readback4";
            this.readback4.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.readback4.Offline = false;
            this.readback4.TabIndex = 253;
            this.readback4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.readback4.Visible = false;
            this.readback4.WordWrap = false;
            // 
            // dropdown4
            // 
            this.dropdown4.BackColor = System.Drawing.Color.White;
            this.dropdown4.ConsoleBackStyle = BackgroundStyleType.Update;
            this.dropdown4.ConsoleFontStyle = FontStyleType.State;
            this.dropdown4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dropdown4.Exclusive = true;
            this.dropdown4.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dropdown4.ForeColor = System.Drawing.Color.Navy;
            this.dropdown4.HasError = false;
            this.dropdown4.Images = null;
            this.dropdown4.ItemHeight = 13;
            resources.ApplyResources(this.dropdown4, "dropdown4");
            this.dropdown4.Name = "dropdown4";
            this.dropdown4.Offline = false;
            this.dropdown4.TabIndex = 249;
            this.dropdown4.ToolTip = "";
            this.dropdown4.Visible = false;
            this.dropdown4.SelectedIndexChanged += new System.EventHandler(this.dropdown4_Changed);
            // 
            // dropdown6
            // 
            this.dropdown6.BackColor = System.Drawing.Color.White;
            this.dropdown6.ConsoleBackStyle = BackgroundStyleType.Update;
            this.dropdown6.ConsoleFontStyle = FontStyleType.State;
            this.dropdown6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dropdown6.Exclusive = true;
            this.dropdown6.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dropdown6.ForeColor = System.Drawing.Color.Navy;
            this.dropdown6.HasError = false;
            this.dropdown6.Images = null;
            this.dropdown6.ItemHeight = 13;
            resources.ApplyResources(this.dropdown6, "dropdown6");
            this.dropdown6.Name = "dropdown6";
            this.dropdown6.Offline = false;
            this.dropdown6.TabIndex = 250;
            this.dropdown6.ToolTip = "";
            this.dropdown6.Visible = false;
            this.dropdown6.SelectedIndexChanged += new System.EventHandler(this.dropdown6_Changed);
            // 
            // num4
            // 
            this.num4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num4.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.num4.ConsoleFontStyle = FontStyleType.Label;
            this.num4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num4.DecimalPlaces = 0;
            this.num4.Exclusive = false;
            this.num4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.num4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.num4, "num4");
            this.num4.Name = "num4";
            this.num4.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.num4.Offline = false;
            this.num4.TabIndex = 251;
            this.num4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.num4.Visible = false;
            this.num4.WordWrap = false;
            // 
            // readback6
            // 
            this.readback6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback6.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.readback6.ConsoleFontStyle = FontStyleType.Value;
            this.readback6.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback6.DecimalPlaces = 0;
            this.readback6.Exclusive = false;
            this.readback6.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.readback6.ForeColor = System.Drawing.Color.Navy;
            this.readback6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.readback6, "readback6");
            this.readback6.Name = "readback6";
            this.readback6.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.readback6.Offline = false;
            this.readback6.TabIndex = 248;
            this.readback6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.readback6.WordWrap = false;
            // 
            // num6
            // 
            this.num6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num6.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.num6.ConsoleFontStyle = FontStyleType.Label;
            this.num6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num6.DecimalPlaces = 0;
            this.num6.Exclusive = false;
            this.num6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.num6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.num6, "num6");
            this.num6.Name = "num6";
            this.num6.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.num6.Offline = false;
            this.num6.TabIndex = 252;
            this.num6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.num6.Visible = false;
            this.num6.WordWrap = false;
            // 
            // panelLower
            // 
            this.panelLower.Controls.Add(this.readback7);
            this.panelLower.Controls.Add(this.readback8);
            this.panelLower.Controls.Add(this.dropdown7);
            this.panelLower.Controls.Add(this.dropdown8);
            this.panelLower.Controls.Add(this.bottomAux);
            this.panelLower.Controls.Add(this.num8);
            this.panelLower.Controls.Add(this.num7);
            this.panelLower.Dock = System.Windows.Forms.DockStyle.Bottom;
            resources.ApplyResources(this.panelLower, "panelLower");
            this.panelLower.Name = "panelLower";
            this.panelLower.TabIndex = 256;
            // 
            // readback7
            // 
            this.readback7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback7.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.readback7.ConsoleFontStyle = FontStyleType.Value;
            this.readback7.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback7.DecimalPlaces = -1;
            this.readback7.Exclusive = false;
            this.readback7.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.readback7.ForeColor = System.Drawing.Color.Navy;
            this.readback7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.readback7, "readback7");
            this.readback7.Name = "readback7";
            this.readback7.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.readback7.Offline = false;
            this.readback7.TabIndex = 250;
            this.readback7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.readback7.Visible = false;
            this.readback7.WordWrap = false;
            // 
            // readback8
            // 
            this.readback8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback8.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.readback8.ConsoleFontStyle = FontStyleType.Value;
            this.readback8.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback8.DecimalPlaces = -1;
            this.readback8.Exclusive = false;
            this.readback8.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.readback8.ForeColor = System.Drawing.Color.Navy;
            this.readback8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.readback8, "readback8");
            this.readback8.Name = "readback8";
            this.readback8.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.readback8.Offline = false;
            this.readback8.TabIndex = 251;
            this.readback8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.readback8.WordWrap = false;
            // 
            // dropdown7
            // 
            this.dropdown7.BackColor = System.Drawing.Color.White;
            this.dropdown7.ConsoleBackStyle = BackgroundStyleType.Update;
            this.dropdown7.ConsoleFontStyle = FontStyleType.State;
            this.dropdown7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dropdown7.Exclusive = true;
            this.dropdown7.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dropdown7.ForeColor = System.Drawing.Color.Navy;
            this.dropdown7.HasError = false;
            this.dropdown7.Images = null;
            this.dropdown7.ItemHeight = 13;
            resources.ApplyResources(this.dropdown7, "dropdown7");
            this.dropdown7.Name = "dropdown7";
            this.dropdown7.Offline = false;
            this.dropdown7.TabIndex = 248;
            this.dropdown7.ToolTip = "";
            this.dropdown7.Visible = false;
            this.dropdown7.SelectedIndexChanged += new System.EventHandler(this.dropdown7_Changed);
            // 
            // dropdown8
            // 
            this.dropdown8.BackColor = System.Drawing.Color.White;
            this.dropdown8.ConsoleBackStyle = BackgroundStyleType.Update;
            this.dropdown8.ConsoleFontStyle = FontStyleType.State;
            this.dropdown8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dropdown8.Exclusive = true;
            this.dropdown8.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dropdown8.ForeColor = System.Drawing.Color.Navy;
            this.dropdown8.HasError = false;
            this.dropdown8.Images = null;
            this.dropdown8.ItemHeight = 13;
            resources.ApplyResources(this.dropdown8, "dropdown8");
            this.dropdown8.Name = "dropdown8";
            this.dropdown8.Offline = false;
            this.dropdown8.TabIndex = 249;
            this.dropdown8.ToolTip = "";
            this.dropdown8.Visible = false;
            this.dropdown8.SelectedIndexChanged += new System.EventHandler(this.dropdown8_Changed);
            // 
            // bottomAux
            // 
            this.bottomAux.Image = ((System.Drawing.Image)(resources.GetObject("bottomAux.Image")));
            this.bottomAux.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.bottomAux, "bottomAux");
            this.bottomAux.Name = "bottomAux";
            this.bottomAux.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.bottomAux.TabIndex = 245;
            this.bottomAux.TabStop = false;
            this.bottomAux.Visible = false;
            // 
            // num8
            // 
            this.num8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num8.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.num8.ConsoleFontStyle = FontStyleType.Label;
            this.num8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num8.DecimalPlaces = 0;
            this.num8.Exclusive = false;
            this.num8.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.num8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.num8, "num8");
            this.num8.Name = "num8";
            this.num8.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.num8.Offline = false;
            this.num8.TabIndex = 247;
            this.num8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.num8.Visible = false;
            this.num8.WordWrap = false;
            // 
            // num7
            // 
            this.num7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num7.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.num7.ConsoleFontStyle = FontStyleType.Label;
            this.num7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num7.DecimalPlaces = 0;
            this.num7.Exclusive = false;
            this.num7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.num7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.num7, "num7");
            this.num7.Name = "num7";
            this.num7.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.num7.Offline = false;
            this.num7.TabIndex = 246;
            this.num7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.num7.Visible = false;
            this.num7.WordWrap = false;
            // 
            // panelUpper
            // 
            this.panelUpper.Controls.Add(this.readback1);
            this.panelUpper.Controls.Add(this.readback2);
            this.panelUpper.Controls.Add(this.dropdown1);
            this.panelUpper.Controls.Add(this.num2);
            this.panelUpper.Controls.Add(this.topAux);
            this.panelUpper.Controls.Add(this.dropdown2);
            this.panelUpper.Controls.Add(this.num1);
            this.panelUpper.Dock = System.Windows.Forms.DockStyle.Top;
            resources.ApplyResources(this.panelUpper, "panelUpper");
            this.panelUpper.Name = "panelUpper";
            this.panelUpper.TabIndex = 255;
            // 
            // readback1
            // 
            this.readback1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback1.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.readback1.ConsoleFontStyle = FontStyleType.Value;
            this.readback1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback1.DecimalPlaces = -1;
            this.readback1.Exclusive = false;
            this.readback1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.readback1.ForeColor = System.Drawing.Color.Navy;
            this.readback1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.readback1, "readback1");
            this.readback1.Name = "readback1";
            this.readback1.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.readback1.Offline = false;
            this.readback1.TabIndex = 252;
            this.readback1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.readback1.Visible = false;
            this.readback1.WordWrap = false;
            // 
            // readback2
            // 
            this.readback2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.readback2.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.readback2.ConsoleFontStyle = FontStyleType.Value;
            this.readback2.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.readback2.DecimalPlaces = -1;
            this.readback2.Exclusive = false;
            this.readback2.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.readback2.ForeColor = System.Drawing.Color.Navy;
            this.readback2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.readback2, "readback2");
            this.readback2.Name = "readback2";
            this.readback2.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.readback2.Offline = false;
            this.readback2.TabIndex = 253;
            this.readback2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.readback2.WordWrap = false;
            // 
            // dropdown1
            // 
            this.dropdown1.BackColor = System.Drawing.Color.White;
            this.dropdown1.ConsoleBackStyle = BackgroundStyleType.Update;
            this.dropdown1.ConsoleFontStyle = FontStyleType.State;
            this.dropdown1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dropdown1.Exclusive = true;
            this.dropdown1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dropdown1.ForeColor = System.Drawing.Color.Navy;
            this.dropdown1.HasError = false;
            this.dropdown1.Images = null;
            this.dropdown1.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.dropdown1.ItemHeight = 13;
            resources.ApplyResources(this.dropdown1, "dropdown1");
            this.dropdown1.Name = "dropdown1";
            this.dropdown1.Offline = false;
            this.dropdown1.TabIndex = 250;
            this.dropdown1.ToolTip = "";
            this.dropdown1.Visible = false;
            this.dropdown1.SelectedIndexChanged += new System.EventHandler(this.dropdown1_Changed);
            // 
            // num2
            // 
            this.num2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num2.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.num2.ConsoleFontStyle = FontStyleType.Label;
            this.num2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num2.DecimalPlaces = 0;
            this.num2.Exclusive = false;
            this.num2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.num2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.num2, "num2");
            this.num2.Name = "num2";
            this.num2.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.num2.Offline = false;
            this.num2.TabIndex = 249;
            this.num2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.num2.Visible = false;
            this.num2.WordWrap = false;
            // 
            // topAux
            // 
            this.topAux.Image = ((System.Drawing.Image)(resources.GetObject("topAux.Image")));
            this.topAux.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.topAux, "topAux");
            this.topAux.Name = "topAux";
            this.topAux.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.topAux.TabIndex = 247;
            this.topAux.TabStop = false;
            this.topAux.Visible = false;
            // 
            // dropdown2
            // 
            this.dropdown2.BackColor = System.Drawing.Color.White;
            this.dropdown2.ConsoleBackStyle = BackgroundStyleType.Update;
            this.dropdown2.ConsoleFontStyle = FontStyleType.State;
            this.dropdown2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dropdown2.Exclusive = true;
            this.dropdown2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dropdown2.ForeColor = System.Drawing.Color.Navy;
            this.dropdown2.HasError = false;
            this.dropdown2.Images = null;
            this.dropdown2.ItemHeight = 13;
            resources.ApplyResources(this.dropdown2, "dropdown2");
            this.dropdown2.Name = "dropdown2";
            this.dropdown2.Offline = false;
            this.dropdown2.TabIndex = 251;
            this.dropdown2.ToolTip = "";
            this.dropdown2.Visible = false;
            this.dropdown2.SelectedIndexChanged += new System.EventHandler(this.dropdown2_Changed);
            // 
            // num1
            // 
            this.num1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.num1.ConsoleBackStyle = BackgroundStyleType.Borderless;
            this.num1.ConsoleFontStyle = FontStyleType.Label;
            this.num1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.num1.DecimalPlaces = 0;
            this.num1.Exclusive = false;
            this.num1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.num1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(95)))), ((int)(((byte)(110)))));
            this.num1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.num1, "num1");
            this.num1.Name = "num1";
            this.num1.NumericFormat = ConsoleLabel.NumericFormatEnum.Auto;
            this.num1.Offline = false;
            this.num1.TabIndex = 248;
            this.num1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.num1.Visible = false;
            this.num1.WordWrap = false;
            // 
            // panelOKCancel
            // 
            this.panelOKCancel.Controls.Add(this.label4);
            this.panelOKCancel.Controls.Add(this.consoleButton2);
            this.panelOKCancel.Controls.Add(this.consoleButton1);
            this.panelOKCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            resources.ApplyResources(this.panelOKCancel, "panelOKCancel");
            this.panelOKCancel.Name = "panelOKCancel";
            this.panelOKCancel.TabIndex = 252;
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.label4.TabIndex = 241;
            // 
            // consoleButton2
            // 
            this.consoleButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.consoleButton2.BackColor = System.Drawing.Color.GreenYellow;
            this.consoleButton2.ConsoleBackStyle = BackgroundStyleType.General;
            this.consoleButton2.ConsoleFontStyle = FontStyleType.Button;
            this.consoleButton2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.consoleButton2.Exclusive = false;
            this.consoleButton2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.consoleButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.consoleButton2.ForeColor = System.Drawing.Color.Black;
            this.consoleButton2.HasError = false;
            this.consoleButton2.ImageIndex = 0;
            this.consoleButton2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.consoleButton2, "consoleButton2");
            this.consoleButton2.Name = "consoleButton2";
            this.consoleButton2.Offline = false;
            this.consoleButton2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.consoleButton2.TabIndex = 240;
            this.consoleButton2.ToolTip = "";
            this.consoleButton2.UseVisualStyleBackColor = false;
            this.consoleButton2.Click += new System.EventHandler(this.ok_Clicked);
            // 
            // consoleButton1
            // 
            this.consoleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.consoleButton1.BackColor = System.Drawing.Color.GreenYellow;
            this.consoleButton1.ConsoleBackStyle = BackgroundStyleType.General;
            this.consoleButton1.ConsoleFontStyle = FontStyleType.Button;
            this.consoleButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.consoleButton1.Exclusive = false;
            this.consoleButton1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.consoleButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.consoleButton1.ForeColor = System.Drawing.Color.Black;
            this.consoleButton1.HasError = false;
            this.consoleButton1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.consoleButton1, "consoleButton1");
            this.consoleButton1.Name = "consoleButton1";
            this.consoleButton1.Offline = false;
            this.consoleButton1.TabIndex = 239;
            this.consoleButton1.ToolTip = "";
            this.consoleButton1.UseVisualStyleBackColor = false;
            // 
            // CMConfigPreheater
            // 
            this.AcceptButton = this.consoleButton2;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.CancelButton = this.consoleButton1;
            this.ClientSize = new System.Drawing.Size(575, 320);
            this.ControlBox = false;
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CMConfigPreheater";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            resources.ApplyResources(this, "$this");
            this.Deactivate += new System.EventHandler(this.CMConfigPreheater_Deactivate);
            this.Load += new System.EventHandler(this.CMConfigPreheater_Load);
            this.Activated += new System.EventHandler(this.CMConfigPreheater_Activated);
            this.panelMain.ResumeLayout(false);
            this.panelCM.ResumeLayout(false);
            this.panel2Col.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.readback3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainModule_pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num3)).EndInit();
            this.panel4Col.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.readback4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num6)).EndInit();
            this.panelLower.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.readback7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomAux)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num7)).EndInit();
            this.panelUpper.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.readback1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readback2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topAux)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropdown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num1)).EndInit();
            this.panelOKCancel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.consoleButton2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region Realtime Thread Control Methods
		/// <summary>
		/// Supplies the status object the realtime thread passes on to DisplayStatusDataEvent.
		/// </summary>
		private void realtimeThread_RealTimeThreadEvent(out object statusObject)
		{
			// The status is looked up by instrument ID, so it depends on InstrumentID having
			// resolved from the remote.
			statusObject = InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteCM>.StatusXml( InstrumentID );
		}

		/// <summary>
		/// The status XML passed in is ignored; presence is queried again for each position.
		/// </summary>
		private void realtimeThread_DisplayStatusDataEvent( object oStatusXml )
		{
			try
			{
				// Exceptions from the eight presence queries are logged here, so a failed refresh
				// does not propagate out of this event handler.
				IsPreHeaterPresent(); 
			}
			catch( Exception errMsg )
			{
				TraceLog.WriteException( errMsg );
			}
		}
		#endregion

		#region Activation Methods
		private void CMConfigPreheater_Activated(object sender, System.EventArgs e)
		{
			// Reads the stored settings only on the first activation, so coming back to the dialog
			// does not overwrite choices the operator has not yet saved.
			if( firstPass )//fixes a slight delay.
				GetPreHeaterConfiguration();
			// Turned back on because Deactivate switches updates off whenever the dialog loses
			// focus.
			realtimeThread.EnableUpdates = true;

			// Runs on every activation, so position visibility always follows the current column
			// map. The visibility it sets also decides which positions OK writes.
			DisplayModuleConfiguration();


            // Saves the current help ID into filename and keyword so Deactivate can restore it.
            F1HelpFilter.GetHelpID(ref filename, ref keyword);
            // Must follow GetHelpID, because otherwise the saved ID would be this dialog's own and
            // Deactivate would restore that instead of the previous one.
            F1HelpFilter.SetDriverHelp( Identity.Info(), this, "HelpID_ConfigurePreheaters" );
		}

		/// <summary>
		/// Resolved once from the remote's Name and cached. Stays empty when there is no remote or
		/// when reading Name throws.
		/// </summary>
		public String InstrumentID
		{
			// While the cached value is empty, every read asks the remote's Name again, so a later
			// read can still succeed after an earlier one failed.
			get
			{
				try
				{
					if (string.IsNullOrEmpty(instrumentID))
					{
						if (iRemoteCM != null)
							instrumentID = iRemoteCM.Name;
					}
				}
				catch { }
				return instrumentID;
			}
		}

		private void CMConfigPreheater_Deactivate(object sender, System.EventArgs e)
		{
			// Pauses status refreshes while another window is active.
			realtimeThread.EnableUpdates = false;
			// Hands back the help file and keyword saved in Activated.
			F1HelpFilter.SetPreviousHelpID( filename, keyword );
		}
		#endregion

		#region User Methods
		/// <summary>
		/// Called on each status update. For each position 0 to 7 it gets the mapped value with
		/// GetMapValue, asks CMGlobals whether a preheater is there and writes one of two localized
		/// texts to that position's readback. Hidden positions are written too.
		/// </summary>
		private void IsPreHeaterPresent()
		{
			string             isPresent    = "true";
			
			// Both texts are looked up again on every refresh.
			string   preHeaterPresentText    = Resources.GetString( "CMPreheater_Present" );
			string    preHeaterMissingText   = Resources.GetString( "CMPreheater_NotPresent" );
			// The result is compared with "true" exactly, so any other string, including a
			// different case, shows as not present.
			readback1.Text   =( CMGlobals.IsPreHeaterPresent( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 0 ) ) == isPresent ) ? preHeaterPresentText : preHeaterMissingText;
			readback2.Text   =( CMGlobals.IsPreHeaterPresent( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 1 ) ) == isPresent ) ? preHeaterPresentText : preHeaterMissingText;
			readback3.Text   =( CMGlobals.IsPreHeaterPresent( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 2 ) ) == isPresent ) ? preHeaterPresentText : preHeaterMissingText;
			readback4.Text   =( CMGlobals.IsPreHeaterPresent( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 3 ) ) == isPresent ) ? preHeaterPresentText : preHeaterMissingText;
			readback5.Text   =( CMGlobals.IsPreHeaterPresent( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 4 ) ) == isPresent ) ? preHeaterPresentText : preHeaterMissingText;
			readback6.Text   =( CMGlobals.IsPreHeaterPresent( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 5 ) ) == isPresent ) ? preHeaterPresentText : preHeaterMissingText;
			readback7.Text   =( CMGlobals.IsPreHeaterPresent( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 6 ) ) == isPresent ) ? preHeaterPresentText : preHeaterMissingText;
			readback8.Text   =( CMGlobals.IsPreHeaterPresent( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 7 ) ) == isPresent ) ? preHeaterPresentText : preHeaterMissingText;
		}

		/// <summary>
		/// Loads the stored setting for each position into its dropdown; the other members read the
		/// selection afterwards through the config fields.
		/// </summary>
		private void GetPreHeaterConfiguration()
		{
			// Selection is by text, so the returned string has to equal one of the two item texts
			// added in the constructor for the matching config field to follow.
			dropdown1.Text = CMGlobals.GetPreHeaterConfig( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 0 ) );
			dropdown2.Text = CMGlobals.GetPreHeaterConfig( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 1 ) );
			dropdown3.Text = CMGlobals.GetPreHeaterConfig( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 2 ) );
			dropdown4.Text = CMGlobals.GetPreHeaterConfig( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 3 ) );
			dropdown5.Text = CMGlobals.GetPreHeaterConfig( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 4 ) );
			dropdown6.Text = CMGlobals.GetPreHeaterConfig( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 5 ) );
			dropdown7.Text = CMGlobals.GetPreHeaterConfig( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 6 ) );
			dropdown8.Text = CMGlobals.GetPreHeaterConfig( InstrumentID, CMGlobals.Compat(InstrumentID).GetMapValue( 7 ) );
			firstPass      = false;
			// Cleared after the eight assignments because any of them that changes a selection
			// fires that dropdown's change handler, which sets this flag. If the flag stayed set,
			// OK would write back the values that were just loaded.
			preheaterConfigChanged = false;
		}

		/// <summary>
		/// Worked example: with dropdown3 on active-disabled, config3 is 1, so 2 is stored for the
		/// position that GetMapValue(2) returns, and active would store 1.
		/// </summary>
		private void SetPreheaterConfiguration()
		{
			// Only positions whose dropdown is visible are written. Visibility comes from
			// DisplayModuleConfiguration, so an unfitted position keeps its stored value.
			if ( preheaterConfigChanged )
			{
				// Visible also reads false when a parent panel is hidden, so positions in the
				// right column of a two-column module are skipped, as are the upper and lower
				// panels without aux support.
				if ( dropdown1.Visible == true )
					CMGlobals.Compat(InstrumentID).SetPreheaterConfig( config1 + 1, CMGlobals.Compat(InstrumentID).GetMapValue( 0 ) );
				if ( dropdown2.Visible == true )
					CMGlobals.Compat(InstrumentID).SetPreheaterConfig( config2 + 1, CMGlobals.Compat(InstrumentID).GetMapValue( 1 ) );
				if ( dropdown3.Visible == true )
					CMGlobals.Compat(InstrumentID).SetPreheaterConfig( config3 + 1, CMGlobals.Compat(InstrumentID).GetMapValue( 2 ) );
				if ( dropdown4.Visible == true )
					CMGlobals.Compat(InstrumentID).SetPreheaterConfig( config4 + 1, CMGlobals.Compat(InstrumentID).GetMapValue( 3 ) );
				if ( dropdown5.Visible == true )
					CMGlobals.Compat(InstrumentID).SetPreheaterConfig( config5 + 1, CMGlobals.Compat(InstrumentID).GetMapValue( 4 ) );
				if ( dropdown6.Visible == true )
					CMGlobals.Compat(InstrumentID).SetPreheaterConfig( config6 + 1, CMGlobals.Compat(InstrumentID).GetMapValue( 5 ) );
				if ( dropdown7.Visible == true )
					CMGlobals.Compat(InstrumentID).SetPreheaterConfig( config7 + 1, CMGlobals.Compat(InstrumentID).GetMapValue( 6 ) );
				if ( dropdown8.Visible == true )
					CMGlobals.Compat(InstrumentID).SetPreheaterConfig( config8 + 1, CMGlobals.Compat(InstrumentID).GetMapValue( 7 ) );

				// All writes above happen before this prompt, so they stay stored whatever the
				// prompt returns.
				string message     = Resources.GetString( "TopForm_RestartConsoleMsg" );
				string caption     = Resources.GetString( "TopForm_ConfigChanged_MsgBox_Caption" );
				MessageBoxButtons b = MessageBoxButtons.OK;
				DialogResult      d = DallenorMessageBox.Show( message, caption, b );
				// Settings are reread and the application restarts only when the message box
				// returns OK.
				if( d == DialogResult.OK )
				{
					CMGlobals.Compat(InstrumentID).RereadConfigParameters( true );
					// Application.Restart closes the running application and starts a new
					// instance, so nothing after this call in the dialog is relied on.
					Application.Restart(); 
				}
			}
		}

		/// <summary>
		/// Records the raw index, 0 for active and 1 for active-disabled, in the item order set in
		/// the constructor. The other seven handlers do the same for their own position.
		/// </summary>
		private void dropdown1_Changed(object sender, System.EventArgs e)
		{
			config1 = dropdown1.SelectedIndex;
			preheaterConfigChanged = true;
		}

		private void dropdown2_Changed(object sender, System.EventArgs e)
		{
			config2 = dropdown2.SelectedIndex;
			preheaterConfigChanged = true;
		}

		private void dropdown3_Changed(object sender, System.EventArgs e)
		{
			config3 = dropdown3.SelectedIndex;
			preheaterConfigChanged = true;
		}

		private void dropdown4_Changed(object sender, System.EventArgs e)
		{
			config4 = dropdown4.SelectedIndex;
			preheaterConfigChanged = true;
		}

		private void dropdown5_Changed(object sender, System.EventArgs e)
		{
			config5 = dropdown5.SelectedIndex;
			preheaterConfigChanged = true;
		}

		private void dropdown6_Changed(object sender, System.EventArgs e)
		{
			config6 = dropdown6.SelectedIndex;
			preheaterConfigChanged = true;
		}

		/// <summary>
		/// The button's DialogResult is OK, so the form closes after this handler returns whether
		/// or not anything was stored.
		/// </summary>
		private void ok_Clicked(object sender, System.EventArgs e)
		{
			SetPreheaterConfiguration(); 
		}

		/// <summary>
		/// Example: a ColumnsMap of {0,0,1,0,2,0,0,0} shows only positions 3 and 5, with their
		/// number labels reading "1" and "2", and hides the controls of the other six positions.
		/// </summary>
		private void DisplayModuleConfiguration()
		{
			// The map has to hold at least eight entries; positions 0 to 7 are indexed directly.
			int []iMap = CMGlobals.Compat(InstrumentID).ColumnsMap;

			// A zero entry means no column at this position, and all three of its controls are
			// hidden. Any other value is shown as the column number.
			if ( iMap[0] == 0 )
			{
				num1.Visible = false;
				if ( readback1 != null ) readback1.Visible = false;
				if ( dropdown1 != null ) dropdown1.Visible = false;
			}
			else
			{
				num1.Visible = true;
				if ( readback1 != null ) readback1.Visible = true;
				if ( dropdown1 != null ) dropdown1.Visible = true;
				num1.Text = Convert.ToString( iMap[0] );
			}

			if ( iMap[1] == 0 )
			{
				num2.Visible = false;
				if ( readback2 != null ) readback2.Visible = false;
				if ( dropdown2 != null ) dropdown2.Visible = false;
			}
			else
			{
				num2.Visible = true;
				if ( readback2 != null ) readback2.Visible = true;
				if ( dropdown2 != null ) dropdown2.Visible = true;
				num2.Text = Convert.ToString( iMap[1] );
			}

			if ( iMap[2] == 0 )
			{
				num3.Visible = false;
				if ( readback3 != null ) readback3.Visible = false;
				if ( dropdown3 != null ) dropdown3.Visible = false;
			}
			else
			{
				num3.Visible = true;
				if ( readback3 != null ) readback3.Visible = true;
				if ( dropdown3 != null ) dropdown3.Visible = true;
				num3.Text = Convert.ToString( iMap[2] );
			}

			if ( iMap[3] == 0 )
			{
				num4.Visible = false;
				if ( readback4 != null ) readback4.Visible = false;
				if ( dropdown4 != null ) dropdown4.Visible = false;
			}
			else
			{
				num4.Visible = true;
				if ( readback4 != null ) readback4.Visible = true;
				if ( dropdown4 != null ) dropdown4.Visible = true;
				num4.Text = Convert.ToString( iMap[3] );
			}

			if ( iMap[4] == 0 )
			{
				num5.Visible = false;
				if ( readback5 != null ) readback5.Visible = false;
				if ( dropdown5 != null ) dropdown5.Visible = false;
			}
			else
			{
				num5.Visible = true;
				if ( readback5 != null ) readback5.Visible = true;
				if ( dropdown5 != null ) dropdown5.Visible = true;
				num5.Text = Convert.ToString( iMap[4] );
			}

			if ( iMap[5] == 0 )
			{
				num6.Visible = false;
				if ( readback6 != null ) readback6.Visible = false;
				if ( dropdown6 != null ) dropdown6.Visible = false;
			}
			else
			{
				num6.Visible = true;
				if ( readback6 != null ) readback6.Visible = true;
				if ( dropdown6 != null ) dropdown6.Visible = true;
				num6.Text = Convert.ToString( iMap[5] );
			}

			if ( iMap[6] == 0 )
			{
				num7.Visible = false;
				if ( readback7 != null ) readback7.Visible = false;
				if ( dropdown7 != null ) dropdown7.Visible = false;
			}
			else
			{
				num7.Visible = true;
				if ( readback7 != null ) readback7.Visible = true;
				if ( dropdown7 != null ) dropdown7.Visible = true;
				num7.Text = Convert.ToString( iMap[6] );
			}

			if ( iMap[7] == 0 )
			{
				num8.Visible = false;
				if ( readback8 != null ) readback8.Visible = false;
				if ( dropdown8 != null ) dropdown8.Visible = false;
			}
			else
			{
				num8.Visible = true;
				if ( readback8 != null ) readback8.Visible = true;
				if ( dropdown8 != null ) dropdown8.Visible = true;
				num8.Text = Convert.ToString( iMap[7] );
			}

		}

		/// <summary>
		/// Like every change handler, this also fires when the constructor or
		/// GetPreHeaterConfiguration changes the selection, not only when the operator picks an
		/// item.
		/// </summary>
		private void dropdown7_Changed(object sender, System.EventArgs e)
		{
			config7 = dropdown7.SelectedIndex;
			preheaterConfigChanged = true;
		}

		private void dropdown8_Changed(object sender, System.EventArgs e)
		{
			config8 = dropdown8.SelectedIndex;
			preheaterConfigChanged = true;
		}

		/// <summary>
		/// Intentionally empty: all setup happens in the constructor and in Activated.
		/// </summary>
		private void CMConfigPreheater_Load(object sender, System.EventArgs e)
		{
		
		}
		#endregion
		#endregion

		#region Fields
		/// <summary>
		/// The dropdowns offer only the first two of these.
		/// </summary>
		public enum PreheaterConfig { Active, ActiveDisabled, Passive };

		#region Constructor Fields
		/// <summary> Interface to the LC module's remote component </summary>
		protected Talrelor.ACQUITY.Remote.IRemoteCM iRemoteCM = null;
		protected bool			firstStatus   = false;
		/// <summary>
		/// Read once at construction; its FilenameRoot names the resources for the dropdown item
		/// texts.
		/// </summary>
		protected IdentityInfo	identityInfo  = Identity.Info();
		/// <summary>
		/// Created only by the constructor that takes a remote, and detached again in Dispose.
		/// </summary>
		protected RealtimeThread realtimeThread;
		/// <summary>
		/// filename and keyword hold the help file and keyword in effect before this dialog
		/// activated. GetHelpID fills them and Deactivate hands them back.
		/// </summary>
		protected string filename;
		protected string keyword;
		protected LocalizationFilter localizationFilter1;
		/// <summary> Boolean value that tests if this is the first pass after open form due to annoying delay on display form. </summary>
		private bool firstPass = true;

		private int originalHeight = 0;

		/// <summary>
		/// The eight config fields hold the last selected index per position, 0 or 1, set by the
		/// change handlers and read only by SetPreheaterConfiguration. configN pairs with dropdownN
		/// and map position N-1.
		/// </summary>
		private int config1;
		private int config2;
		private int config3;
		private int config4;
		private int config5;
		private int config6;
		private int config7;
		private int config8;

		/// <summary>
		/// Set by the change handlers of the dropdowns, and cleared once the stored settings are
		/// read. SetPreheaterConfiguration writes nothing while it is false.
		/// </summary>
		private bool preheaterConfigChanged = false;

		// Images used on this form
		private Bitmap preheaterPresentBm = null;
		private Bitmap preheaterNotPresentBm = null;
		private Bitmap preheaterEnabledBm = null;
		private Bitmap preheaterDisabledBm = null;

		public Control bottomControl;

		/// <summary>
		/// Empty until InstrumentID reads the remote's Name successfully.
		/// </summary>
		private string instrumentID = "";
		#endregion
		#region Control Fields
		/// <summary>
		/// Each position N uses numN, readbackN and dropdownN, spread over panelUpper (1, 2),
		/// panel2Col (3, 5), panel4Col (4, 6) and panelLower (7, 8).
		/// </summary>
		private System.Windows.Forms.Panel panelLower;
		private System.Windows.Forms.Panel panelUpper;
		private System.Windows.Forms.Panel panelCM;
		private System.Windows.Forms.Panel panel2Col;
		private System.Windows.Forms.Panel panel4Col;
		private System.Windows.Forms.PictureBox topAux;
		private System.Windows.Forms.PictureBox bottomAux;
		private ConsoleLabel num1;
		public ConsoleDropdown dropdown1;
		protected ConsoleLabel readback2;
		protected ConsoleLabel readback1;
		private ConsoleLabel num2;
		private System.Windows.Forms.PictureBox mainModule_pictureBox;
		public ConsoleDropdown dropdown2;
		public ConsoleDropdown dropdown3;
		private ConsoleLabel num3;
		private ConsoleLabel num4;
		protected ConsoleLabel readback3;
		public ConsoleDropdown dropdown4;
		public ConsoleDropdown dropdown5;
		private ConsoleLabel num5;
		protected ConsoleLabel readback5;
		protected ConsoleLabel readback4;
		public ConsoleDropdown dropdown6;
		private ConsoleLabel num6;
		protected ConsoleLabel readback6;
		private ConsoleLabel num7;
		private ConsoleLabel num8;
		protected ConsoleLabel readback7;
		protected ConsoleLabel readback8;
		public ConsoleDropdown dropdown7;
		public ConsoleDropdown dropdown8;
		private System.Windows.Forms.Panel panelMain;
		private System.Windows.Forms.Panel panelOKCancel;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// consoleButton2 is OK and runs ok_Clicked; consoleButton1 is Cancel and closes the dialog
		/// without storing anything.
		/// </summary>
		private ConsoleButton consoleButton2;
		private ConsoleButton consoleButton1;
		#endregion
		#endregion		
    }
}
