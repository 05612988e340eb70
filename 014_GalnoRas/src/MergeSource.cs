/*
 * Registers conversions from all note file types to PDF targets. It supplies three step sequences:
 * two enumerators owned by this instance, and a third from ConverterSettingsFactory built from its
 * settings.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed partial class MergeSource : ConversionPipeline2
{
    public MergeSource(ConverterSettings settings) : base(settings) { }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetAll<NoteFileType>(),
        FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new MergeFieldEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new MergeEntryEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConverterSettingsFactory.EnumerateItems(GetSettings());
    }
}
