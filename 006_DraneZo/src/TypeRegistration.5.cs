/// <summary>
/// Describes BindingTarget. The static constructor stores it as the target type,
/// RegisterDescriptors adds three ReadWrite entries keyed by MetadataLookup values, and TypeCatalog
/// supplies the fallback type.
/// </summary>
internal sealed class TypeRegistration : RegistrationBase
{
	static TypeRegistration()
	{
		abre = typeof(BindingTarget);
	}

	public override void RegisterDescriptors()
	{
		fmjm(MetadataLookup.abau(-2070119928), FieldFlags.ReadWrite);
		fmjm(MetadataLookup.abau(-2070080617), FieldFlags.ReadWrite);
		fmjm(MetadataLookup.abau(-2070700775), FieldFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type GetTargetType()
	{
		return abre;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type GetFallbackType()
	{
		return TypeCatalog.bqps;
	}
}
