using System;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	public class SMGlobals : InstrumentGlobals<IRemoteSM>
	{
		/// <summary>
		/// Each cache is filled once per process by the first call and shared by every configID;
		/// that call's configID and orLater decide all later answers.
		/// </summary>
		static bool?	isServer140			= null;
		static bool?	isServer145			= null;
		static bool?	isServer150			= null;
		static bool?	isServer160			= null;
        /// <summary>
        /// Constructor 1.X Methods
        /// </summary>
        public SMGlobals(IRemoteSM iremote)
            : base(iremote)
        {

        }
		
		public static bool IsServer140(string configID)
		{
			if (!isServer140.HasValue)
				isServer140 = Compat(configID).IsServer140;
			
			return isServer140.Value;
		}

		/// <summary>
		/// After the first call the orLater argument has no effect, because the cached result is
		/// returned instead.
		/// </summary>
		public static bool IsServer145(bool orLater, string configID)
		{
			if (!isServer145.HasValue)
				isServer145 = Compat(configID).IsServer145(orLater);
			
			return isServer145.Value;
		}

		public static bool IsServer150(bool orLater, string configID)
		{
			if (!isServer150.HasValue)
				isServer150 = Compat(configID).IsServer150(orLater);
			
			return isServer150.Value;
		}

		public static bool IsServer160(bool orLater, string configID)
		{
			if (!isServer160.HasValue)
				isServer160 = Compat(configID).IsServer160(orLater);
			
			return isServer160.Value;
		}
		
		public static ISMFormManagerCompatibility Compat(string configID)
		{
			return Globals.GetFormManager(configID) as ISMFormManagerCompatibility;
		}
        /// <summary>
        /// This function will stop the Pump if there's any for SM instrument.
        /// </summary>
        /// <returns></returns>
        public static bool StopPump()
        {
            bool success = false;
            try
            {
                // With no remote connection there is nothing to stop, so the result is false.
                if (Globals.s_IRemote != null)
                {
                    foreach (IInstrumentBase instrumentBase in Globals.s_IRemote.RemoteInterfaces)
                    {
                        // Ignore false returns, this could be trying to stop something that isn't running.

                        // Even the this is an mulitple-module instrument Stoppump works for the single module in which the stopPump as been passed.
                        // Hence check for the success flag separately.
                        try
                        {
                            bool result = instrumentBase.DoCommand("<StopPump></StopPump>");

                            // The result is true if at least one module accepted the command, even
                            // when others refused.
                            if (result)
                                success = true;
                        }
                        catch (Exception)
                        {

                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the caller sees false unless a module had already
                // accepted.
                TraceLog.Write(System.Diagnostics.TraceLevel.Error, "Exception :" + ex.Message, "SMGlobals.StopPump");
                
            }
            return success;
        }
        
        /// <summary>
        /// Returns the text after the first '#', so "A#123" gives "123"; with no '#', or nothing
        /// after it, the result is empty.
        /// </summary>
        public string getSerialNumberFromID(string inID)
        {
            int i = inID.IndexOf("#");
            if (i >= 0)
                return inID.Substring(i + 1);
            else
                return string.Empty;

        }

	}
}
