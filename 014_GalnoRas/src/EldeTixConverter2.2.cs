/*
 * Assembles an image pipeline of eight handlers, two segments and one TiffResolutionDefaults step.
 * Of the handlers, only PageRangeFilter and PagedImageConverter are built from GetSettings; the
 * other six take no arguments.
 */
using System.Collections.Generic;

internal sealed class EldeTixConverter2 : ConversionPipeline2
{
    protected override IEnumerable<ConversionHandler> GetHandlers()
    {
        yield return new PageRangeFilter(GetSettings());
        yield return new ImageAdjustmentProcessor();
        yield return new GrayscaleProcessor();
        yield return new RotationHandlers();
        yield return new PagedImageConverter(GetSettings());
        yield return new WatermarkProcessor();
        yield return new ImageResizer();
        yield return new ExportSettings();
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        // Both segments receive the settings, with ImagePdfStep yielded first.
        yield return new ImagePdfStep(GetSettings());
        yield return new ImageConversionHandler(GetSettings());
    }

    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield return new TiffResolutionDefaults();
    }
}
