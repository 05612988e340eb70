internal sealed partial class OcrRegistration : RegistrationBase {

	/// <summary>
	/// Runs once before the class is first used, so eoyf is set before GetTargetType returns it.
	/// </summary>
	static OcrRegistration()
	{
		eoyf = typeof(OcrService);
	}

	public override void RegisterEntries()
	{
		// Registers five entries, all as Member; the last two keys are also registered by
		// PneRegistration.
		cpyx(KeyResolver.zhe(447975226), RegistrationKind.Member);
		cpyx(KeyResolver.zhe(448345061), RegistrationKind.Member);
		cpyx(KeyResolver.zhe(448389049), RegistrationKind.Member);
		cpyx(KeyResolver.zhe(448577381), RegistrationKind.Member);
		cpyx(KeyResolver.zhe(447974014), RegistrationKind.Member);
	}

	public override System.Type GetTargetType()
	{
		return eoyf;
	}

	protected override System.Type GetKeyType()
	{
		return TypeCatalog.favo;
	}
}
