namespace PdaDataTypes
{
	public enum SpectralType {
		D2Energy,
		LightRef,
		Absorbance,
		Energy,
		ErbiumEnergy
	};

    /// <summary>
    /// Keep synchronized with TriggerCondition defined in PdaConfiguration.cs
    /// </summary>
	public enum TriggerCondition
	{
		StartImmediate,
		StartOnGet,
		StartOnInject
	};
}
