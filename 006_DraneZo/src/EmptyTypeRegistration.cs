/*
 * Registers no members for ModelData; it only reports that type and FunctionRegistry.ebgj as its
 * base type.
 */
using System;

internal sealed class EmptyTypeRegistration : TypeRegistrationBase
{
	static EmptyTypeRegistration()
	{
		EmptyTypeRegistration.modelType = typeof(ModelData);
	}

	public override void Register()
	{
	}

	public override Type ModelType()
	{
		return EmptyTypeRegistration.modelType;
	}

	protected override Type BaseType()
	{
		return FunctionRegistry.ebgj;
	}

	private static Type modelType;
}
