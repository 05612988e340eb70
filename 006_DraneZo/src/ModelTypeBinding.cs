internal sealed partial class ModelTypeBinding : BaseFieldMapping {
	/// <summary>
	/// The type initializer sets the Type that PrimaryType reports before any instance uses it.
	/// </summary>
	static ModelTypeBinding() { modelType = typeof(ModelKind); }
	/// <summary>
	/// Registers three read-write properties: one of its own plus the pair that most bindings here
	/// share.
	/// </summary>
	public override void RegisterMappings() {
		AddProperty(StringTable.Get(619371187), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619431210), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618910524), BindingKind.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type PrimaryType() {
		return modelType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type SecondaryType() {
		return ObjectPrototype2.ObjectType;
	}
}
