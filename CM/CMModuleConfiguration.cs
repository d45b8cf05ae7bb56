/*
 * Dialog that edits how a column manager's positions are numbered across one main module of two or
 * four positions and up to two auxiliary modules. Each time the form is activated it reads
 * configuration XML from the remote object, stores the column count and the auxiliary presence and
 * enable flags in fields, and calls DrawModuleConfiguration. That method shows the combo boxes
 * this combination uses, fills them with position numbers and overlays the stored map. The
 * column-count dropdown and the checkboxes change the fields and redraw. OK checks the visible
 * boxes, writes any new map to the remote-backed settings and may restart the application.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.DirectoryServices;

namespace Talrelor.ACQUITY
{
	public class CMModuleConfiguration :  Form
	{	

		/// <summary>
		/// Help ID saved by ModuleConfiguration_Activated and linklabel1_Click, and restored by
		/// ModuleConfiguration_Deactivate; filename and keyword are written and read together.
		/// </summary>
		private string filename;
		private string keyword;

		/// <summary>
		/// Each value equals the column count it names, so casting to int gives 2 or 4.
		/// </summary>
		public enum NumColumns : int
		{
			Two =2,
			Four = 4
		}
        
        private System.DirectoryServices.DirectoryEntry directoryEntry1;

		/// <summary>
		/// Set only by the constructor that takes a remote. Its ColumnManagerConfig supplies the
		/// XML, and its Name selects the CMGlobals.Compat object that okbutton_Click writes to.
		/// </summary>
		private Talrelor.ACQUITY.Remote.IRemoteCM iRemoteCM = null;
		
		/// <summary>
		/// Holds 0 until the config is parsed or the dropdown changes, then 2 or 4.
		/// DrawModuleConfiguration branches on it and okbutton_Click saves it.
		/// </summary>
		private int mainModuleNumCol = 0;

		/// <summary>
		/// The has flags come only from the config XML. The enabled flags start there and then
		/// follow the checkboxes.
		/// </summary>
		private bool hasCHC1 = false;
		private bool hasCHC2 = false;
		private bool enabledCHC1 = false;
		private bool enabledCHC2 = false;
		/// <summary>
		/// Recolored copies of the module images, built once in the constructor and reused on every
		/// redraw.
		/// </summary>
		private Bitmap main2ColBitmap;
		private Bitmap main4ColBitmap;
		private Bitmap topAuxBitmap;
		private Bitmap bottomAuxBitmap;
		private System.Windows.Forms.Panel panelDesc;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private Talrelor.ACQUITY.ConsoleLabel consoleLabel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panelMainCM;
		private System.Windows.Forms.ComboBox comboBox6;
		private System.Windows.Forms.ComboBox comboBox5;
		private System.Windows.Forms.ComboBox comboBox4;
		private System.Windows.Forms.ComboBox comboBox3;

		/// <summary>
		/// Index order is upper auxiliary 1–2, main module 1–4, lower auxiliary 1–2 (see the
		/// constructor). Only the constructor with a remote fills this array, and
		/// DrawModuleConfiguration and GetValidColumnsMap index all eight entries.
		/// </summary>
		private System.Windows.Forms.ComboBox[] comboBox = new System.Windows.Forms.ComboBox[8];

		/// <summary>
		/// Filled from the ColumnsMap1..8 nodes when DrawModuleConfiguration runs with init true. A
		/// position stored as "0" keeps 0 here. okbutton_Click compares the new map against it to
		/// decide whether anything changed.
		/// </summary>
		private int[] initialColumnsMap = new int[8];

		/// <summary>
		/// Set by okbutton_Click when the new map differs from initialColumnsMap in any position.
		/// </summary>
		private bool mapChanged = false;
		private System.Windows.Forms.PictureBox mainModule_pictureBox;
		private Talrelor.ACQUITY.ConsoleDropdown numColumns;
		private System.Windows.Forms.Panel panelUpAUX;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.ComboBox comboBox1;
		private Talrelor.ACQUITY.ConsoleCheckBox CHC_1;
		private System.Windows.Forms.PictureBox CHC1_pictureBox;
		private System.Windows.Forms.Panel panelBottomAUX;
		private System.Windows.Forms.ComboBox comboBox8;
		private System.Windows.Forms.ComboBox comboBox7;
		private Talrelor.ACQUITY.ConsoleCheckBox CHC_2;
		private System.Windows.Forms.PictureBox CHC2_pictureBox;
		private System.Windows.Forms.Panel panelOKCancel;
		private Talrelor.ACQUITY.ConsoleButton cancelButton;
		private Talrelor.ACQUITY.ConsoleButton okbutton;
		private System.Windows.Forms.Label label1;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Builds only the designer controls. It leaves the comboBox array and iRemoteCM unset, and
        /// any exception is logged rather than thrown.
        /// </summary>
        public CMModuleConfiguration()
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
				TraceLog.WriteException(ex);
			}
		}

        /// <summary>
        /// Builds the controls and then sets up everything the event handlers depend on: the
        /// dropdown items, the comboBox array, the remote and the recolored bitmaps.
        /// </summary>
        public CMModuleConfiguration(Talrelor.ACQUITY.Remote.IRemoteCM iRemote)
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
                InitializeComponent();
				AutoScaleMode = AutoScaleMode.Font;

				/* Load resource strings differently in this constructor (than in the constructor above)
				 * because they are ListControls.
				*/

				numColumns.Items.Clear();
				// Adding "two" before "four" makes index 0 mean 2 columns and index 1 mean 4
				// columns. mainModuleNumColumns_Changed depends on that order.
				numColumns.Items.Add(Resources.GetString("NumColumns_2"));
				numColumns.Items.Add(Resources.GetString("NumColumns_4"));

                // DrawModuleConfiguration refers to the same boxes both by field name and through
                // this array, so both must point at the same instances.
                comboBox[0] = comboBox1;			//comboBox[0] - upper AUX, position 1
				comboBox[1] = comboBox2;			//comboBox[1] - upper AUX, position 2
				comboBox[2] = comboBox3;			//comboBox[2] - main module, position 1
				comboBox[3] = comboBox4;			//comboBox[3] - main module, position 2
				comboBox[4] = comboBox5;			//comboBox[4] - main module, position 3
				comboBox[5] = comboBox6;			//comboBox[5] - main module, position 4
				comboBox[6] = comboBox7;			//comboBox[6] - lower AUX, position 1
				comboBox[7] = comboBox8;			//comboBox[7] - lower AUX, position 2

				iRemoteCM = iRemote;
		
				// These swatch images supply only their top-left pixel color to
				// LoadBitmapAndReplaceColors.
				Bitmap lightGreenBitmap = LoadBitmap("LightGreen.jpg")	;
				Bitmap darkGreenBitmap = LoadBitmap("DarkGreen.jpg");
				Bitmap lightPurpleBitmap = LoadBitmap("LightPurple.jpg")	;
				Bitmap darkPurpleBitmap = LoadBitmap("DarkPurple.jpg");
				Bitmap lightOrangeBitmap = LoadBitmap("LightOrange.jpg");
				Bitmap darkOrangeBitmap = LoadBitmap("DarkOrange.jpg");

				// In the two-column image, black becomes dark green and red becomes light green.
				// Pure green and blue pixels are left unchanged.
				this.main2ColBitmap = CMModuleConfiguration.LoadBitmapAndReplaceColors("CMMain2.gif",
					new Bitmap[] {darkGreenBitmap, lightGreenBitmap});	
				// Four swatches, so all four key colors are replaced: black and red become purple,
				// green and blue become green.
				this.main4ColBitmap = CMModuleConfiguration.LoadBitmapAndReplaceColors("CMMain4.gif",
						new Bitmap[] {darkPurpleBitmap, lightPurpleBitmap, darkGreenBitmap, lightGreenBitmap});	     
				this.topAuxBitmap = CMModuleConfiguration.LoadBitmapAndReplaceColors("CMAux.gif",
						new Bitmap[] {darkOrangeBitmap, lightOrangeBitmap});	
				// The same GIF is loaded again, so the top and bottom images are separate bitmaps
				// with their own colors.
				this.bottomAuxBitmap = CMModuleConfiguration.LoadBitmapAndReplaceColors("CMAux.gif",
					new Bitmap[] {darkPurpleBitmap, lightPurpleBitmap});	

				//set background to same as Console's
				BackgroundStyleType bst = BackgroundStyleType.White;
				Object odos = ConsoleStyles.GetColor(bst);

				ConsoleStyles.ChangeBackground(this, bst);

				// Display AUX parameters only if CompanyBrand specifies it
				panelUpAUX.Visible = CompanyBrand.HasCMAuxSupport;
				// Only the upper panel's height is subtracted when auxiliary modules are not
				// supported.
				if(!CompanyBrand.HasCMAuxSupport)
					this.Height -= panelUpAUX.Height;
				panelBottomAUX.Visible	= CompanyBrand.HasCMAuxSupport;
			}
			catch
			{
			}
		}
		
		//Loads bitmaps from the Acquity Console project and returns it as a
		//System.Drawing.Image object
		public static Bitmap LoadBitmap(string name)
		{
			System.Reflection.Assembly assembly;
			System.IO.Stream stream;

			assembly = System.Reflection.Assembly.GetExecutingAssembly();
			// The name is appended to a fixed resource prefix, so callers pass only the bare file
			// name, such as "CMAux.gif".
			stream = assembly.GetManifestResourceStream("Talrelor.ACQUITY.Images." + name);
			return new Bitmap(stream);
		}

		/// <summary>
		/// Replaces key colors in an embedded image. Black, red, green and blue map to the top-left
		/// pixel of colors[0] through colors[3], and only the first colors.Length keys are used.
		/// With two swatches, only black and red pixels change.
		/// </summary>
		public static Bitmap LoadBitmapAndReplaceColors(string name, Bitmap[] colors)
		{
			Bitmap image = LoadBitmap(name);

			// SetPixel throws on indexed pixel formats, so indexed images are first drawn into a
			// 24bpp copy (Mono draws into no 16bpp bitmap).
			if(image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format4bppIndexed ||
				image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
			{
				// The image is redrawn at its own size into an RGB bitmap so that SetPixel can be
				// used. Transparent or palette effects do not carry over into the copy.
				Bitmap tmp = new Bitmap(image.Width, image.Height,
					System.Drawing.Imaging.PixelFormat.Format24bppRgb);

				using(Graphics g = Graphics.FromImage(tmp))
				{
					g.DrawImage(image, 0, 0);
				}

				image = tmp;
			}

			// Only the RGB parts of these keys matter, because the comparison below drops the
			// alpha byte.
			Color[] oldColors = new Color[]
			{
				Color.FromArgb(0, 0, 0, 0),
				Color.FromArgb(0, 255, 0, 0),
				Color.FromArgb(0, 0, 255, 0),
				Color.FromArgb(0, 0, 0, 255)
			};

			// Slots that have no swatch default to white. They are only used when colors.Length
			// reaches that slot.
			Color[] newColors = new Color[]
			{
				colors[0].GetPixel(0, 0),
				colors[1].GetPixel(0, 0),
				Color.White,
				Color.White
			};

			if(colors.Length > 2)
				newColors[2] = colors[2].GetPixel(0, 0);
			if(colors.Length > 3)
				newColors[3] = colors[3].GetPixel(0, 0);

			for(int x = 0; x < image.Width; x++)
			{
				for(int y = 0; y < image.Height; y++)
				{
					Color color = image.GetPixel(x, y);

					// `color` is read before any SetPixel call and the keys are all different. A
					// pixel matches at most one key, so it is replaced at most once.
					for(int i = 0; i < colors.Length; i++)
					{
						// Masking with 0xFFFFFF ignores alpha. For example, an opaque red pixel
						// 0xFFFF0000 and the key 0x00FF0000 both reduce to 0xFF0000 and match.
						if((color.ToArgb() & 0xFFFFFF) ==
							(oldColors[i].ToArgb() & 0xFFFFFF))
						{
							image.SetPixel(x, y, newColors[i]);
						}
					}
				}
			}

			return image;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code


		/// <summary>
		/// The checkboxes reach their handlers here through Click. DrawModuleConfiguration
		/// separately detaches and re-attaches the same handlers on CheckedChanged.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMModuleConfiguration));
            this.directoryEntry1 = new System.DirectoryServices.DirectoryEntry();
            this.panelDesc = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.consoleLabel1 = new Talrelor.ACQUITY.ConsoleLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelBottomAUX = new System.Windows.Forms.Panel();
            this.comboBox8 = new System.Windows.Forms.ComboBox();
            this.comboBox7 = new System.Windows.Forms.ComboBox();
            this.CHC_2 = new Talrelor.ACQUITY.ConsoleCheckBox();
            this.CHC2_pictureBox = new System.Windows.Forms.PictureBox();
            this.panelOKCancel = new System.Windows.Forms.Panel();
            this.cancelButton = new Talrelor.ACQUITY.ConsoleButton();
            this.okbutton = new Talrelor.ACQUITY.ConsoleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panelMainCM = new System.Windows.Forms.Panel();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.mainModule_pictureBox = new System.Windows.Forms.PictureBox();
            this.numColumns = new Talrelor.ACQUITY.ConsoleDropdown();
            this.panelUpAUX = new System.Windows.Forms.Panel();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.CHC_1 = new Talrelor.ACQUITY.ConsoleCheckBox();
            this.CHC1_pictureBox = new System.Windows.Forms.PictureBox();
            this.panelDesc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panelBottomAUX.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CHC_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CHC2_pictureBox)).BeginInit();
            this.panelOKCancel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okbutton)).BeginInit();
            this.panelMainCM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainModule_pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColumns)).BeginInit();
            this.panelUpAUX.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CHC_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CHC1_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // panelDesc
            // 
            this.panelDesc.Controls.Add(this.linkLabel1);
            this.panelDesc.Controls.Add(this.consoleLabel1);
            resources.ApplyResources(this.panelDesc, "panelDesc");
            this.panelDesc.Name = "panelDesc";
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklabel1_Click);
            // 
            // consoleLabel1
            // 
            resources.ApplyResources(this.consoleLabel1, "consoleLabel1");
            this.consoleLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.consoleLabel1.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.White;
            this.consoleLabel1.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Text;
            this.consoleLabel1.DecimalPlaces = -1;
            this.consoleLabel1.Exclusive = false;
            this.consoleLabel1.ForeColor = System.Drawing.Color.Navy;
            this.consoleLabel1.Name = "consoleLabel1";
            this.consoleLabel1.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
            this.consoleLabel1.Offline = false;
            this.consoleLabel1.WordWrap = false;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.panelBottomAUX);
            this.panel2.Controls.Add(this.panelOKCancel);
            this.panel2.Controls.Add(this.panelMainCM);
            this.panel2.Controls.Add(this.panelUpAUX);
            this.panel2.Controls.Add(this.panelDesc);
            this.panel2.Name = "panel2";
            // 
            // panelBottomAUX
            // 
            this.panelBottomAUX.Controls.Add(this.comboBox8);
            this.panelBottomAUX.Controls.Add(this.comboBox7);
            this.panelBottomAUX.Controls.Add(this.CHC_2);
            this.panelBottomAUX.Controls.Add(this.CHC2_pictureBox);
            resources.ApplyResources(this.panelBottomAUX, "panelBottomAUX");
            this.panelBottomAUX.Name = "panelBottomAUX";
            // 
            // comboBox8
            // 
            this.comboBox8.BackColor = System.Drawing.Color.White;
            this.comboBox8.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox8, "comboBox8");
            this.comboBox8.Name = "comboBox8";
            // 
            // comboBox7
            // 
            this.comboBox7.BackColor = System.Drawing.Color.White;
            this.comboBox7.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox7, "comboBox7");
            this.comboBox7.Name = "comboBox7";
            // 
            // CHC_2
            // 
            this.CHC_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.CHC_2.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.White;
            this.CHC_2.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Text;
            this.CHC_2.Exclusive = false;
            resources.ApplyResources(this.CHC_2, "CHC_2");
            this.CHC_2.ForeColor = System.Drawing.Color.Navy;
            this.CHC_2.HasError = false;
            this.CHC_2.Name = "CHC_2";
            this.CHC_2.Offline = false;
            this.CHC_2.ToolTip = "";
            this.CHC_2.UseVisualStyleBackColor = false;
            this.CHC_2.Click += new System.EventHandler(this.CHC2checkbox_Changed);
            // 
            // CHC2_pictureBox
            // 
            resources.ApplyResources(this.CHC2_pictureBox, "CHC2_pictureBox");
            this.CHC2_pictureBox.Name = "CHC2_pictureBox";
            this.CHC2_pictureBox.TabStop = false;
            // 
            // panelOKCancel
            // 
            this.panelOKCancel.Controls.Add(this.cancelButton);
            this.panelOKCancel.Controls.Add(this.okbutton);
            this.panelOKCancel.Controls.Add(this.label1);
            resources.ApplyResources(this.panelOKCancel, "panelOKCancel");
            this.panelOKCancel.Name = "panelOKCancel";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackColor = System.Drawing.Color.GreenYellow;
            this.cancelButton.ConsoleBackStyle = default(Talrelor.ACQUITY.BackgroundStyleType);
            this.cancelButton.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.MessageBox;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Exclusive = false;
            this.cancelButton.ForeColor = System.Drawing.Color.Black;
            this.cancelButton.HasError = false;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Offline = false;
            this.cancelButton.ToolTip = "";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okbutton
            // 
            resources.ApplyResources(this.okbutton, "okbutton");
            this.okbutton.BackColor = System.Drawing.Color.GreenYellow;
            this.okbutton.ConsoleBackStyle = default(Talrelor.ACQUITY.BackgroundStyleType);
            this.okbutton.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.MessageBox;
            this.okbutton.Exclusive = false;
            this.okbutton.ForeColor = System.Drawing.Color.Black;
            this.okbutton.HasError = false;
            this.okbutton.Name = "okbutton";
            this.okbutton.Offline = false;
            this.okbutton.ToolTip = "";
            this.okbutton.UseVisualStyleBackColor = false;
            this.okbutton.Click += new System.EventHandler(this.okbutton_Click);
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panelMainCM
            // 
            this.panelMainCM.Controls.Add(this.comboBox6);
            this.panelMainCM.Controls.Add(this.comboBox5);
            this.panelMainCM.Controls.Add(this.comboBox4);
            this.panelMainCM.Controls.Add(this.comboBox3);
            this.panelMainCM.Controls.Add(this.mainModule_pictureBox);
            this.panelMainCM.Controls.Add(this.numColumns);
            resources.ApplyResources(this.panelMainCM, "panelMainCM");
            this.panelMainCM.Name = "panelMainCM";
            // 
            // comboBox6
            // 
            this.comboBox6.BackColor = System.Drawing.Color.White;
            this.comboBox6.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox6, "comboBox6");
            this.comboBox6.Name = "comboBox6";
            // 
            // comboBox5
            // 
            this.comboBox5.BackColor = System.Drawing.Color.White;
            this.comboBox5.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox5, "comboBox5");
            this.comboBox5.Name = "comboBox5";
            // 
            // comboBox4
            // 
            this.comboBox4.BackColor = System.Drawing.Color.White;
            this.comboBox4.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox4, "comboBox4");
            this.comboBox4.Name = "comboBox4";
            // 
            // comboBox3
            // 
            this.comboBox3.BackColor = System.Drawing.Color.White;
            this.comboBox3.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox3, "comboBox3");
            this.comboBox3.Name = "comboBox3";
            // 
            // mainModule_pictureBox
            // 
            resources.ApplyResources(this.mainModule_pictureBox, "mainModule_pictureBox");
            this.mainModule_pictureBox.Name = "mainModule_pictureBox";
            this.mainModule_pictureBox.TabStop = false;
            // 
            // numColumns
            // 
            this.numColumns.BackColor = System.Drawing.Color.White;
            this.numColumns.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Control;
            this.numColumns.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Text;
            this.numColumns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.numColumns.Exclusive = false;
            resources.ApplyResources(this.numColumns, "numColumns");
            this.numColumns.ForeColor = System.Drawing.Color.Navy;
            this.numColumns.HasError = false;
            this.numColumns.Images = null;
            this.numColumns.Name = "numColumns";
            this.numColumns.Offline = false;
            this.numColumns.ToolTip = "";
            this.numColumns.SelectedIndexChanged += new System.EventHandler(this.mainModuleNumColumns_Changed);
            // 
            // panelUpAUX
            // 
            this.panelUpAUX.Controls.Add(this.comboBox2);
            this.panelUpAUX.Controls.Add(this.comboBox1);
            this.panelUpAUX.Controls.Add(this.CHC_1);
            this.panelUpAUX.Controls.Add(this.CHC1_pictureBox);
            resources.ApplyResources(this.panelUpAUX, "panelUpAUX");
            this.panelUpAUX.Name = "panelUpAUX";
            // 
            // comboBox2
            // 
            this.comboBox2.BackColor = System.Drawing.Color.White;
            this.comboBox2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox2, "comboBox2");
            this.comboBox2.Name = "comboBox2";
            // 
            // comboBox1
            // 
            this.comboBox1.BackColor = System.Drawing.Color.White;
            this.comboBox1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            // 
            // CHC_1
            // 
            this.CHC_1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.CHC_1.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.White;
            this.CHC_1.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Text;
            this.CHC_1.Exclusive = false;
            resources.ApplyResources(this.CHC_1, "CHC_1");
            this.CHC_1.ForeColor = System.Drawing.Color.Navy;
            this.CHC_1.HasError = false;
            this.CHC_1.Name = "CHC_1";
            this.CHC_1.Offline = false;
            this.CHC_1.ToolTip = "";
            this.CHC_1.UseVisualStyleBackColor = false;
            this.CHC_1.Click += new System.EventHandler(this.CHC1checkbox_Changed);
            // 
            // CHC1_pictureBox
            // 
            resources.ApplyResources(this.CHC1_pictureBox, "CHC1_pictureBox");
            this.CHC1_pictureBox.Name = "CHC1_pictureBox";
            this.CHC1_pictureBox.TabStop = false;
            // 
            // CMModuleConfiguration
            // 
            this.AcceptButton = this.okbutton;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.ForeColor = System.Drawing.Color.Navy;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CMModuleConfiguration";
            this.ShowInTaskbar = false;
            this.Deactivate += new System.EventHandler(this.ModuleConfiguration_Deactivate);
            this.Load += new System.EventHandler(this.ModuleConfiguration_Load);
            this.Activated += new System.EventHandler(this.ModuleConfiguration_Activated);
            this.panelDesc.ResumeLayout(false);
            this.panelDesc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panelBottomAUX.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CHC_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CHC2_pictureBox)).EndInit();
            this.panelOKCancel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okbutton)).EndInit();
            this.panelMainCM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainModule_pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColumns)).EndInit();
            this.panelUpAUX.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CHC_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CHC1_pictureBox)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/* This function performs a validation of the column map. A valid column map has
		 * to satisfy one of 3 conditions:
		 * 1.  numUsedPositions = 2, sum = 3, product = 2
		 * or
		 * 2.  numUsedPositions = 4, sum = 10, product = 24
		 * or
		 * 3.  numUsedPositions = 6, sum = 21, product = 720
		 */
		private int[] GetValidColumnsMap()
		{			
			// Returns an eight-slot map of the numbers chosen in the visible boxes. It returns
			// null when a visible box has no integer selection, or when the count, sum and product
			// of the chosen numbers do not equal those of 1..n for n of 2, 4 or 6.
			int[] columnsMap;

			// Positions whose box is hidden stay 0. The stored map uses 0 for the same meaning.
			int [] map = new int[8];
            columnsMap = map;

			int numUsedPositions = 0;
			int sum = 0;
			int product = 1;

			for(int i=0; i<8; i++)
			{
				// Visibility set by DrawModuleConfiguration decides which positions take part, so
				// the map follows what is currently shown.
				if(comboBox[i].Visible)
				{
					// Items are added as boxed ints, so this cast needs an int item. A visible box
					// with no selected item makes the map invalid.
					if(!(comboBox[i].SelectedItem is int))
						return null;
					columnsMap[i] = (int) comboBox[i].SelectedItem;
					numUsedPositions = numUsedPositions +1;
					sum = sum + columnsMap[i];
					product = product * columnsMap[i];
				}
			}

			// For example, in the two-column layout with no auxiliary modules, boxes 3 and 5
			// holding 1 and 2 give count 2, sum 3 and product 2, which is valid. Holding 2 and 2
			// gives sum 4, so null is returned.
			if((numUsedPositions==2 && sum==3 && product==2) ||
				(numUsedPositions==4 && sum==10 && product==24) || 
				(numUsedPositions==6 && sum==21 && product==720) )

				return columnsMap;
			else
				return null;
		}
		 
		/// <summary>
		/// The map is validated first. A changed map is then written, the user is told a restart is
		/// needed, and the dialog result is set to OK.
		/// </summary>
		private void okbutton_Click(object sender, System.EventArgs e)
		{
			int[] columnsMap;

			//check that the columns map is valid
			columnsMap = GetValidColumnsMap();

			//If columnsMap is not valid, display a message box
			if(columnsMap==null)
			{
				// Returning before DialogResult is set keeps the dialog open so the user can
				// correct the positions.
				AcquityMessageBox.Show(Resources.GetString("ColumnsMap_Error"), 
					Resources.GetString("ModuleConfiguration_Caption"), 
					MessageBoxButtons.OK, AcquityMessageBox.MessageType.Error);
				return ;
			}

			//Check if the configuration changed
			for (int i=0; i<8; i++)
			{
				// All eight slots are compared, so showing or hiding a position also counts as a
				// change because its value moves to or from 0.
				if (initialColumnsMap[i] != columnsMap[i])
					mapChanged = true;
			}

			if(mapChanged == true)
			{
				//only set the values in the remote if an actual column
				//map is selected
				CMGlobals.Compat(iRemoteCM.Name).SetCM_ANumColumns(this.mainModuleNumCol);
				CMGlobals.Compat(iRemoteCM.Name).SetUpperModuleEnabled(enabledCHC1);
				CMGlobals.Compat(iRemoteCM.Name).SetLowerModuleEnabled(enabledCHC2);
				CMGlobals.Compat(iRemoteCM.Name).SetColumnsMap(columnsMap);
				CMGlobals.Compat(iRemoteCM.Name).RedrawModule = true;
 
                string sMsg = string.Empty;
                
                //Message to user - change in parameters will take effect when console is restarted
                if (CMGlobals.Compat(iRemoteCM.Name).ColumnManagerType == Remote.ServerLibEnum.ColumnManagerTypes.eCmCTC ||
						CMGlobals.Compat(iRemoteCM.Name).ColumnManagerType == Remote.ServerLibEnum.ColumnManagerTypes.eCmCTO)
                {
                    sMsg = Resources.GetString("TopForm_RestartConsoleMsg");
                }
                else
                {
					sMsg = Resources.GetString("TopForm_RestartInstrumentAndConsoleMsg");
                }

                string sCaption = Resources.GetString("TopForm_ConfigChanged_MsgBox_Caption");
                MessageBoxButtons mbb = MessageBoxButtons.OK;

                // The box offers only an OK button, so the reset-and-restart block below depends
                // on its return value being OK.
                DialogResult mbr =
                    AcquityMessageBox.Show(sMsg,
                    sCaption,
                    mbb, AcquityMessageBox.MessageType.Error);

				// Reset the column manager and restart if the user clicked OK
				if (mbr == DialogResult.OK)
				{
					// Tell the firmware or driver that the parameters have changed
					iRemoteCM.ResetColumnManager();

					// Tell the console that it should reread the configuration parameters
					CMGlobals.Compat(iRemoteCM.Name).RereadConfigParameters(true);

					// Reached only after the column manager is reset and the console has been told
					// to reread its parameters.
					Application.Restart();
				}
			}
			// Also reached when the map did not change, which closes a modal dialog without
			// writing anything.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Closes the dialog without writing anything. The button's DialogResult is Cancel.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Runs on every activation. Because it redraws with init true, the combo boxes return to
		/// the stored map each time the form regains focus, and edits not yet applied with OK are
		/// lost.
		/// </summary>
		private void ModuleConfiguration_Activated(object sender, System.EventArgs e)
		{
			//Called the first time you instantiate this dialog box and
			//everytime you click on the dialog box after clicking off of it.
            //We're going to grab info from the Remote on how the Column Mgr
            //is configured so that we may display content in this dialog box
            //accordingly
            

			string cmBaseConfig = "";
			System.Xml.XmlDocument cmDocument = null;
			System.Xml.XmlNode cmRoot;

            cmBaseConfig = iRemoteCM.ColumnManagerConfig;

            if (cmBaseConfig != null && cmBaseConfig != "")
            {

                cmDocument = new System.Xml.XmlDocument();
                // A null resolver stops LoadXml from fetching external DTDs or entities that the
                // config string refers to.
                cmDocument.XmlResolver = null;
                cmDocument.LoadXml(cmBaseConfig);
                cmRoot = cmDocument.DocumentElement;

                // Any text other than "2" selects four columns. A missing node makes the indexer
                // return null, and the InnerText access then throws.
                if (cmRoot["CM-ANumColumns"].InnerText.Equals("2"))
                {
                    this.mainModuleNumCol = 2;
                    numColumns.Text = Resources.GetString("NumColumns_2");
                }
                else
                {
                    this.mainModuleNumCol = 4;
                    numColumns.Text = Resources.GetString("NumColumns_4");
                }

                // Convert.ToBoolean accepts "True" or "False" in any letter case and throws
                // FormatException for any other text.
                this.hasCHC1 = System.Convert.ToBoolean(cmRoot["HasCHC-A1"].InnerText);
                this.hasCHC2 = System.Convert.ToBoolean(cmRoot["HasCHC-A2"].InnerText);
                this.enabledCHC1 = System.Convert.ToBoolean(cmRoot["EnabledCHC-A1"].InnerText);
                this.enabledCHC2 = System.Convert.ToBoolean(cmRoot["EnabledCHC-A2"].InnerText);

                DrawModuleConfiguration(true);
            }

			// Saves the current help ID before switching to this dialog's help topic. Deactivate
			// restores it.
			F1HelpFilter.GetHelpID(ref filename, ref keyword);							// Save before clearing HelpID
			F1HelpFilter.SetDriverHelp(Identity.Info(),	this, "HelpID_ConfigureCM");
		}
		private void ModuleConfiguration_Deactivate(object sender, System.EventArgs e)
		{
			// Puts back the help ID saved when the dialog was activated.
			F1HelpFilter.SetPreviousHelpID(filename, keyword);
		}

		private void ModuleConfiguration_Load(object sender, System.EventArgs e)
		{
		}

		private void mainModuleNumColumns_Changed(object sender, System.EventArgs e)
		{
			// Index 0 means two columns and index 1 means four, matching the order the constructor
			// adds the items.
			switch (this.numColumns.SelectedIndex)
            {
				case 0:
				{
                    this.mainModuleNumCol = 2;

					break;
				}
				case 1:
				{
					this.mainModuleNumCol = 4;
					
					// A four-column main module with the lower auxiliary checked is rejected. OK
					// stays disabled until a later redraw enables it again.
					if (this.CHC_2.Checked)
                    {
                        AcquityMessageBox.Show(Resources.GetString("ModuleConfiguration_Invalid"), 
                            Resources.GetString("ModuleConfiguration_Caption"), 
                            MessageBoxButtons.OK, AcquityMessageBox.MessageType.Error);

                        this.okbutton.Enabled = false;
                    }

					break;
				}
			}

			// Uses init false, so the stored map is not overlaid and initialColumnsMap is left as
			// loaded.
			DrawModuleConfiguration(false);
		}
		
		private void CHC1checkbox_Changed(object sender, System.EventArgs e)
		{
			// The field follows the checkbox, and the redraw picks the layout from it.
			this.enabledCHC1 = this.CHC_1.Checked;
			
			DrawModuleConfiguration(false);
		}
		private void CHC2checkbox_Changed(object sender, System.EventArgs e)
		{
			this.enabledCHC2 = this.CHC_2.Checked;

			DrawModuleConfiguration(false);
		}

		/// <summary>
		/// Rebuilds the position boxes for the current column count and auxiliary flags. With init
		/// true, it then overlays the stored map from the remote. When no branch matches, such as
		/// two columns with only the lower auxiliary present, all boxes stay hidden and empty.
		/// </summary>
		private void DrawModuleConfiguration(bool init)
		{
			//remove the event handlers for them to prevent unnecessary code executions
			CHC_1.CheckedChanged -= new System.EventHandler(this.CHC1checkbox_Changed);
			CHC_2.CheckedChanged -= new System.EventHandler(this.CHC2checkbox_Changed);
			numColumns.SelectedIndexChanged -= new System.EventHandler(this.mainModuleNumColumns_Changed);

			//comboBox[0] - upper AUX, position 1
			//comboBox[1] - upper AUX, position 2
			//comboBox[2] - main module, position 1
			//comboBox[3] - main module, position 2
			//comboBox[4] - main module, position 3
			//comboBox[5] - main module, position 4
			//comboBox[6] - lower AUX, position 1
			//comboBox[7] - lower AUX, position 2
			int i=0;

			//reset everything to invisible and with no positions
			for(i=0; i<8 ; i++)
			{
				// Clearing every box first means each branch only has to show and fill the boxes
				// it uses.
				comboBox[i].Items.Clear();
				comboBox[i].Visible = false;
			}

			if ( (this.mainModuleNumCol == 2) && (!hasCHC1) && (!hasCHC2) )
			{
				//disable and/or uncheck whatever is needed
				mainModule_pictureBox.Image = this.main2ColBitmap;
				numColumns.Text = Resources.GetString("NumColumns_2");		
				
				// Inside this branch hasCHC1 is false, so this test comes down to enabledCHC1
				// alone. The same applies to the CHC_2 test.
				if ((!this.hasCHC1) && (this.enabledCHC1))
				{
					this.CHC_1.Enabled = true;
					this.CHC_1.Checked = true;
				}
				else
				{
					this.CHC_1.Enabled = false;
					this.CHC_1.Checked = false;
				}
				
				if ((!this.hasCHC2) && (this.enabledCHC2))
				{
					this.CHC_2.Enabled = true;
					this.CHC_2.Checked = true;
				}
				else
				{
					this.CHC_2.Enabled = false;
					this.CHC_2.Checked = false;
				}
				
				//determine which comboboxes need to be visible

				comboBox1.Visible = false;
				comboBox2.Visible = false;
				comboBox3.Visible = true;
				comboBox4.Visible = false;
				comboBox5.Visible = true;
				comboBox6.Visible = false;
				comboBox7.Visible = false;
				comboBox8.Visible = false;

				// The items are boxed ints 1..n, where n is the number of visible positions.
				// GetValidColumnsMap requires int items.
				for(i=1; i<=2; i++)
				{
					comboBox3.Items.Add(i);
					comboBox5.Items.Add(i);
				}

				// Defaults follow the order 1..n, so the initial layout satisfies the checks in
				// GetValidColumnsMap.
				comboBox3.Text = "1";
				comboBox5.Text = "2";

				//We can set the initial column map as valid here.
				okbutton.Enabled = true;
			}

			else if ((this.mainModuleNumCol == 4) && (!hasCHC1) && (!hasCHC2))
			{
				//disable and/or uncheck whatever is needed
				mainModule_pictureBox.Image = this.main4ColBitmap;
				numColumns.Text = Resources.GetString("NumColumns_4");
				
				if ((!this.hasCHC1) && (this.enabledCHC1))
				{
					this.CHC_1.Enabled = true;
					this.CHC_1.Checked = true;
				}
				else
				{
					this.CHC_1.Enabled = false;
					this.CHC_1.Checked = false;
				}
				
				if ((!this.hasCHC2) && (this.enabledCHC2))
				{
					this.CHC_2.Enabled = true;
					this.CHC_2.Checked = true;
				}
				else
				{
					this.CHC_2.Enabled = false;
					this.CHC_2.Checked = false;
				}
				
				//determine which comboboxes need to be visible
				comboBox1.Visible = false;
				comboBox2.Visible = false;
				comboBox3.Visible = true;
				comboBox4.Visible = true;
				comboBox5.Visible = true;
				comboBox6.Visible = true;
				comboBox7.Visible = false;
				comboBox8.Visible = false;

				for(i=1; i<=4; i++)
				{
					comboBox3.Items.Add(i);
					comboBox4.Items.Add(i);
					comboBox5.Items.Add(i);
					comboBox6.Items.Add(i);
				}

				comboBox3.Text = "1";
				comboBox4.Text = "2";
				comboBox5.Text = "3";
				comboBox6.Text = "4";

				//We can set the initial column map as valid here.
				okbutton.Enabled = true;
			}
			else if((this.mainModuleNumCol == 2) && (hasCHC1) && (!hasCHC2)) 
			{
				//disable and/or uncheck whatever is needed
				mainModule_pictureBox.Image = this.main2ColBitmap;
				numColumns.Text = Resources.GetString("NumColumns_2");		
				CHC_1.Enabled = true;
				CHC_1.Checked = this.enabledCHC1;

				if ((!this.hasCHC2) && (this.enabledCHC2))
				{
					this.CHC_2.Enabled = true;
					this.CHC_2.Checked = true;
				}
				else
				{
					this.CHC_2.Enabled = false;
					this.CHC_2.Checked = false;
				}
				
				//determine which comboboxes need to be visible
				if (this.enabledCHC1==true)
				{
					comboBox1.Visible = true;
					comboBox2.Visible = true;
					comboBox3.Visible = true;
					comboBox4.Visible = false;
					comboBox5.Visible = true;
					comboBox6.Visible = false;
					comboBox7.Visible = false;
					comboBox8.Visible = false;

					for(i=1; i<=4; i++)
					{
						comboBox1.Items.Add(i);
						comboBox2.Items.Add(i);
						comboBox3.Items.Add(i);
						comboBox5.Items.Add(i);
					}
					comboBox1.Text = "1";
					comboBox2.Text = "2";
					comboBox3.Text = "3";
					comboBox5.Text = "4";

					//We can set the initial column map as valid here.
					okbutton.Enabled = true;

				}
				else if (this.enabledCHC1==false)
				{
					comboBox1.Visible = false;
					comboBox2.Visible = false;
					comboBox3.Visible = true;
					comboBox4.Visible = false;
					comboBox5.Visible = true;
					comboBox6.Visible = false;
					comboBox7.Visible = false;
					comboBox8.Visible = false;

					for(i=1; i<=2; i++)
					{
						comboBox3.Items.Add(i);
						comboBox5.Items.Add(i);
					}
					comboBox3.Text = "1";
					comboBox5.Text = "2";

					//We can set the initial column map as valid here.
					okbutton.Enabled = true;

				}

			}
			else if((this.mainModuleNumCol == 4) && (hasCHC1) && (!hasCHC2))
			{
				//disable and/or uncheck whatever is needed
				mainModule_pictureBox.Image = this.main4ColBitmap;
				numColumns.Text = Resources.GetString("NumColumns_4");		
				CHC_1.Enabled = true;
				CHC_1.Checked = this.enabledCHC1;

				if ((!this.hasCHC2) && (this.enabledCHC2))
				{
					this.CHC_2.Enabled = true;
					this.CHC_2.Checked = true;
				}
				else
				{
					this.CHC_2.Enabled = false;
					this.CHC_2.Checked = false;
				}
				
				//determine which comboboxes need to be visible
				if (this.enabledCHC1==true)
				{
					comboBox1.Visible = true;
					comboBox2.Visible = true;
					comboBox3.Visible = true;
					comboBox4.Visible = true;
					comboBox5.Visible = true;
					comboBox6.Visible = true;
					comboBox7.Visible = false;
					comboBox8.Visible = false;

					// Two upper auxiliary positions plus four main positions give six positions,
					// numbered 1 to 6.
					for(i=1; i<=6 ; i++)
					{
						comboBox1.Items.Add(i);
						comboBox2.Items.Add(i);
						comboBox3.Items.Add(i);
						comboBox4.Items.Add(i);
						comboBox5.Items.Add(i);
						comboBox6.Items.Add(i);
					}

					comboBox1.Text = "1";
					comboBox2.Text = "2";
					comboBox3.Text = "3";
					comboBox4.Text = "4";
					comboBox5.Text = "5";
					comboBox6.Text = "6";

					//We can set the initial column map as valid here.
					okbutton.Enabled = true;
					
				}
				else if (this.enabledCHC1 == false)
				{
					comboBox1.Visible = false;
					comboBox2.Visible = false;
					comboBox3.Visible = true;
					comboBox4.Visible = true;
					comboBox5.Visible = true;
					comboBox6.Visible = true;
					comboBox7.Visible = false;
					comboBox8.Visible = false;

					for(i=1; i<=4 ; i++)
					{
						comboBox3.Items.Add(i);
						comboBox4.Items.Add(i);
						comboBox5.Items.Add(i);
						comboBox6.Items.Add(i);
					}
					comboBox3.Text = "1";
					comboBox4.Text = "2";
					comboBox5.Text = "3";
					comboBox6.Text = "4";

					//We can set the initial column map as valid here.
					okbutton.Enabled = true;
				}
			}
			else if((this.mainModuleNumCol == 4) && (hasCHC1) && (hasCHC2)) 
			{
				//disable and/or uncheck whatever is needed
				mainModule_pictureBox.Image = this.main4ColBitmap;
				numColumns.Text = Resources.GetString("NumColumns_4");	
				CHC1_pictureBox.Image = this.topAuxBitmap;
				CHC2_pictureBox.Image = this.bottomAuxBitmap;

				CHC_1.Enabled = true;
				// With four main columns, the lower auxiliary checkbox is disabled so the user
				// cannot pick it together with the upper one.
				CHC_2.Enabled = false;
				CHC_1.Checked = this.enabledCHC1;
				CHC_2.Checked = this.enabledCHC2;
		
				//determine which comboboxes need to be visible
				if ((this.enabledCHC1==false) && (this.enabledCHC2==false))
				{
					comboBox1.Visible = false;
					comboBox2.Visible = false;
					comboBox3.Visible = true;
					comboBox4.Visible = true;
					comboBox5.Visible = true;
					comboBox6.Visible = true;
					comboBox7.Visible = false;
					comboBox8.Visible = false;

					for(i=1; i<=4; i++)
					{
						comboBox3.Items.Add(i);
						comboBox4.Items.Add(i);
						comboBox5.Items.Add(i);
						comboBox6.Items.Add(i);
					}
					comboBox1.Text = "";
					comboBox2.Text = "";
					comboBox3.Text = "1";
					comboBox4.Text = "2";
					comboBox5.Text = "3";
					comboBox6.Text = "4";
					comboBox7.Text = "";
					comboBox8.Text = "";

					//We can set the initial column map as valid here.
					okbutton.Enabled = true;
				}
				else if ((this.enabledCHC1==true) && (this.enabledCHC2==false))
				{
					comboBox1.Visible = true;
					comboBox2.Visible = true;
					comboBox3.Visible = true;
					comboBox4.Visible = true;
					comboBox5.Visible = true;
					comboBox6.Visible = true;
					comboBox7.Visible = false;
					comboBox8.Visible = false;

					for(i=1; i<=6; i++)
					{
						comboBox1.Items.Add(i);
						comboBox2.Items.Add(i);
						comboBox3.Items.Add(i);
						comboBox4.Items.Add(i);
						comboBox5.Items.Add(i);
						comboBox6.Items.Add(i);
					}
					comboBox1.Text = "1";
					comboBox2.Text = "2";
					comboBox3.Text = "3";
					comboBox4.Text = "4";
					comboBox5.Text = "5";
					comboBox6.Text = "6";
					comboBox7.Text = "";
					comboBox8.Text = "";

					//We can set the initial column map as valid here.
					okbutton.Enabled = true;
				}
				else if((this.enabledCHC1==true) && (this.enabledCHC2 == true))
				{
					//This scenario should not be possible because we're limiting the selection
					//in the Config UI
					this.okbutton.Enabled = false;
					// No boxes are shown in this state and OK stays disabled. CHC_2 is enabled so
					// the user can uncheck it.
					this.CHC_2.Enabled = true;
				}

			}
			else if((this.mainModuleNumCol == 2) && (this.hasCHC1) && (this.hasCHC2))
			{
				//disable and/or uncheck whatever is needed
				mainModule_pictureBox.Image = this.main2ColBitmap;
				numColumns.Text = Resources.GetString("NumColumns_2");	
				CHC1_pictureBox.Image = this.topAuxBitmap;
				CHC2_pictureBox.Image = this.bottomAuxBitmap;

				CHC_1.Enabled = true;
				CHC_2.Enabled = true;
				CHC_1.Checked = this.enabledCHC1;
				CHC_2.Checked = this.enabledCHC2;
		
				//determine which comboboxes need to be visible
				if ((this.enabledCHC1==true) && (this.enabledCHC2==true))
				{
					comboBox1.Visible = true;
					comboBox2.Visible = true;
					comboBox3.Visible = true;
					comboBox4.Visible = false;
					comboBox5.Visible = true;
					comboBox6.Visible = false;
					// Both auxiliary modules with two main columns give six positions, using the
					// main boxes 3 and 5 and all four auxiliary boxes.
					comboBox7.Visible = true;
					comboBox8.Visible = true;

					for(i=1; i<=6 ; i++)
					{
						comboBox1.Items.Add(i);
						comboBox2.Items.Add(i);
						comboBox3.Items.Add(i);
						comboBox5.Items.Add(i);
						comboBox7.Items.Add(i);
						comboBox8.Items.Add(i);
					}
					comboBox1.Text = "1";
					comboBox2.Text = "2";
					comboBox3.Text = "3";
					comboBox5.Text = "4";
					comboBox7.Text = "5";
					comboBox8.Text = "6";

					//We can set the initial column map as valid here.
					okbutton.Enabled = true;
				}
				else if((this.enabledCHC1==false) && (this.enabledCHC2 == false))
				{
					comboBox1.Visible = false;
					comboBox2.Visible = false;
					comboBox3.Visible = true;
					comboBox4.Visible = false;
					comboBox5.Visible = true;
					comboBox6.Visible = false;
					comboBox7.Visible = false;
					comboBox8.Visible = false;

					for(i=1; i<=2; i++)
					{
						comboBox3.Items.Add(i);
						comboBox5.Items.Add(i);
					}

					comboBox1.Text = "";
					comboBox2.Text = "";
					comboBox3.Text = "1";
					comboBox4.Text = "";
					comboBox5.Text = "2";
					comboBox6.Text = "";
					comboBox7.Text = "";
					comboBox8.Text = "";

					//We can set the initial column map as valid here.
					okbutton.Enabled = true;
				}
				else if((this.enabledCHC1==true) && (this.enabledCHC2==false))
				{
					comboBox1.Visible = true;
					comboBox2.Visible = true;
					comboBox3.Visible = true;
					comboBox4.Visible = false;
					comboBox5.Visible = true;
					comboBox6.Visible = false;
					comboBox7.Visible = false;
					comboBox8.Visible = false;

					for(i=1; i<=4; i++)
					{
						comboBox1.Items.Add(i);
						comboBox2.Items.Add(i);
						comboBox3.Items.Add(i);
						comboBox5.Items.Add(i);
					}

					comboBox1.Text = "1";
					comboBox2.Text = "2";
					comboBox3.Text = "3";
					comboBox4.Text = "";
					comboBox5.Text = "4";
					comboBox6.Text = "";
					comboBox7.Text = "";
					comboBox8.Text = "";

					//We can set the initial column map as valid here.
					okbutton.Enabled = true;
				}		
				else if((this.enabledCHC1==false) && (this.enabledCHC2==true))
				{
					//This scenario should not be possible because we're limiting the selection
					//in the Config UI
					AcquityMessageBox.Show(Resources.GetString("ModuleConfiguration_Invalid"), 
						Resources.GetString("ModuleConfiguration_Caption"), 
						MessageBoxButtons.OK, AcquityMessageBox.MessageType.Error);
					// Lower auxiliary without upper is rejected: no boxes are shown and OK is
					// disabled.
					this.okbutton.Enabled = false;
				}

			}

			if(init==true)
			{
				// The stored map overrides the layout defaults above. Node ColumnsMapN feeds
				// comboBox[N-1], so ColumnsMap3 goes to main position 1.
				string CM_InstallConfig = iRemoteCM.ColumnManagerConfig;  
				
				if ((CM_InstallConfig != null) && (CM_InstallConfig != ""))
				{
					System.Xml.XmlDocument cmDocument = new System.Xml.XmlDocument();
					cmDocument.XmlResolver = null;
					cmDocument.LoadXml(CM_InstallConfig);
					System.Xml.XmlNode cmRoot = cmDocument.DocumentElement;

					for(i=0; i<8; i++)
					{
						string nodeName = "ColumnsMap" + System.Convert.ToString(i+1); 
						string s = cmRoot[nodeName].InnerText;
						// "0" marks an unused position. Any other value makes its box visible,
						// even if the branch above hid it.
						if(!s.Equals("0"))
						{
							comboBox[i].Visible = true;
							comboBox[i].Text = s;
							// Slots for positions stored as "0" are not written here, so they keep
							// their earlier value, which starts at 0.
							initialColumnsMap[i] = System.Convert.ToInt16(s);
						}
					}
				}
			}

			//reenable the event handlers	
			CHC_1.CheckedChanged += new System.EventHandler(this.CHC1checkbox_Changed);
			CHC_2.CheckedChanged += new System.EventHandler(this.CHC2checkbox_Changed);
			numColumns.SelectedIndexChanged += new System.EventHandler(this.mainModuleNumColumns_Changed);
		}

		private void linklabel1_Click(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Saves the current help ID and switches to this dialog's help topic before showing
			// context help.
			F1HelpFilter.GetHelpID(ref filename, ref keyword);			// Save before clearing HelpID
			F1HelpFilter.SetDriverHelp(Identity.Info(),	this, "TBD");
			F1HelpFilter.ShowContextHelp();
		}
	}
}
