/*
 * Shows a valve cycles counter and its maintenance threshold for one remote module, and lets the
 * user change that threshold. UpdateControl reads both values from the module's status XML. A
 * click on the counter opens a dialog, and an accepted value is sent back through RemoteCM, so
 * RemoteCM must be set before either path runs.
 */
using System;
using System.Xml;
using Talrelor.ACQUITY.Remote;
using System.Globalization;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// ValveCyclesCounterControl
	/// </summary>
	public class ValveCyclesCounterControl : PMIUserControl
	{
		#region Private Members
		private int eCordNumber = 0;
		private IRemoteCM iRemoteCM = null;
		private string instrumentID = "";
		#endregion

		public ValveCyclesCounterControl()
		{
			AcquityResources.SetCulture();

			counter.Units = Resources.GetString("ValveCyclesCounter_Units");
			counter.Click += new System.EventHandler(valveCyclesCount_Click);

			// Left empty so the first UpdateControl fills in the caption; after that the caption
			// is not rebuilt.
			caption.Text = string.Empty;
		}

		private void valveCyclesCount_Click(object sender, EventArgs e)
		{
			IdentityInfo informationID = Identity.Info();
			SetMaintenanceLevelForm setMaintenanceLevelForm =
				new SetMaintenanceLevelForm (Resources.GetString("CountersForm_ValveCyclesThreshold"),counter, informationID, "Preparing_the_System/Column_Considerations/configuring_the_column_injections_maintenance_threshold.htm");
			setMaintenanceLevelForm.Title = Resources.GetString("CountersForm_ValveCyclesTitle");
			// The setting is limited to 0 through 1,000,000 and is sent as an int only when the
			// dialog returns OK.
			setMaintenanceLevelForm.Minimum = 0F;
			setMaintenanceLevelForm.Maximum = 1000000;
			if (setMaintenanceLevelForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
					RemoteCM.SetValveCyclesThreshold((int)setMaintenanceLevelForm.Setting);
			}
		}

		public override void UpdateControl()
		{
			try
			{
				// The caption is prefixed with RoleID when one exists. Any exception, such as a
				// missing element or an unset RemoteCM, ends the update and leaves the earlier
				// values shown.
				if(string.IsNullOrEmpty(caption.Text) && string.IsNullOrEmpty(iRemoteCM.RoleID))
					caption.Text = Resources.GetString("ValveCyclesCounter_Caption");
				else if(string.IsNullOrEmpty(caption.Text))
					caption.Text = iRemoteCM.RoleID + Resources.GetString("ValveCyclesCounter_Caption");
				
				string xmlStr = InstrumentGlobals<IRemoteCM>.StatusXml(InstrumentID);
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(xmlStr);
				XmlNode root = xmlDoc.DocumentElement;

				// Invariant parsing reads "1234.5" as 1234.5 whatever the UI culture.
				counter.Value = Convert.ToDouble(root["ValveCyclesCounter"].InnerText, NumberFormatInfo.InvariantInfo);
				counter.Threshold = Convert.ToDouble(root["ValveCyclesThreshold"].InnerText, NumberFormatInfo.InvariantInfo);
			}
			catch (Exception)
			{
			}
		}

		public IRemoteCM RemoteCM
		{
			get
			{
				return iRemoteCM; 
			}
			set 
			{
				iRemoteCM = value; 
			}
		}

		public string InstrumentID
		{
			get 
			{ 
				try
				{
					// Cached from the module name on the first non-empty read, so later RemoteCM
					// changes do not alter it; a failing Name read returns the empty string.
					if (string.IsNullOrEmpty(instrumentID))
					{
						if (iRemoteCM != null) 
							instrumentID = iRemoteCM.Name;
					}
				}
				catch {} 
				return instrumentID; 
			}
		} 
		
		public int ECordNumber
		{
			get
			{
				return eCordNumber;
			}
			set
			{
				eCordNumber = value;
			}
		}
	}
}
