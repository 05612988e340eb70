/// <summary>
/// Exposes a turbulence filter to scripts as six named numeric constants and six read-only
/// properties. Each property getter reads one value from the filter and returns null when that
/// value is absent. Otherwise it wraps the value with the context current at read time and converts
/// the wrapper to a CSS value. No setter is registered, so scripts can read these values but never
/// assign them.
/// </summary>
internal sealed class TurbulenceMapper : StylePropertyGroupBase<TurbulenceFilter> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990680421);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return ResourceStrings.GetString(990675499);
    }
    protected override void RegisterProperties(PropertyCollectionBase<TurbulenceFilter>.PropertyRegistrar registrar) {
        // The constants form two groups, each holding 0, 1 and 2. They are fixed numbers created
        // at registration, not read from any filter, and they are registered before the
        // properties.
        registrar.AddConstant(ResourceStrings.GetString(990680410), this.CreateConstant(0.0));
        registrar.AddConstant(ResourceStrings.GetString(990680484), this.CreateConstant(1.0));
        registrar.AddConstant(ResourceStrings.GetString(990680451), this.CreateConstant(2.0));
        registrar.AddConstant(ResourceStrings.GetString(990680552), this.CreateConstant(0.0));
        registrar.AddConstant(ResourceStrings.GetString(990680525), this.CreateConstant(1.0));
        registrar.AddConstant(ResourceStrings.GetString(990680097), this.CreateConstant(2.0));
        registrar.AddProperty(ResourceStrings.GetString(990680071), ValueKind.ReadOnly, new PropertyGetter<TurbulenceFilter, CssValue>(this.GetBaseFrequencyX), (PropertySetter<TurbulenceFilter, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990680188), ValueKind.ReadOnly, new PropertyGetter<TurbulenceFilter, CssValue>(this.GetBaseFrequencyY), (PropertySetter<TurbulenceFilter, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990680169), ValueKind.ReadOnly, new PropertyGetter<TurbulenceFilter, CssValue>(this.GetNumOctaves), (PropertySetter<TurbulenceFilter, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990680154), ValueKind.ReadOnly, new PropertyGetter<TurbulenceFilter, CssValue>(this.GetSeed), (PropertySetter<TurbulenceFilter, CssValue>)null);
        // Registered inline as a lambda, but it follows the same null-then-wrap path as the named
        // getters below.
        registrar.AddProperty(ResourceStrings.GetString(990680141), ValueKind.ReadOnly, new PropertyGetter<TurbulenceFilter, CssValue>((TurbulenceFilter x) =>
        {
            FormInfo value = x.StitchTiles;
            if (value == null)
            {
                return null;
            }
            return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
        }), (PropertySetter<TurbulenceFilter, CssValue>)null);
        // Uses the same looked-up key as the script element's type property, but is read-only
        // here.
        registrar.AddProperty(ResourceStrings.GetString(990416495), ValueKind.ReadOnly, new PropertyGetter<TurbulenceFilter, CssValue>(this.GetTypeValue), (PropertySetter<TurbulenceFilter, CssValue>)null);
    }
    /// <summary>
    /// A null value returns before GetContext is called, so an absent attribute reaches the script
    /// as null with no wrapping; every getter below repeats this pattern.
    /// </summary>
    private CssValue GetBaseFrequencyX(TurbulenceFilter element) {
        FormInfo value = element.BaseFrequencyX;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    private CssValue GetBaseFrequencyY(TurbulenceFilter element) {
        FormInfo value = element.BaseFrequencyY;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    /// <summary>
    /// Reads NumOctaves with the same null check and wrapping, so the octave count reaches scripts
    /// as a wrapped CSS value, not as a plain number.
    /// </summary>
    private CssValue GetNumOctaves(TurbulenceFilter element) {
        FormInfo value = element.NumOctaves;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    private CssValue GetSeed(TurbulenceFilter element) {
        FormInfo value = element.Seed;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    private CssValue GetStitchTiles(TurbulenceFilter element) {
        FormInfo value = element.StitchTiles;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
    private CssValue GetTypeValue(TurbulenceFilter element) {
        FormInfo value = element.Type;
        if (value == null) {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
}
