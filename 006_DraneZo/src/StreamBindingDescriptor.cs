/*
 * Binding description for PlainTextFormat that declares five read-write members, the last two
 * shared with the other binding descriptors, and reports FieldKindRegistry.BaseType as its parent
 * type.
 */
using System;

internal sealed class StreamBindingDescriptor : PropertyBindingBase
{
	private static readonly Type componentType;

	static StreamBindingDescriptor()
	{
		componentType = typeof(PlainTextFormat);
	}

	public override void RegisterMembers()
	{
		Set(StringDecoder2.GetString(1580918755), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580688899), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580917161), AccessFlags.Read | AccessFlags.Write);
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
