/// <summary>
/// Describes a visible property of kind Clip whose default value is Registry6.Defaults.Auto. The
/// static constructor builds one registry, shared by every instance, that maps a single looked-up
/// name to that same Auto value, and GetRegistry hands that registry out.
/// </summary>
internal sealed class ElementDescriptor3 : BaseDescriptor {
    private static Registry2<CssValue> registry;
    static ElementDescriptor3() {
        registry = new Registry2<CssValue>();
        registry.Add(StringTable5.Lookup(-844747028), Registry6.Defaults.Auto);
    }
    public override string DisplayName() {
        return StringTable5.Lookup(-844954574);
    }
    public override ValueKind3 Kind() {
        return ValueKind3.Clip;
    }
    public override bool IsHidden() {
        return false;
    }
    public override CssValue GetDefaultValue() {
        return Registry6.Defaults.Auto;
    }
    public override Registry2<CssValue> GetRegistry() {
        return registry;
    }
}
