/*
 * Declares a three-stage conversion pipeline for web and help formats. Its sources are CHM, HTM,
 * HTML, MHTML and MHT, and its targets are PDF file types, with one step sequence per stage.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class ScheduleSource : ConversionPipeline2
{
    public ScheduleSource(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Five web source types are listed, and targets come from GetFromArray over
    /// PdfFileType.ExcludedTargetTypes.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(
            new FileType[] {WebFileType.Chm, WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht,},
            FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps() {
        // The first-stage enumerator is created with state -2 and no owner.
        return new ScheduleFieldEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps() {
        // The second-stage enumerator gets this converter as owner.
        return new ScheduleEntryEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps() {
        // Third-stage items are enumerated from this converter's settings.
        return ConverterSettingsFactory.EnumerateItems(GetSettings());
    }
}
