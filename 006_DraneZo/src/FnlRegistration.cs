/*
 * Registers six decoded property names as read-write bindings for TurbulenceDescriptor under the
 * root type from FieldKindRegistry. The last two are the same keys that the Abch, Lsu, Mak and Rmf
 * registrations also set.
 */
using System;

internal sealed class FnlRegistration : PropertyBindingBase
{
	private static readonly Type FnlType;

	static FnlRegistration()
	{
		FnlType = typeof(TurbulenceDescriptor);
	}

	public override void DefineInitialProperties()
	{
		Set(StringDecoder2.GetString(1580461455), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580460294), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580461469), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580460401), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
	}

	public override Type ComponentType()
	{
		return FnlType;
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.RootType;
	}
}
