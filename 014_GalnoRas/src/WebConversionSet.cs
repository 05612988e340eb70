/*
 * Builds a pipeline of ten handlers, one ConversionAdapter segment and a single WebZoomProcessor
 * step.
 */
using System.Collections.Generic;

internal sealed class WebConversionSet : ConversionPipeline2
{
    protected override IEnumerable<ConversionHandler> GetHandlers()
    {
        yield return new PageRangeFilter(GetSettings());
        // PageNumberingPostProcessor takes the second position, where CadEBookConverters has
        // PagedImageConverter; the other nine handlers match that list in the same positions.
        yield return new PageNumberingPostProcessor();
        yield return new ConversionRouter();
        yield return new WatermarkStamper();
        yield return new ZoomConverter();
        yield return new GrayscaleProcessor();
        yield return new RotationHandlers();
        yield return new PdfOptimizer();
        yield return new Divider();
        yield return new EncryptionConverter();
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield return new ConversionAdapter(GetSettings());
    }

    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield return new WebZoomProcessor();
    }
}
