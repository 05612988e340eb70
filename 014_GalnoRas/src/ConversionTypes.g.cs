using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Presentation conversions
/// </summary>
internal sealed partial class PresentationConverter6 : ConversionPipeline2
{
    public PresentationConverter6(ConverterSettings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// Available conversions
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(FileType.GetAll<PresentationFileType>(), FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new WorkbookSourceItems(-2) { ItemsOwner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new WorkbookSourceBlobs(-2) { BlobsOwner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConverterSettingsFactory.EnumerateItems(GetSettings());
    }
}
