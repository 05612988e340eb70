/*
 * Binding metadata for NumberFormatter. Populate registers two names with read-write access, the
 * parent type comes from FieldKindRegistry.BaseType, and the static constructor sets the component
 * type.
 */
using System;

internal sealed partial class ItemInfoA : PropertyBindingBase
{
	public override Type ComponentType()
	{
		return componentType;
	}

	public override void Populate()
	{
		Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.BaseType;
	}

	static ItemInfoA()
	{
		componentType = typeof(NumberFormatter);
	}
}
