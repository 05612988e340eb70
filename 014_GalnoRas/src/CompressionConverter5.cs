/*
 * Defines a three-stage conversion pipeline from every compression format to the
 * page-description-language targets that are not in the excluded list. Each stage yields its parts
 * in a fixed order: an archive source step first, then archive and option segments, then a
 * settings handler built from this converter's settings.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class CompressionConverter5 : ConversionPipeline2
{
    public static readonly IEnumerable<ConversionPair>
        Conversions = ConversionPair.SupportedFrom(FileType.GetAll<CompressionFileType>(), FileType.GetFromArray<PageDescriptionLanguageFileType>(PageDescriptionLanguageFileType.ExcludedTargetTypes));

    public CompressionConverter5(ConverterSettings settings)
        : base(settings) { }
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        yield return new ArchiveSourceStep(GetSettings());
    }
    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        yield return new ArchiveSegment();
        yield return new ArchiveOptionsSegment<ConvertOptions>();
    }
    protected override IEnumerable<ConversionHandler> GetThirdSteps() { return new ConversionHandler[] { new SettingsHandler(GetSettings()) }; }
}
