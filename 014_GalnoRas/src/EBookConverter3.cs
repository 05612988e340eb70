/*
 * Registers pairs from Epub, Mobi and Azw3 to spreadsheet targets through UnsupportedFrom rather
 * than SupportedFrom, and supplies the three step sequences that a ConversionPipeline2 subclass
 * overrides.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed partial class EBookConverter3 : ConversionPipeline2
{
    public EBookConverter3(ConverterSettings settings) : base(settings) { }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(
        new FileType[] { EBookFileType.Epub, EBookFileType.Mobi, EBookFileType.Azw3 },
        FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new TransformFieldEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new TransformEntryEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // The third sequence depends on this instance's settings, which GetSettings reads on each
        // call.
        return ObjectSequenceProvider.GetPageDescriptions(GetSettings());
    }
}
