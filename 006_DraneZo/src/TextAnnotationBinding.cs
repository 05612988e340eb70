internal sealed partial class TextAnnotationBinding : BaseFieldMapping {
	/// <summary>
	/// The type initializer sets the Type that PrimaryType reports before any instance uses it.
	/// </summary>
	static TextAnnotationBinding() { annotationType = typeof(AnnotationKind); }
	/// <summary>
	/// Registers 21 read-write properties, many of which CommandBinding also registers. No methods
	/// are added.
	/// </summary>
	public override void RegisterMappings() {
		AddProperty(StringTable.Get(620724619), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618913659), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619361485), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619613586), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618906484), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618912829), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618912778), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618912773), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618912784), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618913259), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618929651), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(620724506), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618910474), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619352533), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619431210), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618910524), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619609248), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619614095), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619613483), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619613488), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(620724506), BindingKind.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type PrimaryType() {
		return annotationType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type SecondaryType() {
		return ObjectPrototype2.ObjectType;
	}

	/// <summary>
	/// Handles only reading and writing the text, and sends every other name to the base class.
	/// </summary>
	protected override Attribute ExecuteOperation(string name, Attribute target, Attribute[] arguments) {
		AnnotationKind annotation = (AnnotationKind)target.GetTarget();
		if (name == StringTable.Get(620724635) || name == StringTable.Get(620728041)) {
			// Returns the wrapped text, or a wrapped null when the annotation has none.
			if ((object)annotation.GetText() != null) return Wrap(annotation.GetText());
			return WrapNull();
		}

		if (name == StringTable.Get(620724591) || name == StringTable.Get(620728060)) {
			// Unlike the matching branch in CommandBinding, this write has no null or key
			// handling. It always sets the text to the first argument's string.
			annotation.SetText(arguments[0].ToString());
			return WrapEmpty();
		}

		return base.ExecuteOperation(name, target, arguments);
	}
}
