/// <summary>
/// Exposes a rectangle element's position, size and corner values to scripts as six read-only
/// properties. Each getter reads one value from the element and returns null when it is absent.
/// Otherwise it wraps the value with the current context and turns the wrapper into a CSS value. No
/// setter is registered, so scripts can only read these values; the element and namespace names
/// come from the two name methods.
/// </summary>
internal sealed class RectMapper : StylePropertyGroupBase<RectElement> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990699645);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return ResourceStrings.GetString(990675589);
    }
    protected override void RegisterProperties(PropertyCollectionBase<RectElement>.PropertyRegistrar registrar) {
        // Registration order is x, y, width, height, rx, ry, and each entry pairs
        // ValueKind.ReadOnly with a null setter.
        registrar.AddProperty(ResourceStrings.GetString(990437358), ValueKind.ReadOnly, new PropertyGetter<RectElement, CssValue>(this.GetX), (PropertySetter<RectElement, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990437339), ValueKind.ReadOnly, new PropertyGetter<RectElement, CssValue>(this.GetY), (PropertySetter<RectElement, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990438813), ValueKind.ReadOnly, new PropertyGetter<RectElement, CssValue>(this.GetWidth), (PropertySetter<RectElement, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990439405), ValueKind.ReadOnly, new PropertyGetter<RectElement, CssValue>(this.GetHeight), (PropertySetter<RectElement, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990682812), ValueKind.ReadOnly, new PropertyGetter<RectElement, CssValue>(this.GetRx), (PropertySetter<RectElement, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990682789), ValueKind.ReadOnly, new PropertyGetter<RectElement, CssValue>(this.GetRy), (PropertySetter<RectElement, CssValue>)null);
    }
    private CssValue GetX(RectElement element) {
        FormInfo value = element.X;
        // Checking for null first keeps GetContext and the wrapping off the path for an absent
        // value; every getter below repeats this pattern.
        if (value == null) {
            return null;
        }
        // GetContext is called at read time, so the wrapper is bound to the context current at
        // that read.
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    private CssValue GetY(RectElement element) {
        FormInfo value = element.Y;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    private CssValue GetWidth(RectElement element) {
        FormInfo value = element.Width;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    private CssValue GetHeight(RectElement element) {
        FormInfo value = element.Height;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    /// <summary>
    /// Rx and Ry are read separately, and neither getter falls back to the other when its own value
    /// is null.
    /// </summary>
    private CssValue GetRx(RectElement element) {
        FormInfo value = element.Rx;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    private CssValue GetRy(RectElement element) {
        FormInfo value = element.Ry;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
}
