/*
 * Shows the column subsystem's pages inside an MDI console. It splits an instrument id into a
 * remote interface, a serial number and a short name. It builds the navigator tree branch and
 * binds its nodes to show methods. It creates one top form and one shared document form on demand.
 * Each show method loads the forms, brings the wanted form forward and sets the parent caption,
 * and the QC, batch QC and care-and-use pages all reuse the document form with a new header,
 * document and caption. Initialize must run first, since the rest use the parent form, handlers
 * and remote interface it stores.
 */
using System;
using System.Drawing;
using Crownwood.DotNetMagic.Menus;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;
using Talrelor.Console.CommonForms;
using Talrelor.Console.CounterControl;

namespace Talrelor.ACQUITY
{
    public class ColumnFormManager : IFormManager
    {
        #region Internal Data

        private ColumnTopForm columnTopForm;
        private ColumnDocumentForm columnDocumentForm;
        private IRemoteSM iRemoteSM;
        private bool useLongName;

        private IParentForm iParentForm;

        private string tempFolderSystem;
        private System.IO.Stream nfdoc;
        private string serialNumber = string.Empty;
        private string smShortName = string.Empty;

        private System.Windows.Forms.Form parentForm;
        private EventHandler showSystem;
        private EventHandler showPage;

        private object syncObject = new object();

        private ICounterControl[] counterControls = null;
        private string instrumentId = "Column";
        private InstrumentImage instrumentImage = null;

        #endregion Internal Data

        #region IFormManager Interface

        /// <summary>
        /// Builds the temp folder for QC documents: the system temp path, plus a subfolder named
        /// after the system style when that name is non-null. For example, temp path T and style
        /// name S give T\S.
        /// </summary>
        public ColumnFormManager()
        {		
            string strTempPath = System.IO.Path.GetTempPath();
            tempFolderSystem = strTempPath;
            if (Globals.systemStyle.Name != null)
            {
                tempFolderSystem = System.IO.Path.Combine(strTempPath, Globals.systemStyle.Name);
            }
        }

        /// <summary>
        /// Splits the instrument id into three parts. The text after the first '@' is the remote
        /// name used to look up the remote interface, the text after the first '#' is the serial
        /// number, and the remote name up to its own '#' is the short name. For example,
        /// "Column@SM#123" gives remote name "SM#123", serial "123" and short name "SM".
        /// </summary>
        public void Initialize(string instId, System.Windows.Forms.Form mdiParentForm,
            EventHandler showSystemHandler, EventHandler showPageHandler)
        {
            parentForm = mdiParentForm;
            showSystem = showSystemHandler;
            showPage = showPageHandler;

            this.instrumentId = instId;
            // With no '@', IndexOf returns -1 and Remove(0, 0) leaves the whole id as the remote
            // name.
            int index = instrumentId.IndexOf("@");
            string remoteName = instrumentId.Remove(0, index + 1);
            iRemoteSM = (IRemoteSM)Globals.s_IRemote.GetRemoteInterface(remoteName);

            int index2 = instrumentId.IndexOf("#");
            // A '#' that is absent or at position 0 leaves serialNumber empty, so the long node
            // name then shows an empty serial.
            if (index2 > 0)
            {
                serialNumber = instrumentId.Remove(0, index2 + 1);
            }
            int index3 = remoteName.IndexOf("#");
            if (index3 > 0)
            {
                smShortName = remoteName.Remove(index3, remoteName.Length - index3);
            }
            else
                smShortName = remoteName;
        }

