/*
 * Models the straight line through two points, computing slope and intercept once at construction
 * and then mapping x to y or y back to x.
 */
namespace Talrelor.ACQUITY
{
    public class LinearInterpolation
    {
        private float slope,intercept,X1,X2,Y1,Y2;
        //constructor
        public LinearInterpolation(float x1, float y1, float x2, float y2)
        {
            X1=x1;
            Y1=y1;
            X2=x2;
            Y2=y2;            
            CommonConstruct();
        }

        /// <summary>
        /// Copies the other instance's private points and recomputes slope and intercept from them.
        /// </summary>
        public LinearInterpolation(LinearInterpolation interPol)
        {
            X1 = interPol.X1;
            Y1 = interPol.Y1;
            X2 = interPol.X2;
            Y2 = interPol.Y2;
            CommonConstruct();
        }

        private void CommonConstruct()
        {
            ComputeSlope();
            ComputeIntercept();
        }

        //function to compute slope
        private void ComputeSlope()
        {
            // Equal X1 and X2 give infinity or NaN here rather than an exception.
            slope=(Y2-Y1)/(X2-X1);
        }

        //function to compute intercept
        private void ComputeIntercept()
        {
            // Equivalent to Y1 - slope*X1; for (0,1) and (2,5) it gives (1*2 - 5*0)/2 = 1 with
            // slope 2, so YValue(3) is 7 and XValue(7) is 3.
            intercept=(Y1*X2-Y2*X1)/(X2-X1);
        }

        public float Slope
        {
            get
            {
                return slope;
            }
        }

        public float YIntercept
        {
            get
            {
                return intercept;
            }
        }

        public float YValue(float xValue)
        {
            return slope * xValue + intercept;
        }

        public float XValue(float yValue)
        {
            return (yValue - intercept) / slope;
        }
    }//end of class LinearInterpolation
}
