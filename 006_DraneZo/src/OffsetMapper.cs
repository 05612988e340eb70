/// <summary>
/// Offers an offset element's Offset value to scripts as one read-only property, built through
/// CollectionWrapperFactory in the current context.
/// </summary>
internal sealed class OffsetMapper : StylePropertyGroupBase<OffsetElement> {
	[System.Runtime.CompilerServices.SpecialName]
	public override string PropertyName() {
		return ResourceStrings.GetString(990706977);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string CategoryName() {
		return ResourceStrings.GetString(990675499);
	}

	protected override void DefineProperties(PropertyCollectionBase<OffsetElement>.PropertyRegistrar registrar) {
		registrar.DefineProperty(ResourceStrings.GetString(990683050), ValueKind.ReadOnly, new PropertyGetter<OffsetElement, CssValue>(this.GetOffset), null);
	}

	private CssValue GetOffset(OffsetElement element) {
		FormInfo offset = element.Offset;
		// A missing offset produces a null script value, and no wrapper is created.
		if (offset == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(offset, this.GetContext()).ToCssValue();
	}
}
