/*
 * Keeps per-configuration column-manager state and turns the instrument's status XML into display
 * strings. The static methods look up the CMGlobals instance for a configID with GetInstance and
 * read or write its active and viewed column fields. GetModuleConfiguration maps the compatibility
 * interface's column count and auxiliary-enabled flags to a ModuleConfiguration value. On its
 * first call for an instance it also builds the recoloured module bitmaps that DrawInstrumentImage
 * later assigns to picture boxes. The temperature, holding-temperature and pre-heater readers
 * fetch and reparse StatusXml on every call and take a 1-based index.
 */
using Talrelor.ACQUITY;
using System;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Xml  ;
using System.Drawing;
using System.Resources;

namespace Talrelor.ACQUITY
{
  /// <summary>
  /// One instance exists per configID and is fetched with GetInstance; the static members below
  /// reach instance state only through that lookup.
  /// </summary>
  public class CMGlobals : InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteCM>
  {
	  public enum NumColumns { Two = 2, Four = 4 }
    public enum ECordStates {NotPresent, Reading, Idle, Writing};
    /// <summary>
    /// ECORD1 through ECORD8 take 0 to 7 implicitly, so NUM_ECORDS = 8 is the count and
    /// INVALID_ECORD = -1 lies outside the zero-based range.
    /// </summary>
    public enum ECordNumber { INVALID_ECORD = -1, ECORD1 = 0, ECORD2, ECORD3, ECORD4, ECORD5, ECORD6, ECORD7, ECORD8, NUM_ECORDS = 8};

    protected static IdentityInfo identityInfo = Identity.Info();
    /// <summary>
    /// Zero-based column index. GetLocalValvePosition sets it to 0–7 for valve positions 1–8 and to
    /// -1 for every other position.
    /// </summary>
    int activeColumn;
    int viewedColumn;
    /// <summary>
    /// Stays true until GetModuleConfiguration has built the four cached bitmaps for this instance.
    /// </summary>
    bool firstPass = true;
    private Bitmap main2ColBitmap;
    private Bitmap main4ColBitmap;
    private Bitmap topAuxBitmap;
    private Bitmap bottomAuxBitmap;

    public enum ModuleConfiguration { UNDEFINED, MAIN_2COL, MAIN_4COL, MAIN_2COL_TOP_AUX, MAIN_2COL_BOTH_AUX, MAIN_4COL_TOP_AUX};

    public CMGlobals(Talrelor.ACQUITY.Remote.IRemoteCM iremote) : base (iremote)
    {
    }

    /// <summary>
    /// The as-cast yields null when the form manager for configID does not implement
    /// ICMFormManagerCompatibility.
    /// </summary>
    public static ICMFormManagerCompatibility Compat(string configID)
    {
      return Globals.GetFormManager(configID) as ICMFormManagerCompatibility;
    }

    static public void SetViewedColumn(string configID, int value)
    {
      // The as-cast gives null for an unknown configID or a non-CMGlobals instance, and in that
      // case the setter does nothing.
      CMGlobals inst = GetInstance(configID) as CMGlobals;
      if (inst != null)
        inst.viewedColumn = value;
    }

    static public int GetViewedColumn(string configID)
    {
      CMGlobals inst = GetInstance(configID) as CMGlobals;
      if (inst != null)
        return inst.viewedColumn;
      // Falls back to 0, so a caller cannot tell a missing instance from column 0. GetActiveColumn
      // behaves the same way.
      return 0;
    }

    static public void SetActiveColumn(string configID, int value)
		{
      CMGlobals inst = GetInstance(configID) as CMGlobals;
      if (inst != null)
        inst.activeColumn = value;
		}

    static public int GetActiveColumn(string configID)
		{
      CMGlobals inst = GetInstance(configID) as CMGlobals;
      if (inst != null)
		    return inst.activeColumn;
      return 0;
		}

