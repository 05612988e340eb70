/*
 * Binding metadata for ShapeRenderer4. Populate registers two read-write names, and the parent
 * type comes from FieldKindRegistry.BaseType.
 */
using System;

internal sealed partial class ItemInfoD : PropertyBindingBase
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

	static ItemInfoD()
	{
		componentType = typeof(ShapeRenderer4);
	}
}
