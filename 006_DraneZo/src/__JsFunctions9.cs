/*
 * Holds three property descriptions: FeatureMetadata registers five read-write names for puf,
 * SummaryMetadata two for mwo, and EmptyMetadata none for gmd. Each reports
 * ElementBindings.elementType from its second type override, and the first read of that field runs
 * the ElementBindings static constructor.
 */
#pragma warning disable
internal sealed partial class FeatureMetadata : wer
{
    static FeatureMetadata()
    {
        targetType = typeof(puf);
    }

    public override void RegisterEntries()
    {
        dsjz(LocalizedStrings.zdm(1905921543), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905955331), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1905963636), qjg.ReadWrite);
        // These two names are the pair also registered for shapes, layers, images and summaries.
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

internal sealed partial class SummaryMetadata : wer
{
    static SummaryMetadata()
    {
        targetType = typeof(mwo);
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

internal sealed partial class EmptyMetadata : wer
{
    static EmptyMetadata()
    {
        targetType = typeof(gmd);
    }

    /// <summary>
    /// No entries are registered for gmd here.
    /// </summary>
    public override void RegisterEntries()
    {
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
