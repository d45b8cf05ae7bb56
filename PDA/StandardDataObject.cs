/*
 * Collects a PDA run's raw bytes in chunks, parses a one-time header that supplies the wavelength
 * list, and turns the remaining bytes into a queue of Standard3DUniformPDAData spectra. AddRawData
 * appends each chunk to currentData and calls ContinueParse, and bytes that do not yet form a
 * whole spectrum wait for the next chunk. CompleteRun then moves the queue into spectrumArray,
 * after which GetRunData returns one intensity per spectrum at a chosen wavelength and
 * WriteRawData dumps every spectrum to a comma-separated file. Reset lets a new run start with a
 * fresh header.
 */
namespace Talrelor.ACQUITY
{
    using System;
    using System.IO;
    using System.Collections;
    using System.Runtime.InteropServices;

    public class StandardDataObject
    {
        /// <summary>
        /// Format codes from the header's third byte, numbered from 1; only Uniform3D_ZandX (3) is
        /// decoded, and the other named formats set parseError.
        /// </summary>
        private enum DataFormat
        {
            Uniform2D = 1,
            Sparse2D,
            Uniform3D_ZandX,
            Sparse3D,
            Uniform3D_Z
        }

        /// <summary>
        /// Spectra parsed so far, in arrival order, until CompleteRun drains them into
        /// spectrumArray.
        /// </summary>
        private Queue       spectrumQueue = new Queue();
        /// <summary>
        /// Set once ParseHeader gets past its length check, even when the header is refused, so a
        /// header is never read twice; parseError then stops all spectrum parsing.
        /// </summary>
        private bool        headerParsed = false;
        private bool        parseError = false;
        
        public float[]                       wavelengthList;
        private Standard3DUniformPDAData[]   spectrumArray;
        private int                          numberOfSpectrum;
        private bool                         runCompleted;

        /// <summary>
        /// Bytes received but not yet parsed; position is the read offset into them and is 0 at the
        /// start of each AddRawData pass.
        /// </summary>
        private byte[]        currentData;
        private int           position;

        private int              headerLength;
        private DataFormat         format;
        private int                version;
        public byte[]            auxiliaryData;

		//Axis
		public float	xStart;
        public float	xEnd;
        public string	xUnits;
        public string	yUnits;

		//Row
		public bool		zActualValuesFollow;
        public bool		zSampleRate;
        public float	zSampling;
        public float	zStart;
        public float	zEnd;
        public string	zUnits;
        public int      zNumberOfSamples;
        /// <summary>
        /// Copied into wavelengthList, so these header values define the wavelengths of every
        /// spectrum.
        /// </summary>
        public float[]	zValues;

        public StandardDataObject()
        {
            runCompleted = false;
        }

        private StandardDataObject(StandardDataObject stObject)
        {

        }

        public void Reset()
        {
            wavelengthList = null;
            spectrumQueue.Clear();
            headerParsed = false;
            parseError = false;
            currentData = null;
            runCompleted = false;
        }

        /// <summary>
        /// Counts only spectra still queued, so after CompleteRun drains the queue this returns 0.
        /// </summary>
        public int GetNumberOfSpectra()
        {
            return spectrumQueue.Count;
        }


        /*
        ** Basically this hijacks the raw data as it is sent from the PDA instrument,
        ** it creates a queue of spectra, which is processed at the end of a run
        */

        public void AddRawData(int numberOfBytes, byte[] data)
        {
            // Null data is ignored; numberOfBytes larger than data.Length makes Array.Copy throw.
            if (data != null)
            {
                if (runCompleted == true)
                {
                    throw( new Exception( "Call made to AddRawData(...) after CompleteRun() has been called." ) );
                }
                else
                {
                    byte[] temp = null;

                    // The first chunk copies numberOfBytes; a non-empty leftover gets the new
                    // bytes appended after it; an empty leftover array is replaced by a clone of
                    // the whole data array.
                    if (currentData == null)
                    {
                        currentData = new byte[numberOfBytes];
                        System.Array.Copy(data, 0, currentData, 0, numberOfBytes );
                    }
                    else if (currentData.Length > 0)
                    {
                        temp = new byte[numberOfBytes + currentData.Length];
                        System.Array.Copy(currentData, 0, temp, 0, currentData.Length);
                        System.Array.Copy(data,0, temp, (int)currentData.Length, numberOfBytes);
                        currentData = temp;
                    }
                    else
                    {
                        currentData = (byte[]) data.Clone();   
                    }
                    // Parsing starts at 0 because any leftover from the previous call was moved to
                    // the front of currentData.
                    position = 0;

                    ContinueParse();

                    // With three wavelengths each spectrum takes 16 bytes, so 40 bytes after the
                    // header yield two spectra and 8 bytes carried forward.
                    if (position == currentData.Length)
                    {
                        // all data parsed so reset the buffer
                        currentData = null;
                    }
                    else if (position < currentData.Length)
                    {
                        // not all data parsed yet so store the junk for next time
                        temp = new byte[currentData.Length - position];
                        System.Array.Copy( currentData, position, temp, 0, currentData.Length - position );

                        currentData = temp;
                        position = 0;
                    }
                    else
                    {
                        // for some data the parser runs past the end of the buffer, which is ok
                    }
                }
            }
        }

