/*
 * Describes SourceRecord to the element system. RegisterItems adds five named items with default
 * flags. ProvidedType returns the type the static constructor caches in cqfi, and ProvidedBaseType
 * returns ElementSupport.dlbi.
 */
using System;

#pragma warning disable 1591, 0108

internal sealed partial class AmaRegistration : ElementDescriptorBase
{
	static AmaRegistration()
	{
		cqfi = typeof(SourceRecord);
	}

	public override void RegisterItems()
	{
		elrs(ResourceStrings.yfi(990646047), AttributeFlags.Default);
		elrs(ResourceStrings.yfi(990740932), AttributeFlags.Default);
		elrs(ResourceStrings.yfi(990474274), AttributeFlags.Default);
		// The last two item names are the two that every registration in this document ends with.
		elrs(ResourceStrings.yfi(990771192), AttributeFlags.Default);
		elrs(ResourceStrings.yfi(990109054), AttributeFlags.Default);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ProvidedType()
	{
		return cqfi;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ProvidedBaseType()
	{
		return ElementSupport.dlbi;
	}
}
