internal sealed class ModeHostBinding : StylePropertyGroupBase<ModeElement> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990682631);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace() {
        return ResourceStrings.GetString(990684259);
    }

    /// <summary>
    /// Initializes members bindings.
    /// </summary>
    protected override void AddBindings(PropertyCollectionBase<ModeElement>.PropertyRegistrar registrar) {
        registrar.AddProperty(
          ResourceStrings.GetString(990682578), ValueKind.ReadOnly,
          new PropertyGetter<ModeElement, CssValue>(GetMode), (PropertySetter<ModeElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990705692), ValueKind.ReadOnly,
          new PropertyGetter<ModeElement, CssValue>(GetHost), (PropertySetter<ModeElement, CssValue>)null);
    }

    private CssValue GetMode(ModeElement element) {
        return CreateValue((object)(ushort)element.Mode);
    }

    private CssValue GetHost(ModeElement element) {
        FormInfo value = element.Host;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }
}