        /// <summary>
        /// Registers the callback handlers used when sub-system tree nodes are selected
        /// </summary>
        public void RegisterCallbacks(ConsoleTreeView navigatorTree)
        {
            // Keys are built inside the English resource context, as are the node Names in
            // GetSubSystemNavigatorNode, so both sides use the same strings whatever the UI
            // locale. A child key is the top node name and the child name joined by '|'.
            using (EnglishResourceContext resContext = new EnglishResourceContext())
            {
                string managerNodeName = TopFormNodeName;
                navigatorTree.SetCallback(managerNodeName,
                        new ConsoleTreeView.TreeViewDelegate(this.ShowColumnTopForm));
                navigatorTree.SetCallback(managerNodeName + "|" + Resources.GetString("ColumnQCName"),
                        new ConsoleTreeView.TreeViewDelegate(this.ShowColumnQCForm));
                navigatorTree.SetCallback(managerNodeName + "|" + Resources.GetString("BatchQCName"),
                        new ConsoleTreeView.TreeViewDelegate(this.ShowColumnBatchQCForm));
                navigatorTree.SetCallback(managerNodeName + "|" + Resources.GetString("CareAndUseName"),
                        new ConsoleTreeView.TreeViewDelegate(this.ShowColumnCareAndUse));
            }
        }

        /// <summary>
        /// Builds the column branch: a top node titled by TopFormNodeName with QC and batch QC
        /// children, plus a care-and-use child only when the brand has it.
        /// </summary>
        public System.Windows.Forms.TreeNode GetSubSystemNavigatorNode(string configuration)
        {
            string queueNodeName = Resources.GetString("ColumnQCName");
            System.Windows.Forms.TreeNode queueNode = new System.Windows.Forms.TreeNode(queueNodeName);
            queueNode.Name = queueNodeName;

            string templateNodeName = Resources.GetString("BatchQCName");
            System.Windows.Forms.TreeNode tempateNode = new System.Windows.Forms.TreeNode(templateNodeName);
            tempateNode.Name = templateNodeName;

            System.Windows.Forms.TreeNode[] a_childNodes = null;
            System.Windows.Forms.TreeNode c_careAndUseNode = null;

            if (CompanyBrand.HasColumnCareAndUse)
            {
                string careAndUseName = Resources.GetString("CareAndUseName");
                c_careAndUseNode = new System.Windows.Forms.TreeNode(careAndUseName);
                c_careAndUseNode.Name = careAndUseName;
                a_childNodes = new System.Windows.Forms.TreeNode[] { queueNode, tempateNode, c_careAndUseNode };
            }
            else
            {
                a_childNodes = new System.Windows.Forms.TreeNode[] { queueNode, tempateNode };
            }

            // Node Text comes from the current locale's strings, while the Names are reset to
            // English below.
            System.Windows.Forms.TreeNode columnNode = new System.Windows.Forms.TreeNode(this.TopFormNodeName,
                a_childNodes);
            // ensure that the nodes have these original values regardless of the UI Locale
            using (EnglishResourceContext resContext = new EnglishResourceContext())
            {
                // Only Name is overwritten here, so display text follows the locale while lookups
                // by Name stay fixed.
                queueNode.Name = Resources.GetString("ColumnQCName");
                tempateNode.Name = Resources.GetString("BatchQCName");
                if (c_careAndUseNode != null)
                {
                    c_careAndUseNode.Name = Resources.GetString("CareAndUseName");
                }
                // TopFormNodeName is re-read inside the English context, so the long form with the
                // serial also comes out in English.
                columnNode.Name = TopFormNodeName;
            }

            return columnNode;
        }

        /// <summary>
        /// Loads all of the forms so they are ready to be viewed by the user.
        /// </summary>
        public void LoadForms()
        {
            // downcast the parent form to the needed interface
            iParentForm = (IParentForm)parentForm;

            // The lock stops two callers from each creating a form. The document form is built
            // from the top form, so it has to be created second. Once created, both forms are
            // reused by every later call.
            lock (syncObject)
            {
                if (columnTopForm == null)
                {
                    columnTopForm = new ColumnTopForm(iRemoteSM);
                    columnTopForm.MdiParent = parentForm;
                    columnTopForm.Dock = System.Windows.Forms.DockStyle.Fill;
                    // Subscribing only at creation means the handler is attached once, even though
                    // every show method calls LoadForms.
                    columnTopForm.toolbar.ToolButtonClick += showSystem;
                }
                if (columnDocumentForm == null)
                {
                    columnDocumentForm = new ColumnDocumentForm(columnTopForm);
                    columnDocumentForm.MdiParent = parentForm;
                    columnDocumentForm.Dock = System.Windows.Forms.DockStyle.Fill;
                    columnDocumentForm.toolbar.ToolButtonClick += showSystem;
                }
            }
        }

