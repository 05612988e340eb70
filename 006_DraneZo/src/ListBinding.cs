internal sealed partial class ListBinding : BaseFieldMapping {
	/// <summary>
	/// The type initializer sets the Type that PrimaryType reports before any instance uses it.
	/// </summary>
	static ListBinding() { listType = typeof(ListKind); }
	/// <summary>
	/// Registers six read-write properties, including the pair that most bindings here share. None
	/// are read-only.
	/// </summary>
	public override void RegisterMappings() {
		AddProperty(StringTable.Get(618913254), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618929651), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619355811), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618912937), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619431210), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618910524), BindingKind.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type PrimaryType() {
		return listType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type SecondaryType() {
		return ObjectPrototype2.ObjectType;
	}
}
