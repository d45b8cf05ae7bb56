/*
 * Runs a mercury-lamp wavelength calibration on a PDA detector and tunes the exposure times it
 * uses. The constructor picks per-detector line positions, width limits, nominal wavelengths and
 * pass limits, which a registry key can tighten. HgCal reads dark spectra with the shutter at HG
 * once, until HgDarkTaken is cleared, then lamp spectra with the shutter at WRU. It copies the raw
 * display spectrum, subtracts dark, locates and sizes each line, and fills a CalDataTransport with
 * fitted end wavelengths and pass flags. OptimizeExposureTime separately probes the lamp to derive
 * short/rapid and long exposure times, which callers apply through the properties. Every
 * SetShutterPosition and ReadEnergy call runs under a lock on the shared IRemotePDA object.
 */
namespace Talrelor.ACQUITY
{
    using PdaDataTypes;
    using System;    
    using System.Threading;
    using Microsoft.Win32;
    using Talrelor.ACQUITY.Remote;
 
    /// <summary>
    /// The spectrum buffers, rapidAcquisition and refTransportData are instance fields shared by
    /// HgCal and CalculateWidthAndLocation, so overlapping calls on one instance would work on the
    /// same buffers.
    /// </summary>
    public class WavelengthHGCalUtility : WavelengthCalUtility
    {
        #region Puplic(!) Members

        /// <summary>
        /// Default short, long and rapid exposure times, copied into the mutable fields below;
        /// callers can replace them through the properties, for example with results from
        /// OptimizeExposureTime.
        /// </summary>
        public const float SHORT_EXP_TIME = 11.0f;
        public const float LONG_EXP_TIME = 80.0f;
        public const float RAPID_EXP_TIME = 15.0f;
        /// <summary>
        /// Line counts matching the lengths of the 800 nm and 500 nm line tables; the constructor
        /// sets numCalibrationLines with literals of the same values.
        /// </summary>
        public const int NUM_HG_CAL_LINES_800NM = 5;
        public const int NUM_HG_CAL_LINES_500NM = 4;                     
        
        public float corrIntcp;
        public float corrSlope;

        /// <summary>
        ///  used to make short exposure cal or rapid exposure cal
        /// </summary>
        private bool rapidAcquisition = false;

        /// <summary>
        ///  The instrument object used by the wavelength cal utility.
        /// </summary>
        private IRemotePDA iRemotePDA;

        /// <summary>
        ///  the transport object used by the wavelength calibration utility.
        /// </summary>
        private CalDataTransport refTransportData;

        /// <summary>
        /// Lamp spectra read with the shutter at WRU: gstemp at the short, gltemp at the long and
        /// grtemp at the rapid exposure. ReadEnergy fills them through out parameters, so each read
        /// replaces the array reference, and the lengths are checked after every read.
        /// </summary>
        private float[] gstemp = new float[NUM_DIODES];
        private float[] gltemp = new float[NUM_DIODES];
        private float[] grtemp = new float[NUM_DIODES];
        /// <summary>
        /// Dark spectra read with the shutter at HG at the same three exposure times; they are
        /// subtracted element by element from the matching lamp arrays.
        /// </summary>
        private float[] dstemp = new float[NUM_DIODES];
        private float[] dltemp = new float[NUM_DIODES];
        private float[] drtemp = new float[NUM_DIODES];
        /// <summary>
        /// Once true, HgCal skips the dark reads and reuses dstemp, dltemp and drtemp from an
        /// earlier call. Those darks keep the exposure times that were in force when they were
        /// read, and clearing this flag makes the next HgCal read them again.
        /// </summary>
        public bool HgDarkTaken = false;


            /// <summary>
            /// Backing fields for the exposure-time properties; HgCal reads them both directly and
            /// through the properties, and both routes give the same values.
            /// </summary>
            private float shortExpTime = SHORT_EXP_TIME;
            private float longExpTime = LONG_EXP_TIME;
            private float rapidExpTime = RAPID_EXP_TIME;

