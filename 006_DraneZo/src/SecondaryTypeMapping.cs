internal sealed partial class SecondaryTypeMapping : TypeRegistrationBase
{
	public SecondaryTypeMapping()
	{
	}

	/// <summary>
	/// The static constructor sets mappedType to SecondaryHostType, which TargetType returns.
	/// </summary>
	static SecondaryTypeMapping()
	{
		mappedType = typeof(SecondaryHostType);
	}

	public override void Initialize()
	{
		// Registers the same two method names as PrimaryTypeMapping.
		RegisterName(StringTable.Get(-880829839), RegistrationKind.Method);
		RegisterName(StringTable.Get(-881743377), RegistrationKind.Method);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type TargetType()
	{
		return mappedType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ContextType()
	{
		return HostObjectBridge.objectType;
	}
}