    static public ModuleConfiguration GetModuleConfiguration(string configID)
    {
      // Any manager type other than INNOVA returns UNDEFINED before the bitmaps are loaded.
      // DrawInstrumentImage then changes no picture box.
      if (Compat(configID).ColumnManagerType != Talrelor.ACQUITY.Remote.ServerLibEnum.ColumnManagerTypes.INNOVA)
        return ModuleConfiguration.UNDEFINED;

      // A direct cast, unlike the as-casts above, throws if the registered instance is not a
      // CMGlobals.
      CMGlobals ocm = (CMGlobals)GetInstance(configID);

      if (ocm.firstPass)
      {
        // The swatches are passed as dark/light pairs. The 4-column image gets the purple pair and
        // then the green pair. CMAux.gif is loaded twice so the top image (orange) and the bottom
        // image (purple) are separate bitmaps.
        Bitmap bmLightGreen = CMModuleConfiguration.LoadBitmap("LightGreen.jpg");
        Bitmap bmDarkGreen  = CMModuleConfiguration.LoadBitmap("DarkGreen.jpg");
        Bitmap bmLightPurple = CMModuleConfiguration.LoadBitmap("LightPurple.jpg");
        Bitmap bmDarkPurple  = CMModuleConfiguration.LoadBitmap("DarkPurple.jpg");
        Bitmap bmLightOrange  = CMModuleConfiguration.LoadBitmap("LightOrange.jpg");
        Bitmap bmDarkOrange  = CMModuleConfiguration.LoadBitmap("DarkOrange.jpg");
          
        ocm.main2ColBitmap = CMModuleConfiguration.LoadBitmapAndReplaceColors("CMMain2.gif", new Bitmap[2] {bmDarkGreen, bmLightGreen});
        ocm.main4ColBitmap = CMModuleConfiguration.LoadBitmapAndReplaceColors("CMMain4.gif", new Bitmap[4] {bmDarkPurple, bmLightPurple, bmDarkGreen, bmLightGreen});
        ocm.topAuxBitmap = CMModuleConfiguration.LoadBitmapAndReplaceColors("CMAux.gif", new Bitmap[2] {bmDarkOrange, bmLightOrange});
        ocm.bottomAuxBitmap = CMModuleConfiguration.LoadBitmapAndReplaceColors("CMAux.gif", new Bitmap[2] {bmDarkPurple, bmLightPurple});
        // Cleared only after all four images are assigned, so if a load throws, the next call
        // tries the whole set again.
        ocm.firstPass = false;
      }

      ModuleConfiguration moduleConfig = ModuleConfiguration.UNDEFINED;
      int  firstBankColumns = 0;
      bool hasTopAux        = false;
      bool hasBottomAux     = false;
      bool topAuxEnabled    = false;
      bool bottomAuxEnabled = false;

      // A column count other than 2 or 4 leaves firstBankColumns at 0, which matches no branch
      // below and yields UNDEFINED.
      if (Compat(configID).MainModuleNumColumns == 2)
        firstBankColumns = 2;
      else if (Compat(configID).MainModuleNumColumns == 4)
        firstBankColumns = 4;

      hasTopAux        = Compat(configID).HasTopAux;
      hasBottomAux     = Compat(configID).HasBottomAux;
      topAuxEnabled    = Compat(configID).TopAuxEnabled;
      bottomAuxEnabled = Compat(configID).BottomAuxEnabled;

      // The choice uses the enabled flags only. For example, 2 columns with only the bottom aux
      // enabled fail every branch, because each aux branch needs topAuxEnabled. Four columns with
      // both aux enabled also fall through, and both return UNDEFINED.
      if ((firstBankColumns == 2) && (!topAuxEnabled) && (!bottomAuxEnabled))
        moduleConfig =  ModuleConfiguration.MAIN_2COL;
      else if ((firstBankColumns == 4) && (!topAuxEnabled) && (!bottomAuxEnabled))
        moduleConfig =  ModuleConfiguration.MAIN_4COL;
      else if (((firstBankColumns == 2) && (topAuxEnabled == true)) && (!bottomAuxEnabled))
        moduleConfig = ModuleConfiguration.MAIN_2COL_TOP_AUX;
      else if (((firstBankColumns == 2) && (topAuxEnabled == true)) && (bottomAuxEnabled == true))
        moduleConfig =  ModuleConfiguration.MAIN_2COL_BOTH_AUX;
      else if (((firstBankColumns == 4) && (topAuxEnabled == true)) && (!bottomAuxEnabled))
         moduleConfig = ModuleConfiguration.MAIN_4COL_TOP_AUX;
      else
        moduleConfig = ModuleConfiguration.UNDEFINED;

      return moduleConfig;
    }
    
