/*
 * Registers four properties, by StringTable names, for ModelType inside the FunctionRegistry
 * container; the last two names use the same keys that KghTypeBinder and ScriptTypeBinder
 * register.
 */
using System;

internal sealed class NrpTypeBinder : TypeRegistrationBase
{
	private static readonly Type targetType;

	static NrpTypeBinder()
	{
		targetType = typeof(ModelType);
	}

	public override void RegisterMembers()
	{
		RegisterMember(StringTable.GetString(-75355244), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-74618375), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-74710698), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75355184), RegistrationKind.Property);
	}

	public override Type TargetType
	{
		get { return targetType; }
	}

	protected override Type ContainerType
	{
		get { return FunctionRegistry.RegistryType; }
	}
}