        /// <summary>
        /// When false, HgCal locates and sizes peaks on raw spectra without subtracting the dark
        /// scans.
        /// </summary>
        private bool subDarkCurrent = true;
        #endregion

        #region Private(!!!) Mambers

            /// <summary>
            ///   800 nm calibration specifications
            /// </summary>
            private float[] HgPeakWidthLim_800NM = 
            {1.7f, 1.9f, 100.0f, 2.8f, 1.9f  };
            
            /// <summary>
            /// One entry per line for 800 nm detectors. CalculateWidthAndLocation seeds each peak
            /// search with the entry's Pixel and Width, and index i lines up with
            /// HgPeakWidthLim_800NM[i] and with the flag arrays HgCal passes to Analyze. The third
            /// line's width limit is far above the others, and the 800 nm flag list marks that line
            /// false.
            /// </summary>
            private LineData[]  MercuryLineData_800NM = 
            { 
                new LineData(253.6517f, 48, 25),
                new LineData(312.889f, 97, 25),
                new LineData(404.6563f, 173, 25),
                new LineData(435.8328f, 198, 25),
                new LineData(546.0735f, 291, 25)       
            };

            /// <summary>
            ///   500 nm calibration specifications
            /// </summary>
            public float[] HgPeakWidthLim_500NM = 
            {2.05f, 2.6f, 2.6f, 2.15f};
            
            /// <summary>
            /// Same layout for 500 nm detectors with four lines, paired by index with
            /// HgPeakWidthLim_500NM.
            /// </summary>
            private LineData[]  MercuryLineData_500NM = 
            { 
                new LineData(253.6517f, 96, 25),
                new LineData(312.889f, 193, 25),
                new LineData(404.6563f, 343, 25),
                new LineData(435.8328f, 392, 25)         
            };

            /// <summary>
            ///  nominal wavelengths of the detector type
            /// </summary>
            private double[] lambdaNom;

            /// <summary>
            ///  number of calibration lines
            /// </summary>
            private int numCalibrationLines;

            /// <summary>
            ///  Upper calibration width limits
            /// </summary>
            private float[] widthLimSpecification;

            /// <summary>
            ///  pixel positions and physical info of calibration lines
            /// </summary>
            private LineData[] lineData;

            /// <summary>
            ///  upper limit of the wavelength at diode 1
            /// </summary>
            private float lambda1Limit;

            /// <summary>
            ///  lower limit of the wavelength at diode 512
            /// </summary>
            private float lambda512Limit;


            #endregion