    /// <summary>
    /// Only assigns images and sets Visible to true; it never hides a box or clears an image, so a
    /// box shown by an earlier call stays shown. The aux boxes are touched only in configurations
    /// that use them.
    /// </summary>
    static public void DrawInstrumentImage(string configID,
    PictureBox mainModule_pictureBox,
    PictureBox topAux,
    PictureBox bottomAux)
    {
      // Called first so the cached bitmaps exist before they are read below.
      ModuleConfiguration moduleConfig = GetModuleConfiguration(configID);
      CMGlobals ocm = (CMGlobals)GetInstance(configID);

      if (moduleConfig == ModuleConfiguration.MAIN_2COL)
      {
        mainModule_pictureBox.Image = ocm.main2ColBitmap;
        mainModule_pictureBox.Visible = true;
      }
      else if (moduleConfig == ModuleConfiguration.MAIN_4COL)
      {
        mainModule_pictureBox.Image = ocm.main4ColBitmap;
        mainModule_pictureBox.Visible = true;
      }
      else if (moduleConfig == ModuleConfiguration.MAIN_2COL_TOP_AUX)
      {
        mainModule_pictureBox.Image = ocm.main2ColBitmap;
        topAux.Image = ocm.topAuxBitmap;
        mainModule_pictureBox.Visible = true;
        topAux.Visible = true;
      }
      else if (moduleConfig == ModuleConfiguration.MAIN_2COL_BOTH_AUX)
      {
        mainModule_pictureBox.Image = ocm.main2ColBitmap;
        topAux.Image = ocm.topAuxBitmap;
        bottomAux.Image = ocm.bottomAuxBitmap;
        mainModule_pictureBox.Visible = true;
        topAux.Visible = true;
        bottomAux.Visible = true;
      }
      else if (moduleConfig == ModuleConfiguration.MAIN_4COL_TOP_AUX)
      {
        mainModule_pictureBox.Image = ocm.main4ColBitmap;
        topAux.Image = ocm.topAuxBitmap;
        mainModule_pictureBox.Visible = true;
        topAux.Visible = true;
      }
    }

    // Zone is base 1
    static public string GetTemperature(string configID, int n)
    {
      // Returns an empty string when nothing matches. On an original CM, n is ignored and
      // ColumnTemperature under the root is read. Otherwise n = 1 reads Zone index 0, and n must
      // not exceed the number of Zone elements.
      string temperatureString = string.Empty;
      // The status is parsed again on every call, so the value reflects the current StatusXml
      // text.
      string statusXml = StatusXml(configID);
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(statusXml);
      
      XmlNode rootNode = doc.DocumentElement;
      if (Compat(configID).IsOriginalCM)
      {
        XmlNode columnTemperatureNode = rootNode.SelectSingleNode("ColumnTemperature");
        if (columnTemperatureNode != null)
          temperatureString = columnTemperatureNode.InnerText;
      }
      else if (n>0)
      {
        XmlNodeList zoneNodeList = rootNode.SelectNodes("TemperatureZones/Zone");
        XmlNode zone = zoneNodeList[n-1];
        temperatureString = zone["ZoneTemperature"].InnerText;
      }
      return temperatureString;
    }


    // Zone is base 1
    static public string GetTemperatureSetPoint(string configID, int n)
    {
      string temperatureSetPointString = string.Empty;
      // When the state text equals this localized off string, the method returns the off string
      // itself instead of a set point, for both the original and the zoned layout.
      string columnTemperatureStateOFF = Resources.GetICSEnumeration("gBoolean", "BooleanOff_0B");
      string statusXml = StatusXml(configID);
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(statusXml);
      
      XmlNode rootNode = doc.DocumentElement;

      if (Compat(configID).IsOriginalCM)
      {
        // The original CM keeps its state and set point as direct children of the root element,
        // not under TemperatureZones.
        string columnTemperatureState = rootNode["ColumnTemperatureState"].InnerText;
                  
        if (columnTemperatureState == columnTemperatureStateOFF)
          temperatureSetPointString = columnTemperatureStateOFF;
        else
          temperatureSetPointString = rootNode["ColumnTemperatureSetPoint"].InnerText;

      }
      else if (n>0)
      {
        XmlNodeList zoneNodeList = rootNode.SelectNodes("TemperatureZones/Zone");
        XmlNode zone = zoneNodeList[n-1];
        string zoneTemperatureState = zone["ZoneTemperatureState"].InnerText;
                  
        if (zoneTemperatureState == columnTemperatureStateOFF)
          temperatureSetPointString = columnTemperatureStateOFF;
        else
          temperatureSetPointString = zone["ZoneTemperatureSetPoint"].InnerText;
      }
      return temperatureSetPointString;
    }


