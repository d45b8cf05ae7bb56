/*
 * Shows a column document in an embedded web browser under a white header panel that names the
 * column, its part number and its serial number. The constructor that takes a ColumnTopForm wires
 * the form into its parent. It gets its menu from that parent and adds a Print, Save and Close
 * toolbar. Callers fill the header through SetHeader and load content by setting Document, which
 * navigates the browser at once. Printing first writes margin, header and footer values to the
 * current user's Internet Explorer page-setup registry key, then opens the browser's print dialog.
 */
using System;
using System.Drawing;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{

	/// <summary>
	/// Summary description for ColumnDocumentForm.
	/// </summary>
	public class ColumnDocumentForm : System.Windows.Forms.Form
	{
        #region UI Components

        private System.ComponentModel.Container components;
        private System.Windows.Forms.WebBrowser documentBrowser;
        private Crownwood.DotNetMagic.Menus.MenuControl topMenu;
        private System.Windows.Forms.Panel panel1;
        private ConsoleLabel columnName;
        private ConsoleLabel partNumber;
        private ConsoleLabel serialNumber;

        #endregion

        /// <summary>
        /// Set only by the constructor that takes a ColumnTopForm; it stays null when the
        /// parameterless constructor is used.
        /// </summary>
        public ConsoleToolBar toolbar;
        public ColumnTopForm columnTopForm;
        /// <summary>
        /// Holds the last string given to Document and starts empty. Nothing in this form reads it
        /// back.
        /// </summary>
        string document = "";

        #region Object Lifetime Management

        /// <summary>
        /// Builds only the designer controls, with no menu or toolbar. Any exception is caught and
        /// dropped without being logged.
        /// </summary>
        public ColumnDocumentForm()
		{
			try
			{
        		InitializeComponent();
            }
    		catch(Exception e){}
		}

        /// <summary>
        /// InitializeComponent must run first: the later steps restyle controls it creates, and
        /// AddToolbar reads this.Size. topMenu is not created by InitializeComponent; it is
        /// whatever the parent's AddMenu returns for this form.
        /// </summary>
        public ColumnDocumentForm(ColumnTopForm f)
        {
            try
            {
                InitializeComponent();
                columnTopForm = f;
                topMenu = f.AddMenu(this);
                toolbar = AddToolbar();
                ConsoleStyles.ChangeBackground(this, BackgroundStyleType.RftfChild);
                ConsoleStyles.ChangeBackground(topMenu, BackgroundStyleType.RftfChild);
                ConsoleStyles.ChangeFont(topMenu, FontStyleType.SubWindowMenu);
            }
            catch (Exception e) { TraceLog.WriteException(e); }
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

        #endregion

        #region Main Form Designer Area

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ColumnDocumentForm));
            this.documentBrowser = new System.Windows.Forms.WebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            this.serialNumber = new Talrelor.ACQUITY.ConsoleLabel();
            this.partNumber = new Talrelor.ACQUITY.ConsoleLabel();
            this.columnName = new Talrelor.ACQUITY.ConsoleLabel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serialNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.partNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnName)).BeginInit();
            this.SuspendLayout();
            // 
            // documentBrowser
            // 
            resources.ApplyResources(this.documentBrowser, "documentBrowser");
            this.documentBrowser.Name = "documentBrowser";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.serialNumber);
            this.panel1.Controls.Add(this.partNumber);
            this.panel1.Controls.Add(this.columnName);
            this.panel1.Name = "panel1";
            // 
            // serialNumber
            // 
            this.serialNumber.BackColor = System.Drawing.Color.White;
            this.serialNumber.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Invisible;
            this.serialNumber.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.CalibrationDescription;
            this.serialNumber.DecimalPlaces = -1;
            this.serialNumber.Exclusive = false;
            resources.ApplyResources(this.serialNumber, "serialNumber");
            this.serialNumber.ForeColor = System.Drawing.Color.SlateGray;
            this.serialNumber.Name = "serialNumber";
            this.serialNumber.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.serialNumber.Offline = false;
            this.serialNumber.WordWrap = false;
            // 
            // partNumber
            // 
            this.partNumber.BackColor = System.Drawing.Color.White;
            this.partNumber.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Invisible;
            this.partNumber.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.CalibrationDescription;
            this.partNumber.DecimalPlaces = -1;
            this.partNumber.Exclusive = false;
            resources.ApplyResources(this.partNumber, "partNumber");
            this.partNumber.ForeColor = System.Drawing.Color.SlateGray;
            this.partNumber.Name = "partNumber";
            this.partNumber.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.partNumber.Offline = false;
            this.partNumber.WordWrap = false;
            // 
            // columnName
            // 
            this.columnName.BackColor = System.Drawing.Color.White;
            this.columnName.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Invisible;
            this.columnName.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.CalibrationDescription;
            this.columnName.DecimalPlaces = -1;
            this.columnName.Exclusive = false;
            resources.ApplyResources(this.columnName, "columnName");
            this.columnName.ForeColor = System.Drawing.Color.SlateGray;
            this.columnName.Name = "columnName";
            this.columnName.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Float;
            this.columnName.Offline = false;
            this.columnName.WordWrap = false;
            // 
            // ColumnDocumentForm
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.documentBrowser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ColumnDocumentForm";
            this.Activated += new System.EventHandler(this.ColumnDocumentForm_Activated);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.serialNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.partNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnName)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handlers

        private void ColumnDocumentForm_Activated(object sender, EventArgs e)
        {
        }

        private void documentBrowser_DocumentComplete(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
 
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Write-only. Each assignment starts a new navigation immediately, and the browser keeps
        /// loading after this setter returns.
        /// </summary>
        public String Document
		{
			set
			{
                document = value;
				// The value must be an absolute URI or a full file path; a relative string makes
				// the Uri constructor throw before any navigation. An empty one shows a blank page.
				Uri uri = new Uri(document.Length > 0 ? document : "about:blank");
				documentBrowser.Navigate(uri);
			}
		}

        #endregion

        #region Public Methods

        /// <summary>
        /// Sizes the toolbar from the form's current Size, adds it to Controls, and binds its three
        /// buttons. Close is bound to the shared Globals.ReturnHome_Click rather than to a handler
        /// on this form.
        /// </summary>
        public ConsoleToolBar AddToolbar()
        {
            System.Drawing.Size hostformSize = this.Size;
            ConsoleToolBar toolbar = 
                new ConsoleToolBar(hostformSize, new ConsoleToolBar.ToolButton[]
                { 
                    ConsoleToolBar.ToolButton.Print, 
                    ConsoleToolBar.ToolButton.Save, 
                    ConsoleToolBar.ToolButton.Close
                });
            this.Controls.Add(toolbar);
            

            toolbar.SetButtonDelegate( ConsoleToolBar.ToolButton.Print,
                new ConsoleToolBar.ToolButtonDelegate(this.print_Click) );
            toolbar.SetButtonDelegate( ConsoleToolBar.ToolButton.Save,
                new ConsoleToolBar.ToolButtonDelegate(this.save_Click) );
             toolbar.SetButtonDelegate( ConsoleToolBar.ToolButton.Close,
                 new ConsoleToolBar.ToolButtonDelegate(Globals.ReturnHome_Click) );
    
            return toolbar;
        }


        /// <summary>
        /// Each prefix comes from the localized resources and is joined to the value with nothing
        /// added between them. For example, pn "123" shows the ColumnDocument_PartNumber string
        /// immediately followed by "123".
        /// </summary>
        public void SetHeader( string colName, string pn, string sn )
        {
            columnName.Text = colName;
            partNumber.Text = Resources.GetString("ColumnDocument_PartNumber") + pn;
            serialNumber.Text = Resources.GetString("ColumnDocument_SerialNumber") + sn;
        }

        /// <summary>
        /// If the value exists, its string form is copied into originalValue; if it is absent,
        /// originalValue keeps whatever the caller passed in. newValue is then written as a string.
        /// A failure is logged and swallowed, so the caller goes on to the next value.
        /// </summary>
        void UpdateRegistry( Microsoft.Win32.RegistryKey key, string valueName,
            string newValue, ref string originalValue)
        {
            try
            {
                object currentValue = key.GetValue(valueName);
                if (currentValue != null)
                {
                    originalValue = currentValue.ToString();
                }
                key.SetValue(valueName, newValue);
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

        #endregion

        // #F038218: need to send a specified header and footer to the printer:
        private void print_Click(object sender, System.EventArgs e) 
        {
            // These defaults are overwritten by UpdateRegistry with whatever values the key
            // already held.
            string oldFooter = "&w&b&d";
            string oldHeader = "&w&bPage &p of &P";
            string oldMarginBottom = "0.75000";
            string oldMarginLeft = "0.75000";
            string oldMarginRight = "0.75000";
            string oldMarginTop = "0.75000";

            // set the new page settings:
            string footer = "&b&d &t&b&bPage: &p of &P";
            string header = "&b&w&b";
            // The same value is applied to all four margins.
            string margin = "0.50000";
            Microsoft.Win32.RegistryKey key = null;
            string path = @"Software\Microsoft\Internet Explorer\PageSetup";
            try
            {
                // The key is opened writable and created if it does not exist, so the writes below
                // can succeed on a first run.
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, true );
                if ( key == null )
                {
                    key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( path );
                }
                if ( key != null )
                {
                    this.UpdateRegistry( key,"margin_bottom", margin, ref oldMarginBottom );
                    this.UpdateRegistry( key,"margin_left",   margin, ref oldMarginLeft );
                    this.UpdateRegistry( key,"margin_right",  margin, ref oldMarginRight);
                    this.UpdateRegistry( key,"margin_top",    margin, ref oldMarginTop);
                    this.UpdateRegistry(key, "footer", footer, ref oldFooter);
                    this.UpdateRegistry(key, "header", header, ref oldHeader);
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
            }

            try
            {
                // give the user a chance to cancel the print job:
                try
                {
                    // The browser's print uses the page-setup values written above, so they must
                    // be in place before this call.
                    this.documentBrowser.ShowPrintDialog();
                }
                catch (Exception ex)
                {
                    TraceLog.WriteException(ex);
                }
            }
            finally
            {
                // Runs whether or not the dialog threw, so the registry key is always released.
                if (key != null) key.Close();
            }
        }

        /// <summary>
        /// Lets the user save the document shown.
        /// </summary>
        private void save_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.documentBrowser.ShowSaveAsDialog();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
            }
        }
    }
}
