/*
 * CMMethod parses an XML method string once and decides whether it is a startup or
 * column-parameter document. It then reads its temperature and zero-based column index differently
 * for each kind, and Matches compares two methods. ServerLibClass holds a single CMServerClass
 * instance and exposes it through several interface views, declared in IServerLib.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;

namespace Talrelor.ACQUITY
{
	internal class CMMethod
	{
		private XmlDocument doc = new XmlDocument();
		private bool isStartupXml = false;
        private bool isColumnXml = false;

		public CMMethod(String xml)
		{
			doc.LoadXml(xml);

			// Both flags are set once here, and "//" searches the whole document. If both elements
			// occur, the startup branch wins in each getter because it is tested first.
			isStartupXml = (doc.DocumentElement.SelectSingleNode("//Startup") != null);
            isColumnXml = (doc.DocumentElement.SelectSingleNode("//SetColumnParameters") != null);
		}

		public Boolean IsStartup
		{
			get { return isStartupXml; }
		}

		//===========================================================================================
		// For startup, temperature is represented as a float-point number. 
		// For column parameters, temperature is always 0.
		// Otherwise, temperature is read from the SetColumnTemperature value.
		//===========================================================================================
		public Single Temperature 
		{
			get 
			{ 
				// Column-parameter documents skip both branches and keep this 0.
				Single nTemp = 0.0f;

				if(isStartupXml)
				{
					XmlNode node = doc.SelectSingleNode("//Temperature");				
					// The invariant culture makes "40.5" parse the same under any locale. A value
					// of "0" becomes -1 just below.
					nTemp = Convert.ToSingle(node.InnerText, NumberFormatInfo.InvariantInfo);

                    if (nTemp == 0.0f)
                        nTemp = -1.0f;  // means turning heater off
				}
                else if (!isColumnXml)
				{
					XmlNode node = doc.SelectSingleNode("//SetColumnTemperature");						
					// This text form gives the same -1 heater-off value that a startup temperature
					// of 0 gives.
					if(node.InnerText == "HeaterOff_-1")
						nTemp = -1.0f;
					else
                        nTemp = Convert.ToSingle(node.InnerText, NumberFormatInfo.InvariantInfo);
				}

				return nTemp;
			}
		}

		//================================================
		// Returns the 0-based index of the selected
		// column, or -1 if no valve position matches.
		//================================================
		public int SelectedColumn
		{
			get 
			{
                // This is read before the branches, so every kind assumes a ValvePosition element
                // exists; a missing one fails on InnerText.
                XmlNode node = doc.SelectSingleNode("//ValvePosition");
			
                if (isStartupXml)
                {
                    // Numeric positions are 1-based, so "3" yields column index 2.
                    int pos = Convert.ToInt32(node.InnerText);
                    return pos - 1;
                }
                else if(isColumnXml)
                {
                    int pos = Convert.ToInt32(node.InnerText);
                    return pos - 1;
                }
				else
				{
					string pos = node.InnerText;

					// Only the six named positions map, to 0 through 5; any other text falls
					// through to -1.
					switch( pos )
					{
					case "ValvePosition_1":
						return 0;
					case "ValvePosition_2":
						return 1;
					case "ValvePosition_3":
						return 2;
					case "ValvePosition_4":
						return 3;
					case "ValvePosition_5":
						return 4;
					case "ValvePosition_6":
						return 5;
					default:
						break;
					}
				}
				
				return -1;
			}
		}

		public bool Matches(CMMethod method2)
		{
			// Column-parameter methods always report temperature 0, so only the column is
			// compared. The choice follows this instance's kind, not method2's.
			if(this.isColumnXml)
                return (this.SelectedColumn == method2.SelectedColumn);
            else
                return (this.SelectedColumn == method2.SelectedColumn &&
			    this.Temperature == method2.Temperature);
		}		
	}

	#region Section For Server Interface

	public class ServerLibClass : IServerLib
	{
		public const string GUID_CONTROL_PANEL = "7B3428E7-E195-4FD2-BC56-6BED901C323C";   
	
		public AltusA30CMServerLib.ICMDiagnostics IDiag
		{
			get{return serverClass;}
		}

		public AltusA30CMServerLib.CMServerClass CMServerClass
		{
			get{return serverClass;}
		}


		public INSTRUMENTIFCLib.IInstrument IInstr
		{
			// The `as` casts give null when the server object lacks that interface, while IDiag,
			// CMServerClass and iCMDiagnostics2 return it directly.
			get{return serverClass as INSTRUMENTIFCLib.IInstrument;}
		}
			
		public INSTRUMENTIFCLib.IInstrument3 IInstr3
		{
			get{return serverClass as INSTRUMENTIFCLib.IInstrument3;}
		}

		public INSTRUMENTIFCLib.IDetector IDetector
		{
			get{return serverClass as INSTRUMENTIFCLib.IDetector;}
		}

		public AltusA30CMServerLib.ICMDiagnostics2 iCMDiagnostics2
		{
			get{return serverClass;}
		}

		/////////////////Data member//////////////////////
		protected AltusA30CMServerLib.CMServerClass serverClass = new AltusA30CMServerLib.CMServerClass();
	}
	#endregion

	//====================================================================
	//	Define the interface here for server, such that we can unit test
	//====================================================================
	public interface IServerLib
	{
		AltusA30CMServerLib.ICMDiagnostics IDiag{get;}
		AltusA30CMServerLib.CMServerClass CMServerClass{get;}
		INSTRUMENTIFCLib.IInstrument IInstr{get;}
		INSTRUMENTIFCLib.IInstrument3 IInstr3{get;}		
		INSTRUMENTIFCLib.IDetector IDetector{get;}	
		AltusA30CMServerLib.ICMDiagnostics2 iCMDiagnostics2{get;}
	}
}
