/*
 * A fixed-size dialog that lists a sample manager's sample syringe sizes, loop size and needle
 * size, and offers a choice between two injection modes. The constructor builds the layout, fills
 * the syringe list from the identity XML, and then reads the module's current values from its
 * autosampler status XML. Those starting values are kept in the original fields, so they can later
 * be compared with what the user entered. SetupInjectionModes and acceptButton_Click are virtual
 * hooks, and in this class both do next to nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The volumes of a sample manager: its sample syringe (one of the sizes its identity
    /// lists), loop and needle, shown as the module has them; and its injection modes. Accept
    /// sends what was changed.
    /// </summary>
    public class SMConfigVolumes : Form
    {
        /// <summary>
        /// Set once in the constructor, and read there before SetupInjectionModes runs.
        /// </summary>
        protected IRemoteSM iRemoteSM = null;
        protected IdentityInfo identityInfo = Identity.Info();
        /// <summary>
        /// This stays -1 when the module's syringe size is not among the listed sizes.
        /// </summary>
        protected int originalSyringeSizeIndex = -1;
        protected string originalLoopSize = "";
        protected string originalNeedleSize = "";

        protected ConsoleLabel label10 = new ConsoleLabel();
        protected ConsoleDropdown sampSyrSize = new ConsoleDropdown();
        protected ConsoleLabel label11 = new ConsoleLabel();
        protected ConsoleTextBox loopSize = new ConsoleTextBox();
        protected ConsoleLabel label12 = new ConsoleLabel();
        protected ConsoleTextBox needleSize = new ConsoleTextBox();
        protected GroupBox groupBox1 = new GroupBox();
        protected ConsoleLabel consoleLabel5 = new ConsoleLabel();
        protected ConsoleRadioButton PLNO = new ConsoleRadioButton();
        protected ConsoleLabel PLNOLabel = new ConsoleLabel();
        protected ConsoleRadioButton Partial = new ConsoleRadioButton();
        protected ConsoleLabel PartialLabel = new ConsoleLabel();
        protected Button acceptButton = new Button();
        protected Button cancelButton = new Button();

        /// <summary>
        /// The volumes of this sample manager.
        /// </summary>
        public SMConfigVolumes(IRemoteSM iRemote)
        {
            iRemoteSM = iRemote;
            Text = Resources.GetString("SM_ConfigVolumes");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 330);
            label10.SetBounds(10, 14, 150, 18);
            label10.Text = Resources.GetString("SMConfigVolumes_SyringeSize");
            sampSyrSize.SetBounds(170, 10, 130, 21);
            sampSyrSize.DropDownStyle = ComboBoxStyle.DropDownList;
            label11.SetBounds(10, 44, 150, 18);
            label11.Text = Resources.GetString("SMConfigVolumes_LoopSize");
            loopSize.SetBounds(170, 40, 130, 20);
            label12.SetBounds(10, 74, 150, 18);
            label12.Text = Resources.GetString("SMConfigVolumes_NeedleSize");
            needleSize.SetBounds(170, 70, 130, 20);
            groupBox1.SetBounds(10, 104, 290, 150);
            groupBox1.Text = Resources.GetString("SMConfigVolumes_InjectionModes");
            // These bounds are relative to groupBox1, because this label and the radio buttons
            // after it are added to that group box and not to the form.
            consoleLabel5.SetBounds(10, 20, 270, 18);
            consoleLabel5.Text = Resources.GetString("SMConfigVolumes_ModesPrompt");
            PLNO.SetBounds(10, 44, 270, 20);
            PLNO.Text = Resources.GetString("SMConfigVolumes_PLNO");
            PLNOLabel.SetBounds(28, 66, 250, 18);
            PLNOLabel.Text = Resources.GetString("SMConfigVolumes_PLNODescription");
            Partial.SetBounds(10, 92, 270, 20);
            Partial.Text = Resources.GetString("SMConfigVolumes_Partial");
            PartialLabel.SetBounds(28, 114, 250, 18);
            PartialLabel.Text = Resources.GetString("SMConfigVolumes_PartialDescription");
            groupBox1.Controls.AddRange(new Control[] { consoleLabel5, PLNO, PLNOLabel, Partial, PartialLabel });
            acceptButton.Text = Resources.GetString("SMConfigVolumes_Accept");
            acceptButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            acceptButton.SetBounds(140, 296, 75, 24);
            acceptButton.Click += acceptButton_Click;
            cancelButton.Text = Resources.GetString("SMConfigVolumes_Cancel");
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.SetBounds(225, 296, 75, 24);
            // Clicking Cancel closes a modal dialog with DialogResult.Cancel, and assigning it to
            // CancelButton makes the Escape key press it too.
            cancelButton.DialogResult = DialogResult.Cancel;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { label10, sampSyrSize, label11, loopSize, label12, needleSize, groupBox1, acceptButton, cancelButton });

            // Each SyringeSize node's text becomes one dropdown item, in document order. If no
            // such nodes exist, the list stays empty.
            XmlNodeList syringes = identityInfo.IdentityXML.SelectNodes("//SyringeSizes/SyringeSize");
            foreach (XmlNode syringe in syringes)
                sampSyrSize.Items.Add(syringe.InnerText);
            XmlDocument status = new XmlDocument();
            // If the status XML is malformed, LoadXml throws, and if any of the three elements
            // read below is missing, root[...] returns null and the constructor throws.
            status.LoadXml(iRemoteSM.AutosamplerStatusXml);
            XmlElement root = status.DocumentElement;
            // The status value is matched against the items with a "uL_" prefix, so a status of
            // "250" selects the item "uL_250". If nothing matches, IndexOf returns -1 and the
            // dropdown shows no selection.
            originalSyringeSizeIndex = sampSyrSize.Items.IndexOf("uL_" + root["SampleSyringeSize"].InnerText);
            sampSyrSize.SelectedIndex = originalSyringeSizeIndex;
            // The value is parsed with invariant rules and then printed with the current culture.
            // So "2.50" becomes "2.5", or "2,5" under a culture that uses a comma as its decimal
            // separator.
            originalLoopSize = Convert.ToSingle(root["LoopSizeUl"].InnerText, System.Globalization.NumberFormatInfo.InvariantInfo).ToString();
            originalNeedleSize = Convert.ToSingle(root["NeedleSize"].InnerText, System.Globalization.NumberFormatInfo.InvariantInfo).ToString();
            loopSize.Text = originalLoopSize;
            needleSize.Text = originalNeedleSize;
            // Because this virtual call runs inside the base constructor, an override executes
            // before the derived constructor's body. It should therefore use only the base fields
            // set above.
            SetupInjectionModes();
        }

        /// <summary>
        /// Shows the injection modes the model offers; all of them here.
        /// </summary>
        protected virtual void SetupInjectionModes()
        {
        }

        /// <summary>
        /// Closes; the model's dialog sends the changed volumes first.
        /// </summary>
        protected virtual void acceptButton_Click(object sender, EventArgs e)
        {
            // Only the form is closed here, and nothing is sent to the module.
            Close();
        }
    }
}
