internal sealed partial class ViewRegistration : RegistrationBase
{
	public override void RegisterFields()
	{
		anfa(StringTable.xlq(-319894427), AccessLevel.ReadWrite);
		// These two keys match two keys registered in EntityRegistration. Keep them aligned with
		// that list.
		anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-319828270), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ViewType()
	{
		return eflz;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ProviderType()
	{
		// This is the same provider type EntityRegistration returns.
		return HostObjectBinding.hdkType;
	}

	static ViewRegistration()
	{
		eflz = typeof(ViewModel);
	}
}