        /// <summary>
        /// With UseLongName set, appends the serial number: if ColumnName resolves to "Column" and
        /// the serial is "123", the result is "Column (s/n 123)". Otherwise it is just the column
        /// name. The result depends on the current resource context.
        /// </summary>
        public string TopFormNodeName
        {
            get
            {
                return useLongName ?
                    string.Format(Resources.GetString("ColumnName") + " (s/n {0})", serialNumber)
                    :
                    Resources.GetString("ColumnName");
            }
        }

        public bool UseLongName
        {
            set { useLongName = value; }
        }

        /// <summary>
        /// Compares the name with the current-locale node names in order and shows the first match.
        /// An unknown name does nothing.
        /// </summary>
        public void ShowForm(string formName)
        {
            if (formName == TopFormNodeName)
            {
                ShowColumnTopForm();
                return;
            }
            if (formName == Resources.GetString("ColumnQCName"))
            {
                ShowColumnQCForm();
                return;
            }
            if (formName == Resources.GetString("BatchQCName"))
            {
                ShowColumnBatchQCForm();
                return;
            }
            if (formName == Resources.GetString("CareAndUseName"))
            {
                ShowColumnCareAndUse();
                return;
            }
        }

        /// <summary>
        /// Return any additional dockable forms provided by this subsystem.
        /// </summary>
        public string[] AdditionalForms
        {
            get
            {
                return null;
            }
        }

        public void SetSystemToolBar(ConsoleToolBar toolBar)
        {
        }

        public void SetSystemMenu(Crownwood.DotNetMagic.Menus.MenuControl systemMenu)
        {
        }

        /// <summary>
        /// Causes the appropriate displays to be updated for a subsystem.
        /// </summary>
        public void UpdateSystemGui()
        {
        }

        /// <summary>
        /// Does no conversion: always reports false with empty text.
        /// </summary>
        public bool XmlToText(string xmlIn, out string textOut)
        {
            textOut = "";
            return false;
        }

        public UserControl ControlPanel
        {
            get
            {
                return null;
            }
        }

        public UserControl StatusControl
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Created on first access and cached, so later calls return the same one-element array
        /// holding an injection count counter bound to the remote interface from Initialize.
        /// </summary>
        public ICounterControl[] CounterControls
        {
            get
            {
                if (counterControls == null)
                {
                    counterControls = new ICounterControl[] {
																new ColumnInjectionCountCounterControl(iRemoteSM)
															};
                }
                return counterControls;
            }
        }

        public IInstrumentBase Instrument
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an object that manages a shared resource between the window
        /// and the status bubble.
        /// </summary>
        public InstrumentImage Image
        {
            // Created once and cached. Its name combines the remote name and the top node name as
            // they stand at first access, so a later UseLongName change does not rename it.
            get
            {
                if (instrumentImage == null)
                {
                    instrumentImage = new ColumnInstrumentImage(string.Format("{0}_{1}", iRemoteSM.Name, TopFormNodeName));
                }
                return instrumentImage;
            }
        }

        /// <summary>
        /// returns the unique identifier of this instrument
        /// </summary>
        public string InstrumentId
        {
            get { return instrumentId; }
        }

        #endregion IFormManager Interface

