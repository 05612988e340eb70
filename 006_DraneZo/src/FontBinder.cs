/// <summary>
/// Exposes a font element's color, face and size to scripts as string properties that can be read
/// and written. Getters wrap the current string with CreateValue. Setters convert whatever value
/// the script assigns to a string first.
/// </summary>
internal sealed class FontBinder : StylePropertyGroupBase<FontElement> {

	public override string ElementName() {
		return ResourceStrings.GetString(990687762);
	}

	public override string ElementNamespace() {
		return ResourceStrings.GetString(990690106);
	}

	protected override void BindProperties(PropertyCollectionBase<FontElement>.PropertyRegistrar registrar) {
		// All three properties are ReadWrite and each has a matching getter and setter, so a
		// script assignment always goes through the Set method for that property.
		registrar.AddProperty(ResourceStrings.GetString(990426467), ValueKind.ReadWrite, new PropertyGetter<FontElement, CssValue>(GetColor), new PropertySetter<FontElement, CssValue>(SetColor));
		registrar.AddProperty(ResourceStrings.GetString(990478624), ValueKind.ReadWrite, new PropertyGetter<FontElement, CssValue>(GetFace), new PropertySetter<FontElement, CssValue>(SetFace));
		registrar.AddProperty(ResourceStrings.GetString(990431720), ValueKind.ReadWrite, new PropertyGetter<FontElement, CssValue>(GetSize), new PropertySetter<FontElement, CssValue>(SetSize));
	}

	private CssValue GetColor(FontElement element) {
		return CreateValue(element.Color);
	}

	private void SetColor(FontElement element, CssValue value) {
		// Convert.ChangeType needs an IConvertible value. A numeric assignment such as 3 is stored
		// as "3", and a value that is not convertible throws InvalidCastException.
		element.Color = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
	}

	private CssValue GetFace(FontElement element) {
		return CreateValue(element.Face);
	}

	private void SetFace(FontElement element, CssValue value) {
		element.Face = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
	}

	private CssValue GetSize(FontElement element) {
		return CreateValue(element.Size);
	}

	private void SetSize(FontElement element, CssValue value) {
		// Size is also stored as text, so any number a script assigns becomes its string form
		// before it reaches the element.
		element.Size = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
	}
}
