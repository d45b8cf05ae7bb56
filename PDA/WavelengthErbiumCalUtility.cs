/*
 * Runs an erbium wavelength calibration on a PDA detector and tunes its exposure time. The
 * constructor picks the line count, search windows, nominal wavelengths and pass limits from the
 * detector type, then lets registry values tighten the limits. ErbiumCal moves the shutter through
 * the blocked, deuterium-open and erbium-open positions, reads a spectrum at each and builds a
 * bunched absorbance spectrum. It then locates each line through CalculateWidthAndLocation, which
 * writes into the same CalDataTransport via refTransportData, and fits lambda1 and lambda512 with
 * Analyze. OptimizeExposureTime is separate: it returns a time without storing it, so ExposureTime
 * must be set before ErbiumCal can use it.
 */
using System;
using System.Resources;
using Talrelor.ACQUITY.Remote;
using System.Threading;
using Microsoft.Win32;

namespace Talrelor.ACQUITY
{
	public class WavelengthErbiumCalUtility : WavelengthCalUtility
	{
        public const int NUM_ERBIUM_CAL_LINES_800NM = 5;
        public const int NUM_ERBIUM_CAL_LINES_500NM = 3;
        /// <summary>
        /// Pass limits checked at the end of ErbiumCal: lambda1 must be at most lambda1Limit and
        /// lambda512 at least lambda512Limit. The constructor sets both, and the registry can only
        /// make them stricter.
        /// </summary>
        public float   lambda1Limit;
        public float   lambda512Limit;

        //-----------------------
        // ERBIUM CALIBRATION DATA USED FOR ALL ERBIUM CALIBRATIONS
        public int numCalLines;
        /// <summary>
        /// Chooses, per line, which spectrum CalculateWidthAndLocation searches: true means the
        /// bunched absorbance, false the deuterium energy. Only the first numCalLines entries are
        /// read, so three-line detectors use true, true, false.
        /// </summary>
        private bool[]  ErbiumPeaks = new bool[] { true, true, false, true, false };
        //      HPLC 800,   UPLC 800
        //      D I O D E       P O S I T I O N
        //      278         278     257.8975    Er abs
        //      385         385     378.91119   Er abs
        //      49          49      -           Deut abs:Dark   
        //      154         154     153.7279    Er abs:Dtk
        //      241         241     -           Deut abs:Dark
        //      270         270     268.7375    Er abs:Dtk
        //      380         380     -           Deut abs:Dark
        //      492         492     486.14250   Er abs
        //      521         521     513.00977   Er abs
        //      643         643     627.9253    Er abs
        //      655         655     656.100     Er abs
        //      762         762     -           Deut abs:Dark
        private int[] ErbiumCalSearchStart_800NM = {49, 154, 241, 270, 380};
        /// <summary>
        /// Window widths in diodes. They pair index for index with the start diodes above and with
        /// ErbiumAbs_DeuteriumPeaks when the constructor builds lineData.
        /// </summary>
        private int[] ErbiumCalSearchWidth_800NM = {25, 25, 25, 25, 25};

        // UPLC 500
        //         D I O D E       P O S I T I O N
        //         43          43      -           Deut abs:Dark
        //         98          98      97.40455    Er abs:Dtk
        //         207         207     -           Deut abs:Dark
        //         243         243     241.431     Er abs
        //         278         278     277.9659    Er abs
        //         296         296     -           Deut abs:Dark
        //         408         408     -           Deut abs:Dark
        //         472         472     486.14250   Er abs:Dtk
        //         491         492     484.7168    Er abs
        //         521         521     521.40      Er abs
        //         602         602     -           Deut abs:Dark
        //         655         655     -           Deut abs:Dark
        private int[] ErbiumCalSearchStart_500NM = {100, 300, 472};
        /// <summary>
        /// Three-line counterpart; its starts pair with the first three reference wavelengths.
        /// </summary>
        private int[] ErbiumCalSearchWidth_500NM = {25, 25, 25};

