/*
 * Carries one wavelength calibration result: two computed wavelengths with their within-spec
 * flags, per-peak location, error and width arrays, a display trace, auxiliary location data and a
 * timestamp. The constructor sizes each per-peak array to one length and the trace to another.
 * Clone makes an independent copy of all of it, and ToString renders the main values as
 * tab-separated lines with localized headings.
 */
using System;
using System.Text;

namespace Talrelor.ACQUITY
{
    public class CalDataTransport : ICloneable
    {
        const string NEWLINE = "\n";
        const string TAB = "\t";
        public bool lambda1WithinSpec = false;
        public bool lambda512WithinSpec = false;

        public float lambda1 = 0.0f;
        public float lambda512 = 0.0f;
        /// <summary>
        /// locationArray sets the row count in ToString, so widthArray, locationErrArray and
        /// widthWithinSpec must be at least as long or that loop throws IndexOutOfRangeException.
        /// </summary>
        public float[] locationArray;
        public float[] widthArray;
        public bool[] widthWithinSpec;
        public float[] locationErrArray;
        public float[] displayData;
        public float lambda1Aux = 0.0f;
        public float lambda512Aux = 0.0f;
        public float[] locationArrayAux;
        public float[] locationErrArrayAux;
        public DateTime time;

        /// <summary>
        /// Every per-peak array, the auxiliary ones included, gets arrayLen elements and
        /// displayData gets displayArraySize; all start as zeros or false.
        /// </summary>
        public CalDataTransport(int arrayLen, int displayArraySize)
        {
            locationArray = new float[arrayLen];
            widthArray = new float[arrayLen];
            widthWithinSpec = new bool[arrayLen];
            locationErrArray = new float[arrayLen];
            displayData = new float[displayArraySize];
            locationArrayAux = new float[arrayLen];
            locationErrArrayAux = new float[arrayLen];

        }


        #region ICloneable Members

        public object Clone()
        {
            // The 1-element arrays made here are replaced below by copies of this instance's
            // arrays, so the copy keeps the source lengths, whatever they are.
            CalDataTransport retval = new CalDataTransport(1, 1);
            retval.lambda1 = this.lambda1;
            retval.lambda512 = this.lambda512;
            retval.lambda1WithinSpec = this.lambda1WithinSpec;
            retval.lambda512WithinSpec = this.lambda512WithinSpec;
            // Array.Clone on these value-type arrays copies the elements, so later changes to the
            // copy's arrays leave this instance untouched.
            retval.locationArray = (float[])this.locationArray.Clone();
            retval.widthArray = (float[])this.widthArray.Clone();
            retval.widthWithinSpec = (bool[])this.widthWithinSpec.Clone();
            retval.locationErrArray = (float[])this.locationErrArray.Clone();
            retval.displayData = (float[])this.displayData.Clone();
            // The time is rebuilt from its ticks alone, so the copy's DateTimeKind is Unspecified.
            retval.time = new DateTime(this.time.Ticks);
            retval.lambda1Aux = this.lambda1Aux;
            retval.lambda512Aux = this.lambda512Aux;
            retval.locationArrayAux = (float[])this.locationArrayAux.Clone();
            retval.locationErrArrayAux = (float[])this.locationErrArrayAux.Clone(); 
            return retval;
        }

        #endregion

        public override string ToString()
        {
            string retval = "";
            retval += NEWLINE;
            // Each summary line is label, value, within-spec label and flag, separated by tabs;
            // the float text follows the current culture's formatting.
            retval += Resources.GetString("WavelengthCalUtility_Lambda1Calculated") + TAB + this.lambda1.ToString() + TAB + Resources.GetString("WavelengthCalUtility_WithinSpec") + TAB + this.lambda1WithinSpec.ToString() + NEWLINE;
            retval += Resources.GetString("WavelengthCalUtility_Lambda512Calculated") + TAB + this.lambda512.ToString() + TAB + Resources.GetString("WavelengthCalUtility_WithinSpec") + TAB + this.lambda512WithinSpec.ToString() + NEWLINE;
            retval += NEWLINE;
            retval += Resources.GetString("WavelengthCalUtility_PeakNumber") + TAB + Resources.GetString("Peak Location(pixel)")
                     + TAB + Resources.GetString("WavelengthCalUtility_PositionDifference") + TAB + Resources.GetString("WavelengthCalUtility_WidthArray")
                     + TAB + Resources.GetString("WavelengthCalUtility_WidthWithinSpec") + NEWLINE;
            for (int i = 0; i < this.locationArray.Length; ++i)
            {
                retval += i.ToString() + TAB + this.locationArray[i].ToString()
                        + TAB + this.locationErrArray[i].ToString()
                        + TAB + this.widthArray[i].ToString()
                        + TAB + this.widthWithinSpec[i].ToString() + NEWLINE;
            }
            // The Aux fields and time are not written; the trace follows as one index-and-value
            // row per displayData element.
            retval += Resources.GetString("WavelengthCalUtility_Pixel") + TAB + Resources.GetString("Energy(counts)") + NEWLINE;
            for (int i = 0; i < this.displayData.Length; ++i)
            {
                retval += i.ToString() + TAB + this.displayData[i].ToString() + NEWLINE;
            }
            return retval;
        }
    }
}
