using System.Runtime.Remoting;
using System.Reflection;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	public class Identity
	{
		private static IdentityInfo info = null;

		/// <summary>
		/// Client-server identification info - version numbers and digests.
		/// </summary>
		/// <returns></returns>
		public static IdentityInfo Info()
		{
			// Built on first use. The check is not synchronized, so concurrent first calls may
			// each build an instance.
			if (info == null)
				info = new IdentityInfo(Assembly.GetExecutingAssembly());
			return info;
		}
	}
}
