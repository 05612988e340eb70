internal sealed partial class TypeRegistration : TypeRegistrationBase
{
	/// <summary>
	/// The static constructor fills fkko once, before any instance exists, so ElementType has a
	/// value from its first use.
	/// </summary>
	static TypeRegistration()
	{
		fkko = typeof(ElementSchemaType);
	}

	public override void RegisterTypes()
	{
		// Registers three names, each as a Function.
		eyvu(StringTable.xmn(-74943787), RegistrationKind.Function);
		eyvu(StringTable.xmn(-74710698), RegistrationKind.Function);
		eyvu(StringTable.xmn(-75355184), RegistrationKind.Function);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ElementType()
	{
		return fkko;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type RegistryType()
	{
		// Returns FunctionRegistry.ebgj rather than a field of this class.
		return FunctionRegistry.ebgj;
	}
}
