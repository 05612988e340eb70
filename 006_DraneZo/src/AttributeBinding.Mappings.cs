internal sealed partial class AttributeBinding : BaseFieldMapping {
	/// <summary>
	/// The type initializer sets the Type that PrimaryType reports, so it is in place before any
	/// instance is used.
	/// </summary>
	static AttributeBinding() { attributeType = typeof(AttributeKind); }
	/// <summary>
	/// Registers two read-write properties. Most of the binding classes here register these same
	/// two names.
	/// </summary>
	public override void RegisterMappings() {
		AddProperty(StringTable.Get(619431210), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618910524), BindingKind.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type PrimaryType() {
		return attributeType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type SecondaryType() {
		return ObjectPrototype2.ObjectType;
	}
}
