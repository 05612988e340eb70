/*
 * Describes ReportElement to the attribute layer in the same way as the CoreElement registry: a
 * target type fixed in the static constructor, a list of read-write names added through elrs, and
 * ElementSupport.dlbi as provider.
 */
using System;

internal sealed class ReportElementRegistry : ElementDescriptorBase
{
	private static readonly Type targetType;

	static ReportElementRegistry()
	{
		targetType = typeof(ReportElement);
	}

	public override void RegisterEntries()
	{
		elrs(ResourceStrings.yfi(990063975), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990598635), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990598210), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990598245), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990444620), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990063956), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990063942), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990064055), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990064032), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990064017), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990597724), AttributeFlags.ReadWrite);
		// These two keys appear in every element registry here. ReportElement exposes them next to
		// its own twelve read-write names.
		elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990433282), AttributeFlags.ReadWrite);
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
