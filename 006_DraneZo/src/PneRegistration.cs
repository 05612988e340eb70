internal sealed partial class PneRegistration : RegistrationBase {

	/// <summary>
	/// Sets epop once, before any instance reads it through GetTargetType.
	/// </summary>
	static PneRegistration()
	{
		epop = typeof(PneService);
	}

	public override void RegisterEntries()
	{
		// Registers four Member entries; the third and fourth keys match OcrRegistration's last
		// two.
		cpyx(KeyResolver.zhe(448647964), RegistrationKind.Member);
		cpyx(KeyResolver.zhe(447974000), RegistrationKind.Member);
		cpyx(KeyResolver.zhe(448577381), RegistrationKind.Member);
		cpyx(KeyResolver.zhe(447974014), RegistrationKind.Member);
	}

	public override System.Type GetTargetType()
	{
		return epop;
	}

	protected override System.Type GetKeyType()
	{
		// Returns the same key type as OcrRegistration.
		return TypeCatalog.favo;
	}
}
