/*
 * Binds Preferences to the root type from FieldKindRegistry but defines no properties of its own,
 * since DefineInitialProperties is empty.
 */
using System;

internal sealed class NxcRegistration : PropertyBindingBase
{
	private static readonly Type NxcType;

	static NxcRegistration()
	{
		NxcType = typeof(Preferences);
	}

	public override void DefineInitialProperties()
	{
	}

	public override Type ComponentType()
	{
		return NxcType;
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.RootType;
	}
}
