/*
 * Maps ItemGroup for MappingBase. The static constructor fixes the mapped type once,
 * RegisterDefaults registers fourteen names in Dot mode, and the fallback type comes from
 * TypeCatalog.
 */
using System;

internal sealed class ExtendedTypeMap : MappingBase
{
	private static readonly System.Type mappedType;

	static ExtendedTypeMap()
	{
		ExtendedTypeMap.mappedType = typeof(ItemGroup);
	}

	public override void RegisterDefaults()
	{
		// Each name is resolved through NameLookup when RegisterDefaults runs. The final two IDs
		// are the same pair PrimaryTypeMap registers, so both maps carry those names.
		this.Register(NameLookup.GetName(-238015343), MappingMode.Dot);
		this.Register(NameLookup.GetName(-237435177), MappingMode.Dot);
		this.Register(NameLookup.GetName(-237435346), MappingMode.Dot);
		this.Register(NameLookup.GetName(-237435323), MappingMode.Dot);
		this.Register(NameLookup.GetName(-237144054), MappingMode.Dot);
		this.Register(NameLookup.GetName(-238015390), MappingMode.Dot);
		this.Register(NameLookup.GetName(-238015376), MappingMode.Dot);
		this.Register(NameLookup.GetName(-238015423), MappingMode.Dot);
		this.Register(NameLookup.GetName(-238015394), MappingMode.Dot);
		this.Register(NameLookup.GetName(-238015441), MappingMode.Dot);
		this.Register(NameLookup.GetName(-237436836), MappingMode.Dot);
		this.Register(NameLookup.GetName(-237500204), MappingMode.Dot);
		this.Register(NameLookup.GetName(-237904828), MappingMode.Dot);
		this.Register(NameLookup.GetName(-237129810), MappingMode.Dot);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type GetMappedType()
	{
		// Returns the type cached by the static constructor, so every call yields ItemGroup.
		return ExtendedTypeMap.mappedType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type GetFallbackType()
	{
		return TypeCatalog.FallbackType;
	}
}