    // Zone is base 1
    static public string GetHoldingTemprature(string configID, int n)
    {
      string holdingTemperatureString = string.Empty;
      // A non-positive n returns an empty string without reading the status.
      if (n>0)
      {
        // These strings come from the identity's filename-root resources, not from the Resources
        // lookups used by the other readers.
        string localFilenameRoot = identityInfo.FilenameRoot;
        string tempNone = AcquityResources.GetICSEnumeration(localFilenameRoot, "tHeaterOff", "HeaterOff_-1");
        string tempNoChange = AcquityResources.GetICSEnumeration(localFilenameRoot, "tNoChange", "HeaterOff_-2");
        string statusXml = StatusXml(configID);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(statusXml);
      
        XmlNode rootNode = doc.DocumentElement;

        XmlNodeList zoneNodeList = rootNode.SelectNodes("TemperatureZones/Zone");
        XmlNode zone = zoneNodeList[n-1];
        string zoneHoldingTemperature = zone["ZoneHoldingTempSetPoint"].InnerText;
                  
        // The comparison is on exact text. "-1.0" and "0.0" map to the heater-off string and
        // "-2.0" maps to the no-change string. A value written differently, such as "-1", passes
        // through unchanged.
        if (zoneHoldingTemperature == "-1.0" || zoneHoldingTemperature == "0.0")
          holdingTemperatureString = tempNone;
        else if (zoneHoldingTemperature == "-2.0")
          holdingTemperatureString = tempNoChange;
        else
          holdingTemperatureString = zoneHoldingTemperature;
      }

      return holdingTemperatureString;
    }

    /// <summary>
    /// Matches the incoming text ordinally against the localized position strings and returns the
    /// matched string. As a side effect it sets activeColumn: position 1 through 8 gives column 0
    /// through 7, for example ValvePosition_3 gives 2. Every other case, matched or not, gives -1.
    /// </summary>
    static public string GetLocalValvePosition(string configID, string instrValvePosition)
    {
      string position1 = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_1");
      string position2 = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_2");
      string position3 = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_3");
      string position4 = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_4");
      string position5 = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_5");
      string position6 = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_6");
      string position7 = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_7");
      string position8 = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_8");
      string inBypass  = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_0");
      string outOfState = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-1");
      string transition = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-2");
      string injection  = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-3");
      string x           = Resources.GetICSEnumeration("tValvePosition", "ValvePosition_-5");

      // Writes the field directly, so an instance must exist for configID.
      CMGlobals cmGlobals = ((CMGlobals)CMGlobals.GetInstance(configID));

      if (instrValvePosition.Equals(position1))
      {
        cmGlobals.activeColumn = 0;
        return position1;
      }
      else if (instrValvePosition.Equals(position2))
      {
        cmGlobals.activeColumn = 1;
        return position2;
      }
      else if (instrValvePosition.Equals(position3))
      {
        cmGlobals.activeColumn = 2;
        return position3;
      }
      else if (instrValvePosition.Equals(position4))
      {
        cmGlobals.activeColumn = 3;
        return position4;
      }
      else if (instrValvePosition.Equals(position5))
      {
        cmGlobals.activeColumn = 4;
        return position5;
      }
      else if (instrValvePosition.Equals(position6))
      {
        cmGlobals.activeColumn = 5;
        return position6;
      }
      else if (instrValvePosition.Equals(position7))
      {
        cmGlobals.activeColumn = 6;
        return position7;
      }
      else if (instrValvePosition.Equals(position8))
      {
        cmGlobals.activeColumn = 7;
        return position8;
      }
      else if (instrValvePosition.Equals(outOfState))
      {
        cmGlobals.activeColumn = -1;
        return outOfState;
      }
      else if (instrValvePosition == transition)
      {
        cmGlobals.activeColumn = -1;
        return transition;
      }
      else if (instrValvePosition == injection)
      {
        cmGlobals.activeColumn = -1;
        return injection;
      }
      else if (instrValvePosition == x)
      {
        cmGlobals.activeColumn = -1;
        return x;
      }

      // Any text that matches none of the strings, as well as bypass itself, returns the bypass
      // string.
      cmGlobals.activeColumn = -1;
      return inBypass;
    }

