internal sealed partial class EntityRegistration : RegistrationBase
{
	public override void RegisterFields()
	{
		anfa(StringTable.xlq(-320503743), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320503728), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320503711), AccessLevel.ReadWrite);
		// This key and the next also appear in ViewRegistration, so changing either one here
		// leaves the two registrations exposing different fields.
		anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type EntityType()
	{
		return edol;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ProviderType()
	{
		return HostObjectBinding.hdkType;
	}

	/// <summary>
	/// edol is set once, before any instance is used, so EntityType always returns
	/// typeof(EntityModel).
	/// </summary>
	static EntityRegistration()
	{
		edol = typeof(EntityModel);
	}
}
