/// <summary>
/// A named-value parser whose registry maps ten decoded names to palette item-type values. A static
/// constructor fills the registry once, and every instance returns that same shared registry. The
/// parser reports itself as multi-valued, and its initial value is ItemTypeDefault.
/// </summary>
internal sealed class ItemTypeMap : NamedValueParser {
    private static Registry2<CssValue3> registry;
    
    /// <summary>
    /// This runs once, before the type is first used, so instances never see a partly filled
    /// registry.
    /// </summary>
    static ItemTypeMap() {
        registry = new Registry2<CssValue3>();
        registry.Register(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.ItemTypeDefault);
        registry.Register(StringDecoder2.GetString(1580409950), ValueCatalog.Palette.ItemType1);
        registry.Register(StringDecoder2.GetString(1580409938), ValueCatalog.Palette.ItemType2);
        registry.Register(StringDecoder2.GetString(1580409958), ValueCatalog.Palette.ItemType3);
        registry.Register(StringDecoder2.GetString(1580409978), ValueCatalog.Palette.ItemType4);
        registry.Register(StringDecoder2.GetString(1580409870), ValueCatalog.Palette.ItemType5);
        registry.Register(StringDecoder2.GetString(1580409881), ValueCatalog.Palette.ItemType6);
        registry.Register(StringDecoder2.GetString(1580409899), ValueCatalog.Palette.ItemType7);
        registry.Register(StringDecoder2.GetString(1580409914), ValueCatalog.Palette.ItemType8);
        registry.Register(StringDecoder2.GetString(1580446834), ValueCatalog.Palette.ItemType9);
    }
    
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580379524);
    }
    
    public override ValueKind2 GetValueType() {
        return ValueKind2.ItemTypeMap;
    }
    
    public override bool IsMultiValue() {
        return true;
    }
    
    /// <summary>
    /// This is the same value that the first registered name maps to, so the initial value can also
    /// be written by that name.
    /// </summary>
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.ItemTypeDefault;
    }
    
    public override Registry2<CssValue3> GetRegistry() {
        return registry;
    }
}
