internal sealed partial class ResultBinding : BaseFieldMapping {
	/// <summary>
	/// The type initializer sets the Type that PrimaryType reports before any instance uses it.
	/// </summary>
	static ResultBinding() { resultType = typeof(ResultKind); }
	/// <summary>
	/// Registers three read-write properties: one of its own plus the pair that most bindings here
	/// share.
	/// </summary>
	public override void RegisterMappings() {
		AddProperty(StringTable.Get(619640509), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619431210), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618910524), BindingKind.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type PrimaryType() {
		return resultType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type SecondaryType() {
		return ObjectPrototype2.ObjectType;
	}
}
