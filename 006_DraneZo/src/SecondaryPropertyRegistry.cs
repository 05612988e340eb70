/*
 * Registers three read-write entries for the type kif, named by strings from StringTable, with
 * FunctionRegistry.ebgj as the container type. The three keys are ones ExtendedPropertyRegistry
 * also registers for uux.
 */
using System;

internal sealed class SecondaryPropertyRegistry : TypeRegistrationBase
{
	private static readonly Type targetType;

	static SecondaryPropertyRegistry()
	{
		targetType = typeof(kif);
	}

	public override void RegisterFields()
	{
		eyvu(StringTable.xmn(-75355198), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return targetType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetContainerType()
	{
		return FunctionRegistry.ebgj;
	}
}
