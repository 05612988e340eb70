/*
 * Configures an image pipeline of six handlers, five segments and two steps, WebZoomProcessor then
 * TiffResolutionDefaults. Compared with EldeTixConverter2, the page-range filter and a watermark
 * type are yielded as segments, not as handlers.
 */
using System.Collections.Generic;

internal sealed partial class ImageOptionsProvider : ConversionPipeline2
{
    protected override IEnumerable<ConversionHandler> GetHandlers()
    {
        yield return new ImageAdjustmentProcessor();
        yield return new GrayscaleProcessor();
        yield return new RotationHandlers();
        yield return new PagedImageConverter(GetSettings());
        yield return new ImageResizer();
        yield return new ExportSettings();
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield return new SettingsHolder2(GetSettings());
        // PageRangeFilter is yielded here as a segment, together with WatermarkProcessor2, both
        // placed between SettingsHolder2 and the two image segments.
        yield return new PageRangeFilter(GetSettings());
        yield return new WatermarkProcessor2();
        yield return new ImagePdfStep(GetSettings());
        yield return new ImageConversionHandler(GetSettings());
    }

    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield return new WebZoomProcessor();
        yield return new TiffResolutionDefaults();
    }
}
