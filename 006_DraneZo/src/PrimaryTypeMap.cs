/*
 * Maps ItemRecord the same way ExtendedTypeMap maps ItemGroup, but registers only two Dot-mode
 * names, both also in ExtendedTypeMap's list, and uses the same TypeCatalog fallback.
 */
using System;

internal sealed class PrimaryTypeMap : MappingBase
{
	private static readonly System.Type mappedType;

	static PrimaryTypeMap()
	{
		PrimaryTypeMap.mappedType = typeof(ItemRecord);
	}

	public override void RegisterDefaults()
	{
		this.Register(NameLookup.GetName(-237500204), MappingMode.Dot);
		this.Register(NameLookup.GetName(-237904828), MappingMode.Dot);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type GetMappedType()
	{
		return PrimaryTypeMap.mappedType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type GetFallbackType()
	{
		return TypeCatalog.FallbackType;
	}
}
