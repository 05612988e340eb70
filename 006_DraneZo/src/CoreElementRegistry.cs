/*
 * Describes CoreElement to the attribute layer. The static constructor sets the target type once,
 * before the type is first used, so TargetType never returns null. RegisterEntries adds eight
 * read-write names through elrs, and ProviderType returns ElementSupport.dlbi. The last two names
 * are keys that every element registry here registers.
 */
using System;

internal sealed class CoreElementRegistry : ElementDescriptorBase
{
	private static readonly Type targetType;

	static CoreElementRegistry()
	{
		targetType = typeof(CoreElement);
	}

	public override void RegisterEntries()
	{
		elrs(ResourceStrings.yfi(990108049), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990849702), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990097068), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990711816), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990491505), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990108032), AttributeFlags.ReadWrite);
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
