/*
 * Registers two properties, by StringTable names, for ViewType inside the FunctionRegistry
 * container; the static constructor fixes the type once.
 */
using System;

internal sealed class KghTypeBinder : TypeRegistrationBase
{
	private static readonly Type targetType;

	static KghTypeBinder()
	{
		targetType = typeof(ViewType);
	}

	public override void RegisterMembers()
	{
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
