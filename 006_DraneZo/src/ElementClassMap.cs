/*
 * Registers five element names, read from StringTable, as RegistrationKind.Element entries and
 * reports MappedElement3 as the type they map to and FunctionRegistry.BaseClassType as their base
 * class.
 */
using System;

internal sealed partial class ElementClassMap : TypeRegistrationBase
{
	/// <summary>
	/// The static constructor runs before any member of the class is used, so mappedType is already
	/// set when GetMappedType reads it.
	/// </summary>
	static ElementClassMap()
	{
		mappedType = typeof(MappedElement3);
	}

	public override void RegisterElements()
	{
		this.Register(StringTable.GetString(-75343870), RegistrationKind.Element);
		this.Register(StringTable.GetString(-75346235), RegistrationKind.Element);
		this.Register(StringTable.GetString(-74954038), RegistrationKind.Element);
		this.Register(StringTable.GetString(-74710698), RegistrationKind.Element);
		this.Register(StringTable.GetString(-75355184), RegistrationKind.Element);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetMappedType()
	{
		return ElementClassMap.mappedType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBaseClassType()
	{
		return FunctionRegistry.BaseClassType;
	}
}