        #region Constructors
        /// <summary>
        ///  Constructor, this initializes the object IRemotePDA and set the pixel positions, widths and limits
        /// </summary>
        /// <param name="remote">The interface to the instrument hardware object.</param>
        public WavelengthHGCalUtility(IRemotePDA remote)
        {
            // Stored first because both the detector-type switch and the registry lookup below
            // read from it.
            this.iRemotePDA = remote;
			// Selects the line table, width limits, nominal wavelength table and pass limits by
			// detector type. Both 800 nm types share one line table but use different nominal
			// wavelength tables, and any type not listed gets the 500 nm settings.
			switch( PDAGlobals.Compat(iRemotePDA.Name).DetectorType )
			{
				case Talrelor.ACQUITY.Remote.ServerLibEnum.PDADetType.PDADetType_HPLC800NM:
                    {
                        numCalibrationLines = 5;
                        widthLimSpecification = HgPeakWidthLim_800NM;
                        lambdaNom = PDAConstants.lambdaNom_HPLC800NM;
                        lineData = MercuryLineData_800NM;
                        lambda1Limit = 188.75f;
                        lambda512Limit = 801.25f;
                    }
					break;

				case Talrelor.ACQUITY.Remote.ServerLibEnum.PDADetType.PDADetType_UPLC500NM:
                    {
                        numCalibrationLines = 4;
                        widthLimSpecification = HgPeakWidthLim_500NM;
                        lambdaNom = PDAConstants.lambdaNom_UPLC500NM;
                        lineData = MercuryLineData_500NM;
                        lambda1Limit = 188.75f;
                        lambda512Limit = 501.25f;
                    }
                    break;					

				case Talrelor.ACQUITY.Remote.ServerLibEnum.PDADetType.PDADetType_UPLC800NM:
					{
                        numCalibrationLines = 5;
                        widthLimSpecification = HgPeakWidthLim_800NM;
                        lambdaNom = PDAConstants.lambdaNom_UPLC800NM;
                        lineData = MercuryLineData_800NM;
                        lambda1Limit = 188.75f;
                        lambda512Limit = 801.25f;
					}
					break;
				default:
                    {
                        numCalibrationLines = 4;
                        widthLimSpecification = HgPeakWidthLim_500NM;
                        lambdaNom = PDAConstants.lambdaNom_UPLC500NM;
                        lineData = MercuryLineData_500NM;
                        lambda1Limit = 188.75f;
                        lambda512Limit = 501.25f;
                    }
					break;
			}

            // An optional registry key for the instrument type can only make the pass limits
            // stricter. lambda1 passes at or below lambda1Limit, so a registry value is taken only
            // if it is lower. lambda512 passes at or above lambda512Limit, so a value is taken
            // only if it is higher. If the key is absent the defaults stand.
            RegistryKey regkey = Registry.LocalMachine;
            string skey = @"SOFTWARE\Talrelor\Instruments\";
            string type = this.iRemotePDA.InstrumentType;
            skey += type;
            regkey = regkey.OpenSubKey(skey);
            if (regkey != null)
            {
                string lim = (string)regkey.GetValue("Lambda1MaxLimitNm");
                if (lim != null)
                {
                    float val = (float)Convert.ToDouble(lim, System.Globalization.NumberFormatInfo.InvariantInfo);
                    if (val < lambda1Limit)
                        lambda1Limit = val;
                }
                lim = (string)regkey.GetValue("Lambda512MinLimitNm");
                if (lim != null)
                {
                    float val = (float)Convert.ToDouble(lim, System.Globalization.NumberFormatInfo.InvariantInfo);
                    if (val > lambda512Limit)
                        lambda512Limit = val;
                }
            }


        }
        #endregion

        #region Public(!) methods

        public void HgCal(bool rapid, out CalDataTransport transportData, bool outputShortExp)
        {
            // Kept in a field because CalculateWidthAndLocation branches on it as well.
            rapidAcquisition = rapid;

            // A fresh transport is made on every call. refTransportData aliases it, so
            // CalculateWidthAndLocation, which writes through that field, fills the same object
            // the caller receives.
            transportData = new CalDataTransport(numCalibrationLines, NUM_DIODES);
            refTransportData = transportData;

            int i;

            // Dark spectra are read only on the first call or after HgDarkTaken has been cleared.
            if (!HgDarkTaken)
            {
                for (i = 0; i < NUM_DIODES; i++)
                {
                    dstemp[i] = dltemp[i] = drtemp[i] = 0.0f;
                }
 
                // All three dark exposures are read with the shutter at HG, so later calls in
                // either mode can be dark-corrected without another dark read.
                lock (iRemotePDA)
                {
                    PDAGlobals.Compat(iRemotePDA.Name).SetShutterPosition(ServerLibEnum.PDAShutterPosition.PDAShutterPosition_HG);      // hg
                }
                Thread.Sleep(500);

                lock (iRemotePDA)
                {
                    PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out dstemp, ShortExposureTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_HG);       // read dark scan Hg
                    PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out dltemp, LongExposureTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_HG);

                    PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out drtemp, RapidExposureTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_HG);
                }
                
