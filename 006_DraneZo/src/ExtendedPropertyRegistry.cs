/*
 * Registers six read-write entries for the type uux, each named by a string from StringTable, and
 * reports FunctionRegistry.ebgj as the container type through the TypeRegistrationBase overrides.
 */
using System;

internal sealed class ExtendedPropertyRegistry : TypeRegistrationBase
{
	private static readonly Type targetType;

	static ExtendedPropertyRegistry()
	{
		targetType = typeof(uux);
	}

	public override void RegisterFields()
	{
		// Entries two to four use the same keys that SecondaryPropertyRegistry registers, and the
		// last two use the keys PositionMapping binds to X and Y.
		eyvu(StringTable.xmn(-74613909), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75355198), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74897088), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74897035), RegistrationKind.ReadWrite);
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