        /// <summary>
        /// Holds one entry per calibration line (reference wavelength, start pixel, width). It is
        /// built in the constructor and read by CalculateWidthAndLocation and Analyze.
        /// </summary>
        public LineData[] lineData;

        public double[]  nominalWavelengths;

        // ERBIUM CALIBRATION TEST RESULTS
        public double[] corrErrArray;
        /// <summary>
        /// Reference wavelengths indexed like the lines. The three-line setups use only the first
        /// three, and CalculateDiffFromPeak subtracts them index by index.
        /// </summary>
        private static float[] ErbiumAbs_DeuteriumPeaks = new float[] { 256.460f, 378.9140f, 486.1420f, 521.4000f, 656.100f };

        // CORRECTED ERBIUM CALIBRATION DATA       
        public float corrIntcp;
        public float corrSlope;
        
        private IRemotePDA iRemotePDA;
        /// <summary>
        /// Refers to the same CalDataTransport that ErbiumCal creates and returns, so
        /// CalculateWidthAndLocation can write locations into it. It is set only once ErbiumCal
        /// starts.
        /// </summary>
        private CalDataTransport refTransportData;

		/// <summary>
		/// Exposure time in milliseconds, passed to every ReadEnergy call in ErbiumCal.
		/// </summary>
		private float exposureTime;

		// Saved Dark data
		private float[] energyDeutSpecTemp = new float[NUM_DIODES];
		/// <summary>
		/// Each working buffer is replaced by the array ReadEnergy returns. darkTemp carries over
		/// between ErbiumCal calls while DarkTaken stays true.
		/// </summary>
		private float[] energyErbSpecTemp = new float[NUM_DIODES];
		private float[] darkTemp = new float[NUM_DIODES];
		private float[] absorbTemp = new float[NUM_DIODES];
		/// <summary>
		/// Absorbance after bunching, with the diodes outside the bunching range set to zero.
		/// </summary>
		private float [] absorbBunched = new float[NUM_DIODES];
		/// <summary>
		/// Once true, ErbiumCal reuses darkTemp instead of blocking the shutter for a new dark
		/// read. Setting it false forces a fresh dark spectrum.
		/// </summary>
		public  bool DarkTaken = false;
        /// <summary>
        /// When true, ErbiumCal subtracts the dark spectrum from both open-shutter spectra before
        /// computing absorbance.
        /// </summary>
        private bool subDarkCurrent = true;

		public float ExposureTime
		{
            get
            {
                return this.exposureTime;
            }
			set
			{
				this.exposureTime = (float)value;
			}
		}

		public bool SubractDarkCurrent
		{
            get
            {
                return this.subDarkCurrent;
            }
			set
			{
				this.subDarkCurrent = value;
			}
		}

