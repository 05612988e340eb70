/*
 * Registers three named items with default flags for the SettingsRecord type and reports
 * ElementSupport.dlbi as its base type. The static constructor fills cpzt before any instance
 * exists, so ProvidedType always has a value.
 */
using System;

#pragma warning disable 1591, 0108

internal sealed partial class GzuRegistration : ElementDescriptorBase
{
	static GzuRegistration()
	{
		cpzt = typeof(SettingsRecord);
	}

	public override void RegisterItems()
	{
		elrs(ResourceStrings.yfi(990439798), AttributeFlags.Default);
		elrs(ResourceStrings.yfi(990771192), AttributeFlags.Default);
		elrs(ResourceStrings.yfi(990109054), AttributeFlags.Default);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ProvidedType()
	{
		return cpzt;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ProvidedBaseType()
	{
		return ElementSupport.dlbi;
	}
}
