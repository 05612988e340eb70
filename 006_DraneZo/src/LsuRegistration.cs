/*
 * Registers three decoded property names as read-write bindings for ExtensionDescriptor2 under the
 * root type. The last two are keys shared with the other registrations that define properties.
 */
using System;

internal sealed class LsuRegistration : PropertyBindingBase
{
	private static readonly Type LsuType;

	static LsuRegistration()
	{
		LsuType = typeof(ExtensionDescriptor2);
	}

	public override void DefineInitialProperties()
	{
		Set(StringDecoder2.GetString(1580698809), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
	}

	public override Type ComponentType()
	{
		return LsuType;
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.RootType;
	}
}
