/*
 * Registers four mapper entries and reports MappedElement2 as the mapped type, with
 * FunctionRegistry.ElementType as the source type.
 */
using System;

internal sealed class ElementMapperRegistry : TypeRegistrationBase
{
	/// <summary>
	/// Runs once before the type is first used, so globals is already set whenever MappedType is
	/// read.
	/// </summary>
	static ElementMapperRegistry()
	{
		globals = typeof(MappedElement2);
	}

	public override void RegisterMappings()
	{
		RegisterEntry(StringTable.GetString(-75309605), RegistrationKind.Mapper);
		RegisterEntry(StringTable.GetString(-75258851), RegistrationKind.Mapper);
		RegisterEntry(StringTable.GetString(-74710698), RegistrationKind.Mapper);
		RegisterEntry(StringTable.GetString(-75355184), RegistrationKind.Mapper);
	}

	public override Type MappedType => globals;

	protected override Type SourceType => FunctionRegistry.ElementType;
}
