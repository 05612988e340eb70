/// <summary>
/// Exposes a text path element to the scripting layer under an element name and namespace taken
/// from the resource table. AddBindings registers six numeric constants and four read-only
/// properties. Each property getter reads one member of the element on every call and returns
/// either null or that member wrapped with the context from GetContext as a CSS value.
/// </summary>
internal sealed class TextPathBinding : StylePropertyGroupBase<TextPathElement> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990706862);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace() {
        return ResourceStrings.GetString(990707084);
    }

    /// <summary>
    /// Initializes members bindings.
    /// </summary>
    protected override void AddBindings(PropertyCollectionBase<TextPathElement>.PropertyRegistrar registrar) {
        // The six constants form two groups of three with the values 0, 1 and 2. Each name is its
        // own resource key, so the same number appears under two names.
        registrar.AddConstant(ResourceStrings.GetString(990706823), CreateConstant(0.0));
        registrar.AddConstant(ResourceStrings.GetString(990706913), CreateConstant(1.0));
        registrar.AddConstant(ResourceStrings.GetString(990706881), CreateConstant(2.0));
        registrar.AddConstant(ResourceStrings.GetString(990706467), CreateConstant(0.0));
        registrar.AddConstant(ResourceStrings.GetString(990706446), CreateConstant(1.0));
        registrar.AddConstant(ResourceStrings.GetString(990706542), CreateConstant(2.0));
        // All four properties pass an explicitly typed null as the setter and ValueKind.ReadOnly,
        // so this binding offers no way to assign them from script.
        registrar.AddProperty(
          ResourceStrings.GetString(990706511), ValueKind.ReadOnly,
          new PropertyGetter<TextPathElement, CssValue>(GetStartOffset), (PropertySetter<TextPathElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990687908), ValueKind.ReadOnly,
          new PropertyGetter<TextPathElement, CssValue>(GetMethod), (PropertySetter<TextPathElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990435256), ValueKind.ReadOnly,
          new PropertyGetter<TextPathElement, CssValue>(GetSpacing), (PropertySetter<TextPathElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990479774), ValueKind.ReadOnly,
          new PropertyGetter<TextPathElement, CssValue>(GetHref), (PropertySetter<TextPathElement, CssValue>)null);
    }

    /// <summary>
    /// A missing start offset returns null rather than being wrapped, so the script sees null.
    /// GetMethod, GetSpacing and GetHref below follow the same check-then-wrap steps for their own
    /// members.
    /// </summary>
    private CssValue GetStartOffset(TextPathElement element) {
        FormInfo value = element.StartOffset;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    private CssValue GetMethod(TextPathElement element) {
        FormInfo value = element.Method;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    private CssValue GetSpacing(TextPathElement element) {
        FormInfo value = element.Spacing;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    private CssValue GetHref(TextPathElement element) {
        FormInfo value = element.Href;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
}
