/*
 * Mirrors FnsTypeDescriptor for LotRecord: the static constructor puts that type in dpof, which
 * TargetType returns, while the registered defaults and the fallback type are identical.
 */
using System;

internal sealed class LotTypeDescriptor : TypeDescriptorBase
{
	static LotTypeDescriptor()
	{
		dpof = typeof(LotRecord);
	}

	public override void RegisterDefaults()
	{
		dunf(ResourceKeys.aull(-531315621), RegistrationMode.Standard);
		dunf(ResourceKeys.aull(-530778439), RegistrationMode.Standard);
	}

	public override Type TargetType()
	{
		return dpof;
	}

	protected override Type FallbackType()
	{
		return TypeRegistry.ehkf;
	}
}
