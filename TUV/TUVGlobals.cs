using System;
using System.Windows.Forms;
using System.Xml;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// What the TUV detector's console parts share: the form manager of each detector, its role
	/// name, and the commands of the page's tool bar.
	/// </summary>
	public class TUVGlobals
	{
		/// <summary>
		/// The form manager of the detector with this id, which hides the server's version
		/// differences; null when it has none.
		/// </summary>
		public static ITUVFormManagerCompatibility Compat(string configID)
		{
			return Globals.GetFormManager(configID) as ITUVFormManagerCompatibility;
		}

		/// <summary>
		/// The role name of the detector with this id in the system; "" when it has none.
		/// </summary>
		public static string RoleName(string configID)
		{
			IInstrumentBase2 module = Globals.Remote == null ? null : Globals.Remote.GetRemoteInterface(configID) as IInstrumentBase2;
			return module == null ? "" : module.RoleName;
		}

		/// <summary>
		/// Sets the lamp button of a page's tool bar from the detector's status: enabled while
		/// the detector is online and not held exclusively, pressed while the lamp is on.
		/// </summary>
		public static void SetLampControl(ConsoleToolBar toolBar, bool isOffLine, XmlNode xmlStatusRoot, string instID)
		{
			try
			{
				bool isExclusive = xmlStatusRoot["IsExclusive"].InnerText == Resources.GetICSEnumeration("gBoolean", "BooleanTrue_1C");
				bool isLampOn = xmlStatusRoot["Lamp"].InnerText == Resources.GetICSEnumeration("tLampState", "LampOn_3");
				toolBar.EnableButton(ConsoleToolBar.ToolButton.LampIgniteAnalog, !isOffLine && !isExclusive, instID);
				toolBar.SetButtonImage(ConsoleToolBar.ToolButton.LampIgniteAnalog, isLampOn ? 1 : 0);
			}
			catch (Exception exc)
			{
				TraceLog.WriteException(exc);
			}
		}

		/// <summary>
		/// Zeroes the absorbance of the detector.
		/// </summary>
		public static void AutoZero(IRemoteTUV iRemote)
		{
			try
			{
				iRemote.Autozero();
			}
			catch (Exception exc)
			{
				TraceLog.WriteException(exc);
			}
		}

		/// <summary>
		/// Asks for single or dual wavelength mode, preset to the detector's mode, and sets it on OK.
		/// </summary>
		public static void WavelengthMode(IRemoteTUV iRemote, bool isDualMode, IdentityInfo identityInfo)
		{
			try
			{
				string currentFormHelpNameSpace = null;
				string currentFormHelpFile = null;
				F1HelpFilter.GetHelpID(ref currentFormHelpNameSpace, ref currentFormHelpFile);

				RadioParameterForm form = new RadioParameterForm(identityInfo, "HelpID_WavelengthMode");
				form.Text = iRemote.ProductName;
				form.Prompt = Resources.GetString("WavelengthMode_Prompt");
				form.Option1 = Resources.GetString("WavelengthMode_Single");
				form.Option2 = Resources.GetString("WavelengthMode_Dual");
				form.Setting = isDualMode ? 1 : 0;
				if (form.ShowDialog() == DialogResult.OK)
					Compat(iRemote.Name).SetMode(form.Setting == 1 ? ServerLibEnum.TUVWavelengthMode.Dual : ServerLibEnum.TUVWavelengthMode.Single);

				F1HelpFilter.SetPreviousHelpID(currentFormHelpNameSpace, currentFormHelpFile);
			}
			catch (Exception exc)
			{
				TraceLog.WriteException(exc);
			}
		}

		/// <summary>
		/// Switches the lamp off when it is on, else on.
		/// </summary>
		public static void SetLamp(IRemoteTUV iRemote, bool isLampOn)
		{
			try
			{
				iRemote.SetLamp(!isLampOn);
			}
			catch (Exception exc)
			{
				TraceLog.WriteException(exc);
			}
		}
	}
}
