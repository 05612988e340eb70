/*
 * A conversion pipeline from XML and JSON to the spreadsheet types that GetFromArray yields with
 * the excluded target list.
 */
using System.Collections.Generic;

using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Xml and json as spreadsheet converter.
/// </summary>
internal sealed partial class HeaderSequences : ConversionPipeline2
{
    public HeaderSequences(ConverterSettings settings) : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        new FileType[] { WebFileType.Xml, WebFileType.Json },
        FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new HeaderBlockIterator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        // Unlike the first-step iterator, this one is created without an owner.
        return new HeaderTextIterator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // Third steps come from ObjectSequenceProvider using this pipeline's settings, not from an
        // iterator of its own.
        return ObjectSequenceProvider.GetPageDescriptions(this.GetSettings());
    }
}