        /// <summary>
        /// Reads the detector type through PDAGlobals.Compat for this instrument name. The two 2048
        /// types get five lines and an 801.25 nm lambda512 limit, and differ only in their nominal
        /// wavelength table. The 1024 type and any unlisted type get three lines and 501.25 nm.
        /// </summary>
        public WavelengthErbiumCalUtility(IRemotePDA remote)
        {
            iRemotePDA = remote;

            switch (PDAGlobals.Compat(iRemotePDA.Name).DetectorType)
            {
                case ServerLibEnum.PDADetType.PDA_2048_IL_8_LINES:
                    lambda1Limit = 188.75f;
                    lambda512Limit = 801.25f;
                    numCalLines = NUM_ERBIUM_CAL_LINES_800NM;
                    nominalWavelengths = PdaDataTypes.PDAConstants.lambdaNom_HPLC800NM;
                    lineData = new LineData[NUM_ERBIUM_CAL_LINES_800NM]
                    {
                        new LineData(ErbiumAbs_DeuteriumPeaks[0], ErbiumCalSearchStart_800NM[0], ErbiumCalSearchWidth_800NM[0]),
                        new LineData(ErbiumAbs_DeuteriumPeaks[1], ErbiumCalSearchStart_800NM[1], ErbiumCalSearchWidth_800NM[1]),
                        new LineData(ErbiumAbs_DeuteriumPeaks[2], ErbiumCalSearchStart_800NM[2], ErbiumCalSearchWidth_800NM[2]),
                        new LineData(ErbiumAbs_DeuteriumPeaks[3], ErbiumCalSearchStart_800NM[3], ErbiumCalSearchWidth_800NM[3]),
                        new LineData(ErbiumAbs_DeuteriumPeaks[4], ErbiumCalSearchStart_800NM[4], ErbiumCalSearchWidth_800NM[4])
                    };
                    break;
                case ServerLibEnum.PDADetType.PDA_1024_XL_3_LINES:
                    lambda1Limit = 188.75f;
                    lambda512Limit = 501.25f;
                    numCalLines = NUM_ERBIUM_CAL_LINES_500NM;
                    nominalWavelengths = PdaDataTypes.PDAConstants.lambdaNom_UPLC500NM;
                    lineData = new LineData[]
                    {
                        new LineData(ErbiumAbs_DeuteriumPeaks[0], ErbiumCalSearchStart_500NM[0], ErbiumCalSearchWidth_500NM[0]),
                        new LineData(ErbiumAbs_DeuteriumPeaks[1], ErbiumCalSearchStart_500NM[1], ErbiumCalSearchWidth_500NM[1]),
                        new LineData(ErbiumAbs_DeuteriumPeaks[2], ErbiumCalSearchStart_500NM[2], ErbiumCalSearchWidth_500NM[2])
                    };
                    break;
                case ServerLibEnum.PDADetType.PDA_2048_XL_5_LINES:
                    lambda1Limit = 188.75f;
                    lambda512Limit = 801.25f;
                    numCalLines = NUM_ERBIUM_CAL_LINES_800NM;
                    nominalWavelengths = PdaDataTypes.PDAConstants.lambdaNom_UPLC800NM;
                    lineData = new LineData[NUM_ERBIUM_CAL_LINES_800NM]
                    {
                        new LineData(ErbiumAbs_DeuteriumPeaks[0], ErbiumCalSearchStart_800NM[0], ErbiumCalSearchWidth_800NM[0]),
                        new LineData(ErbiumAbs_DeuteriumPeaks[1], ErbiumCalSearchStart_800NM[1], ErbiumCalSearchWidth_800NM[1]),
                        new LineData(ErbiumAbs_DeuteriumPeaks[2], ErbiumCalSearchStart_800NM[2], ErbiumCalSearchWidth_800NM[2]),
                        new LineData(ErbiumAbs_DeuteriumPeaks[3], ErbiumCalSearchStart_800NM[3], ErbiumCalSearchWidth_800NM[3]),
                        new LineData(ErbiumAbs_DeuteriumPeaks[4], ErbiumCalSearchStart_800NM[4], ErbiumCalSearchWidth_800NM[4])
                    };
                    break;
                default:
                    lambda1Limit = 188.75f;
                    lambda512Limit = 501.25f;
                    numCalLines = NUM_ERBIUM_CAL_LINES_500NM;
                    nominalWavelengths = PdaDataTypes.PDAConstants.lambdaNom_UPLC500NM;
                    lineData = new LineData[]
                    {
                        new LineData(ErbiumAbs_DeuteriumPeaks[0], ErbiumCalSearchStart_500NM[0], ErbiumCalSearchWidth_500NM[0]),
                        new LineData(ErbiumAbs_DeuteriumPeaks[1], ErbiumCalSearchStart_500NM[1], ErbiumCalSearchWidth_500NM[1]),
                        new LineData(ErbiumAbs_DeuteriumPeaks[2], ErbiumCalSearchStart_500NM[2], ErbiumCalSearchWidth_500NM[2])
                    };
                    break;
            }

            //Override the Lambda1Limit and Lambda1512 Limit values if there are some in the registry for this instrument.
            //Use local handles to speed up reg access

            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
            string s = "SOFTWARE\\Talrelor\\Instruments\\";
            s += iRemotePDA.InstrumentType;
            // Opens the instrument-type subkey read-only; when it is absent, the type-based limits
            // stay unchanged.
            RegistryKey Instrument_Key = rk.OpenSubKey(s, false);
            if (Instrument_Key != null)
            {
                // The values must be stored as strings, or the cast throws. They are parsed with
                // the invariant culture, so a dot is the decimal separator on any locale.
                string Lambda1MaxLimitNmString = (string)Instrument_Key.GetValue("Lambda1MaxLimitNm");
                if (Lambda1MaxLimitNmString != null)
                {
                    float Lambda1MaxLimitNm = (float)Convert.ToDouble(Lambda1MaxLimitNmString, System.Globalization.NumberFormatInfo.InvariantInfo);
                    // Only a smaller value is taken: a stored 187.5 lowers lambda1Limit from
                    // 188.75 to 187.5, while a stored 190 is ignored.
                    if (Lambda1MaxLimitNm < lambda1Limit)
                        lambda1Limit = Lambda1MaxLimitNm;
                }

                string Lambda512MinLimitNmString = (string)Instrument_Key.GetValue("Lambda512MinLimitNm");
                if (Lambda512MinLimitNmString != null)
                {
                    float Lambda512MinLimitNmString512 = (float)Convert.ToDouble(Lambda512MinLimitNmString, System.Globalization.NumberFormatInfo.InvariantInfo);
                    // Only a larger value is taken: a stored 805 raises an 801.25 limit to 805,
                    // while a stored 800 leaves it unchanged.
                    if (Lambda512MinLimitNmString512 > lambda512Limit)
                        lambda512Limit = Lambda512MinLimitNmString512;
                }

            }
            // Sized to the line count chosen above.
            corrErrArray = new double[this.numCalLines];

        }

