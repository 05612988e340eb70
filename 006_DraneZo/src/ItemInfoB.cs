/*
 * Binding metadata for LayerElement. Populate registers three read-write names, ending with the
 * same two keys ItemInfoA uses, and the parent type comes from FieldKindRegistry.BaseType.
 */
using System;

internal sealed partial class ItemInfoB : PropertyBindingBase
{
	public override Type ComponentType()
	{
		return componentType;
	}

	public override void Populate()
	{
		Set(StringDecoder2.GetString(1581033310), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.BaseType;
	}

	static ItemInfoB()
	{
		componentType = typeof(LayerElement);
	}
}