        private void ContinueParse()
        {
            // An incomplete header returns before position moves, so the whole buffer is kept and
            // the header is read again from its start.
            if (headerParsed == false)
            {
                if (ParseHeader() == false)
                {
                    // do not have a full header yet, try again later
                    return;
                }
            }

            // After a refused header this loop never runs, on this call or any later one.
            bool sucess = !parseError;
            
            while (sucess)
            {
                Standard3DUniformPDAData uniform;

                // try to read in the next chunk of data
                uniform = new Standard3DUniformPDAData(wavelengthList);
                // Each pass builds a fresh spectrum sized from wavelengthList; Inflate fails
                // without moving position once less than a whole spectrum remains, which ends the
                // loop.
                sucess = uniform.Inflate(ref position, currentData);

                if (sucess)
                {
                    spectrumQueue.Enqueue(uniform);
                }
                // just means we ran out of data in the current buffer
            }
        }

        /// <summary>
        /// Reads a ushort total header length, a format byte and a version byte. For
        /// Uniform3D_ZandX it then reads the X range, X and Y units, two Z flag bytes, Z sampling,
        /// start and end, Z units, a ushort count of Z values and the values themselves; any bytes
        /// left up to headerLength go to auxiliaryData.
        /// </summary>
        private bool ParseHeader()
        {
            char c1 = '.', c2 = '.';
            ushort us = 0;
            Queue unitQueue = new Queue();
            sbyte b = 0;

            // headerLength is measured from the buffer start, since leftLength below subtracts the
            // absolute position. A header not yet whole is left for the next buffer.
            if ((currentData.Length - position < 2) || (currentData.Length - position < System.BitConverter.ToUInt16(currentData, position)))
                return false;
            headerLength = System.BitConverter.ToUInt16(currentData, position);
            position += System.Runtime.InteropServices.Marshal.SizeOf(us);

            format = (DataFormat)currentData[position];
            position += System.Runtime.InteropServices.Marshal.SizeOf(b);

            version = currentData[position];
            position += System.Runtime.InteropServices.Marshal.SizeOf(b);

            switch (format)
            {
                case DataFormat.Uniform2D:
                   parseError = true;
                   break;

                case DataFormat.Sparse2D:
                   parseError = true;
                   break;

                case DataFormat.Uniform3D_ZandX:
                    xStart = System.BitConverter.ToSingle(currentData, position);
                    position += System.Runtime.InteropServices.Marshal.SizeOf(xStart);

                    xEnd = System.BitConverter.ToSingle(currentData, position);
                    position += System.Runtime.InteropServices.Marshal.SizeOf(xEnd);

                    unitQueue.Clear();
                    c1 = '.';
                    // Each step reads two chars, four bytes, and keeps only the first; a first
                    // char of '\0' ends the string with its partner still consumed, so a
                    // two-letter unit takes 12 bytes.
                    while (c1 != '\0')
                    {
                        c1 = System.BitConverter.ToChar(currentData, position);

                        position += System.Runtime.InteropServices.Marshal.SizeOf(c1);
                        c2 = System.BitConverter.ToChar(currentData, position);

                        position += System.Runtime.InteropServices.Marshal.SizeOf(c2);
                        if (c1 != '\0')
                            unitQueue.Enqueue(c1);
                    }

                    // read in xUnit
                    xUnits = "";
                    while (unitQueue.Count > 0)
                        xUnits += (char)unitQueue.Dequeue();


                    unitQueue.Clear();
                    c1 = '.';
                    while (c1 != '\0')
                    {
                        c1 = System.BitConverter.ToChar(currentData, position);

                        position += System.Runtime.InteropServices.Marshal.SizeOf(c1);
                        c2 = System.BitConverter.ToChar(currentData, position);

                        position += System.Runtime.InteropServices.Marshal.SizeOf(c2);
                        if (c1 != '\0')
                            unitQueue.Enqueue(c1);
                    }

                    // read in yUnits
                    yUnits = "";
                    while (unitQueue.Count > 0)
                        yUnits += (char)unitQueue.Dequeue();

                    // Flags are single bytes, and any non-zero value reads as true.
                    zActualValuesFollow = System.Convert.ToBoolean(currentData[position]);
                    position += System.Runtime.InteropServices.Marshal.SizeOf(b);

                    zSampleRate = System.Convert.ToBoolean(currentData[position]);
                    position += System.Runtime.InteropServices.Marshal.SizeOf(b);

                    zSampling = System.BitConverter.ToSingle(currentData, position);
                    position += System.Runtime.InteropServices.Marshal.SizeOf(zSampling);

                    zStart = System.BitConverter.ToSingle(currentData, position);
                    position += System.Runtime.InteropServices.Marshal.SizeOf(zStart);

                    zEnd = System.BitConverter.ToSingle(currentData, position);
                    position += System.Runtime.InteropServices.Marshal.SizeOf(zEnd);

                    

                    unitQueue.Clear();
                    c1 = '.';
                    while (c1 != '\0')
                    {
                        c1 = System.BitConverter.ToChar(currentData, position);

                        position += System.Runtime.InteropServices.Marshal.SizeOf(c1);
                        c2 = System.BitConverter.ToChar(currentData, position);

                        position += System.Runtime.InteropServices.Marshal.SizeOf(c2);
                        if (c1 != '\0')
                            unitQueue.Enqueue(c1);
                    }

                    // read in zUnit
                    zUnits = "";
                    while (unitQueue.Count > 0)
                        zUnits += (char)unitQueue.Dequeue();

                    zNumberOfSamples = System.BitConverter.ToUInt16(currentData, position);
                    position += System.Runtime.InteropServices.Marshal.SizeOf(us);

                    // Wavelengths come only from explicit Z values; with zActualValuesFollow false
                    // or zero samples, zValues is not assigned here and the header is refused.
                    if ((zActualValuesFollow == true) && ( zNumberOfSamples > 0))
                    {
                        zValues = new float[zNumberOfSamples];

                        for (int i = 0; i < zNumberOfSamples; i++)
                        {
                            zValues[i] = System.BitConverter.ToSingle(currentData, position);
                            position += System.Runtime.InteropServices.Marshal.SizeOf(zValues[i]);
                        }
                    }
                    else
                    {
                        // not using Z for scaling
                        // should not get here
                        parseError = true;
                    }

                    if (!parseError)
                        wavelengthList = (float[])zValues.Clone();

                    // Since the header starts at 0, this is the count of declared header bytes not
                    // yet read; for headerLength 60 with 52 bytes read, 8 bytes become
                    // auxiliaryData.
                    int leftLength = headerLength - position;

                    if (leftLength > 0)
                    {
                        auxiliaryData = new byte[leftLength];
                        
                        for (int i = 0; i < leftLength; i++)
                        {
                            auxiliaryData[i] = currentData[position];
                            position++;
                        }
                    }
                    else if (leftLength < 0)
                    {
                        // should not reach here
                        parseError = true;
                    }
                    else
                    {
                        // no auxiliary data
                    }
                    
                    break;

                case DataFormat.Sparse3D:
                    parseError = true;
                    break;

                case DataFormat.Uniform3D_Z:
                    parseError = true;
                    break;
            }

            headerParsed = true;

            // An unsupported header yields false; ContinueParse then reads no spectra.
            return !parseError;
        }