                HgDarkTaken = true;
               
                // The out arrays replace the preallocated buffers, and the subtraction loops below
                // index all NUM_DIODES entries, so a read of any other length throws here.
                if (dstemp.Length != NUM_DIODES)
                {
                    Exception ne = new Exception(
                        String.Format("ReadEnergy returned {0} results. dstemp", dstemp.Length ));
                    throw ne;
                }
                if (dltemp.Length != NUM_DIODES)
                {
                    Exception ne = new Exception(
                        String.Format("ReadEnergy returned {0} results. dltemp", dltemp.Length));
                    throw ne;
                }
                if (drtemp.Length != NUM_DIODES)
                {
                    Exception ne = new Exception(
                        String.Format("ReadEnergy returned {0} results. drtemp", drtemp.Length));
                    throw ne;
                }
            }

            lock (iRemotePDA)
            {
                // Lamp spectra are read with the shutter at WRU.
                PDAGlobals.Compat(iRemotePDA.Name).SetShutterPosition(ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU);   // pos1
            }
            Thread.Sleep(500);
            
            float[] displaySpectrum;

            // Normal mode reads both a short and a long exposure, because the first line is
            // located on the short one and the others on the long one. Rapid mode reads one rapid
            // exposure and uses it for every line.
            if (!rapidAcquisition)
            {                                       
                lock (iRemotePDA)
                {
                    PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out gstemp, shortExpTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU);
                    PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out gltemp, longExpTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU);
                }

                // displaySpectrum aliases gstemp or gltemp rather than copying it.
                if (outputShortExp)
                    displaySpectrum = gstemp;
                else
                    displaySpectrum = gltemp;

                if (gstemp.Length != NUM_DIODES)
                {
                    Exception ne = new Exception(
                        String.Format("ReadEnergy returned {0} results. gstemp", gstemp.Length));
                    throw ne;
                }
                if (gltemp.Length != NUM_DIODES)
                {
                    Exception ne = new Exception(
                        String.Format("ReadEnergy returned {0} results. gltemp", gltemp.Length));
                    throw ne;
                }
            }

            else
            {
                lock (iRemotePDA)
                {
                    PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out grtemp, RapidExposureTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU);
                }
                displaySpectrum = grtemp;
                
                if (grtemp.Length != NUM_DIODES)
                {
                    Exception ne = new Exception(
                        String.Format("ReadEnergy returned {0} results. grtemp", grtemp.Length));
                    throw ne;
                }

              
            }

            // The display copy is taken here, before dark subtraction, because displaySpectrum
            // shares its array with a spectrum that is corrected next. Moving this copy later
            // would show dark-corrected data.
            for (i = 0; i < NUM_DIODES; i++)
                refTransportData.displayData[i] = displaySpectrum[i];

            if (subDarkCurrent)                                                                       // Subtract dark current
            {                    
                if (!rapidAcquisition)
                {
							// Each diode loses its matching dark value. A negative result is
							// replaced by 1.0, while a zero stays 0. Example: lamp 500 minus dark
							// 520 gives -20, which is stored as 1.0.
							for (i = 0; i < NUM_DIODES; i++)
							{
								gltemp[i] -= dltemp[i]; //gltemps are updated instead of the output gstemp which can be gltemp or gstemp
								if (gltemp[i] < 0.0f)
									gltemp[i] = 1.0f;
							}                    
							for (i = 0; i < NUM_DIODES; i++)
							{
								gstemp[i] -= dstemp[i]; //gstemps are updated instead of the output gstemp which can be gltemp or gstemp
								if (gstemp[i] < 0.0f)
									gstemp[i] = 1.0f;
							}
                }
                else
                    for (i = 0; i < NUM_DIODES; i++)
                    {
                        grtemp[i] -= drtemp[i]; //grtemps are updated instead of the output gstemp which can be gltemp or gstemp
                        if (grtemp[i] < 0.0f)
                            grtemp[i] = 1.0f;
                    }  
            }           
           
            // Relies on rapidAcquisition, refTransportData and the corrected spectra all being set
            // above.
            CalculateWidthAndLocation(transportData);
            
            {                                                                                       
                // Per-line flags handed to Analyze. The five-entry list used for 800 nm
                // instruments is false for the third line, and the four-entry list used otherwise
                // is all true. This choice follows MaxInstrumentWavelength, while
                // numCalibrationLines was set from the detector type in the constructor.
                bool[] lineFlagWideMSpec = { true, true, false, true, true};
                bool[] lineFlagUW = { true, true, true, true };

                if (iRemotePDA.MaxInstrumentWavelength == 800)
                    Analyze(ref transportData.lambda1, ref transportData.lambda512, transportData.locationArray,
                         transportData.locationErrArray, lineData, numCalibrationLines, lineFlagWideMSpec, lambdaNom);
                else
                    Analyze(ref transportData.lambda1, ref transportData.lambda512, transportData.locationArray,
                        transportData.locationErrArray, lineData, numCalibrationLines, lineFlagUW, lambdaNom);

                // Check Results
                for (i = 0; i < numCalibrationLines; i++)
                    refTransportData.widthWithinSpec[i] = (refTransportData.widthArray[i] <= widthLimSpecification[i]);

                // Each width must not exceed its limit, lambda1 must be at or below lambda1Limit,
                // and lambda512 must be at or above lambda512Limit. Example on a 500 nm detector:
                // a lambda512 of 501.0 fails against 501.25.
                refTransportData.lambda1WithinSpec = (refTransportData.lambda1 <= lambda1Limit);
                refTransportData.lambda512WithinSpec = (refTransportData.lambda512 >= lambda512Limit);
                // Stamps the result with local time once all checks are filled in.
                refTransportData.time = DateTime.Now;
            } 
        }

        /// <summary>
        /// Writes locations and widths through refTransportData, not through its parameter, so
        /// HgCal must first have pointed that field at the same object.
        /// </summary>
        private void CalculateWidthAndLocation(CalDataTransport transportData)
        {           
            int i;
			
            if (!rapidAcquisition)
            {
                // The first line is searched in the short-exposure spectrum and the rest in the
                // long one. Each search starts from the table Pixel with the table Width and uses
                // a three-point polynomial fit, and widths are then sized at the found locations
                // in those same spectra.
                refTransportData.locationArray[0] = PeakFinderPoly(lineData[0].Pixel, lineData[0].Width, ref gstemp, POLYFITSIZE.THREEPOINT, 100f);
                for (i = 1; i < numCalibrationLines; i++)
                    refTransportData.locationArray[i] = PeakFinderPoly(lineData[i].Pixel, lineData[i].Width, ref gltemp, POLYFITSIZE.THREEPOINT, 100f);

                refTransportData.widthArray[0] = (float)PeakSizer(refTransportData.locationArray[0], ref gstemp);//the peak widths calibration parameters appear not affected by the values in gltemp; therefore gstemp is used for both situations.
                for (i = 1; i < numCalibrationLines; i++)
                    refTransportData.widthArray[i] = (float)PeakSizer(refTransportData.locationArray[i], ref gltemp);           
            }

            else
            {
                // Rapid mode locates and sizes every line in the single rapid spectrum.
                for (i = 0; i < numCalibrationLines; i++)
                    refTransportData.locationArray[i] = PeakFinderPoly(lineData[i].Pixel, lineData[i].Width, ref grtemp, POLYFITSIZE.THREEPOINT, 100f);

                for (i = 0; i < numCalibrationLines; i++)
                    refTransportData.widthArray[i] = (float)PeakSizer(refTransportData.locationArray[i], ref grtemp);            
            }    
        }

        /// <summary>
        /// The out parameters shadow the fields of the same names, so results reach HgCal only when
        /// the caller assigns them through the properties. A -1 output means no time was found: all
        /// three start at -1, early returns leave them there, and a search that reaches 1000 also
        /// yields -1.
        /// </summary>
        public void OptimizeExposureTime(out float rapidExpTime, out float shortExpTime, out float longExpTime)
        {
            float[] spectrum;
            int startPT;
            float initExpTime = 5.0f;
            float MIN_EXPOSURE_TIME;
            float expTime;
            rapidExpTime = shortExpTime = longExpTime = -1.0f;
            float maxSpct;
            // The long-exposure phase takes its maxima from startPT to NUM_DIODES, skipping the
            // leading diodes; the offset depends on the instrument's maximum wavelength.
            if(iRemotePDA.MaxInstrumentWavelength == 800)
                startPT = 78;
            else
                startPT = 156;

            // The lower bound for any computed exposure depends on detector type, and types not
            // listed use the conventional value.
            switch (iRemotePDA.DetectorType)
            {
                case ServerLibEnum.PDADetType.PDADetType_UPLC500NM:
                    {
                        MIN_EXPOSURE_TIME = PDAConstants.MIN_EXPOSURE_TIME_CONVENTIONAL_READ_ALL;
                        break;
                    }
                case ServerLibEnum.PDADetType.PDADetType_UPLC800NM:
                case ServerLibEnum.PDADetType.PDADetType_HPLC800NM:
                    {
                        MIN_EXPOSURE_TIME = PDAConstants.MIN_EXPOSURE_TIME_SELECTIVE_ACCESS;
                        break;
                    }

                default:
                    {
                        MIN_EXPOSURE_TIME = PDAConstants.MIN_EXPOSURE_TIME_CONVENTIONAL_READ_ALL;
                        break;
                    }
            }

            
            {
                lock (iRemotePDA)
                {
                    PDAGlobals.Compat(iRemotePDA.Name).SetShutterPosition(ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU); // scan
                }
                Thread.Sleep(500);

                expTime = initExpTime;
                lock (iRemotePDA)
                {
                    PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out spectrum, expTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU);
                }

                // The short/rapid phase aims for a peak of 200000 over all diodes. The first read
                // at 5.0 is scaled linearly: a maximum of 50000 gives 5.0 * 200000 / 50000 = 20.0.
                // A non-positive maximum returns with all outputs at -1.
                maxSpct = MaxEnergy(0, NUM_DIODES, spectrum);
                if (maxSpct <= 0)
                    return;

                expTime = expTime * 200000f / maxSpct;
                // An estimate below the minimum takes the minimum without a verifying read.
                if (expTime < MIN_EXPOSURE_TIME)
                    expTime = MIN_EXPOSURE_TIME;
                else
                {
                    lock (iRemotePDA)
                    {
                        PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out spectrum, expTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU);
                    }

                    maxSpct = MaxEnergy(0, NUM_DIODES, spectrum);
                    if (maxSpct < 0)
                        return;

                    // A verify read between 160000 and 240000 keeps the estimate. At or below
                    // 160000 the time grows by 1.2 per read (20.0, 24.0, 28.8...) until
                    // EnergyTresholdReached reports the 200000 target or the time reaches 1000. At
                    // or above 240000 the search restarts from MIN_EXPOSURE_TIME / 1.2, so its
                    // first read is exactly at the minimum.
                    if (maxSpct < 240000f && maxSpct > 160000f)
                    {}// good Short Exp time

                    else if (maxSpct < 200000f)
                    {
                        do
                        {
                            expTime *= 1.2f;
                            lock (iRemotePDA)
                            {
                                PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out spectrum, expTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU);
                            }
                        }
                        while (!EnergyTresholdReached(0, NUM_DIODES, spectrum, 200000) && expTime < 1000.0f);
                    }

                    else //maxSpct > 240000
                    {
                        expTime = MIN_EXPOSURE_TIME / 1.2f;
                        do
                        {
                            expTime *= 1.2f;
                            lock (iRemotePDA)
                            {
                                PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out spectrum, expTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU);
                            }
                        }
                        while (!EnergyTresholdReached(0, NUM_DIODES, spectrum, 200000) && expTime < 1000.0f);
                    }

                    // A search that climbed to 1000 reports -1 instead of a time.
                    if (expTime >= 1000.0f)
                        expTime = -1.0f;
                }
                // Rapid and short exposure both take this phase's result.
                rapidExpTime = shortExpTime = expTime;                          // select shorter exposure Time
            }                                                                               // Long Exposure Time
            {
                // The long phase repeats the procedure with a 10.0 probe, a 60000 target and a
                // 48000 to 72000 acceptance band, measured from startPT. Example: a maximum of
                // 20000 gives 10.0 * 60000 / 20000 = 30.0. A non-positive maximum returns with the
                // long output still -1 while the short outputs are already set.
                expTime = 10.0f;
                lock (iRemotePDA)
                {
                    PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out spectrum, expTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU);
                }

                maxSpct = MaxEnergy(startPT, NUM_DIODES, spectrum);
                if (maxSpct <= 0)
                {                    
                    return;
                }

                expTime = expTime * 60000f / maxSpct;
                if (expTime < MIN_EXPOSURE_TIME)
                    expTime = MIN_EXPOSURE_TIME;
                else
                {
                    lock (iRemotePDA)
                    {
                        PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out spectrum, expTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU);
                    }

                    maxSpct = MaxEnergy(startPT, NUM_DIODES, spectrum);
                    if (maxSpct < 0)
                        return;

                    // Same three cases as the short phase: accept inside the band, step up by 1.2
                    // from the estimate at or below 48000, and restart from the minimum at or
                    // above 72000.
                    if (maxSpct < 72000f && maxSpct > 48000f)
                    {}// good Long Exposure time
                    else if (maxSpct < 60000f)
                    {
                        do
                        {
                            expTime *= 1.2f;
                            lock (iRemotePDA)
                            {
                                PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out spectrum, expTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU);
                            }
                        }
                        while (!EnergyTresholdReached(startPT, NUM_DIODES, spectrum, 60000f) && expTime < 1000.0f);
                    }

                    else //maxSpct > 72000
                    {
                        expTime = MIN_EXPOSURE_TIME / 1.2f;
                        do
                        {
                            expTime *= 1.2f;
                            lock (iRemotePDA)
                            {
                                PDAGlobals.Compat(iRemotePDA.Name).ReadEnergy(out spectrum, expTime, ServerLibEnum.PDAShutterPosition.PDAShutterPosition_WRU);
                            }
                        }
                        while (!EnergyTresholdReached(startPT, NUM_DIODES, spectrum, 60000f) && expTime < 1000.0f);
                    }

                    if (expTime >= 1000.0f)
                        expTime = -1.0f;
                }

                longExpTime = expTime;
            }
        }
        #endregion

        #region  Properties
        /// <summary>
        /// Used for the short dark read, and through its field for the short lamp read, in HgCal.
        /// </summary>
        public float ShortExposureTime
        {
            get { return (shortExpTime); }
            set { shortExpTime = (float)value; }
        }

        public float LongExposureTime
        {
            get { return longExpTime; }
            set { longExpTime = (float)value; }
        }

        /// <summary>
        /// Used for both the rapid dark read and the rapid lamp read in HgCal.
        /// </summary>
        public float RapidExposureTime
        {
            get { return rapidExpTime; }
            set { rapidExpTime = (float)value; }
        }

        /// <summary>
        /// Switches dark subtraction in HgCal; the display spectrum is raw either way.
        /// </summary>
        public bool SubractDarkCurrent
        {
            get { return subDarkCurrent; }
            set { subDarkCurrent = value; }
        }

        #endregion

    }
}
