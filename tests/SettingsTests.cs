/*
 * Runs the column manager's startup and shutdown settings and the AcquitySettings helpers against
 * an XML file in a new temporary folder. xUnit creates a class instance per test, so the
 * constructor points the static settings path and system name there and Dispose deletes the
 * folder. Test parallelization is turned off for the assembly because these tests and the PDA
 * tests set the same statics, Globals and the thread culture.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// 010's settings: the startup and shutdown settings of a column manager through the settings file.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "AcquitySettings.xml");

        public SettingsTests()
        {
            AcquitySettings.SettingsFilePath = path;
            AcquitySettings.SystemName = "Lab 1";
        }

        public void Dispose()
        {
            if (Directory.Exists(Path.GetDirectoryName(path)))
                Directory.Delete(Path.GetDirectoryName(path), true);
        }

        private XmlDocument File()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        [Fact]
        public void StartupSettingsRoundTripThroughThePersistentSection()
        {
            // False reads and writes the Persistent section, true the Automation one.
            CMRemoteStartupSettings stored = new CMRemoteStartupSettings("CM#A01", false);
            stored.Set("<Startup><Temperature>40.06</Temperature><ValvePosition>3</ValvePosition></Startup>");
            stored.Store();

            // 40.06 is stored with one decimal place, as "40.1".
            Assert.Equal("40.1", File().SelectSingleNode("/Settings/Persistent/System_Lab_1/Startup/CM_A01/Temperature").InnerText);
            CMRemoteStartupSettings restored = new CMRemoteStartupSettings("CM#A01", false);
            restored.Restore();
            Assert.Equal(40.1f, restored.Parameters.temperature);
            Assert.Equal(3, restored.Parameters.valvePosition);
            // The automation path is a separate place: nothing stored there yet.
            CMRemoteStartupSettings amt = new CMRemoteStartupSettings("CM#A01", true);
            amt.Restore();
            // The Automation section holds nothing for this module, so the temperature comes back
            // as 0.0.
            Assert.Equal(0.0f, amt.Parameters.temperature);
        }

        [Fact]
        public void ShutdownSettingsRoundTripThroughTheAutomationSection()
        {
            CMRemoteShutdownSettings stored = new CMRemoteShutdownSettings("CM#A01", true, new CMShutdownParameters { shutdownValveBypass = false }.ToString());
            stored.Store();

            Assert.Equal("false", File().SelectSingleNode("/Settings/Automation/System_Lab_1/StartupShutdown/CM_A01/ShutdownValveBypass").InnerText);
            CMRemoteShutdownSettings restored = new CMRemoteShutdownSettings("CM#A01", true);
            restored.Restore();
            // Only the bypass flag was set, yet the temperature-off flag reads back true.
            Assert.True(restored.Parameters.shutdownTemperatureOff);
            Assert.False(restored.Parameters.shutdownValveBypass);
            // SetDefaults turns the bypass flag back on.
            restored.SetDefaults();
            Assert.True(restored.Parameters.shutdownValveBypass);
            // Storing to Automation creates no Persistent section.
            Assert.Null(File().SelectSingleNode("//Persistent"));
        }

        [Fact]
        public void AMissingFileIsCreatedAndGivesTheDefaults()
        {
            Assert.False(System.IO.File.Exists(path));
            CMRemoteStartupSettings settings = new CMRemoteStartupSettings("CM#A01", false, "<Startup><Temperature>55</Temperature><ValvePosition>2</ValvePosition></Startup>");
            settings.Restore();
            Assert.True(System.IO.File.Exists(path));
            // The values given to the constructor are not what Restore yields: temperature 0.0 and
            // valve position 1.
            Assert.Equal(0.0f, settings.Parameters.temperature);
            Assert.Equal(1, settings.Parameters.valvePosition);
        }

        [Fact]
        public void AFileWithoutSettingsStoresNothing()
        {
            System.IO.File.WriteAllText(AcquitySettings.SettingsFilePath, "<Config/>");
            CMRemoteStartupSettings settings = new CMRemoteStartupSettings("CM#A01", false, "<Startup><Temperature>55</Temperature><ValvePosition>2</ValvePosition></Startup>");
            settings.Store();
            // Without a Settings root the file is left exactly as it was.
            Assert.Equal("<Config />", File().OuterXml);
        }

        [Fact]
        public void AValueThatDoesNotParse()
        {
            new CMRemoteStartupSettings("CM#A01", false).Store();
            XmlDocument doc = File();
            doc.SelectSingleNode("//ValvePosition").InnerText = "left";
            doc.Save(path);
            // A non-numeric valve position makes Restore throw FormatException.
            Assert.Throws<FormatException>(() => new CMRemoteStartupSettings("CM#A01", false).Restore());

            // Parameters keep what was set before the failing element.
            CMStartupParameters parameters = new CMStartupParameters();
            parameters.Set("<Startup><Temperature>30</Temperature><ValvePosition>x</ValvePosition></Startup>");
            Assert.Equal(30.0f, parameters.temperature);
            // Elements are applied in order, so the temperature before the bad element is kept and
            // the valve position keeps 1.
            Assert.Equal(1, parameters.valvePosition);
            Assert.Throws<NullReferenceException>(() => new CMShutdownParameters("<Shutdown/>"));
        }

        [Fact]
        public void SettingsTreeNamesAndLevels()
        {
            // '#' becomes '_', '%' becomes "_x0025_", and '/' is left as a separator.
            Assert.Equal("CM_A01_x0025_/Sub", AcquitySettings.ElementName("CM#A01%/Sub"));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Settings/>");
            // The group path "Form 1/Grid" becomes nested elements, with the space turned into
            // '_'.
            AcquitySettings.StoreSetting(doc, "Interactive", "Form 1/Grid", "Width", "12");
            AcquitySettings.StoreSetting(doc, "Interactive", null, "Plot/Colour", "red");
            Assert.Equal("12", doc.SelectSingleNode("/Settings/Interactive/System_Lab_1/Form_1/Grid/Width").InnerText);
            Assert.Equal("12", AcquitySettings.LoadSetting(doc, "Interactive", "Form 1/Grid", "Width"));
            Assert.Equal("red", AcquitySettings.LoadSetting(doc, "Interactive", null, "Plot/Colour"));
            // A setting that isn't there reads as null.
            Assert.Null(AcquitySettings.LoadSetting(doc, "Interactive", "Form 1", "Height"));
        }

        [Fact]
        public void TheLockIsHeldAcrossThreadsUntilDisposed()
        {
            bool entered = false;
            System.Threading.Thread other;
            using (new AcquitySettingsLock())
            {
                other = new System.Threading.Thread(() => { using (new AcquitySettingsLock()) entered = true; });
                other.Start();
                // While the outer lock is held, the other thread cannot enter within 300 ms.
                Assert.False(other.Join(300));
                Assert.False(entered);
            }
            // Disposing the outer lock lets the other thread in.
            Assert.True(other.Join(5000));
            Assert.True(entered);
        }

        [Fact]
        public void LoadWithPartialNameFindsLoadedAndBinAssemblies()
        {
            // The lowercase name still finds the assembly holding AcquitySettings.
            Assert.Same(typeof(AcquitySettings).Assembly, AcquitySettings.LoadWithPartialName("talrelor.acquity.commonforms"));
            Assert.Equal("Console", AcquitySettings.LoadWithPartialName("Console").GetName().Name);
            Assert.Null(AcquitySettings.LoadWithPartialName("NoSuchAssembly"));
            // A loaded assembly is matched by its whole name, not by a part of a longer one.
            Assert.Null(AcquitySettings.LoadWithPartialName("Talrelor.ACQUITY.Common"));
        }
    }
}