        /// <summary>
        /// Creates the result object, keeps it in refTransportData and fills it step by step.
        /// displayDataEnergy and displayBunchedAbsorbData only choose which spectrum is copied into
        /// displayData.
        /// </summary>
        public void ErbiumCal( out CalDataTransport transportData,bool displayDataEnergy, bool displayBunchedAbsorbData)
        {
            transportData = new CalDataTransport(numCalLines, NUM_DIODES);
            refTransportData = transportData;


            /////////////////////////////////////////////////////////////////////////
            // TAKE SPECTRUM DATA FOR ERBIUM CALIBRATION
            /////////////////////////////////////////////////////////////////////////
            // take dark spectrum:
            // take diode shield data & subtract from spectrum data

            if (DarkTaken == false)
            {
                for (int diode = 0; diode < NUM_DIODES; diode++)
                    darkTemp[diode] = 0;

                // Each hardware call sits inside a lock on the remote object, while the 500 ms
                // waits stay outside the lock. Other code that locks the same object is therefore
                // not held up during the waits.
                lock (iRemotePDA)
                {
                    PDAGlobals.Compat(iRemotePDA.Name).SetShutterPosition(ServerLibEnum.PDAShutterPosition.Blocked);
                }

                Thread.Sleep(500);

                lock (iRemotePDA)
                {
                    PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out darkTemp, this.exposureTime, ServerLibEnum.PDAShutterPosition.Blocked);
                }

                DarkTaken = true;

                // Every ReadEnergy result must hold exactly NUM_DIODES values. Any other count
                // throws an Exception naming the buffer and ends the calibration.
                if (darkTemp.Length != NUM_DIODES)
                {
                    Exception ex = new Exception(String.Format("ReadEnergy returned {0} results. darkTemp", darkTemp.Length));
                    throw ex;
                }
            }

            // take Deuterium Open Shutter spectrum
            lock (iRemotePDA)
            {
                PDAGlobals.Compat(iRemotePDA.Name).SetShutterPosition(ServerLibEnum.PDAShutterPosition.D2_Open);
            }
            
            Thread.Sleep(500);

            lock (iRemotePDA)
            {
                PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out energyDeutSpecTemp, this.exposureTime, ServerLibEnum.PDAShutterPosition.D2_Open);

