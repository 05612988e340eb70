/*
 * A pipeline that converts XPS, OXPS, PCL, PS and TeX into presentation types. The first two step
 * sequences it gives its base are bound to this instance through owner; the third is built from
 * the settings by SourceExtensions.CreateHandlers.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class PageLanguageProvider : ConversionPipeline2
{
    public PageLanguageProvider(ConverterSettings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// Targets are the PresentationFileType set filtered by its ExcludedTargetTypes.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
       new FileType[]
       {
            PageDescriptionLanguageFileType.Xps, PageDescriptionLanguageFileType.Oxps, PageDescriptionLanguageFileType.Pcl,
            PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Tex
       },
        FileType.GetFromArray<PresentationFileType>(PresentationFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new PageTargetIterator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new PageStepIterator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return SourceExtensions.CreateHandlers(GetSettings());
    }
}
