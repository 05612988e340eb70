/// <summary>
/// Exposes an alignable element's alignment to scripts as one read-write property, registered under
/// a resource-string name and category.
/// </summary>
internal sealed class AlignMapper : StylePropertyGroupBase<AlignableElement> {
	[System.Runtime.CompilerServices.SpecialName]
	public override string PropertyName() {
		return ResourceStrings.GetString(990678450);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string CategoryName() {
		return ResourceStrings.GetString(990690106);
	}

	protected override void DefineProperties(PropertyCollectionBase<AlignableElement>.PropertyRegistrar registrar) {
		registrar.DefineProperty(ResourceStrings.GetString(990690178), ValueKind.ReadWrite, new PropertyGetter<AlignableElement, CssValue>(this.GetAlign), new PropertySetter<AlignableElement, CssValue>(this.SetAlign));
	}

	private CssValue GetAlign(AlignableElement element) {
		return this.WrapValue(element.Align);
	}

	private void SetAlign(AlignableElement element, CssValue value) {
		// Whatever the script assigns is reduced with ToPrimitive and converted by
		// Convert.ChangeType, so a number is stored as its string form.
		element.Align = (string) System.Convert.ChangeType(value.ToPrimitive(), typeof(string));
	}
}
