/// <summary>
/// Exposes a light source element to scripts as eight read-only properties: a position on three
/// axes, the point the light aims at on three axes, a specular exponent and a limiting cone angle.
/// The element name, the namespace and every property name come from the resource table by numeric
/// key. Each getter reads one member of the element and returns null when it is absent. Otherwise
/// it wraps the member with the context from GetContext and converts it to a CSS value.
/// </summary>
internal sealed class LightSourceBinding : StylePropertyGroupBase<LightSourceElement> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990680802);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace() {
        return ResourceStrings.GetString(990675499);
    }

    /// <summary>
    /// Initializes members bindings.
    /// </summary>
    protected override void AddBindings(PropertyCollectionBase<LightSourceElement>.PropertyRegistrar registrar) {
        // All eight registrations pass a typed null setter with ValueKind.ReadOnly, so none of
        // these members can be assigned from script through this binding.
        registrar.AddProperty(
          ResourceStrings.GetString(990437358), ValueKind.ReadOnly,
          new PropertyGetter<LightSourceElement, CssValue>(GetX), (PropertySetter<LightSourceElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990437339), ValueKind.ReadOnly,
          new PropertyGetter<LightSourceElement, CssValue>(GetY), (PropertySetter<LightSourceElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990384870), ValueKind.ReadOnly,
          new PropertyGetter<LightSourceElement, CssValue>(GetZ), (PropertySetter<LightSourceElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990680774), ValueKind.ReadOnly,
          new PropertyGetter<LightSourceElement, CssValue>(GetPointsAtX), (PropertySetter<LightSourceElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990680374), ValueKind.ReadOnly,
          new PropertyGetter<LightSourceElement, CssValue>(GetPointsAtY), (PropertySetter<LightSourceElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990680358), ValueKind.ReadOnly,
          new PropertyGetter<LightSourceElement, CssValue>(GetPointsAtZ), (PropertySetter<LightSourceElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990680715), ValueKind.ReadOnly,
          new PropertyGetter<LightSourceElement, CssValue>(GetSpecularExponent), (PropertySetter<LightSourceElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990680342), ValueKind.ReadOnly,
          new PropertyGetter<LightSourceElement, CssValue>(GetLimitingConeAngle), (PropertySetter<LightSourceElement, CssValue>)null);
    }

    /// <summary>
    /// Returning null before wrapping keeps an absent X from reaching
    /// CollectionWrapperFactory.Wrap; the script receives null instead.
    /// </summary>
    private CssValue GetX(LightSourceElement element) {
        FormInfo value = element.X;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    private CssValue GetY(LightSourceElement element) {
        FormInfo value = element.Y;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    private CssValue GetZ(LightSourceElement element) {
        FormInfo value = element.Z;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    /// <summary>
    /// The aim point is read one axis at a time, like the position, so a script that wants both
    /// needs six separate property reads.
    /// </summary>
    private CssValue GetPointsAtX(LightSourceElement element) {
        FormInfo value = element.PointsAtX;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    private CssValue GetPointsAtY(LightSourceElement element) {
        FormInfo value = element.PointsAtY;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    private CssValue GetPointsAtZ(LightSourceElement element) {
        FormInfo value = element.PointsAtZ;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    /// <summary>
    /// The specular exponent is handled like the coordinates: it arrives as a FormInfo rather than
    /// a raw number and goes through the wrapper factory.
    /// </summary>
    private CssValue GetSpecularExponent(LightSourceElement element) {
        FormInfo value = element.SpecularExponent;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    /// <summary>
    /// The cone angle is also wrapped rather than converted to a number here, so any reading of its
    /// value is left to the wrapped object.
    /// </summary>
    private CssValue GetLimitingConeAngle(LightSourceElement element) {
        FormInfo value = element.LimitingConeAngle;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
}