        /// <summary>
        /// Later AddRawData calls throw, and the queued spectra move into spectrumArray in arrival
        /// order for GetRunData and WriteRawData to index. Bytes still waiting in currentData are
        /// not parsed.
        /// </summary>
        public void CompleteRun()
        {
            runCompleted = true;
            numberOfSpectrum = spectrumQueue.Count;
            spectrumArray = new Standard3DUniformPDAData[numberOfSpectrum];
            int index = 0;

            while (spectrumQueue.Count > 0)
            {
                spectrumArray[index] = (Standard3DUniformPDAData)spectrumQueue.Dequeue();
                index++;
            }
        }

        /// <summary>
        /// An index out of range, or no wavelength list yet, is caught and reported as false with
        /// wavelength 0.
        /// </summary>
        public bool GetWavelength(int index, ref float wavelength)
        {
           wavelength = 0.0f;
           bool sucess = true;

            try 
            {
                wavelength = wavelengthList[index];
            }
            catch
            {
                sucess = false;
            }

            return sucess;
        }

        /// <summary>
        /// Returns one value per spectrum at a stored wavelength index, dropping the first
        /// numberOfPointsToSkip spectra: with five spectra and a skip of 2, countDown first goes
        /// negative at i = 2, so runData holds three values from spectra 2, 3 and 4. It returns
        /// false before CompleteRun, on any exception such as a skip larger than the spectrum count
        /// or an index beyond wavelengthList, and after the first spectrum whose lookup fails.
        /// </summary>
        public bool GetRunData(int wavelengthIndex, int numberOfPointsToSkip, ref float[] runData, ref float wavelength)
        {
            bool sucess = true;

            try 
            {
                if (runCompleted == true)
                {
                    runData = new float[(numberOfSpectrum - numberOfPointsToSkip)];

                    int countDown = numberOfPointsToSkip;
                    float temp = 0.0f;
                    wavelength = wavelengthList[wavelengthIndex];

                    for (int i = 0; (i < numberOfSpectrum) && sucess; i++)
                    {
                        countDown--;

                        if (countDown < 0)
                        {
                           if (false == spectrumArray[i].ObtainData(wavelengthIndex, ref temp)) sucess = false;

                           runData[i - numberOfPointsToSkip] = temp;
                        }
                    }
                }
                else sucess = false;
            }
            catch
            {
                sucess = false;
            }

            return sucess;
        }

