internal sealed partial class GraphicElementRegistration : TypeRegistrationBase
{
	/// <summary>
	/// Fixes registeredType to GraphicElement before any member is used, and ElementType returns
	/// that value.
	/// </summary>
	static GraphicElementRegistration()
	{
		registeredType = typeof(GraphicElement);
	}

	/// <summary>
	/// Registers six read-write names. The first four appear only here, and the last two repeat the
	/// final pair in the element and shape registrations.
	/// </summary>
	public override void RegisterElements()
	{
		Register(StringTable.GetString(-75310950), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75310968), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75310920), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75310935), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-74710698), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355184), RegistrationKind.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ElementType()
	{
		return registeredType;
	}

	/// <summary>
	/// Reports the same base type as the other registrations, taken from FunctionRegistry.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type BaseType()
	{
		return FunctionRegistry.BaseElementType;
	}
}
