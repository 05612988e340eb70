/*
 * Binding description for DefaultTextLayout. The static constructor fixes the component type,
 * RegisterMembers declares six readable and writable members, and the parent type reported is
 * FieldKindRegistry.BaseType.
 */
using System;

internal sealed class FontBindingDescriptor : PropertyBindingBase
{
	private static readonly Type componentType;

	static FontBindingDescriptor()
	{
		componentType = typeof(DefaultTextLayout);
	}

	public override void RegisterMembers()
	{
		Set(StringDecoder2.GetString(1580460464), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580917871), AccessFlags.Read | AccessFlags.Write);
		// This name and the next are the same pair that the item and type descriptors register as
		// their only members.
		Set(StringDecoder2.GetString(1580374556), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580719855), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580719866), AccessFlags.Read | AccessFlags.Write);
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