        /// <summary>
        /// Like the index overload, but each spectrum is interpolated at an arbitrary wavelength;
        /// one outside the stored range fails at the first kept spectrum, returning false with
        /// runData already allocated.
        /// </summary>
        public bool GetRunData(float wavelength, int numberOfPointsToSkip, ref float[] runData)
        {
            bool sucess = true;

            try 
            {
                if (runCompleted == true)
                {
                    runData = new float[(numberOfSpectrum - numberOfPointsToSkip)];

                    int countDown = numberOfPointsToSkip;
                    float temp = 0.0f;

                    for (int i = 0; (i < numberOfSpectrum) && sucess; i++)
                    {
                        countDown--;

                        if (countDown < 0)
                        {
                           if (false == spectrumArray[i].ObtainData(wavelength, ref temp)) sucess = false;

                           runData[i - numberOfPointsToSkip] = temp;
                        }
                    }
                }
                else sucess = false;
            }
            catch
            {
                sucess = false;
            }

            return sucess;
        }

        /// <summary>
        /// Writes a row of timestamps, then one row per wavelength with the wavelength, an empty
        /// column and each spectrum's intensity in order. Any exception, including a null
        /// spectrumArray before CompleteRun, is swallowed.
        /// </summary>
        public void WriteRawData(string filename)
        {
            float temp = 0.0f;

            try
            {
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(filename, false))
                {
                    // The leading comma and the one after TimeStamp put each timestamp in the same
                    // column as its spectrum's intensities, which follow the wavelength and an
                    // empty column.
                    writer.Write(",TimeStamp,");

                    foreach (Standard3DUniformPDAData spectrum in spectrumArray)
                    {
                        writer.Write(String.Format("{0},", spectrum.Timestamp));
                    }

                    writer.WriteLine();
                    writer.WriteLine("Wavelength");

                    for (int i = 0; i < wavelengthList.Length; i++)
                    {
                        writer.Write(String.Format("{0},,", wavelengthList[i]));

                        foreach (Standard3DUniformPDAData spectrum in spectrumArray)
                        {
                            spectrum.ObtainData(i, ref temp);
                            writer.Write(String.Format("{0},", temp));
                        }

                        writer.WriteLine();
                    }
                }
            }
            catch
            {

            }
        }
    }
}
