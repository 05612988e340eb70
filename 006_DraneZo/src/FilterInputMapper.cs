/// <summary>
/// Exposes one read-only property of a filter primitive to scripts, under the element and namespace
/// names that the two name methods return.
/// </summary>
internal sealed class FilterInputMapper : StylePropertyGroupBase<FilterPrimitive> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990680334);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return ResourceStrings.GetString(990675499);
    }
    protected override void RegisterProperties(PropertyCollectionBase<FilterPrimitive>.PropertyRegistrar registrar) {
        // ValueKind.ReadOnly goes with a null setter, so scripts get no write path for this
        // property.
        registrar.AddProperty(ResourceStrings.GetString(990682598), ValueKind.ReadOnly, new PropertyGetter<FilterPrimitive, CssValue>(this.GetIn1), (PropertySetter<FilterPrimitive, CssValue>)null);
    }
    private CssValue GetIn1(FilterPrimitive element) {
        FormInfo value = element.In1;
        // When the value is absent, the getter returns null and never calls GetContext or the
        // wrapper.
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
}
