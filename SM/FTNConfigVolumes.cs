using System;
using System.Windows.Forms;
using System.Xml;
using System.Resources;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.CommonForms;


namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Volume configuration dialog for the FTN sample manager.
	/// </summary>
	public class FTNConfigVolumes : SMConfigVolumes
	{
		private const int dialogHeight = 295;
		private const int dialogWidth = 320;
		#region "setup"

		public FTNConfigVolumes(IRemoteSM iRemote) : base(iRemote) {  }

		/// <summary>
		/// This variant has no partial-loop injection, so those controls are hidden and the dialog
		/// is shrunk to fit.
		/// </summary>
		protected override void SetupInjectionModes() {
			PLNO.Visible = false;
			Partial.Visible = false;
			PartialLabel.Visible = false;
			PLNOLabel.Visible = false;
			groupBox1.Visible = false;
			consoleLabel5.Visible = false;
			Height = dialogHeight;
			Width = dialogWidth;             			
            label11.Text = Resources.GetString("FTNConfigVolumes_ExtendedLoopSize");
		}

		#endregion

		protected override void acceptButton_Click(object sender, EventArgs e) {
			bool sampSyrSizeChanged = originalSyringeSizeIndex != sampSyrSize.SelectedIndex;
			// Both sides are compared as strings, so the text is parsed and reformatted first; an
			// entry like "50.0" then matches a stored "50". Text that is not a number keeps the
			// dialog open, and the prompt is not shown.
			bool loopSizeChanged;
			bool needleSizeChanged;
			try {
				loopSizeChanged = originalLoopSize != Convert.ToSingle(loopSize.Text, AcquityResources.NumericFormat).ToString();
				needleSizeChanged = originalNeedleSize != Convert.ToSingle(needleSize.Text,AcquityResources.NumericFormat).ToString();
			}
			catch(FormatException) {
				return;
			}


			bool allSuccessful = true;
			if(AcquityMessageBox.Show(Resources.GetString("SMConfigVolumes_SaveConfigPrompt"),
				Resources.GetString("SMConfigVolumes_Caption_SaveConfig"),
				MessageBoxButtons.YesNo,
				AcquityMessageBox.MessageType.Question) == DialogResult.Yes)
			{

				if(sampSyrSizeChanged){
					XmlDocument syringeSizesXML = identityInfo.IdentityXML;
					// The selected index picks the syringe node, so the combo box must list sizes
					// in the same order as these XML nodes.
					XmlNodeList syringeList = syringeSizesXML.SelectNodes("//SyringeSizes/SyringeSize");
					SMGlobals.Compat(iRemoteSM.Name).SetSampSyrSize((SampleSyringeSizes)Enum.Parse(typeof(SampleSyringeSizes), syringeList[sampSyrSize.SelectedIndex].InnerText));
				}

				if(loopSizeChanged) iRemoteSM.SetLoopSize(Convert.ToSingle(loopSize.Text,AcquityResources.NumericFormat));
				if(needleSizeChanged) iRemoteSM.SetNeedleSize(Convert.ToSingle(needleSize.Text,AcquityResources.NumericFormat));

				//writing to the log file
				SampleSyringeSizes size = (SampleSyringeSizes)(sampSyrSize.SelectedIndex + 2);
				LogWriter logWriter = new LogWriter(Globals.s_IRemote.RemoteSystem.GetContext());
				logWriter.Diagnostic(Resources.GetString("SM_ConfigVolumes"),
					iRemoteSM.AutosamplerName,
					String.Format(
						Resources.GetString("SM_ConfigVolumes_Log"),
						size.ToString(),
						loopSize.Text,
						needleSize.Text
						)
				);
			}

			// Nothing sets this to false, so the dialog closes whether or not the user agreed to
			// save.
			if(allSuccessful) 
				Close(); //close out the dialog regardless
		}

	}
}
