namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Volume of a sample manager's sample syringe.
    /// </summary>
    public enum SampleSyringeSizes
    {
        uL_25,
        uL_50,
        uL_100,
        uL_250,
        uL_300,
        uL_500,
        uL_750,
        uL_1000,
        uL_1500,
        uL_2000,
        uL_2500,
    }
}
