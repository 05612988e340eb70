/*
 * Declares two conversion pipelines. Each publishes the source-target pairs it covers in
 * Conversions, and supplies three stages to ConversionPipeline2: first conversion steps, then
 * content segments, then handlers. ImageConversionProvider builds all three stages from
 * enumerators that it owns. PageEntryProvider takes its handlers from ConverterSettingsFactory,
 * using the pipeline's settings.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

#region Image

internal sealed partial class ImageConversionProvider : ConversionPipeline2
{
    public ImageConversionProvider(ConverterSettings settings) : base(settings) { }

    /// <summary>
    /// These pairs are built with UnsupportedFrom, while PageEntryProvider below uses
    /// SupportedFrom.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(
        FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedSourceTypes),
        FileType.GetFromArray<EBookFileType>(EBookFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps() =>
        new TaskSourceEnumerator(-2) { Owner = this };

    protected override IEnumerable<ContentSegment> GetSecondSteps() =>
        new TaskItemEnumerator(-2) { Owner = this };

    protected override IEnumerable<ConversionHandler> GetThirdSteps() =>
        new TaskStepEnumerator(-2) { Owner = this };
}

#endregion Image

#region Pdf

internal sealed partial class PageEntryProvider : ConversionPipeline2
{
    public PageEntryProvider(ConverterSettings settings) : base(settings) { }

    /// <summary>
    /// Only Xml and Json sources are paired here.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        new FileType[] { WebFileType.Xml, WebFileType.Json },
        FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps() =>
        new PageEntryEnumerator(-2) { Owner = this };

    protected override IEnumerable<ContentSegment> GetSecondSteps() =>
        new PageItemEnumerator(-2) { Owner = this };

    protected override IEnumerable<ConversionHandler> GetThirdSteps() =>
        ConverterSettingsFactory.EnumerateItems(GetSettings());
}

#endregion Pdf