    // Zone is base 1
    static public string GetPreHeaterConfig(string configID, int n)
    {
      // n is a 1-based index into PreHeaters/PH; n = 1 reads the first PH. A non-positive n
      // returns an empty string.
      string preHeaterConfig = string.Empty;
      if (n>0)
      {
        string statusXml = StatusXml(configID);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(statusXml);
      
        XmlNode rootNode = doc.DocumentElement;

        XmlNodeList preHeaterNodeList = rootNode.SelectNodes("PreHeaters/PH");
        XmlNode preHeater = preHeaterNodeList[n-1];
        preHeaterConfig = preHeater["PreHeaterConfig"].InnerText;
      }
      return preHeaterConfig;
    }

    // Zone is base 1
    static public string IsPreHeaterPresent(string configID, int n)
    {
      // Returns the element's raw text, not a parsed bool, and returns an empty string for a
      // non-positive n.
      string isPreHeaterPresent = string.Empty;
      if (n>0)
      {
        string statusXml = StatusXml(configID);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(statusXml);
      
        XmlNode rootNode = doc.DocumentElement;

        XmlNodeList preHeaterNodeList = rootNode.SelectNodes("PreHeaters/PH");
        XmlNode preHeater = preHeaterNodeList[n-1];
        isPreHeaterPresent = preHeater["IsPreHeaterPresent"].InnerText;
      }
      return isPreHeaterPresent;
    }

    // In linked mode the eCords are displayed as follows:
    // Zero-based index   Display
    // 0                  1a
    // 1                  1b
    // 2                  1c
    // 3                  1d
    // 4                  2a
    // 5                  2b
    // 6                  2c
    // 7                  2d

    // So here is the local remap where parameter i is zero-based
    static public string ECordName(string configID, int i)
    {
      string eCordName = string.Empty;
      // In linked mode, an index outside 0–7 matches no case and returns an empty string.
      // Otherwise the ECordName format receives i+1, so i = 2 is shown as 3.
      if (Compat(configID).IsLinkedModeEnabled)
      {
        switch (i)
        {
          case (int) ECordNumber.ECORD1 : eCordName = String.Format(Resources.GetString("ECordName_LinkedMode"), "1a"); break;
          case (int) ECordNumber.ECORD2 : eCordName = String.Format(Resources.GetString("ECordName_LinkedMode"), "1b"); break;
          case (int) ECordNumber.ECORD3 : eCordName = String.Format(Resources.GetString("ECordName_LinkedMode"), "1c"); break;
          case (int) ECordNumber.ECORD4 : eCordName = String.Format(Resources.GetString("ECordName_LinkedMode"), "1d"); break;
          case (int) ECordNumber.ECORD5 : eCordName = String.Format(Resources.GetString("ECordName_LinkedMode"), "2a"); break;
          case (int) ECordNumber.ECORD6 : eCordName = String.Format(Resources.GetString("ECordName_LinkedMode"), "2b"); break;
          case (int) ECordNumber.ECORD7 : eCordName = String.Format(Resources.GetString("ECordName_LinkedMode"), "2c"); break;
          case (int) ECordNumber.ECORD8 : eCordName = String.Format(Resources.GetString("ECordName_LinkedMode"), "2d"); break;
        }
      }
      else
        eCordName = String.Format(Resources.GetString("ECordName"), i+1);
      return eCordName;
    }

    /// <summary>
    /// Checks the remote interfaces for the number of running column managers
    /// </summary>
    static public int NumColumnManagers
    {
      get
      {
        // Counts the remote interfaces whose InstrumentType contains this identity's instrument
        // type. Any exception during the walk discards the partial count and returns 0.
        int count = 0;
        try
        {
          foreach (Remote.IInstrumentBase remote in Globals.s_IRemote.RemoteInterfaces)
          {
            Remote.IInstrumentBase im = remote as Remote.IInstrumentBase;
            string instrumentType = im.InstrumentType;
            // Contains is an ordinal, case-sensitive substring test, so any type string that
            // includes the identity's type is counted.
            if (instrumentType.Contains(Identity.Info().InstrumentType))
              count++;
          }
        }
        catch (Exception )
        {
          count = 0;
        }
        return count;
      }
    }
  }// CMGlobals
}
