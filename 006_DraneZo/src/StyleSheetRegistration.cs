/// <summary>
/// Registers three names from StringTable.zlf as ReadWrite in zut. zsi reports ElementAssembly,
/// which the static constructor stores in assf, and zuu returns HostObjectBridge.objectType.
/// </summary>
internal sealed class StyleSheetRegistration : TypeRegistrationBase {
	public StyleSheetRegistration() {
	}

	static StyleSheetRegistration() {
		assf = typeof(ElementAssembly);
	}

	public override void zut() {
		crpy(StringTable.zlf(-881136263), RegistrationKind.ReadWrite);
		crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
		crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type zsi() {
		return assf;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type zuu() {
		return HostObjectBridge.objectType;
	}
}
