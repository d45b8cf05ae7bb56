/*
 * Holds one spectrum: a timestamp and one intensity per wavelength, filled from a byte stream by
 * Inflate and read back by index or by wavelength. The wavelength list given at construction fixes
 * how many floats each spectrum occupies, and the lookup by wavelength expects that list in
 * ascending order.
 */
namespace Talrelor.ACQUITY
{
    using System;
    using System.Runtime.InteropServices;

    public class Standard3DUniformPDAData
    {
        private float		timeStamp;
        private float[]		wavelengthList;
        private float[]		data;


        /// <summary>
        /// Scans for the first wavelength not below the target and hands it and its predecessor to
        /// LinearInterpolation; for wavelengths 200, 202, 204 and target 203, i stops at 2, so
        /// (202, data[1]) and (204, data[2]) are used. Targets outside the list return false with
        /// result untouched.
        /// </summary>
        public bool ObtainData(float targetWavelength, ref float result)
        {
            if ((targetWavelength > wavelengthList[wavelengthList.Length - 1])
               || (targetWavelength < wavelengthList[0])) return false;

            result = 0.0f;
            int i = 0;

            while (wavelengthList[i] < targetWavelength) i++;

            // Reached only when the target equals the first wavelength, which has no predecessor
            // to interpolate from.
            if (i == 0)
            {
                result = data[0];
                return true;
            }
            
            LinearInterpolation line = new LinearInterpolation(wavelengthList[i-1], data[i-1], wavelengthList[i], data[i]);
            result = line.YValue(targetWavelength);

            return true;
        }

		public bool ObtainData(int targetWavelengthIndex, ref float result)
        {
            if ((targetWavelengthIndex < 0) || (targetWavelengthIndex > (wavelengthList.Length - 1))) return false;

            result = data[targetWavelengthIndex];

            return true;
        }
        
		public float Timestamp
		{
			get
			{
			    return timeStamp;
			}
		}

        /// <summary>
        /// The list is cloned, so later changes to the caller's array do not alter this spectrum;
        /// intensities start at zero.
        /// </summary>
        public Standard3DUniformPDAData(float[] wavelengthList)
        {
            this.wavelengthList = (float[])wavelengthList.Clone();
            this.data = new float[this.wavelengthList.Length];
        }

        public Standard3DUniformPDAData(Standard3DUniformPDAData spectrum)
        {
            this.timeStamp = spectrum.timeStamp;
            this.wavelengthList = (float[])spectrum.wavelengthList.Clone();
            this.data = (float[])spectrum.data.Clone();
        }

        /// <summary>
        /// Needs the timestamp plus one float per wavelength, (N + 1) × 4 bytes, or 16 for three
        /// wavelengths; with fewer bytes left it returns false and leaves position unchanged, so
        /// the caller can retry once more data arrives.
        /// </summary>
        public bool Inflate(ref int position, byte[] currentData)
        {
            bool success = true;

            float ss = 0.0f;
            int length = (this.wavelengthList.Length * System.Runtime.InteropServices.Marshal.SizeOf(ss))
                             + System.Runtime.InteropServices.Marshal.SizeOf(ss);

            if ((position + length) > currentData.Length)
            {
                success = false;
            }
            else
            {
                this.timeStamp = System.BitConverter.ToSingle(currentData, position);
                position = position + System.Runtime.InteropServices.Marshal.SizeOf(this.timeStamp);

                for(int i = 0; i < this.wavelengthList.Length; i++)
                {
                    this.data[i] = System.BitConverter.ToSingle( currentData, position );
                    position = position + System.Runtime.InteropServices.Marshal.SizeOf( this.data[i] );
                }
            }

            return success;
        }
    }
}
