/*
 * Registers four decoded property names as read-write bindings for SecondaryDescriptor, placed
 * under the root type from FieldKindRegistry; ComponentType and ParentType report those two types
 * to the PropertyBindingBase machinery.
 */
using System;

internal sealed class AbchRegistration : PropertyBindingBase
{
	private static readonly Type AbchType;

	static AbchRegistration()
	{
		AbchType = typeof(SecondaryDescriptor);
	}

	public override void DefineInitialProperties()
	{
		Set(StringDecoder2.GetString(1580922087), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580434782), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
	}

	public override Type ComponentType()
	{
		return AbchType;
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.RootType;
	}
}
