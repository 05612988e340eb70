internal sealed partial class ConfigBinding : BaseFieldMapping {
	/// <summary>
	/// The type initializer sets the Type that PrimaryType reports before any instance uses it.
	/// </summary>
	static ConfigBinding() { configType = typeof(ConfigKind); }
	/// <summary>
	/// Registers seven read-write properties, two of which are the pair that most bindings here
	/// share.
	/// </summary>
	public override void RegisterMappings() {
		AddProperty(StringTable.Get(618906016), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619610480), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619373442), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618906047), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619431210), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618910524), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618905986), BindingKind.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type PrimaryType() {
		return configType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type SecondaryType() {
		return ObjectPrototype2.ObjectType;
	}
}
