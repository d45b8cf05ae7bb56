/*
 * Holds one reference line as a float wavelength with an integer pixel and an integer width,
 * exposed through plain read/write properties.
 */
namespace Talrelor.ACQUITY
{
    public class LineData
    {
        private float wavelength;
        private int pixel;
        private int width;

        /// <summary>
        /// Assigns through the property setters, which store the values unchanged, so no range or
        /// consistency check is made on any of the three arguments.
        /// </summary>
        public LineData(float wavelength, int pixel, int width)
        {
            this.WaveLength = wavelength;
            this.Pixel = pixel;
            this.Width = width;
        }

        public float WaveLength
        {
            set
            {
                this.wavelength = value;
            }
            get
            {
                return this.wavelength;
            }
        }

        public int Pixel
        {
            set
            {
                this.pixel = value;
            }
            get
            {
                return this.pixel;
            }
        }

        public int Width
        {
            set
            {
                this.width = value;
            }
            get
            {
                return this.width;
            }
        }
    }
}
