using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// The rear panel of a detector with reduced I/O: its one switch.
	/// </summary>
	public class TUVRearPanelReduced : TUVRearPanel
	{
		/// <summary>
		/// The rear panel of this detector.
		/// </summary>
		public TUVRearPanelReduced(IRemoteTUV iRemote)
			: base(iRemote, new ServerLibEnum.TUVSwitches[] { ServerLibEnum.TUVSwitches.Switch1 })
		{
		}
	}
}
