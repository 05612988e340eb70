/// <summary>
/// A single-valued resolver whose registry has one entry, a decoded name mapped to ModeDefault.
/// That value is also the initial value. A static constructor fills the shared registry once.
/// </summary>
internal sealed class ModeRegistry : ResolverBase4 {
    private static Registry2<CssValue3> registry;
    
    static ModeRegistry() {
        registry = new Registry2<CssValue3>();
        registry.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.ModeDefault);
    }
    
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580719903);
    }
    
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ModeRegistry;
    }
    
    public override bool IsMultiValue()
    {
        return false;
    }
    
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.ModeDefault;
    }
    
    public override Registry2<CssValue3> GetRegistry()
    {
        return registry;
    }
}
