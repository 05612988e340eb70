internal sealed partial class TextBoxFieldBinding : FieldPropertyAccessor {
	/// <summary>
	/// Both Type fields are set once here. This binding reports its target through GetTargetType
	/// instead of PrimaryType, and its secondary type is the field base class.
	/// </summary>
	static TextBoxFieldBinding() {
		textBoxFieldType = typeof(global::DraneZo.Forms.TextBoxField);
		fieldBaseType = typeof(global::DraneZo.Forms.Field);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type GetTargetType() {
		return textBoxFieldType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type SecondaryType() {
		return fieldBaseType;
	}
}