        #region Private Methods
        /// <summary>
        /// The wait cursor covers only form creation in LoadForms. Painting is frozen while the
        /// form is shown and brought to front, then the caption is set to the top node name.
        /// </summary>
        private void ShowColumnTopForm()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            LoadForms();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            if (columnTopForm != null)
            {
                iParentForm.FreezePainting = true;
                columnTopForm.Show();
                columnTopForm.BringToFront();
                iParentForm.FreezePainting = false;
                iParentForm.SetFormCaption(TopFormNodeName);
            }

        }
        private void ShowColumnQCForm()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            LoadForms();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            // The header is copied from the top form on every visit because the document form is
            // shared by the QC, batch QC and care-and-use pages.
            if (columnDocumentForm != null)
            {
                columnDocumentForm.SetHeader(columnTopForm.ColumnName, columnTopForm.PartNumber, columnTopForm.SerialNumber);
                columnDocumentForm.Show();
                columnDocumentForm.BringToFront();

                // A file in the temp folder takes precedence over nfdoc. When neither exists, the
                // document form shows a blank page.
                string strDocFile = System.IO.Path.Combine(tempFolderSystem,"columnQC.html");
                if (System.IO.File.Exists(strDocFile))
                {
                    columnDocumentForm.Document = "file:///" + strDocFile;
                }
                else if (nfdoc != null)
                {
                    // Reads the stream's remaining text from its current position and passes it
                    // with an "about:" prefix.
                    System.IO.StreamReader sr = new System.IO.StreamReader(nfdoc);
                    string strTemp = sr.ReadToEnd();
                    columnDocumentForm.Document = "about:" + strTemp;    
                }
                else
                    columnDocumentForm.Document = string.Empty;

                iParentForm.SetFormCaption(Resources.GetString("ColumnQCName"));
            }

        }
        /// <summary>
        /// Follows the same steps as the QC page, but looks for batchQC.html in the temp folder and
        /// uses the batch QC caption.
        /// </summary>
        private void ShowColumnBatchQCForm()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            LoadForms();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            if (columnDocumentForm != null)
            {
                columnDocumentForm.SetHeader(columnTopForm.ColumnName, columnTopForm.PartNumber, columnTopForm.SerialNumber);
                columnDocumentForm.Show();
                columnDocumentForm.BringToFront();

                string strDocFile = System.IO.Path.Combine(tempFolderSystem,"batchQC.html");
                if (System.IO.File.Exists(strDocFile))
                {
                    columnDocumentForm.Document = "file:///" + strDocFile;
                }
                else if (nfdoc != null)
                {
                    System.IO.StreamReader sr = new System.IO.StreamReader(nfdoc);
                    string strTemp = sr.ReadToEnd();
                    columnDocumentForm.Document = "about:" + strTemp;    
                }
                else
                    columnDocumentForm.Document = string.Empty;
                iParentForm.SetFormCaption(Resources.GetString("BatchQCName"));
            }

        }

        private void ShowColumnCareAndUse()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            LoadForms();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            if (columnDocumentForm != null)
            {
                columnDocumentForm.SetHeader(columnTopForm.ColumnName, columnTopForm.PartNumber, columnTopForm.SerialNumber);
                columnDocumentForm.Show();
                columnDocumentForm.BringToFront();

                // The subkey under the local machine hive ends with the short name parsed in
                // Initialize.
                string instrumentSubkey = @"Software\Talrelor\Instruments\" + smShortName;
                string careAndUseUrl = string.Empty;
                // Contains is an ordinal, case-sensitive test: names containing "HSS" read the HSS
                // value and every other name reads the BEH value.
                if (columnTopForm.ColumnName.Contains("HSS"))
                    careAndUseUrl = "CareAndUseHSSURL";
                else
                    careAndUseUrl = "CareAndUseBEHURL";

                // Opened read-only, and the key is disposed when the block ends.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(instrumentSubkey, false))
                {
                    // A missing key or value shows a blank page.
                    if (key != null)
                    {
                        // A missing value yields the empty-string default, so the page is blank
                        // instead of throwing.
                        columnDocumentForm.Document = key.GetValue(careAndUseUrl, string.Empty).ToString();
                    }
                    else
                        columnDocumentForm.Document = string.Empty;
                }

                iParentForm.SetFormCaption(Resources.GetString("CareAndUseName"));
            }
        }
        #endregion Private Methods
    }
}
