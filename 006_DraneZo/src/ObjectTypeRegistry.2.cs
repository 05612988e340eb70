/*
 * Describes the RegisteredObject type to the element layer. Three resource-string names are
 * registered read-write, GetTargetType reports RegisteredObject, and ElementSupport.DefaultType
 * serves as the fallback.
 */
using System;

internal sealed class ObjectTypeRegistry : ElementDescriptorBase
{
	/// <summary>
	/// Runs once before the class is first used, so TargetType is set before any GetTargetType
	/// call.
	/// </summary>
	static ObjectTypeRegistry()
	{
		TargetType = typeof(RegisteredObject);
	}

	public override void RegisterDefaults()
	{
		Register(ResourceStrings.Get(990108986), AttributeFlags.ReadWrite);
		Register(ResourceStrings.Get(990771192), AttributeFlags.ReadWrite);
		Register(ResourceStrings.Get(990109054), AttributeFlags.ReadWrite);
	}

	public override Type GetTargetType()
	{
		return TargetType;
	}

	protected override Type GetFallbackType()
	{
		return ElementSupport.DefaultType;
	}
}
