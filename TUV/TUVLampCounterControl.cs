using System;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// The lamp-hours counter of the TUV detector page: the lamp's hours against the hours after
	/// which the lamp is due for a change.
	/// </summary>
	public class TUVLampCounterControl : MaintenanceCounterControl
	{
		private IRemoteTUV iRemoteTUV = null;

		/// <summary>
		/// A counter at 0 hours with no threshold.
		/// </summary>
		public TUVLampCounterControl()
		{
			DecimalPlaces = 1;
			Units = Resources.GetString("LampHours_Units");
		}

		/// <summary>
		/// The detector whose lamp is counted.
		/// </summary>
		public IRemoteTUV RemoteTUV
		{
			get { return iRemoteTUV; }
			set { iRemoteTUV = value; }
		}

		/// <summary>
		/// The lamp's hours.
		/// </summary>
		public double CounterValue
		{
			get { return Value; }
			set { Value = value; }
		}
	}
}
