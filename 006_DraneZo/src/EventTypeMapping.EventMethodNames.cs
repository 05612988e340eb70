internal sealed partial class EventTypeMapping : TypeRegistrationBase
{
	public EventTypeMapping()
	{
	}

	/// <summary>
	/// The static constructor sets mappedType, which TargetType returns.
	/// </summary>
	static EventTypeMapping()
	{
		mappedType = typeof(EventHostType);
	}

	public override void Initialize()
	{
		// Registers six names as methods. The last two are the same StringTable entries that
		// PrimaryTypeMapping, SecondaryTypeMapping and PropertyDispatcher register.
		RegisterName(StringTable.Get(-881739691), RegistrationKind.Method);
		RegisterName(StringTable.Get(-881739737), RegistrationKind.Method);
		RegisterName(StringTable.Get(-881739721), RegistrationKind.Method);
		RegisterName(StringTable.Get(-881739770), RegistrationKind.Method);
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
