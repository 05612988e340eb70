/*
 * Configures a pipeline of ten handlers, one EBookConverter5 segment and no steps. Handler and
 * segment objects are created anew each time a sequence is enumerated.
 */
using System.Collections.Generic;

internal sealed class CadEBookConverters : ConversionPipeline2
{
    protected override IEnumerable<ConversionHandler> GetHandlers()
    {
        yield return new PageRangeFilter(GetSettings());
        yield return new PagedImageConverter(GetSettings());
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
        yield return new EBookConverter5(GetSettings());
    }

    protected override IEnumerable<ConversionStep> GetSteps()
    {
        // yield break gives an empty sequence rather than null, so callers can enumerate it
        // directly.
        yield break;
    }
}
