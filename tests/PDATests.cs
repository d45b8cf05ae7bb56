/*
 * Drives the PDA detector through the module the start creates from a one-item list of ids:
 * configuration and status, exclusive access, calibration constants, shutter and energy reads, and
 * the erbium and mercury wavelength calibrations. Calibration tests go through
 * StartForCalibration, which makes the new system Globals.s_IRemote only while a ConsoleMainForm
 * is built and disposed, then puts the previous value back. Library tests build a streamed run in
 * memory with Run and feed it in pieces through Add to a StandardDataObject, then read traces and
 * the CSV it writes. Further tests cover the stored lamp setting and the line and polynomial
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// The PDA detector: its remote object as the start creates it over the simulated detector, the
    /// wavelength calibrations on it, and the PDA library's streamed runs, startup setting and maths.
    /// </summary>
    public class PDATests
    {
        /// <summary>
        /// The module that the start creates for a system file naming this PDA.
        /// </summary>
        private static IRemotePDA Start(string id)
        {
            InstrumentSystem system = Program.CreateSystem(new List<string> { id });
            // The explicit cast throws InvalidCastException if the interface found for the id is
            // not an IRemotePDA.
            return (IRemotePDA)system.GetRemoteInterface(id);
        }

        /// <summary>
        /// A PDA whose form manager, which the calibration utilities reach through PDAGlobals,
        /// the main window has joined as the start opens it.
        /// </summary>
        private static IRemotePDA StartForCalibration(string id)
        {
            IRemote before = Globals.s_IRemote;
            InstrumentSystem system = Program.CreateSystem(new List<string> { id });
            // The system is installed only while the form is constructed; the finally puts the
            // earlier value back even if construction throws, so other tests don't see this
            // system.
            Globals.s_IRemote = system;
            try
            {
                // Only the construction is needed, so the form is disposed at once.
                new ConsoleMainForm(new List<string> { id }).Dispose();
            }
            finally
            {
                Globals.s_IRemote = before;
            }
            return (IRemotePDA)system.GetRemoteInterface(id);
        }

        /// <summary>
        /// Polls every 50 ms for up to 5 s, then asserts once more, so a state that never arrives
        /// fails the test instead of hanging it.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        #region The remote object

        [Fact]
        public void TheStartCreatesThePDAWithItsConfigurationAndStatus()
        {
            IRemotePDA pda = Start("PDA#T01");

            Assert.IsType<RemoteA30PDA>(pda);
            Assert.Equal("PDA", pda.InstrumentType);
            // The expected serial number is the part of the id after the '#'.
            Assert.Equal("T01", pda.SerialNumber);
            Assert.Equal(ServerLibEnum.PDADetType.PDA_2048_IL_8_LINES, pda.DetectorType);
            Assert.Equal(800, pda.MaxInstrumentWavelength);
            // Online and available are polled rather than asserted, since the status can arrive
            // after the start returns.
            WaitFor(() => pda.IsOnLine && pda.IsAvailable);

            sbyte granted;
            // An sbyte of 1 is what this test takes as the grant.
            pda.RequestExclusive(out granted);
            Assert.Equal(1, granted);
            // While held, exclusive access makes the PDA unavailable; releasing it clears the
            // exclusive flag.
            WaitFor(() => pda.IsExclusive && !pda.IsAvailable);
            pda.ReleaseExclusive();
            WaitFor(() => !pda.IsExclusive);
        }

        [Fact]
        public void CalibrationConstantsAreReadAndWritten()
        {
            IRemotePDA pda = Start("PDA#T02");
            float lambda1, lambda512;
            ServerLibEnum.PDACalType calType;

            Assert.True(pda.SetCalibrationConstants(188.4f, 801.6f, ServerLibEnum.PDACalType.Permanent));
            Assert.True(pda.GetCalibrationConstants(out lambda1, out lambda512, out calType));
            Assert.Equal(188.4f, lambda1);
            Assert.Equal(801.6f, lambda512);
            Assert.Equal(ServerLibEnum.PDACalType.Permanent, calType);

            // A scale that does not rise is refused and the constants stay.
            Assert.False(pda.SetCalibrationConstants(801.6f, 188.4f, ServerLibEnum.PDACalType.Permanent));
            // The return value is ignored here; only that lambda1 kept 188.4 is checked.
            pda.GetCalibrationConstants(out lambda1, out lambda512, out calType);
            Assert.Equal(188.4f, lambda1);
        }

        [Fact]
        public void EnergyIsReadWhereTheShutterStands()
        {
            IRemotePDA pda = Start("PDA#T03");
            float[] dark, light;

            // The blocked reading is the dark reference; at diode 40 the D2 reading must exceed
            // ten times it.
            Assert.True(pda.SetShutterPosition(ServerLibEnum.PDAShutterPosition.Blocked));
            Assert.True(pda.ReadEnergy(out dark, 20f, ServerLibEnum.PDAShutterPosition.Blocked));
            Assert.True(pda.SetShutterPosition(ServerLibEnum.PDAShutterPosition.D2_Open));
            Assert.True(pda.ReadEnergy(out light, 20f, ServerLibEnum.PDAShutterPosition.D2_Open));
            // One value per diode.
            Assert.Equal(WavelengthCalUtility.NUM_DIODES, light.Length);
            Assert.True(light[40] > 10 * dark[40]);

            // A read for a position the shutter is not at is refused.
            Assert.False(pda.ReadEnergy(out light, 20f, ServerLibEnum.PDAShutterPosition.Erbium_Open));
            // The refused read hands back an empty array, not null.
            Assert.Empty(light);
        }

        #endregion

        #region Wavelength calibration

        [Fact]
        public void ErbiumCalibrationSearchesTheExposureAndFindsTheWavelengthScale()
        {
            IRemotePDA pda = StartForCalibration("PDA#T04");
            WavelengthErbiumCalUtility erbium = new WavelengthErbiumCalUtility(pda);

            // The searched exposure must be stored before ErbiumCal runs; it has to lie between
            // the selective-access minimum and 1000.
            erbium.ExposureTime = erbium.OptimizeExposureTime();
            Assert.InRange(erbium.ExposureTime, PdaDataTypes.PDAConstants.MIN_EXPOSURE_TIME_SELECTIVE_ACCESS, 1000f);
            CalDataTransport result;
            erbium.ErbiumCal(out result, false, true);

            // The simulated optics put 188.3 nm on diode 1 and 801.7 nm on diode 512.
            Assert.InRange(result.lambda1, 188.1f, 188.5f);
            Assert.InRange(result.lambda512, 801.5f, 801.9f);
            Assert.True(result.lambda1WithinSpec && result.lambda512WithinSpec);
            string report = result.ToString();
            // The report holds tab-separated label and value rows, and one row per displayData
            // index, here its index 511.
            Assert.Contains("Lambda 1 calculated (nm)\t" + result.lambda1, report);
            Assert.Contains("511\t" + result.displayData[511], report);
        }

        [Fact]
        public void MercuryCalibrationRunsNormalAndRapid()
        {
            IRemotePDA pda = StartForCalibration("PDA#T05");
            WavelengthHGCalUtility mercury = new WavelengthHGCalUtility(pda);

            float rapid, shortTime, longTime;
            mercury.OptimizeExposureTime(out rapid, out shortTime, out longTime);
            // The long exposure must exceed the short one.
            Assert.True(rapid > 0 && shortTime > 0 && longTime > shortTime);
            mercury.RapidExposureTime = rapid;
            mercury.ShortExposureTime = shortTime;
            mercury.LongExposureTime = longTime;

            CalDataTransport normal, fast;
            // False gives the normal run and true the rapid one; both must meet the same
            // wavelength ranges and have every width flag true.
            mercury.HgCal(false, out normal, true);
            mercury.HgCal(true, out fast, false);
            foreach (CalDataTransport result in new[] { normal, fast })
            {
                Assert.InRange(result.lambda1, 188.1f, 188.5f);
                Assert.InRange(result.lambda512, 801.5f, 801.9f);
                Assert.True(result.lambda1WithinSpec && result.lambda512WithinSpec);
                Assert.All(result.widthWithinSpec, Assert.True);
                Assert.Contains("Width within specification", result.ToString());
            }
        }

        [Fact]
        public void TheInstrumentsLimitsOnlyTightenThePassTest()
        {
            IRemotePDA pda = StartForCalibration("PDA#T06");
            // Writes under HKEY_LOCAL_MACHINE, so the test needs write access there; the values
            // are strings with a '.' decimal point.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Talrelor\Instruments\PDA"))
            {
                key.SetValue("Lambda1MaxLimitNm", "188.0");
                key.SetValue("Lambda512MinLimitNm", "801.0");
            }
            try
            {
                // The limits read alike in a culture with a decimal comma.
                WavelengthErbiumCalUtility erbium;
                System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                // Under de-DE the decimal separator is a comma, so this checks the limits are
                // parsed independently of the current culture.
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                try
                {
                    erbium = new WavelengthErbiumCalUtility(pda);
                }
                finally
                {
                    // Restored before any assertion can throw, so later tests keep their culture.
                    Thread.CurrentThread.CurrentCulture = culture;
                }
                Assert.Equal(188.0f, erbium.lambda1Limit);
                // 801.0 would be a looser lower limit, so 801.25 stays; 188.0 is tighter than the
                // default upper limit for lambda1 and replaces it. With the simulated lambda1 near
                // 188.3 > 188.0 it fails, while lambda512 near 801.7 ≥ 801.25 passes.
                Assert.Equal(801.25f, erbium.lambda512Limit);

                erbium.ExposureTime = erbium.OptimizeExposureTime();
                CalDataTransport result;
                erbium.ErbiumCal(out result, true, false);
                Assert.False(result.lambda1WithinSpec);
                Assert.True(result.lambda512WithinSpec);
            }
            finally
            {
                // Deleted in finally so later calibrations see the default limits.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Talrelor\Instruments\PDA");
            }
        }

        [Fact]
        public void TheExposureSearchFailsWithoutLight()
        {
            IRemotePDA pda = StartForCalibration("PDA#T07");
            // The simulated driver is found by the PDA's name and its lamp turned off through an
            // XML property string.
            INSTRUMENTIFCLib.IInstrument3 driver = (INSTRUMENTIFCLib.IInstrument3)INSTRUMENTIFCLib.Instruments.Find(pda.Name);
            driver.SetProperty("<SetProperty><Property name=\"LampOn\">false</Property></SetProperty>");

            // With no light the search reports -1.
            Assert.Equal(-1f, new WavelengthErbiumCalUtility(pda).OptimizeExposureTime());
        }

        [Fact]
        public void PeaksAreFoundBetweenDiodesAboveTheThreshold()
        {
            // A Gaussian of height 1000 over a baseline of 50, centred between diodes at 100.3.
            float[] spectrum = new float[WavelengthCalUtility.NUM_DIODES];
            for (int i = 0; i < spectrum.Length; i++)
                spectrum[i] = 50f + 1000f * (float)Math.Exp(-Math.Pow((i - 100.3) / 2.0, 2));

            // With 90 and 25 the search covers diode 100; both the three-point and five-point fits
            // must place the peak within 0.1 of 100.3.
            Assert.InRange(WavelengthCalUtility.PeakFinderPoly(90, 25, ref spectrum, WavelengthCalUtility.POLYFITSIZE.THREEPOINT, 100f), 100.2f, 100.4f);
            Assert.InRange(WavelengthCalUtility.PeakFinderPoly(90, 25, ref spectrum, WavelengthCalUtility.POLYFITSIZE.FIVEPOINT, 100f), 100.2f, 100.4f);
            // Outside its window, only the baseline: nothing reaches the threshold.
            Assert.Equal(-1f, WavelengthCalUtility.PeakFinderPoly(200, 25, ref spectrum, WavelengthCalUtility.POLYFITSIZE.THREEPOINT, 100f));
        }

        #endregion

        #region The PDA library

        /// <summary>
        /// A streamed 3-D run: its header (format, axes, units, wavelengths, two auxiliary bytes),
        /// then each spectrum as a timestamp and one value a wavelength.
        /// </summary>
        private static byte[] Run(byte format, float[] wavelengths, float[][] spectra)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // Placeholder for the header length, patched in once the header is written.
            writer.Write((ushort)0);
            writer.Write(format);
            writer.Write((byte)1);
            writer.Write(0f);
            writer.Write(1f);
            foreach (string units in new[] { "min", "AU" })
                writer.Write(System.Text.Encoding.Unicode.GetBytes(units + "\0"));
            // The byte that follows the units, set to 1 here; the no-wavelengths test later zeroes
            // it.
            writer.Write((byte)1);
            writer.Write((byte)0);
            writer.Write(1f);
            writer.Write(wavelengths[0]);
            writer.Write(wavelengths[wavelengths.Length - 1]);
            writer.Write(System.Text.Encoding.Unicode.GetBytes("nm\0"));
            // Wavelength count as a ushort, then each wavelength as a float.
            writer.Write((ushort)wavelengths.Length);
            foreach (float wavelength in wavelengths)
                writer.Write(wavelength);
            writer.Write(new byte[] { 7, 8 });
            // For three wavelengths: 2+1+1+4+4+8+6+1+1+4+4+4+6+2+12+2 = 62 bytes.
            long headerLength = stream.Position;
            // Each spectrum array holds its timestamp first, then one value per wavelength.
            foreach (float[] spectrum in spectra)
                foreach (float value in spectrum)
                    writer.Write(value);
            byte[] run = stream.ToArray();
            // The header length goes into the first two bytes, over the placeholder.
            BitConverter.GetBytes((ushort)headerLength).CopyTo(run, 0);
            return run;
        }

        private static void Add(StandardDataObject data, byte[] run, int from, int to)
        {
            byte[] buffer = new byte[to - from];
            Array.Copy(run, from, buffer, 0, buffer.Length);
            // Copies run[from, to) into its own buffer and passes it with its length.
            data.AddRawData(buffer.Length, buffer);
        }

        [Fact]
        public void AStreamedRunGivesTracesAndACsvFile()
        {
            float[] wavelengths = { 250f, 252f, 254f };
            byte[] run = Run(3, wavelengths, new[] { new[] { 0.5f, 1f, 2f, 3f }, new[] { 1.5f, 4f, 6f, 8f }, new[] { 2.5f, 5f, 7f, 9f } });
            StandardDataObject data = new StandardDataObject();
            // The header is split, and so is the second spectrum.
            Add(data, run, 0, 9);
            // The run is 62 + 3 × 16 = 110 bytes; 9 falls inside the header and 90 inside the
            // second spectrum (bytes 78 to 93).
            Add(data, run, 9, run.Length - 20);
            Add(data, run, run.Length - 20, run.Length);
            data.CompleteRun();

            Assert.Equal("min", data.xUnits);
            Assert.Equal("nm", data.zUnits);
            Assert.Equal(new byte[] { 7, 8 }, data.auxiliaryData);
            float[] trace = null;
            float wavelength = 0f;
            // Wavelength index 2 (254 nm) from spectrum 0 onward: the last value of each spectrum,
            // 3, 8 and 9.
            Assert.True(data.GetRunData(2, 0, ref trace, ref wavelength));
            Assert.Equal(254f, wavelength);
            Assert.Equal(new[] { 3f, 8f, 9f }, trace);
            // From spectrum 1 onward at 251 nm, halfway between 250 and 252: (4+6)/2 = 5 and
            // (5+7)/2 = 6.
            Assert.True(data.GetRunData(251f, 1, ref trace));
            Assert.Equal(new[] { 5f, 6f }, trace);
            // 999 nm lies outside the 250 to 254 nm range, so no trace is given.
            Assert.False(data.GetRunData(999f, 0, ref trace));

            string file = Path.GetTempFileName();
            data.WriteRawData(file);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            Assert.Equal(string.Format(",TimeStamp,{0},{1},{2},", 0.5f, 1.5f, 2.5f), lines[0]);
            Assert.Equal("Wavelength", lines[1]);
            // A timestamp row, the "Wavelength" row, then one row per wavelength.
            Assert.Equal(5, lines.Length);
            // The wavelength, an empty column, then that wavelength's value in each spectrum, each
            // followed by a comma.
            Assert.Equal("252,,2,6,7,", lines[3]);
        }

        [Fact]
        public void AnUnsupportedRunGivesNoSpectraAndACompletedRunTakesNoMoreData()
        {
            byte[] run = Run(1, new[] { 250f }, new[] { new[] { 0.5f, 1f } });
            StandardDataObject data = new StandardDataObject();
            Add(data, run, 0, run.Length);
            // Adding the same unsupported run twice still yields no spectra.
            Add(data, run, 0, run.Length);
            Assert.Equal(0, data.GetNumberOfSpectra());

            // A header whose wavelengths (Z values) do not follow is refused too.
            byte[] unscaled = Run(3, new[] { 250f }, new[] { new[] { 0.5f, 1f } });
            // Offset 26 is the byte written right after the "AU" units (2+1+1+4+4+8+6 = 26).
            unscaled[26] = 0;
            StandardDataObject noWavelengths = new StandardDataObject();
            Add(noWavelengths, unscaled, 0, unscaled.Length);
            Assert.Equal(0, noWavelengths.GetNumberOfSpectra());

            data.CompleteRun();
            float[] trace = null;
            float wavelength = 0f;
            Assert.False(data.GetRunData(0, 0, ref trace, ref wavelength));
            // Assert.Throws demands exactly System.Exception, not a subclass.
            Assert.Throws<Exception>(() => Add(data, run, 0, run.Length));
        }

        [Fact]
        public void TheLampOnAtStartupSettingIsStoredAndRestored()
        {
            // A fresh folder per run, removed in finally.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "AcquitySettings.xml");
            AcquitySettings.SettingsFilePath = path;
            AcquitySettings.SystemName = "Lab 1";
            try
            {
                PDAStartupSettings stored = new PDAStartupSettings("PDA#A01");
                stored.Set("<Startup><LampOn>false</LampOn></Startup>");
                Assert.Equal("<Startup><LampOn>false</LampOn></Startup>", stored.Store());
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                // The space in "Lab 1" and the '#' in the id become '_' in the element names.
                Assert.Equal("false", doc.SelectSingleNode("/Settings/Persistent/System_Lab_1/Startup/PDA_A01/LampOn").InnerText);

                // A new object reads back what the first one stored.
                Assert.Equal("<Startup><LampOn>false</LampOn></Startup>", new PDAStartupSettings("PDA#A01").Restore());
                // A PDA with nothing stored starts with its lamp on.
                Assert.Equal("<Startup><LampOn>true</LampOn></Startup>", new PDAStartupSettings("PDA#B02").Restore());
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(path), true);
            }
        }

        [Fact]
        public void LinesAndPolynomialsAreEvaluated()
        {
            LinearInterpolation line = new LinearInterpolation(1f, 3f, 3f, 7f);
            Assert.Equal(2f, line.Slope);
            Assert.Equal(1f, line.YIntercept);
            // Through (1, 3) and (3, 7): slope (7-3)/(3-1) = 2 and intercept 3-2·1 = 1, so y(5) =
            // 11 and x(11) = (11-1)/2 = 5.
            Assert.Equal(11f, line.YValue(5f));
            Assert.Equal(5f, line.XValue(11f));

            float[] p = new float[4];
            new fPoly().Function(2f, p, 3);
            // p[0] stays 0; from index 1 the terms are 1, x = 2 and x² = 4.
            Assert.Equal(new[] { 0f, 1f, 2f, 4f }, p);
        }

        #endregion
    }
}
