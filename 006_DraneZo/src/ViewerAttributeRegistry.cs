/*
 * Describes the attributes of the ElementMetadata type. The static constructor caches that type
 * for TargetType, and RegisterAttributes declares three read-write attributes by resource string
 * id.
 */
using System;

internal sealed partial class ViewerAttributeRegistry : ElementDescriptorBase
{
	static ViewerAttributeRegistry()
	{
		// The static constructor runs before any member of the class is used, so TargetType never
		// sees this field unset.
		ViewerAttributeRegistry.targetType = typeof(ElementMetadata);
	}

	public override void RegisterAttributes()
	{
		RegisterAttribute(ResourceStrings.GetString(990416495), AttributeFlags.ReadWrite);
		RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
		RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type TargetType()
	{
		return ViewerAttributeRegistry.targetType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type SupportType()
	{
		return ElementSupport.DescriptorType;
	}
}
