namespace Talrelor.ACQUITY
{
    public abstract class EvaluationFunction
    {
        /// <param name="x">[in] Point at which Function is to be evaluated</param>
        /// <param name="p">[out] Polynomial evaluated at x</param>
        /// <param name="np">[in] Order of polynomial required</param>
        abstract public void Function(float x, float[] p, int np);
    }

    public class fPoly : EvaluationFunction
    {
        public override void Function(float x, float[] p, int np)
        {
            // Fills p[1..np] with x^0 .. x^(np-1); p[0] is left alone, so p needs np + 1 entries.
            // Example: x = 2, np = 3 gives 1, 2, 4.
            p[1] = 1.0f;

            for (int j = 2; j <= np; j++)
                p[j] = p[j - 1] * x;
        }
    }
}
