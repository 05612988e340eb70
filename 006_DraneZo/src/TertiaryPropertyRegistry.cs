/*
 * Registers four read-write entries for the type sgk, named by strings from StringTable, with
 * FunctionRegistry.ebgj as the container type. The target type is fixed once in the static
 * constructor.
 */
using System;

internal sealed class TertiaryPropertyRegistry : TypeRegistrationBase
{
	private static readonly Type targetType;

	static TertiaryPropertyRegistry()
	{
		targetType = typeof(sgk);
	}

	public override void RegisterFields()
	{
		// The middle two keys also appear in the other two registries, but the first and last
		// appear in neither.
		eyvu(StringTable.xmn(-74876735), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74941695), RegistrationKind.ReadWrite);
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
