using System;
using System.Windows.Forms;
using System.Xml;

using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The A30SM flow path selector for switching between Trapping/Analytical flowpath.
    /// </summary>
    public partial class SMFlowControl : UserControl, IParameterControl, IParameterMultiForm
    {
        private string filename, keyword;
        public  IRemoteSM iRemoteSM = null;
        public ConsoleRadioButton analyticalButton;
        public ConsoleRadioButton trappingButton;


        /// <summary>
        /// Initializes a new instance of the <see cref="SMFlowControl"/> class.
        /// </summary>
        public SMFlowControl()
        {
            try
            {
                InitializeComponent();
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets or sets the active field by focusing on it.
        /// </summary>
        /// <value>The active field.</value>
        public int ActiveField
        {
            get
            {
                return 0;
            }
            // The value is ignored; focus always goes to the trapping button.
            set
            {
                //Focus on the trapping button
                trappingButton.Focus();
            }
        }

        /// <summary>
        /// This is a public method to synchronize the stored value and the radio button controls.
        /// Used at the beginning for parameter pop-up.
        /// </summary>
        public void Establish()
        {
            string  Reply;

            
            // Reads the status only when iRemoteSM is set. The Remote setter calls this right after assigning it,
            // so a remote that is not an IRemoteSM leaves it null here.
            Reply=iRemoteSM != null ? iRemoteSM.AutosamplerStatusXml : null;

            // A missing or empty status leaves both buttons as they were.
            if (Reply == null || Reply.Length == 0) return;

            // Create Xml document
            XmlDocument xmlSource = new XmlDocument();
            // No external DTDs or entities are fetched while the status text is parsed.
            xmlSource.XmlResolver = null;

            // Load the XML from the current device status
            xmlSource.LoadXml(Reply);

            // Create an XML node for the current property
            XmlNode xmlNode = xmlSource.DocumentElement;

            // The root must have a TrapValveState child. Only the exact, case-sensitive text "On"
            // selects trapping; "Off", "on" or anything else selects analytical.
            bool  autRecMode = xmlNode["TrapValveState"].InnerText == "On" ? true : false;

            // Both buttons are set explicitly because they are created with Exclusive = false, so
            // checking one does not clear the other.
            trappingButton.Checked = autRecMode;
            analyticalButton.Checked = !autRecMode;
        }
        /// <summary>
        /// Determines whether this control has any blank value(s).
        /// </summary>
        /// <value><c>true</c> if this control has blank value; otherwise, <c>false</c>.</value>
        public bool HasBlank
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="SMFlowControl"/> has error.
        /// </summary>
        /// <value><c>true</c> if it has error; otherwise, <c>false</c>.</value>
        public bool HasError
        {
            get
            {
                return false;
            }
        }

        #region IParameterControl Members

        /// <summary>
        /// Called when [activate].
        /// </summary>
        public void OnActivate()
        {
            // Saves the current help ID into filename and keyword before switching to this
            // control's help, so OnDeactivate can restore it.
            F1HelpFilter.GetHelpID(ref filename, ref keyword);
            F1HelpFilter.SetDriverHelp(Identity.Info(), this, "HelpID_FlowControl");
        }
        /// <summary>
        /// Called when [cancel].
        /// </summary>
        public void OnCancel()
        {
        }

        /// <summary>
        /// Called when [de activate].
        /// </summary>
        public void OnDeactivate()
        {
            // Restores the help ID saved by OnActivate; both fields stay null if OnActivate never
            // ran.
            F1HelpFilter.SetPreviousHelpID(filename, keyword);
        }

        /// <summary>
        /// Called when [ok].
        /// </summary>
        /// <returns></returns>
        public bool OnOk()
        {
            return false;
        }

        /// <summary>
        /// Gets or sets the remote.
        /// </summary>
        /// <value>The remote.</value>
        public IInstrumentBase2 Remote
        {

            get
            {
                // Returns the cast field, so this is null when the assigned object was not an
                // IRemoteSM.
                return iRemoteSM;
            }

            set
            {
                iRemoteSM = value as IRemoteSM;

                // Assigning a remote immediately reloads the button states from the device.
                this.Establish();
            }
        }

        private MultiPanelForm parentForm = null;
        /// <summary>
        /// Gets or sets the parent MultiPanelForm.
        /// </summary>
        /// <value>The parent MultiPanelForm.</value>
        public MultiPanelForm ParentMultiPanelForm
        {
            get
            {
                return parentForm;
            }
            set
            {
                parentForm = value;
            }

        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is master.
        /// </summary>
        /// <value><c>true</c> if this instance is master; otherwise, <c>false</c>.</value>
        public bool IsMaster
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets the XML.
        /// </summary>
        /// <value>The XML.</value>
        public string Xml
        {
            get
            {
                return "";
            }
        }

        #endregion
    }

}
