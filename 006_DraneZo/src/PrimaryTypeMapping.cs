internal sealed partial class PrimaryTypeMapping : TypeRegistrationBase
{
	public PrimaryTypeMapping()
	{
	}

	/// <summary>
	/// The static constructor sets mappedType to PrimaryHostType, which TargetType returns.
	/// </summary>
	static PrimaryTypeMapping()
	{
		mappedType = typeof(PrimaryHostType);
	}

	public override void Initialize()
	{
		// These are the same two StringTable entries that close EventTypeMapping's list and that
		// SecondaryTypeMapping registers.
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
