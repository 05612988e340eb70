/*
 * Builds a pipeline from ten handlers, one ConversionAdapter segment and four steps, three of
 * which are image converters taking the current settings. Each call to a hook constructs new
 * objects, and GetSettings is called only when enumeration reaches the line that uses it, not when
 * the method itself is called.
 */
using System.Collections.Generic;

internal sealed partial class ConverterOptionsProvider : ConversionPipeline2
{
    protected override IEnumerable<ConversionHandler> GetHandlers()
    {
        yield return new PagedImageConverter(GetSettings());
        yield return new PageRangeFilter(GetSettings());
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
        yield return new ImagePassthroughConverter(GetSettings());
        yield return new OcrImageConverter(GetSettings());
        yield return new ImageVectorizationConverter(GetSettings());
        yield return new EmptySettings();
    }
}
