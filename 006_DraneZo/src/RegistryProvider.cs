/// <summary>
/// Describes an always-active Color property whose default is FontProperties.aofb. Every instance
/// returns one shared registry holding a single entry, which maps a StringTable3 name to that same
/// default.
/// </summary>
internal sealed class RegistryProvider : uea
{
    private static PropertyMap<ColorValue> registry;

    static RegistryProvider()
    {
        // Built once, when the class is first used, and shared by all instances.
        RegistryProvider.registry = new PropertyMap<ColorValue>();
        RegistryProvider.registry.cpmw(StringTable3.fnyf(-1479930728), FontPropertyCatalog.FontProperties.aofb);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetLabel()
    {
        return StringTable3.fnyf(-1479588678);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PropertyName GetCategory()
    {
        return PropertyName.Color;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsActive()
    {
        return true;
    }

    public override ColorValue GetDefaultValue()
    {
        return FontPropertyCatalog.FontProperties.aofb;
    }

    public override PropertyMap<ColorValue> GetRegistry()
    {
        return RegistryProvider.registry;
    }
}
