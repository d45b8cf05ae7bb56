/*
 * Reads a sample manager's line-based diagnostic text report into counter fields and writes them
 * out as an XML fragment of read-only Property elements. Create it from the remote instrument,
 * which supplies the name and whether a sample organizer is present, then call Parse, then GetXml.
 * Parse walks the report line by line and remembers the most recent section header, so that
 * ParseLine can send shared keys such as "Changes" or "Leak count" to the right field. The
 * StringValue, IntValue and FloatValue helpers convert the text after the colon. GetXml then
 * writes the fields in a fixed category order, with names and units looked up through Resources.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Globalization;
using Talrelor.ACQUITY.Remote;
using Talrelor.ACQUITY;


namespace Talrelor.ACQUITY
{
    public class SMDIDiagnosticData
    {
        /// <summary>
        /// Becomes the name attribute of the Properties element; the public constructor replaces
        /// this default with the instrument's name.
        /// </summary>
        string instName = "Instrument";

        /// <summary>
        /// Controls only the XML output: CompressOn, GetPlates and PutPlates are written just when
        /// this is true, although ParseLine fills those fields either way.
        /// </summary>
        bool hasSampleOrganizer = false;
        string version = String.Empty;
        string serialNumber = String.Empty;
        string checksum = String.Empty;

        /// <summary>
        /// Fields keep these defaults unless the report holds a matching line, so a key missing
        /// from the report shows up in the XML as 0, 0.0 or empty text. The minute counts are kept
        /// only to derive the hour values; GetXml writes only the hours.
        /// </summary>
        UInt32 countPowerOnMinutes = 0;
        Single countPowerOnHours = 0.0f;
        UInt32 countPowerCycles = 0;
        UInt32 countInjections = 0;
        UInt32 currentPowerOnMinutes = 0;
        Single currentPowerOnHours = 0.0f;
        UInt32 runCountThreshold = 0;
        UInt32 trapValve = 0;
        Single compressOn = 0.0f;
        UInt32 getPlates = 0;
        UInt32 putPlates = 0;
        UInt32 washSolvent = 0;
        Single sampleSyringe = 0.0f;
        UInt32 injectValve = 0;
        UInt32 sampleValve = 0;

        /// <summary>
        /// Both values come from one line holding two colons, such as "T-axis: 120 re-home: 3".
        /// </summary>
        UInt32 tAxis = 0;
        UInt32 tAxisRehome = 0;
        UInt32 rAxis = 0;
        UInt32 zAxis = 0;
        UInt32 zpAxis = 0;
        /// <summary>
        /// These are taken only from lines inside the "Sample syringe:" section, so the same keys
        /// under "Wash syringe:" are ignored.
        /// </summary>
        UInt32 sampleSyringeLostStepsChecks = 0;
        UInt32 sampleSyringeTimesLostSteps = 0;

        UInt32 chamberTemp = 0;
        UInt32 columnTemp = 0;
        UInt32 columnLeakCount = 0;
        /// <summary>
        /// The leak-detector flags become true only when the value text is exactly "Yes".
        /// </summary>
        bool columnLeakDetSupported = false;
        UInt32 sampleLeakCount = 0;
        bool sampleLeakDetSupported = false;

        /// <summary>
        /// Callers outside the class must pass an IRemoteSM, so the instrument name and the
        /// organizer flag are set at construction.
        /// </summary>
        private SMDIDiagnosticData()
        {
        }

        public SMDIDiagnosticData(IRemoteSM iRemoteSM)
        {
            instName = iRemoteSM.Name;
            hasSampleOrganizer = iRemoteSM.HasElevator;
        }

        /// <summary>
        /// Any exception raised while reading, such as a Version line with no "CS:" marker, stops
        /// the loop and makes the result false. Fields already set before that point keep their new
        /// values.
        /// </summary>
        public bool Parse(string text)
        {
            bool parseSuccess = true;
            try
            {
                StringReader sr = new StringReader(text);
                string line = sr.ReadLine();
                // Stays null until the first header line is seen. Header lines only update this
                // variable and are never passed to ParseLine.
                string section = null;
                while (line != null)
                {
                    // A header stays in effect for every following line until the next header
                    // replaces it.
                    if (IsSectionStart(line))
                        section = line;
                    else
                        ParseLine(section, line);
                    line = sr.ReadLine();
                }
            }
            catch (Exception)
            {
                parseSuccess = false;
            }
            return parseSuccess;
        }

        /// <summary>
        /// A line is a header when nothing but whitespace follows its first colon and it begins
        /// with one of the six names. For example, "Chamber temp:" splits into "Chamber temp" and
        /// "", so it is a header, but "Changes: 4" is not. A line with no colon never matches,
        /// because every listed name ends with a colon.
        /// </summary>
        public bool IsSectionStart(string line)
        {
            // A StartSection line is the first line of the subsection, and contains the name of
            // the subsection only.

            String[] sectionTypes = { "Sample syringe:", "Wash syringe:",
                "Chamber temp:", "Column temp:", "Column leak det:", "Sample leak det:"  };
            String[] segments = line.Split(':');
            if (segments.Length >= 1)
            {
                if (segments.Length == 1 || segments[1].Trim().Length == 0)
                {
                    foreach (String type in sectionTypes)
                        if (line.StartsWith(type))
                            return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Output goes into a StringBuilder as an indented fragment with no XML declaration, made
        /// of one Properties element with its children. The numbers are formatted with ToString and
        /// no explicit culture, so the decimal separator follows the current culture.
        /// </summary>
        public string GetXml()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xtws = new XmlWriterSettings();
            xtws.ConformanceLevel = ConformanceLevel.Fragment;
            xtws.OmitXmlDeclaration = true;
            xtws.Indent = true;
            XmlWriter xtw = XmlWriter.Create(sb, xtws);

            // <Properties name="Instrument">
            xtw.WriteStartElement("Properties");
            xtw.WriteAttributeString("name", instName);
            // Category labels, display names and units all come from Resources, so the output text
            // depends on the resource set in use.
            string category = Resources.GetString("Category_Software");
            AppendPropertyXml(xtw, "Version", category, "string", version, "", "");
            AppendPropertyXml(xtw, "SerialNumber", category, "string", serialNumber, "", "");
            AppendPropertyXml(xtw, "Checksum", category, "checksum", checksum, "", "");

            category = Resources.GetString("Category_Counters");
            // F1 keeps one decimal place: 90 minutes were stored as 1.5 hours and are written as
            // "1.5".
            AppendPropertyXml(xtw, "CountPowerOnHours", category, "float", countPowerOnHours.ToString("F1"),
                Resources.GetString("Units_Hours"), "");
            AppendPropertyXml(xtw, "CurrentPowerOnHours", category, "float", currentPowerOnHours.ToString("F1"),
                Resources.GetString("Units_Hours"), "");
            AppendPropertyXml(xtw, "CountPowerCycles", category, "int", countPowerCycles.ToString(), "", "");
            AppendPropertyXml(xtw, "CountInjections", category, "int", countInjections.ToString(), "", "");
            AppendPropertyXml(xtw, "RunCountThreshold", category, "int", runCountThreshold.ToString(), "", "");
            AppendPropertyXml(xtw, "TrapValve", category, "int", trapValve.ToString(), "", "");
            // Skipped entirely when the instrument has no sample organizer.
            if (hasSampleOrganizer)
            {
                category = Resources.GetString("Category_SampleOrganizer");
                AppendPropertyXml(xtw, "CompressOn", category, "float", compressOn.ToString("F1"),
                    Resources.GetString("Units_Minutes"), "");
                AppendPropertyXml(xtw, "GetPlates", category, "int", getPlates.ToString(), "", "");
                AppendPropertyXml(xtw, "PutPlates", category, "int", putPlates.ToString(), "", "");
            }
            category = Resources.GetString("Category_Solenoids");
            AppendPropertyXml(xtw, "WashSolvent", category, "int", washSolvent.ToString(), "", "");
            category = Resources.GetString("Category_SampleSyringe");
            // F2 gives two decimals, so a parsed 10 is written as "10.00".
            AppendPropertyXml(xtw, "SampleSyringe", category, "float", sampleSyringe.ToString("F2"),
                Resources.GetString("Units_Liters"), "");
            AppendPropertyXml(xtw, "SampleSyrLostStepsChecks", category, "int", sampleSyringeLostStepsChecks.ToString(), "", "");
            AppendPropertyXml(xtw, "SampleSyrTimesLostSteps", category, "int", sampleSyringeTimesLostSteps.ToString(), "", "");
            category = Resources.GetString("Category_RotaryValves");
            AppendPropertyXml(xtw, "InjectValve", category, "int", injectValve.ToString(), "", "");
            AppendPropertyXml(xtw, "SampleValve", category, "int", sampleValve.ToString(), "", "");
            category = Resources.GetString("Category_Axes");
            AppendPropertyXml(xtw, "TAxis", category, "int", tAxis.ToString(), "", "");
            AppendPropertyXml(xtw, "TAxisRehome", category, "int", tAxisRehome.ToString(), "", "");
            AppendPropertyXml(xtw, "RAxis", category, "int", rAxis.ToString(), "", "");
            AppendPropertyXml(xtw, "ZAxis", category, "int", zAxis.ToString(), "", "");
            AppendPropertyXml(xtw, "ZPAxis", category, "int", zpAxis.ToString(), "", "");
            category = Resources.GetString("Category_TemperatureChanges");
            AppendPropertyXml(xtw, "ChamberTempChanges", category, "int", chamberTemp.ToString(), "", "");
            AppendPropertyXml(xtw, "ColumnTempChanges", category, "int", columnTemp.ToString(), "", "");
            category = Resources.GetString("Category_LeakDetectors");
            AppendPropertyXml(xtw, "ColumnLeakCount", category, "int", columnLeakCount.ToString(), "", "");
            // The XML type "bool-yesno" carries the literal text "true" or "false".
            AppendPropertyXml(xtw, "ColumnLeakDetSupported", category, "bool-yesno", columnLeakDetSupported ? "true" : "false", "", "");
            AppendPropertyXml(xtw, "SampleLeakCount", category, "int", sampleLeakCount.ToString(), "", "");
            AppendPropertyXml(xtw, "SampleLeakDetSupported", category, "bool-yesno", sampleLeakDetSupported ? "true" : "false", "", "");

            // The Flush and Close calls come before sb is read, so that everything buffered
            // reaches the returned string.
            xtw.WriteEndElement(); // Properties tag is finished
            xtw.Flush();
            xtw.Close();

            return sb.ToString();
        }

        /// <summary>
        /// Turns the key into a resource name, for example "Version" into "DisplayName_Version",
        /// and uses the translated text as the name attribute.
        /// </summary>
        private void AppendPropertyXml(XmlWriter xtw, string propertyName, string category, string type, string initial, string units, string comment)
        {
            string properyNameTranslated = Resources.GetString("DisplayName_" + propertyName);

            AppendPropertyXmlWithName(xtw, properyNameTranslated, category, type, initial, units, comment);
        }

        /// <summary>
        /// Every Property element gets all six attributes in this fixed order, with units and
        /// comment written even when they are empty, and readonly always set to "true".
        /// </summary>
        private void AppendPropertyXmlWithName(XmlWriter xtw, string propertyName, string category, string type, string initial, string units, string comment)
        {
            // <Property category="Sample Syringe" name="Volume" type="float">10.00</Property>
            // <Property category="Injection Valve" name="Counter" type="int">9736</Property>
            // <Property category="Software" name="Version" type="string">003.004.000 CS: 987720736</Property>
            xtw.WriteStartElement("Property");
            xtw.WriteAttributeString("category", category);
            xtw.WriteAttributeString("name", propertyName);
            xtw.WriteAttributeString("type", type);
            xtw.WriteAttributeString("units", units);
            xtw.WriteAttributeString("comment", comment);
            xtw.WriteAttributeString("readonly", "true");
            xtw.WriteValue(initial);
            xtw.WriteEndElement(); // Property tag is finished
        }

        /// <summary>
        /// Calls XmlWriter.WriteStartElement and WriteEndElement.
        /// Make sure when adding values, they are a subset of the known properties.
        /// </summary>
        private void AppendPropertyValue(XmlWriter xtw, string propertyName, string tick, string type, string initial, string units)
        {
            // <Value name="Temperature" tick="1" type="float" units="C">25.0</Value>
            xtw.WriteStartElement("Value");
            xtw.WriteAttributeString("name", propertyName);
            xtw.WriteAttributeString("tick", tick);
            xtw.WriteAttributeString("type", type);
            xtw.WriteAttributeString("units", units);
            xtw.WriteValue(initial);
            xtw.WriteEndElement(); // Value tag is finished
        }

        /// <summary>
        /// Returns only the trimmed text between the first and second colons, so it needs at least
        /// two segments. ParseLine calls it only when there are exactly two.
        /// </summary>
        private string StringValue(string[] segments)
        {
            string retval = segments[1].Trim();
            return retval;
        }

        /// <summary>
        /// Anything that is not a plain unsigned integer becomes 0, for example "12.5", "-3", text,
        /// or a value above 4294967295.
        /// </summary>
        private UInt32 IntValue(string[] segments)
        {
            string intValStr = StringValue(segments);
            UInt32 retval;
            if (!UInt32.TryParse(intValStr, out retval))
                retval = 0;
            return retval;
        }

        /// <summary>
        /// This parses with the invariant culture, so "10.00" reads the same under any machine
        /// culture.
        /// </summary>
        private float FloatValue(string[] segments)
        {
            // AllowThousands lets "1,234.5" read as 1234.5; text that does not parse gives 0.0.
            string floatValStr = StringValue(segments);
            float retval;
            if (!Single.TryParse(floatValStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out retval))
                retval = 0.0f;
            return retval;
        }

        /// <summary>
        /// Lines with two or more colons are handled only when they start with "Version:" or
        /// "T-axis:", and all other such lines are skipped. Two-part lines with a non-empty value
        /// are matched on their exact key text. Lines with no colon, or with an empty value, are
        /// ignored.
        /// </summary>
        private void ParseLine(string section, string line)
        {
            string[] segments = line.Split(':');
            if (segments.Length > 2)
            {
                if (line.StartsWith("Version:"))
                {
                    // For "Version: 1.0 CS: 55", the version is the text from index 8 up to "CS:",
                    // trimmed to "1.0", and the checksum is the text after "CS:", trimmed to "55".
                    int csLoc = line.IndexOf("CS:");
                    version = line.Substring(8, csLoc - 8).Trim();
                    checksum = line.Substring(csLoc + 3).Trim();
                }
                else if (line.StartsWith("T-axis:"))
                {
                    // For "T-axis: 120 re-home: 3", the text from index 7 up to "re-home:" gives
                    // 120, and the text after its eight characters gives 3. TryParse writes 0 to a
                    // field whose text does not parse.
                    int rehLoc = line.IndexOf("re-home:");
                    UInt32.TryParse(line.Substring(7, rehLoc - 7).Trim(), out tAxis);
                    UInt32.TryParse(line.Substring(rehLoc + 8).Trim(), out tAxisRehome);
                }
            }
            else if (segments.Length == 2 && segments[1].Trim().Length > 0)
            {
                // The key is compared untrimmed and case-sensitively, so " Injections: 42" or
                // "injections: 42" matches no case.
                switch (segments[0])
                {
                    case "SM sn":
                        serialNumber = StringValue(segments);
                        break;
                    case "Total on mins.":
                        countPowerOnMinutes = IntValue(segments);
                        // The minutes are converted to hours as a float, for example 90 minutes
                        // becomes 1.5 hours.
                        countPowerOnHours = ((Single)countPowerOnMinutes) / 60;
                        break;
                    case "Power cycles":
                        countPowerCycles = IntValue(segments);
                        break;
                    case "Injections":
                        countInjections = IntValue(segments);
                        break;
                    case "Cur on mins":
                        currentPowerOnMinutes = IntValue(segments);
                        currentPowerOnHours = ((Single)currentPowerOnMinutes) / 60;
                        break;
                    case "Run cnt. threshold":
                        runCountThreshold = IntValue(segments);
                        break;
                    case "Trap Valve":
                        trapValve = IntValue(segments);
                        break;
                    case "Compress. On Mins":
                        compressOn = FloatValue(segments);
                        break;
                    case "Get plates":
                        getPlates = IntValue(segments);
                        break;
                    case "Put Plates":
                        putPlates = IntValue(segments);
                        break;
                    case "Wash solvent":
                        washSolvent = IntValue(segments);
                        break;
                    case "Sample syringe":
                        sampleSyringe = FloatValue(segments);
                        break;
                    case "Inject valve":
                        injectValve = IntValue(segments);
                        break;
                    case "Sample valve":
                        sampleValve = IntValue(segments);
                        break;
                    case "R-axis":
                        rAxis = IntValue(segments);
                        break;
                    case "Z-axis":
                        zAxis = IntValue(segments);
                        break;
                    case "Zp-axis":
                        zpAxis = IntValue(segments);
                        break;
                    // The following cases read the current section header with StartsWith, because
                    // the same key text appears under several sections.
                    case "Lost steps checks":
                        if (section.StartsWith("Sample syringe:"))
                            sampleSyringeLostStepsChecks = IntValue(segments);
                        break;
                    case "Times lost steps":
                        if (section.StartsWith("Sample syringe:"))
                            sampleSyringeTimesLostSteps = IntValue(segments);
                        break;
                    // A "Changes" line under any other section, such as "Sample syringe:", leaves
                    // both temperature counters unchanged.
                    case "Changes":
                        if (section.StartsWith("Chamber temp:"))
                            chamberTemp = IntValue(segments);
                        else if (section.StartsWith("Column temp:"))
                            columnTemp = IntValue(segments);
                        break;
                    case "Leak count":
                        if (section.StartsWith("Column leak det:"))
                            columnLeakCount = IntValue(segments);
                        else if (section.StartsWith("Sample leak det:"))
                            sampleLeakCount = IntValue(segments);
                        break;
                    // The comparison is exact and case-sensitive: "Yes" sets the flag to true,
                    // while "yes" or any other text sets it to false.
                    case "Is supported":
                        if (section.StartsWith("Column leak det:"))
                            columnLeakDetSupported = (StringValue(segments) == "Yes");
                        else if (section.StartsWith("Sample leak det:"))
                            sampleLeakDetSupported = (StringValue(segments) == "Yes");
                        break;
                }
            }
        }
    }
}
