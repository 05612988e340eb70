/*
 * Describes ShortElement in the same way as the CoreElement registry. It registers only the two
 * read-write names that every element registry here shares, and uses ElementSupport.dlbi as its
 * provider.
 */
using System;

internal sealed class ShortElementRegistry : ElementDescriptorBase
{
	private static readonly Type targetType;

	static ShortElementRegistry()
	{
		targetType = typeof(ShortElement);
	}

	public override void RegisterEntries()
	{
		elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
	}

	public override Type TargetType()
	{
		return targetType;
	}

	protected override Type ProviderType()
	{
		return ElementSupport.dlbi;
	}
}
