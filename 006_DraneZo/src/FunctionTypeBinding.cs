/*
 * Exposes CloneableName to scripts, with two names registered as readable and writable and
 * FieldKindRegistry.BaseType as its parent.
 */
using System;

internal sealed class FunctionTypeBinding : PropertyBindingBase
{
	private static readonly Type objectClrType;

	static FunctionTypeBinding()
	{
		objectClrType = typeof(CloneableName);
	}

	public override void DefineInitialProperties()
	{
		Set(StringDecoder2.GetString(1580374556), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.Read | AccessFlags.Write);
	}

	public override Type ComponentType => objectClrType;

	protected override Type ParentType => FieldKindRegistry.BaseType;
}
