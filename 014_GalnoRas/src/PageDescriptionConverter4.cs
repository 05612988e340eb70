internal sealed partial class PageDescriptionConverter4 : ConversionPipeline2
{
    /// <summary>
    /// Only forwards the settings to the base pipeline.
    /// </summary>
    public PageDescriptionConverter4(GalnoRas.Conversion.ConverterSettings settings) : base(settings)
    {
    }

    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions;

    static PageDescriptionConverter4()
    {
        // The sources are Xps, Oxps, Pcl, Ps and Tex, and the targets are Ps and Pcl. Computed
        // once and shared by every instance.
        Conversions = ConversionPair.SupportedFrom(new GalnoRas.Conversion.FileTypes.FileType[5] { GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Xps, GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Oxps, GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Pcl, GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Ps, GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Tex }, new GalnoRas.Conversion.FileTypes.FileType[2] { GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Ps, GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Pcl });
    }

    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
    {
        // Both enumerators receive this pipeline as owner, so their steps run against this
        // instance.
        return new ReaderEntryEnumerator(-2) { owner = this };
    }

    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ReaderItemEnumerator(-2) { owner = this };
    }

    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // Handlers come from ConversionsProvider rather than from this pipeline or its settings.
        System.Collections.Generic.IEnumerable<ConversionHandler> handlers = ConversionsProvider.GetConversions();
        return handlers;
    }
}
