using System;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Base of the wavelength calibrations: it locates and sizes lines in a spectrum of the diode
	/// array, and fits the array's wavelength scale to the located lines. Diode n of the array is
	/// index n - 1 of a spectrum.
	/// </summary>
	public abstract class WavelengthCalUtility
	{
        /// <summary>
        /// Diodes of a spectrum.
        /// </summary>
        public const int NUM_DIODES = 512;

        /// <summary>
        /// Points fitted around the highest diode of a peak.
        /// </summary>
        public enum POLYFITSIZE
        {
            THREEPOINT = 3,
            FIVEPOINT = 5
        }

        /// <summary>
        /// The fractional index of the peak among indices pixel to pixel + width - 1: the top of
        /// the parabola fitted, by least squares, to the points around the highest of them. -1 when
        /// none of them reaches threshold.
        /// </summary>
        public static float PeakFinderPoly(int pixel, int width, ref float[] spectrum, POLYFITSIZE fitSize, float threshold)
        {
            int half = (int)fitSize / 2;
            int first = Math.Max(pixel, half);
            int last = Math.Min(pixel + width - 1, spectrum.Length - 1 - half);
            int top = -1;
            for (int i = first; i <= last; i++)
            {
                if (spectrum[i] >= threshold && (top < 0 || spectrum[i] > spectrum[top]))
                    top = i;
            }
            if (top < 0)
                return -1.0f;

            double[] x = new double[2 * half + 1];
            double[] y = new double[2 * half + 1];
            for (int j = -half; j <= half; j++)
            {
                x[j + half] = j;
                y[j + half] = spectrum[top + j];
            }
            double[] c = LeastSquares(x, y, 3);
            // A parabola that does not open downwards has no top: the highest point stands.
            if (c[3] >= 0)
                return top;
            return (float)(top - c[2] / (2.0 * c[3]));
        }

        /// <summary>
        /// The width of the peak at location, in indices, at half its height: that of the gaussian
        /// through the three diodes around it (a parabola through their logarithms). 0 where no
        /// peak stands.
        /// </summary>
        protected static double PeakSizer(float location, ref float[] spectrum)
        {
            int top = (int)Math.Round(location);
            if (top < 1 || top > spectrum.Length - 2)
                return 0.0;
            double[] x = { -1.0, 0.0, 1.0 };
            double[] y = new double[3];
            for (int j = -1; j <= 1; j++)
            {
                if (spectrum[top + j] <= 0)
                    return 0.0;
                y[j + 1] = Math.Log(spectrum[top + j]);
            }
            double[] c = LeastSquares(x, y, 3);
            if (c[3] >= 0)
                return 0.0;
            return Math.Sqrt(-4.0 * Math.Log(2.0) / c[3]);
        }

        /// <summary>
        /// Fits the wavelength scale, a straight line through the used lines (wavelength against
        /// location), and gives the wavelengths of diodes 1 and 512. locationErr gets, for every
        /// line, its location less the location the nominal scale (nominal[0] at diode 1,
        /// nominal[1] at diode 512) gives its wavelength.
        /// </summary>
        protected static void Analyze(ref float lambda1, ref float lambda512, float[] location, float[] locationErr,
            LineData[] lineData, int numLines, bool[] useLine, double[] nominal)
        {
            int used = 0;
            for (int i = 0; i < numLines; i++)
            {
                if (useLine[i])
                    used++;
            }
            double[] x = new double[used];
            double[] y = new double[used];
            for (int i = 0, k = 0; i < numLines; i++)
            {
                locationErr[i] = location[i] - (float)((lineData[i].WaveLength - nominal[0]) / (nominal[1] - nominal[0]) * (NUM_DIODES - 1));
                if (useLine[i])
                {
                    x[k] = location[i];
                    y[k] = lineData[i].WaveLength;
                    k++;
                }
            }
            double[] c = LeastSquares(x, y, 2);
            lambda1 = (float)c[1];
            lambda512 = (float)(c[1] + c[2] * (NUM_DIODES - 1));
        }

        /// <summary>
        /// The highest energy among indices start to end - 1.
        /// </summary>
        protected static float MaxEnergy(int start, int end, float[] energy)
        {
            float max = float.MinValue;
            for (int i = start; i < end; i++)
                max = Math.Max(max, energy[i]);
            return max;
        }

        /// <summary>
        /// True when an energy among indices start to end - 1 reaches threshold.
        /// </summary>
        protected static bool EnergyTresholdReached(int start, int end, float[] energy, float threshold)
        {
            for (int i = start; i < end; i++)
            {
                if (energy[i] >= threshold)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The first index that a bunch of this many diodes can be centred on.
        /// </summary>
        protected static int SafeZeroBasedStartForBunching(int bunchCount)
        {
            return bunchCount / 2;
        }

        /// <summary>
        /// The last index of numDiodes that a bunch of this many diodes can be centred on.
        /// </summary>
        protected static int SafeZeroBasedEndForBunching(int bunchCount, int numDiodes)
        {
            return numDiodes - 1 - bunchCount / 2;
        }

        /// <summary>
        /// Bunches source: value k of bunched is the mean of the bunchCount diodes centred on index
        /// start + k (for an even count the two end diodes count half each). False when a bunch
        /// would leave source.
        /// </summary>
        protected static bool BunchArray(out float[] bunched, int size, int start, float[] source, int bunchCount)
        {
            bunched = new float[Math.Max(size, 0)];
            int half = bunchCount / 2;
            if (bunchCount < 1 || size < 1 || start - half < 0 || start + size - 1 + half >= source.Length)
                return false;
            for (int k = 0; k < size; k++)
            {
                double sum = 0.0;
                for (int j = -half; j <= half; j++)
                    sum += ((bunchCount % 2 == 0 && Math.Abs(j) == half) ? 0.5 : 1.0) * source[start + k + j];
                bunched[k] = (float)(sum / bunchCount);
            }
            return true;
        }

        /// <summary>
        /// Coefficients c[1] to c[np] of the polynomial c[1] + c[2] x + ... + c[np] x^(np-1) that
        /// fits the points best by least squares (its normal equations, solved by elimination).
        /// </summary>
        private static double[] LeastSquares(double[] x, double[] y, int np)
        {
            EvaluationFunction basis = new fPoly();
            float[] p = new float[np + 1];
            double[,] a = new double[np + 1, np + 2];
            for (int i = 0; i < x.Length; i++)
            {
                basis.Function((float)x[i], p, np);
                for (int r = 1; r <= np; r++)
                {
                    for (int c = 1; c <= np; c++)
                        a[r, c] += (double)p[r] * p[c];
                    a[r, np + 1] += p[r] * y[i];
                }
            }
            for (int col = 1; col <= np; col++)
            {
                int pivot = col;
                for (int r = col + 1; r <= np; r++)
                {
                    if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col]))
                        pivot = r;
                }
                for (int c = 1; c <= np + 1; c++)
                {
                    double t = a[col, c];
                    a[col, c] = a[pivot, c];
                    a[pivot, c] = t;
                }
                for (int r = 1; r <= np; r++)
                {
                    if (r == col)
                        continue;
                    double f = a[r, col] / a[col, col];
                    for (int c = col; c <= np + 1; c++)
                        a[r, c] -= f * a[col, c];
                }
            }
            double[] coefficients = new double[np + 1];
            for (int r = 1; r <= np; r++)
                coefficients[r] = a[r, np + 1] / a[r, r];
            return coefficients;
        }
	}
}
