/*
 * Describes FnsRecord: the static constructor stores it in drit for TargetType to return,
 * RegisterDefaults passes dunf two resource keys in standard mode, and FallbackType gives
 * TypeRegistry.ehkf.
 */
using System;

internal sealed class FnsTypeDescriptor : TypeDescriptorBase
{
	static FnsTypeDescriptor()
	{
		drit = typeof(FnsRecord);
	}

	public override void RegisterDefaults()
	{
		// These are the same two keys, in the same order, that LotTypeDescriptor registers.
		dunf(ResourceKeys.aull(-531315621), RegistrationMode.Standard);
		dunf(ResourceKeys.aull(-530778439), RegistrationMode.Standard);
	}

	public override Type TargetType()
	{
		return drit;
	}

	protected override Type FallbackType()
	{
		return TypeRegistry.ehkf;
	}
}
