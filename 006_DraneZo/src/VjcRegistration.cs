internal sealed partial class VjcRegistration : ElementDescriptorBase
{
	/// <summary>
	/// The static constructor fills csdr with ColorRecord, so ProvidedType has a value from the
	/// first instance on.
	/// </summary>
	static VjcRegistration()
	{
		csdr = typeof(ColorRecord);
	}

	public override void RegisterItems()
	{
		// Four item names specific to ColorRecord come first, followed by the two names that every
		// registration here ends with. All use default flags.
		elrs(ResourceStrings.yfi(990064180), AttributeFlags.Default);
		elrs(ResourceStrings.yfi(990064166), AttributeFlags.Default);
		elrs(ResourceStrings.yfi(990064150), AttributeFlags.Default);
		elrs(ResourceStrings.yfi(990064135), AttributeFlags.Default);
		elrs(ResourceStrings.yfi(990771192), AttributeFlags.Default);
		elrs(ResourceStrings.yfi(990109054), AttributeFlags.Default);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ProvidedType()
	{
		return csdr;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ProvidedBaseType()
	{
		return ElementSupport.dlbi;
	}
}
