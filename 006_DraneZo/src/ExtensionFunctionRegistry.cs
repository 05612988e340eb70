/*
 * Registers two read-write members for mqi objects and reports the object type that
 * FunctionRegistry holds as its own class type.
 */
using System;

internal sealed partial class ExtensionFunctionRegistry : TypeRegistrationBase
{
	static ExtensionFunctionRegistry()
	{
		ObjectType = typeof(mqi);
	}

	public override void RegisterFunctions()
	{
		eyvu(StringTable.xmn(-75355569), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74626393), RegistrationKind.ReadWrite);
	}

	public override Type GetObjectType
	{
		get { return ObjectType; }
	}

	protected override Type GetClassType
	{
		get { return FunctionRegistry.ObjectType; }
	}
}
