/// <summary>
/// Exposes an element's compact flag as one read-write script property; it shares its category
/// identifier with the alignment mapper.
/// </summary>
internal sealed class CompactMapper : StylePropertyGroupBase<CompactElement> {
	[System.Runtime.CompilerServices.SpecialName]
	public override string PropertyName() {
		return ResourceStrings.GetString(990689549);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string CategoryName() {
		return ResourceStrings.GetString(990690106);
	}

	protected override void DefineProperties(PropertyCollectionBase<CompactElement>.PropertyRegistrar registrar) {
		registrar.DefineProperty(ResourceStrings.GetString(990689636), ValueKind.ReadWrite, new PropertyGetter<CompactElement, CssValue>(this.GetCompact), new PropertySetter<CompactElement, CssValue>(this.SetCompact));
	}

	private CssValue GetCompact(CompactElement element) {
		return this.WrapValue(element.Compact);
	}

	private void SetCompact(CompactElement element, CssValue value) {
		// The assigned value is reduced with ToPrimitive and converted to bool by
		// Convert.ChangeType, so the string "true" and the number 1 both become true.
		element.Compact = (bool) System.Convert.ChangeType(value.ToPrimitive(), typeof(bool));
	}
}
