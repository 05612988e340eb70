/*
 * Lists the three ordered sequences of handlers, segments and steps for this pipeline. Each is an
 * iterator, so new instances are built every time a sequence is enumerated.
 */
using System.Collections.Generic;

internal sealed class ChartProvider : ConversionPipeline2
{
    public override IEnumerable<ConversionHandler> jcs()
    {
        yield return new ImageAdjustmentProcessor();
        yield return new GrayscaleProcessor();
        yield return new RotationHandlers();
        // Settings are read from GetSettings when the enumerator reaches this item, not when jcs
        // is called.
        yield return new PagedImageConverter(this.GetSettings());
        yield return new WatermarkProcessor();
        yield return new ImageResizer();
        yield return new ExportSettings();
    }

    public override IEnumerable<ContentSegment> jcr()
    {
        yield return new ImagePdfStep(this.GetSettings());
        yield return new ImageConversionHandler(this.GetSettings());
    }

    public override IEnumerable<ConversionStep> jct()
    {
        yield return new TiffResolutionDefaults();
        yield return new PageRangeFilter(this.GetSettings());
    }
}
