/*
 * Describes the attributes of the AttributeKey type. The static constructor caches that type for
 * TargetType, and RegisterAttributes declares four read-write attributes; two of their ids are the
 * same ones ViewerAttributeRegistry registers.
 */
using System;

internal sealed partial class NodeTypeRegistry : ElementDescriptorBase
{
	static NodeTypeRegistry()
	{
		NodeTypeRegistry.targetType = typeof(AttributeKey);
	}

	public override void RegisterAttributes()
	{
		RegisterAttribute(ResourceStrings.GetString(990479376), AttributeFlags.ReadWrite);
		RegisterAttribute(ResourceStrings.GetString(990109036), AttributeFlags.ReadWrite);
		RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
		RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type TargetType()
	{
		return NodeTypeRegistry.targetType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type SupportType()
	{
		return ElementSupport.DescriptorType;
	}
}
