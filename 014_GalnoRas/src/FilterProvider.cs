/*
 * Declares a conversion pipeline whose Conversions pair the word-processing types picked from
 * ExcludedSourceTypes, plus the database Log and Sql types, as sources with PostScript and PCL as
 * targets. Its overrides supply the three stages of steps.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class FilterProvider : ConversionPipeline2
{
    public FilterProvider(ConverterSettings converterSettings)
        : base(converterSettings)
    {
    }
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedSourceTypes).Concat(new FileType[]
    {
        DatabaseFileType.Log,
        DatabaseFileType.Sql,
    }), new FileType[]
    {
        PageDescriptionLanguageFileType.Ps,
        PageDescriptionLanguageFileType.Pcl
    });

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        // This enumerator is given the pipeline as Owner.
        return new FilterEntryEnumerator(-2) { Owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        // This enumerator is built with -2 only; no Owner is assigned here.
        return new FilterItemEnumerator(-2);
    }
    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // Unlike the pipeline's settings-based stages, this list comes from ConversionsProvider
        // without passing any settings.
        return ConversionsProvider.GetConversions();
    }
}
