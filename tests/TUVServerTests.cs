/*
 * Tests a simulated TUV detector from the outside by building an instrument system for one
 * detector id and reading back its remote interface. Most checks poll the status XML with Wait
 * until it shows an expected text, because a command's effect is only checked as the status
 * catches up. Each test instance registers its own trace listener for its lifetime, so log
 * assertions see the lines traced while that test runs. The static counter gives each test that
 * needs an idle detector a distinct id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Xml;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// 001's RemoteA10UV, as the start creates it, on the simulated TUV detector.
    /// </summary>
    public class TUVServerTests : IDisposable
    {
        /// <summary>
        /// Static, so it is shared by every test instance; Interlocked.Increment in CreateIdle
        /// gives distinct ids such as "TUV#T1", "TUV#T2" even when called concurrently.
        /// </summary>
        private static int next = 0;
        private LogListener log = new LogListener();

        public TUVServerTests()
        {
            // Trace.Listeners is process-wide, so this collects every line traced from any thread
            // while the test runs; Dispose must remove it or listeners would pile up across tests.
            Trace.Listeners.Add(log);
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(log);
        }

        /// <summary>
        /// The remote object of a new TUV detector, created by the start.
        /// </summary>
        private static IRemoteTUV Create(string id)
        {
            // A system is built for just this one id, and the remote object is looked up by the
            // same id; the cast throws InvalidCastException if that object is not an IRemoteTUV.
            InstrumentSystem system = Program.CreateSystem(new List<string> { id });
            return (IRemoteTUV)system.GetRemoteInterface(id);
        }

        /// <summary>
        /// A new TUV detector, once its status says it has finished initializing.
        /// </summary>
        private static IRemoteTUV CreateIdle()
        {
            IRemoteTUV tuv = Create("TUV#T" + Interlocked.Increment(ref next));
            // The && short-circuit reads the status only once the module is online; the offline
            // test shows TuvStatusXml is null before then.
            Wait(() => tuv.IsOnLine && Status(tuv, "State") == "Idle");
            return tuv;
        }

        private static void Wait(Func<bool> condition)
        {
            // The deadline is fixed before the first check, so a condition that turns true after
            // 120 ms is seen on about the fourth check (0, 50, 100, 150 ms), and one already true
            // returns at once without sleeping.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition())
            {
                // A failed Assert throws, ending the loop and failing the test once five seconds
                // pass.
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        private static string Status(IRemoteTUV tuv, string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(tuv.TuvStatusXml);
            // The path is relative to the root element, so "ChannelA/Absorbance" selects the
            // Absorbance child of ChannelA; values are compared as exact texts like "0.0000".
            return doc.DocumentElement.SelectSingleNode(path).InnerText;
        }

        private static string Config(IRemoteTUV tuv, string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(tuv.TuvConfig);
            return doc.DocumentElement.SelectSingleNode(path).InnerText;
        }

        [Fact]
        public void BehindTheLicenceCheckTheStateTextsAreNotCompared()
        {
            // Without valid licence information the ICS texts are not loaded: the detector never
            // counts as idle, initializing or held, so it is available whenever it is online.
            IRemoteTUV tuv = Create("TUV#S01");
            // Availability is checked while the state still reads Initializing.
            Wait(() => tuv.IsOnLine && Status(tuv, "State") == "Initializing");
            Assert.True(tuv.IsAvailable);
            Wait(() => Status(tuv, "State") == "Idle");
            Assert.False(tuv.IsIdle);
            Assert.Equal(tuv.TuvStatusXml, tuv.StatusXml);

            sbyte granted;
            tuv.RequestExclusive(out granted);
            Assert.Equal(1, granted);
            Wait(() => Status(tuv, "IsExclusive") == "true");
            Assert.False(tuv.IsExclusive);
            Assert.True(tuv.IsAvailable);
            tuv.ReleaseExclusive();
        }

        [Fact]
        public void TheLampGoesOffAndOn()
        {
            IRemoteTUV tuv = CreateIdle();
            Wait(() => Status(tuv, "Lamp") == "Lamp on");
            tuv.SetLamp(false);
            Wait(() => Status(tuv, "Lamp") == "Lamp off");
            Wait(() => Status(tuv, "ChannelA/Absorbance") == "0.0000");
            tuv.SetLamp(true);
            Wait(() => Status(tuv, "Lamp") == "Lamp on");
            // The invariant culture parses a decimal point the same way on any machine.
            Assert.True(double.Parse(Status(tuv, "LampHours"), System.Globalization.CultureInfo.InvariantCulture) >= 120);
        }

        [Fact]
        public void EachChannelTakesItsWavelengthAndDualModeShowsB()
        {
            IRemoteTUV tuv = CreateIdle();
            // Only channel B changes; channel A must keep its 254 default.
            tuv.SetWavelength(ServerLibEnum.TUVChannel.ChannelB, 280);
            tuv.SetMode(ServerLibEnum.TUVWavelengthMode.Dual);
            Wait(() => Status(tuv, "ChannelB/Wavelength") == "280");
            Wait(() => Status(tuv, "ChannelA/Wavelength") == "254");
            Wait(() => Status(tuv, "DataMode") == "Dual wavelength");
        }

        [Fact]
        public void AutoZeroZeroesBothChannelsAndCancelClearsOneOffset()
        {
            IRemoteTUV tuv = CreateIdle();
            string raw = Status(tuv, "ChannelA/Absorbance");
            // A reading already at zero would make the autozero checks below prove nothing.
            Assert.NotEqual("0.0000", raw);
            tuv.Autozero();
            Wait(() => Status(tuv, "ChannelA/Absorbance") == "0.0000");
            Wait(() => Status(tuv, "ChannelB/Absorbance") == "0.0000");
            Wait(() => Status(tuv, "ChannelA/AutoZeroOffset") == raw);

            tuv.CancelAutoZero(ServerLibEnum.TUVChannel.ChannelA);
            Wait(() => Status(tuv, "ChannelA/Absorbance") == raw);
            Wait(() => Status(tuv, "ChannelA/AutoZeroOffset") == "0.0000");
            // Channel B's offset is compared with channel A's raw text, so this relies on both
            // channels reading the same absorbance before the autozero.
            Wait(() => Status(tuv, "ChannelB/AutoZeroOffset") == raw);
        }

        [Fact]
        public void ResetInitializesAgainAndNVRamResetRestoresTheDefaults()
        {
            IRemoteTUV tuv = CreateIdle();
            tuv.Autozero();
            tuv.ResetTuv();
            Wait(() => Status(tuv, "State") == "Initializing");
            Wait(() => Status(tuv, "ChannelA/AutoZeroOffset") == "0.0000");
            tuv.MinimizeInitialization();
            Wait(() => Status(tuv, "State") == "Idle");

            tuv.SetWavelength(ServerLibEnum.TUVChannel.ChannelA, 230);
            tuv.SetMode(ServerLibEnum.TUVWavelengthMode.Dual);
            tuv.SetFilterConfig(true);
            tuv.ResetNVRam();
            Wait(() => Status(tuv, "State") == "Initializing");
            // These were changed just above, so seeing 254 and single mode again shows the NVRam
            // reset restored them.
            Wait(() => Status(tuv, "ChannelA/Wavelength") == "254");
            Wait(() => Status(tuv, "DataMode") == "Single wavelength");
            Assert.False(tuv.ShutterIdleEnabled);
        }

        [Fact]
        public void FlowCellShutterAndSerialNumberGoToTheModule()
        {
            IRemoteTUV tuv = CreateIdle();
            Wait(() => Status(tuv, "HasFlowCellID") == "true");
            tuv.SetFlowCellData(ServerLibEnum.TUVFlowCellType.HighSensitivity, "FC-2", "High sensitivity", "S123", 25, 2.4f);
            // Config is asserted directly, without Wait, so the flow cell data must already be in
            // TuvConfig when the call returns; the 25 path length appears as "25.0".
            Assert.Equal("1", Config(tuv, "FlowCell/Type"));
            Assert.Equal("FC-2", Config(tuv, "FlowCell/PartNumber"));
            Assert.Equal("S123", Config(tuv, "FlowCell/SerialNumber"));
            Assert.Equal("25.0", Config(tuv, "FlowCell/PathLength"));

            tuv.SetFilterConfig(true);
            Assert.True(tuv.ShutterIdleEnabled);
            Wait(() => Status(tuv, "FilterPosition") == "Shutter");

            Assert.True(tuv.SetSerialNumber("N42"));
            Assert.Equal("N42", tuv.SerialNumber);
        }

        [Fact]
        public void NamesAndRolesComeFromTheIdAndTheStringTable()
        {
            IRemoteTUV tuv = Create("TUV#R07");
            Assert.Equal("TUV#R07", tuv.Name);
            Assert.Equal("TUV#R07", tuv.TuvName);
            Assert.Equal("TUV", tuv.InstrumentType);
            Assert.Equal("TUV Detector", tuv.ProductName);
            // The serial number is the part of the id after '#'.
            Assert.Equal("R07", tuv.SerialNumber);
            Assert.Equal("1.00", tuv.SoftwareVersion);
            Assert.Equal(SystemRole.TUV, tuv.Role);

            Assert.Equal("TUV", tuv.RoleID);
            tuv.ApplyRole(2);
            Assert.Equal("TUV-2", tuv.RoleID);
            // ApplyRole(2) gives the suffix "-2" but a RoleIndex one lower.
            Assert.Equal(1, tuv.RoleIndex);
            tuv.RoleName = null;
            // A null role name reads back as an empty string.
            Assert.Equal("", tuv.RoleName);
        }

        [Fact]
        public void AnOfflineModuleIsUnavailableAndItsCommandsAreLogged()
        {
            IRemoteTUV tuv = Create("TUV#");
            Assert.Contains(log.Lines, line => line.Contains("RemoteTUV.Initialize"));
            // Waiting two poll intervals gives the status collator time to have seen the module if
            // it were going to come online.
            Thread.Sleep(2 * StatusCollator.PollInterval);
            Assert.False(tuv.IsOnLine);
            Assert.False(tuv.IsAvailable);
            Assert.Null(tuv.TuvStatusXml);
            Assert.Equal("", tuv.TuvConfig);

            tuv.SetLamp(false);
            // A command to an offline module is not sent; it only leaves a log line.
            Assert.Contains(log.Lines, line => line.Contains("RemoteTUV.SetLamp") && line.Contains("not identified"));
        }

        [Fact]
        public void ARefusedDriverCallIsLoggedAndChangesNothing()
        {
            IRemoteTUV tuv = CreateIdle();
            // 900 is refused, so only the log line and the unchanged 254 show the call happened.
            tuv.SetWavelength(ServerLibEnum.TUVChannel.ChannelA, 900);
            Assert.Contains(log.Lines, line => line.Contains("RemoteTUV.SetWavelength"));
            Wait(() => Status(tuv, "ChannelA/Wavelength") == "254");

            tuv.SetLamp(false);
            Wait(() => Status(tuv, "Lamp") == "Lamp off");
            // With the lamp off the autozero is refused and the offset stays zero.
            tuv.Autozero();
            Assert.Contains(log.Lines, line => line.Contains("RemoteTUV.Autozero"));
            Wait(() => Status(tuv, "ChannelA/AutoZeroOffset") == "0.0000");
        }

        /// <summary>
        /// Keeps what the console logs.
        /// </summary>
        private class LogListener : TraceListener
        {
            public List<string> Lines = new List<string>();

            public override void Write(string message)
            {
                // Trace output may come from other threads, so each add is done under the list's
                // lock.
                lock (Lines)
                    Lines.Add(message);
            }

            public override void WriteLine(string message)
            {
                // Each WriteLine becomes one entry with no newline appended, so assertions can
                // match on a single line's text.
                Write(message);
            }
        }
    }
}