                // The erbium shutter is moved under the same lock right after the deuterium read,
                // so the 500 ms wait below also covers this move.
                PDAGlobals.Compat(iRemotePDA.Name).SetShutterPosition(ServerLibEnum.PDAShutterPosition.Erbium_Open);
            }


            // take Erbium Open Shutter spectrum
            if (energyDeutSpecTemp.Length != NUM_DIODES)
            {
                Exception ex = new Exception(String.Format("ReadEnergy returned {0} results. energyDeutSpecTemp", energyDeutSpecTemp.Length));
                throw ex;
            }

            Thread.Sleep(500);

            lock (iRemotePDA)
            {
                PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out energyErbSpecTemp, this.exposureTime, ServerLibEnum.PDAShutterPosition.Erbium_Open);
            }
            if (energyErbSpecTemp.Length != NUM_DIODES)
            {
                Exception ex = new Exception(String.Format("ReadEnergy returned {0} results. energyErbSpecTemp", energyErbSpecTemp.Length));
                throw ex;
            }

            // Dark subtraction clamps results at or below zero to 1 (raw 50 minus dark 60 becomes
            // 1). The absorbance loop after it computes log10(deuterium / erbium) × 1,000,000 per
            // diode, so the clamp keeps each ratio positive and finite. Example: deuterium 2000
            // and erbium 1000 give log10 2 ≈ 0.30103, stored as 301030.
            if (this.subDarkCurrent)
            {
                for (int diodeNum = 0; diodeNum < NUM_DIODES; diodeNum++)
                {
                    energyDeutSpecTemp[diodeNum] = energyDeutSpecTemp[diodeNum] - darkTemp[diodeNum];
                    if (energyDeutSpecTemp[diodeNum] <= 0)
                        energyDeutSpecTemp[diodeNum] = 1;
                    energyErbSpecTemp[diodeNum] = energyErbSpecTemp[diodeNum] - darkTemp[diodeNum];
                    if (energyErbSpecTemp[diodeNum] <= 0)
                        energyErbSpecTemp[diodeNum] = 1;
                }
            }


            /////////////////////////////////////////////////////////////////////////
            // CALCULATE ERBIUM DATA:
            /////////////////////////////////////////////////////////////////////////

            // Find Spectrum for Absorbance Spectra
            for (int cnt = 0; cnt < NUM_DIODES; cnt++)
                absorbTemp[cnt] = Convert.ToSingle(Math.Log10(Convert.ToDouble(energyDeutSpecTemp[cnt]) / Convert.ToDouble(energyErbSpecTemp[cnt])) * 1000000.0);


            // ***** PERFORM DATA BUNCHING *****

            int bunchCount = (iRemotePDA.MaxInstrumentWavelength == 800) ? 4 : 9;
            // Bunching groups 4 diodes on 800 nm instruments and 9 on others. spectrumSize counts
            // both end indices, so start 2 and end 509 would give 508 values.
            int indexStart = SafeZeroBasedStartForBunching(bunchCount);
            int indexEnd = SafeZeroBasedEndForBunching(bunchCount, WavelengthCalUtility.NUM_DIODES);

            int spectrumSize = indexEnd - indexStart + 1;
            float[] absorbTempBunched;
            // On success, absorbBunched is rebuilt as zeros before indexStart, the bunched values
            // from indexStart through indexEnd, and zeros after indexEnd.
            if(BunchArray(out absorbTempBunched, spectrumSize, indexStart, absorbTemp, bunchCount) ==true)
            {
                for(int i = 0; i < indexStart; ++i)
                    absorbBunched[i] = 0.0f;

                Array.Copy(absorbTempBunched, 0, absorbBunched, indexStart, spectrumSize);

                for(int j = indexEnd + 1; j < NUM_DIODES; ++j)
                    absorbBunched[j] = 0.0f;
            }
            else
            {
                // ..........  A R R A Y   S I Z E   I S   W R O N G  ..........
            }

            float[] testSpectrum;
            // Deuterium energy is shown when displayDataEnergy is true; otherwise
            // displayBunchedAbsorbData picks bunched or raw absorbance.
            if(displayDataEnergy == false)
            {
                if(displayBunchedAbsorbData == false)
                    testSpectrum = absorbTemp;
                else
                    testSpectrum = absorbBunched;
            } 
            else
                testSpectrum = energyDeutSpecTemp;

            for(int Index = 0; Index < NUM_DIODES; ++Index)
                refTransportData.displayData[Index] = testSpectrum[Index];

            //--------CALCULATE LOCATION AND WIDTH FOR EACH TEST POINT
            CalculateWidthAndLocation(transportData); 

            //--------CALCULATE EITHER LAMBDA 1 OR LAMBDA 512
            bool[] erbiumPeaks = { true, true, true, true, true };
            // Analyze gets an all-true flag array sized for the five-line or three-line case,
            // chosen by MaxInstrumentWavelength.
            bool[] erbiumPeaks500Test = { true, true, true };
            if (iRemotePDA.MaxInstrumentWavelength == 800)
            {
                Analyze(ref transportData.lambda1, ref transportData.lambda512, transportData.locationArray, transportData.locationErrArray, lineData, numCalLines,
                    erbiumPeaks, nominalWavelengths);
            }
            else // 500nm
            {
                Analyze(ref transportData.lambda1, ref transportData.lambda512, transportData.locationArray, transportData.locationErrArray, lineData, numCalLines,
                    erbiumPeaks500Test, nominalWavelengths);
            }

            // The pass checks use the possibly registry-tightened limits: lambda1 188.6 against
            // 188.75 passes, and lambda512 801.0 against 801.25 fails.
            refTransportData.lambda1WithinSpec = refTransportData.lambda1 <= lambda1Limit;
            refTransportData.lambda512WithinSpec = refTransportData.lambda512 >= lambda512Limit;

            refTransportData.time = DateTime.Now;
        }
        /// <summary>
        /// Fills locationArray for each calibration line through refTransportData, which is the
        /// same object as transportData. Lines flagged true in ErbiumPeaks are searched in the
        /// bunched absorbance, with a five-point fit on 800 nm instruments and a three-point fit
        /// otherwise. The other lines are searched in the deuterium energy spectrum with a
        /// three-point fit. Each search stays within the line's pixel window. The method returns
        /// true in every case.
        /// </summary>
        private bool CalculateWidthAndLocation(CalDataTransport transportData)
        {
            for (int i = 0; i < this.numCalLines; ++i)
            {
                if (this.ErbiumPeaks[i] == true)
                {
                    // Absorbance
                    var numPoints = (iRemotePDA.MaxInstrumentWavelength == 800) ? POLYFITSIZE.FIVEPOINT : POLYFITSIZE.THREEPOINT;
                    refTransportData.locationArray[i] = WavelengthCalUtility.PeakFinderPoly(lineData[i].Pixel, lineData[i].Width,
                        ref absorbBunched, numPoints, 100f);
                }
                else // Other test: Locate deuterium peaks
                {
                    refTransportData.locationArray[i] = PeakFinderPoly(lineData[i].Pixel, lineData[i].Width,
                        ref this.energyDeutSpecTemp, POLYFITSIZE.THREEPOINT, 100f);
                }
            }
            return true;
        }

		/// <summary>
		/// Looks for an exposure time at which the brightest diode reads near 200000 with the
		/// deuterium shutter open, starting from a 5 ms probe. The returned time is not stored in
		/// ExposureTime.
		/// </summary>
		public float OptimizeExposureTime()
		{
            //This proc assumes exposure time set initially to 
            //  MIN_EXPOSURE_TIME (200ms is previous state)

			//I'm starting off at a more aggressive exposure num (5 ms)
            float max_time = 5.0f;  // set lo time in ms
			float [] energyTmp;

			// The minimum exposure comes from the detector type read directly from the remote
			// object; unlisted types use the conventional read-all minimum.
			float minExpoTime;
			switch(iRemotePDA.DetectorType)
			{
				case ServerLibEnum.PDADetType.PDA_2048_IL_8_LINES:
				case ServerLibEnum.PDADetType.PDA_2048_XL_5_LINES:
					minExpoTime = PdaDataTypes.PDAConstants.MIN_EXPOSURE_TIME_SELECTIVE_ACCESS;
				break;
				case ServerLibEnum.PDADetType.PDA_1024_XL_3_LINES:
					minExpoTime = PdaDataTypes.PDAConstants.MIN_EXPOSURE_TIME_CONVENTIONAL_READ_ALL;
				break;
				default:
					minExpoTime = PdaDataTypes.PDAConstants.MIN_EXPOSURE_TIME_CONVENTIONAL_READ_ALL;
				break;
			}

			///take sample spectrum
			lock(iRemotePDA)
			{
				PDAGlobals.Compat(iRemotePDA.Name).SetShutterPosition(ServerLibEnum.PDAShutterPosition.D2_Open);
			}
			
			Thread.Sleep(500);

			lock(iRemotePDA)
			{
				PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out energyTmp, max_time, ServerLibEnum.PDAShutterPosition.D2_Open);
			}

			//locate the MAX energy
			float max_energy = MaxEnergy(0,NUM_DIODES, energyTmp);
			// With no positive energy at 5 ms there is nothing to scale from, so 5 ms is returned.
			if (max_energy <= 0)
			{
				return 5.0f;     ///time in milliseconds
			}

			///scale the test time to an estimated energy of 200000
			max_time = (max_time * 200000.0f) / max_energy;
			

			// Scaling is linear from the 5 ms probe: a peak of 50000 gives 5 × 200000 / 50000 = 20
			// ms. A result below the minimum is raised to the minimum and returned without a
			// confirming read.
			if(max_time < minExpoTime)
				max_time = minExpoTime;
			else
			{
				///now take another spectrum with the new exposure time
				lock(iRemotePDA)
				{
					PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out energyTmp, max_time, ServerLibEnum.PDAShutterPosition.D2_Open);
				}
				max_energy = MaxEnergy(0,NUM_DIODES, energyTmp);
			
				//check again with new data to see if we hit the right number
				if ((240000 > max_energy) && (160000 < max_energy))
				{
					///Darn good :)
				}
				else if (200000 > max_energy) //try and get some up there
				{
					// Covers peaks of 160000 or less. Each pass multiplies the time by 1.2 and
					// reads again (20, 24, 28.8 ms and so on) until EnergyTresholdReached passes
					// at 200000 or the time reaches 1000.
					do
					{
						max_time = max_time * 1.2f;
						lock(iRemotePDA)
						{
							PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out energyTmp, max_time, ServerLibEnum.PDAShutterPosition.D2_Open);
						}
					} while (!EnergyTresholdReached(0, NUM_DIODES, energyTmp, 200000f) && (max_time < 1000));
				}
				else //bring it down
				{
					// Covers peaks of 240000 or more. Dividing by 1.2 first makes the loop's first
					// read use exactly minExpoTime; the time then grows by 1.2 per read under the
					// same stop conditions.
					max_time = minExpoTime / 1.2f;
					do
					{
						max_time = max_time * 1.2f;
						lock(iRemotePDA)
						{
							PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out energyTmp, max_time, ServerLibEnum.PDAShutterPosition.D2_Open);
						}
					} while (!EnergyTresholdReached(0, NUM_DIODES, energyTmp, 200000f) && (max_time < 1000));
				}

				// Reaching the 1000 cap returns -1 instead of a time.
				if(max_time >= 1000)
					return -1;
			}

			return max_time;
		}
        /// <summary>
        /// Returns each measured peak minus the reference wavelength at the same index, e.g. 378.95
        /// − 378.914 ≈ 0.036. An input longer than the five references throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static float[] CalculateDiffFromPeak(float[] testPeakList)
        {
            float[] diffFromPeak = new float[testPeakList.Length];
            for (int index = 0; index < testPeakList.Length; ++index)
            {
                diffFromPeak[index] = testPeakList[index] - ErbiumAbs_DeuteriumPeaks[index];
            }

            return diffFromPeak;
        }

    }
}
