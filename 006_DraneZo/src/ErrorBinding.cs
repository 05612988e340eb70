/*
 * Exposes DescriptorItem to scripts, with three names registered as readable and writable and
 * FieldKindRegistry.BaseType as its parent. Two of these names are also registered by the other
 * bindings.
 */
using System;

internal sealed class ErrorBinding : PropertyBindingBase
{
	private static readonly Type errorClrType;

	static ErrorBinding()
	{
		errorClrType = typeof(DescriptorItem);
	}

	public override void DefineInitialProperties()
	{
		Set(StringDecoder2.GetString(1580698809), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580374556), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.Read | AccessFlags.Write);
	}

	public override Type ComponentType => errorClrType;

	protected override Type ParentType => FieldKindRegistry.BaseType;
}
