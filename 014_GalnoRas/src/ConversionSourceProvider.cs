/*
 * Declares a conversion pipeline whose Conversions pair the listed page-description formats, as
 * sources, with the word-processing types picked from ExcludedTargetTypes. Its three overrides
 * supply the pipeline's step sequences in stages.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed partial class ConversionSourceProvider : ConversionPipeline2
{
    public ConversionSourceProvider(ConverterSettings converterSettings)
        : base(converterSettings)
    {
    }
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(new FileType[]
    {
        PageDescriptionLanguageFileType.Xps,
        PageDescriptionLanguageFileType.Oxps,
        PageDescriptionLanguageFileType.Pcl,
        PageDescriptionLanguageFileType.Ps,
        PageDescriptionLanguageFileType.Tex
    }, FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    /// <summary>
    /// Both enumerators are built with -2 and given this pipeline as Owner, so they can reach its
    /// state while being enumerated.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ItemEnumerator(-2) { Owner = this };
    }
    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new RecordEnumerator(-2) { Owner = this };
    }
    /// <summary>
    /// The handlers come from the factory using this pipeline's own settings, via GetSettings.
    /// </summary>
    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionStepFactory.Create(GetSettings());
    }
}
