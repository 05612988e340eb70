/*
 * Two property descriptions follow the same pattern: LayerMetadata covers xzf with two read-write
 * properties and ImageMetadata covers toz with four. Both report ElementBindings.elementType from
 * their second type override. Both register the pair of names that the shape, feature and summary
 * descriptions also use.
 */
#pragma warning disable
internal sealed partial class LayerMetadata : wer
{
    static LayerMetadata()
    {
        targetType = typeof(xzf);
    }

    public override void RegisterEntries()
    {
        dsjz(LocalizedStrings.zdm(1905584058), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905918329), qjg.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ClrType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type __nabbe45c18e3237e27db31899()
    {
        return ElementBindings.elementType;
    }
}

internal sealed partial class ImageMetadata : wer
{
    static ImageMetadata()
    {
        targetType = typeof(toz);
    }

    public override void RegisterEntries()
    {
        // The first and last names here are not in the layer list; the middle two are the shared
        // pair.
        dsjz(LocalizedStrings.zdm(1905376967), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905584058), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905918329), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905344138), qjg.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ClrType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type __nabbe45c18e3237e27db31899()
    {
        return ElementBindings.elementType;
    }
}
#pragma warning restore
