/*
 * Exposes DefaultFontProvider to scripts, registering the same three readable and writable names
 * as ErrorBinding, with FieldKindRegistry.BaseType as its parent.
 */
using System;

internal sealed class TypedArrayBinding : PropertyBindingBase
{
	private static readonly Type typedArrayClrType;

	static TypedArrayBinding()
	{
		typedArrayClrType = typeof(DefaultFontProvider);
	}

	public override void DefineInitialProperties()
	{
		Set(StringDecoder2.GetString(1580698809), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580374556), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.Read | AccessFlags.Write);
	}

	public override Type ComponentType => typedArrayClrType;

	protected override Type ParentType => FieldKindRegistry.BaseType;
}
