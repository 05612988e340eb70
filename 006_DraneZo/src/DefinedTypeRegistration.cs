/*
 * Registers two read-write members, named by StringTable keys, for ExtensionData, and reports
 * FunctionRegistry.ebgj as its base type.
 */
using System;

internal sealed class DefinedTypeRegistration : TypeRegistrationBase
{
	static DefinedTypeRegistration()
	{
		DefinedTypeRegistration.extensionType = typeof(ExtensionData);
	}

	public override void Register()
	{
		this.eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
		// ElementPropertyHandler also registers both of these keys.
		this.eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
	}

	public override Type ExtensionType()
	{
		return DefinedTypeRegistration.extensionType;
	}

	protected override Type BaseType()
	{
		return FunctionRegistry.ebgj;
	}

	private static Type extensionType;
}
