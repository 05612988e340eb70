internal sealed partial class ElementRegistration : TypeRegistrationBase
{
	/// <summary>
	/// Runs once before the class is first used, so ElementType already returns Element2 when
	/// registration is queried.
	/// </summary>
	static ElementRegistration()
	{
		registeredType = typeof(Element2);
	}

	/// <summary>
	/// Registers three names, all read-write; the last two are also registered by the graphic and
	/// shape registrations.
	/// </summary>
	public override void RegisterElements()
	{
		Register(StringTable.GetString(-74876735), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-74710698), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355184), RegistrationKind.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ElementType()
	{
		return registeredType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type BaseType()
	{
		return FunctionRegistry.BaseElementType;
	}
}
