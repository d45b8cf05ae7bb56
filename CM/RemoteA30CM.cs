/*
 * Builds a remote A30 column manager that sets serverLib to a new ServerLibClass and then calls
 * Initialize.
 */
using System;
using System.Xml.XPath;
using Talrelor.Console.Utilities;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	public class RemoteA30CM : RemoteCoreCM, IRemoteA30CM
	{
		public RemoteA30CM(System.Object temp, System.String id) 
		{			
			serverLib = new ServerLibClass();
			Initialize(temp, id);
		}
	}
}
