/// <summary>
/// Gives scripts read-only access to an image element's aspect-ratio setting and link value, each
/// wrapped through CollectionWrapperFactory in the current context. It shares its category
/// identifier with the convolution and offset mappers.
/// </summary>
internal sealed class ImageMapper : StylePropertyGroupBase<ImageElement3> {
	[System.Runtime.CompilerServices.SpecialName]
	public override string PropertyName() {
		return ResourceStrings.GetString(990680949);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string CategoryName() {
		return ResourceStrings.GetString(990675499);
	}

	protected override void DefineProperties(PropertyCollectionBase<ImageElement3>.PropertyRegistrar registrar) {
		// Both properties are registered with null setters, so this group defines no way to write
		// them.
		registrar.DefineProperty(ResourceStrings.GetString(990680941), ValueKind.ReadOnly, new PropertyGetter<ImageElement3, CssValue>(this.GetPreserveAspectRatio), null);
		registrar.DefineProperty(ResourceStrings.GetString(990479774), ValueKind.ReadOnly, new PropertyGetter<ImageElement3, CssValue>(this.GetHref), null);
	}

	private CssValue GetPreserveAspectRatio(ImageElement3 element) {
		FormInfo preserveAspectRatio = element.PreserveAspectRatio;
		// A null value is passed through as a null script value; only present values are wrapped.
		if (preserveAspectRatio == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(preserveAspectRatio, this.GetContext()).ToCssValue();
	}

	private CssValue GetHref(ImageElement3 element) {
		FormInfo href = element.Href;
		if (href == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(href, this.GetContext()).ToCssValue();
	}
}
