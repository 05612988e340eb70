/*
 * Binding metadata for XmlNodeSerializer. Populate registers four read-write names, and the last
 * two are the same keys that ItemInfoA, ItemInfoB and ItemInfoD register. The parent type comes
 * from FieldKindRegistry.BaseType.
 */
using System;

internal sealed partial class ItemInfoC : PropertyBindingBase
{
	public override Type ComponentType()
	{
		return componentType;
	}

	public override void Populate()
	{
		Set(StringDecoder2.GetString(1580919071), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580688899), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.BaseType;
	}

	static ItemInfoC()
	{
		componentType = typeof(XmlNodeSerializer);
	}
}
