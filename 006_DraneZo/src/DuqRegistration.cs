internal sealed partial class DuqRegistration : ElementDescriptorBase
{
	/// <summary>
	/// Caches DeviceRecord in csdq before any instance exists, so ProvidedType always returns it.
	/// </summary>
	static DuqRegistration()
	{
		csdq = typeof(DeviceRecord);
	}

	public override void RegisterItems()
	{
		// Registers only the two item names that every registration here shares, both with default
		// flags.
		elrs(ResourceStrings.yfi(990771192), AttributeFlags.Default);
		elrs(ResourceStrings.yfi(990109054), AttributeFlags.Default);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ProvidedType()
	{
		return csdq;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ProvidedBaseType()
	{
		return ElementSupport.dlbi;
	}
}
