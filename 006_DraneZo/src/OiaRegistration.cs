/*
 * Binds PathLayoutFactory to the root type from FieldKindRegistry without defining any properties,
 * as DefineInitialProperties is empty.
 */
using System;

internal sealed class OiaRegistration : PropertyBindingBase
{
	private static readonly Type OiaType;

	static OiaRegistration()
	{
		OiaType = typeof(PathLayoutFactory);
	}

	public override void DefineInitialProperties()
	{
	}

	public override Type ComponentType()
	{
		return OiaType;
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.RootType;
	}
}
