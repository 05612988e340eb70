internal sealed partial class ShapeElementRegistration : TypeRegistrationBase
{
	/// <summary>
	/// Sets registeredType to ShapeElement when the class is first touched, so ElementType reports
	/// ShapeElement.
	/// </summary>
	static ShapeElementRegistration()
	{
		registeredType = typeof(ShapeElement);
	}

	/// <summary>
	/// Registers nineteen names, each read-write. The three entries just before the final one are
	/// shared with the other registrations, and the rest are registered only by this class.
	/// </summary>
	public override void RegisterElements()
	{
		Register(StringTable.GetString(-75355382), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-74531981), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355335), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355357), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355418), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355312), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355321), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355279), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355492), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355517), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355471), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355429), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355444), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355631), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-74955065), RegistrationKind.ReadWrite);
		// This entry and the next two are the names ElementRegistration registers, in the same
		// order. The two after it are also the last pair in GraphicElementRegistration, and the
		// final entry is unique to this class.
		Register(StringTable.GetString(-74876735), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-74710698), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355184), RegistrationKind.ReadWrite);
		Register(StringTable.GetString(-75355396), RegistrationKind.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ElementType()
	{
		return registeredType;
	}

	/// <summary>
	/// Returns FunctionRegistry.BaseElementType, the same base that the element and graphic
	/// registrations report.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type BaseType()
	{
		return FunctionRegistry.BaseElementType;
	}
}
