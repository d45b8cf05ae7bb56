namespace PdaDataTypes
{
    #region UIFilterTimeConstantRules

    /// <summary>
    /// Plain holder of the filter choices for one data rate; nothing here checks that slow, normal
    /// and fast lie within rangeMin to rangeMax or that increment is positive.
    /// </summary>
    public class UIFilterTimeConstantRules
    {
        // constants data rate is a function of the timeRange
        public int dataRate;
        // slow filter is a function of data rate
        public float slowRate;
        // normal filter is a function of data rate
        public float normalRate;
        // fast filter is a function of data rate
        public float fastRate;
        // range minimum is a function of data rate
        public float rangeMin;
        // range maximum is a fuction of data rate
        public float rangeMax;
        // increment is a fuction of data rate
        public float increment;

        /// <summary>
        /// Arguments are stored exactly as given, so callers must pass values already consistent
        /// with the chosen data rate.
        /// </summary>
        public UIFilterTimeConstantRules( int dataRate,
                                    float slowRate,
                                    float normalRate,
                                    float fastRate,
                                    float rangeMin,
                                    float rangeMax,
                                    float increment )
        {
            this.dataRate   = dataRate;
            this.slowRate   = slowRate;
            this.normalRate = normalRate;
            this.fastRate   = fastRate;
            this.rangeMin   = rangeMin;
            this.rangeMax   = rangeMax;
            this.increment  = increment;
        }
    }

    #endregion
}
