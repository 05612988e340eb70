/// <summary>
/// Exposes a polygon-style element's point list and its animated point list to scripts as two
/// read-only properties. The element name and namespace come from the resource table. Each getter
/// returns null when the element has no list; otherwise it returns the list wrapped with the
/// context from GetContext as a CSS value.
/// </summary>
internal sealed class PolyPointsBinding : StylePropertyGroupBase<PolyElement> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990700438);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace() {
        return ResourceStrings.GetString(990675589);
    }

    /// <summary>
    /// Initializes members bindings.
    /// </summary>
    protected override void AddBindings(PropertyCollectionBase<PolyElement>.PropertyRegistrar registrar) {
        registrar.AddProperty(
          ResourceStrings.GetString(990700430), ValueKind.ReadOnly,
          new PropertyGetter<PolyElement, CssValue>(GetPoints), (PropertySetter<PolyElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990700531), ValueKind.ReadOnly,
          new PropertyGetter<PolyElement, CssValue>(GetAnimatedPoints), (PropertySetter<PolyElement, CssValue>)null);
    }

    /// <summary>
    /// Each read goes straight to the element; nothing is cached in the binding.
    /// </summary>
    private CssValue GetPoints(PolyElement element) {
        FormInfo value = element.Points;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    private CssValue GetAnimatedPoints(PolyElement element) {
        FormInfo value = element.AnimatedPoints;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
}
