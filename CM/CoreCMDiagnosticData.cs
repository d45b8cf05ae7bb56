/*
 * Turns the instrument's plain-text diagnostic report into a Properties XML fragment. Parse feeds
 * each line to ParseLine, which fills the private fields from recognised "key: value" lines.
 * GetXml then writes those fields as read-only Property elements, so Parse must run first or
 * GetXml writes the defaults. A preceding "Left Valve:" or "Right Valve:" line decides which
 * counter a later "  Move count" line updates. GetXml passes instName to CMGlobals.Compat to
 * choose between per-valve counters and a single valve cycle count.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Talrelor.ACQUITY
{
  public class CoreCMDiagnosticData
  {
		/// <summary>
		/// Replaced by the constructor argument. It is written as the root name attribute and also
		/// serves as the configID for CMGlobals.Compat.
		/// </summary>
		string instName             = "Instrument";
		string version              = string.Empty;
		string serialNumber         = string.Empty;
		string checksum             = string.Empty;
		/// <summary>
		/// The minute totals are kept, but only the derived hour values are written to the XML.
		/// </summary>
		UInt32 countPowerOnMinutes  = 0;
		float  countPowerOnHours    = 0;
		UInt32 currentPowerOnMinutes= 0;
		float  currentPowerOnHours  = 0;
		UInt32 countPowerCycles     = 0;
		UInt32 leftValveCount       = 0;
		UInt32 rightValveCount      = 0;
		UInt32 valveCycleCount      = 0;
		/// <summary>
		/// Track which valve section the parser is in. A section header sets one flag and clears
		/// the other.
		/// </summary>
		bool   inLeftValve          = false;
		bool   inRightValve         = false;

    /// <summary>
    /// Being private, it leaves the named constructor as the only way in.
    /// </summary>
    private CoreCMDiagnosticData()
    {
    }

    public CoreCMDiagnosticData(string instrumentName)
    {
      instName = instrumentName;
    }

    /// <summary>
    /// Returns false if any line throws, but fields set by earlier lines remain. Fields are never
    /// reset, so a second Parse overlays the first.
    /// </summary>
    public bool Parse(string text)
    {
      bool success = true;

      try
      {
        System.IO.StringReader sr = new System.IO.StringReader(text);
        
        String line;
        // Read and parse lines from the text until the end is reached.
        line = sr.ReadLine();
        
        while (line != null)
        {
          // Parse it
          ParseLine(line);
          
          line = sr.ReadLine();
        }
      }
      catch (Exception)
      {
        success = false;
      }
      return success;
    }

    public string GetXml()
    {
      StringBuilder sb = new StringBuilder();
      XmlWriterSettings xmlSettings = new XmlWriterSettings();
      // Fragment conformance with no declaration lets the output be embedded in a larger document.
      xmlSettings.ConformanceLevel = ConformanceLevel.Fragment;
      xmlSettings.OmitXmlDeclaration = true;
      xmlSettings.Indent = true;
      XmlWriter xtw = XmlWriter.Create(sb, xmlSettings);

      xtw.WriteStartElement("Properties");
      xtw.WriteAttributeString("name",  instName);

      string software = Resources.GetString("Category_Software");
      AppendPropertyXml(xtw, "Version",              software, "string", version, "", "");
      AppendPropertyXml(xtw, "SerialNumber",         software, "string", serialNumber, "", "");
      AppendPropertyXml(xtw, "Checksum",             software, "checksum", checksum, "", "");
      
      string counters = Resources.GetString("Category_Counters");
      // F1 rounds to one decimal in the current culture; 125 minutes gives 2.0833 hours, written
      // as "2.1".
      AppendPropertyXml(xtw, "CountPowerOnHours",    counters, "float", countPowerOnHours.ToString("F1"), Resources.GetString("Units_Hours"), "");
      AppendPropertyXml(xtw, "CurrentPowerOnHours",  counters, "float", currentPowerOnHours.ToString("F1"), Resources.GetString("Units_Hours"), "");
      AppendPropertyXml(xtw, "CountPowerCycles",     counters, "int", countPowerCycles.ToString(), "", "");
      if (CMGlobals.Compat(instName).ColumnManagerType == Talrelor.ACQUITY.Remote.ServerLibEnum.ColumnManagerTypes.INNOVA)
      {
        AppendPropertyXml(xtw, "LeftValveCount",       counters, "int", leftValveCount.ToString(), "", "");
        AppendPropertyXml(xtw, "RightValveCount",      counters, "int", rightValveCount.ToString(), "", "");
      }
      else
      {
        AppendPropertyXml(xtw, "ValveCycleCount",      counters, "int", valveCycleCount.ToString(), "", "");
      }

      xtw.WriteEndElement();
      xtw.Flush();
      // The writer is closed before the builder is read so that all buffered output is present.
      xtw.Close();
      return sb.ToString();
    }
    
    void AppendPropertyXml(XmlWriter xtw, string propertyName, string category, string type, string initial, string units, string comment)
    {
      // The shown name is the localized resource "DisplayName_" plus the key, for example
      // DisplayName_Version.
      string displayName = Resources.GetString("DisplayName_" + propertyName);
      AppendPropertyXmlWithName(xtw, displayName, category, type, initial, units, comment);
    }

    void AppendPropertyXmlWithName(XmlWriter xtw, string propertyName, string category, string type, string initial, string units, string comment)
    {
      xtw.WriteStartElement("Property");
      xtw.WriteAttributeString("category",  category);
      xtw.WriteAttributeString("name",      propertyName);
      xtw.WriteAttributeString("type",      type);
      xtw.WriteAttributeString("units",     units);
      xtw.WriteAttributeString("comment",   comment);
      xtw.WriteAttributeString("readonly", "true");  
      xtw.WriteValue(initial);
      xtw.WriteEndElement();
    }

    void AppendPropertyValue(XmlWriter xtw, string propertyName, string tick, string type, string initial, string units)
    {
      xtw.WriteStartElement("Value");
      xtw.WriteAttributeString("name",  propertyName);
      xtw.WriteAttributeString("tick",  tick);
      xtw.WriteAttributeString("type",  type);
      xtw.WriteAttributeString("units", units);
      xtw.WriteValue(initial);
      xtw.WriteEndElement();
    }

    string StringValue(string[] segments)
    {
      // ParseLine calls this only when the split produced exactly two segments, so index 1 is the
      // whole value.
      string res = segments[1].Trim();
      return res;
    }

    UInt32 IntValue(string[] segments)
    {
      string newSeg = StringValue(segments);
      UInt32 value;
      // Unparsable or negative text becomes 0; for example, "12a" gives 0.
      if (!UInt32.TryParse(newSeg, out value))
          value = 0;
      return value;
    }

    float FloatValue(string[] segments)
    {
      string newSeg = StringValue(segments);
      float value;
      // float.TryParse uses the current culture, and a failed parse gives 0.
      if (!float.TryParse(newSeg, out value))
          value = 0;
      return value;
    }

    bool BoolValue(string[] segments)
    {
      string newSeg = StringValue(segments);
      bool value = false;
      if (string.Compare(newSeg, "Yes", true) == 0)
          value = true;
      return value;
    }

    UInt32 PowerOnValue(string[] segments)
    {
      // Keeps only the first space-separated token, so a value such as "1234 min" yields 1234 and
      // a non-numeric token yields 0.
      string newSeg = segments[1].Trim();
      string[] subsegments = newSeg.Split(new char[]{' '});
      UInt32 value;
      if (!UInt32.TryParse(subsegments[0], out value))
          value = 0;
      return value;
    }

    void ParseLine(string line)
    {
		  if (line.StartsWith("Left Valve:")) 
      {
        inLeftValve = true;
        inRightValve = false;
      } 
		  else if (line.StartsWith("Right Valve:")) 
      {
        inLeftValve = false;
        inRightValve = true;
      } 
		  else 
      {
			  // The split is on every colon. A line whose value also contains a colon produces
			  // more than two segments and skips the switch; only the Version line is handled in
			  // that case.
			  string[] segments = line.Split(new char[]{':'});
        if (segments.Length == 2)
        {
			    switch (segments[0]) 
          {
				    case "Column Manager Serial #":
					    serialNumber = StringValue(segments);
					    break;
				    case "Total power on time":
                countPowerOnMinutes = PowerOnValue(segments);
                // Minutes become fractional hours; 90 gives 1.5.
                countPowerOnHours = countPowerOnMinutes / (float) 60.0;
					    break;
				    case "Current power on time":
                currentPowerOnMinutes = PowerOnValue(segments);
                currentPowerOnHours = currentPowerOnMinutes / (float) 60.0;
					    break;
				    case "Power cycle count":
					    countPowerCycles = IntValue(segments);
					    break;
				    // The keys include their two leading spaces and must match exactly. The
				    // valve counters hold the lifetime move count; the count since power up is
				    // not reported.
				    case "  Move count":
					    // A move count seen before any valve header matches neither flag and is
					    // dropped.
					    if (inLeftValve)
						    leftValveCount = IntValue(segments);
					    else if (inRightValve)
						    rightValveCount = IntValue(segments);
					    break;
				    case "  Move count since power up":
					    break;
				    case "Valve move count":
					    valveCycleCount = IntValue(segments);
					    break;
            default:
					    break;
			    }
        }
        else if (segments[0] == "Version")
        {
          // Splits once at the first colon and then on the "CS:" marker. "Version: 1.2 CS: AB"
          // gives version "1.2" and checksum "AB". Without the marker the index into versions
          // throws, and Parse returns false.
          string[] versionSegs = line.Split(new char[]{':'}, 2);
          string[] versions = versionSegs[1].Split(new string[]{"CS:"}, StringSplitOptions.None);
          version = versions[0].Trim();
          checksum = versions[1].Trim();
        }
      }
    }
  }
}
