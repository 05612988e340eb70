/*
 * Binding description for XmlAttributeHandler. It registers two read-write members, the pair the
 * font, image, record, stream and type descriptors also declare, with FieldKindRegistry.BaseType
 * as parent.
 */
using System;

internal sealed class ItemBindingDescriptor : PropertyBindingBase
{
	private static readonly Type componentType;

	static ItemBindingDescriptor()
	{
		componentType = typeof(XmlAttributeHandler);
	}

	public override void RegisterMembers()
	{
		Set(StringDecoder2.GetString(1580374556), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.Read | AccessFlags.Write);
	}

	public override Type ComponentType()
	{
		return componentType;
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.BaseType;
	}
}
